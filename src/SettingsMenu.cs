/*
 * Runs a settings panel reached through a static instance. It hides itself at start and fades its
 * canvas group in or out over 0.3 seconds, either at once or after a delay. Its buttons open store
 * or policy pages, on WebGL through a page-side windowOpen call and elsewhere with
 * Application.OpenURL.
 */
using DG.Tweening;
using SA.Analytics.Google;
using UnityEngine;

public class SettingsMenu : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, which runs before Start hides the object, so other scripts can still reach the
    /// panel.
    /// </summary>
    public static SettingsMenu Instance;

    public CanvasGroup canvasGroup;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void OnClickTryOtherGames()
    {
        // Platforms other than WebGL, Android and iOS do nothing here.
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            Application.ExternalCall("windowOpen", string.Empty);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=example.studio");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://apps.apple.com/us/developer/example-studio/id0000000000");
        }
    }

    public void OnClickRate()
    {
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            Application.ExternalCall("windowOpen", string.Empty);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://apps.apple.com/us/app/example-game/id0000000001");
        }
    }

    public void OnClickPrivacy()
    {
        // Unlike the store buttons, every non-WebGL platform opens the page.
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            Application.ExternalCall("windowOpen", "https://studio.example/privacy_policy.html");
        }
        else
        {
            Application.OpenURL("https://studio.example/privacy_policy.html");
        }
    }

    public void OnClickTerms()
    {
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            Application.ExternalCall("windowOpen", "https://studio.example/terms_and_conditions.html");
        }
        else
        {
            Application.OpenURL("https://studio.example/terms_and_conditions.html");
        }
    }

    public void OpenMenu()
    {
        // Killing running tweens first stops a pending close from finishing and deactivating the
        // panel after it reopens. The zero-length fade then snaps alpha to 0 before the fade to 1.
        canvasGroup.DOKill();
        canvasGroup.DOFade(0f, 0f);
        canvasGroup.DOFade(1f, 0.3f);
        Manager.Client.SendScreenHit("settings");
        gameObject.SetActive(true);
    }

    public void CloseMenu()
    {
        canvasGroup.DOKill();
        canvasGroup.DOFade(1f, 0f);
        // The object is deactivated only once the fade completes, so the fade-out stays visible.
        canvasGroup.DOFade(0f, 0.3f).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    public void OpenMenu(float waitTime)
    {
        // Invoke looks up the method by name and runs it after waitTime seconds.
        Invoke("OpenMenu", waitTime);
    }
    public void CloseMenu(float waitTime)
    {
        Invoke("CloseMenu", waitTime);
    }
}

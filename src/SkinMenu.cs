/*
 * Manages the skin selection panel: Start initialises its scroller and hides the panel, and
 * OpenMenu fades it in through the CanvasGroup, logs a skin screen hit and moves the scroller to
 * the index saved under skinScrollerIndex. CloseMenu fades out and deactivates the object when the
 * fade completes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class SkinMenu : MonoBehaviour
{
    public static SkinMenu Instance;
    public CanvasGroup canvasGroup;

    public FancyScrollView.Example07Scene scroller07Scene;
    public FancyScrollView.Example07ScrollView scroller;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        scroller07Scene.start();

        gameObject.SetActive(false);
    }


    public void OpenMenu()
    {
        // Killing running fades first stops an earlier fade-out from deactivating the panel after
        // it reopens.
        canvasGroup.DOKill(false);

        canvasGroup.DOFade(0f, 0f);
        canvasGroup.DOFade(1f, 0.3f);

        SA.Analytics.Google.Manager.Client.SendScreenHit("skin");

        scroller.UpdateSelection(PlayerPrefs.GetInt("skinScrollerIndex"));
      
        gameObject.SetActive(true);
    }
    public void CloseMenu()
    {
        canvasGroup.DOKill(false);

        canvasGroup.DOFade(1f, 0f);
        canvasGroup.DOFade(0f, 0.3f).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
    public void OpenMenu(float waitTime)
    {
        Invoke("OpenMenu", waitTime);
    }
    public void CloseMenu(float waitTime)
    {
        Invoke("CloseMenu", waitTime);
    }
}

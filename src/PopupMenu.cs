/*
 * Fades a popup panel in and out through its CanvasGroup; Start sets alpha to 0 and hides it, so
 * the first OpenMenu fades in from transparent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class PopupMenu : MonoBehaviour
{
    public static PopupMenu Instance;
    public CanvasGroup canvasGroup;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        canvasGroup.DOFade(0f, 0f);
        gameObject.SetActive(false);
    }
    public void OpenMenu()
    {
        canvasGroup.DOKill(false);
        canvasGroup.DOFade(0f, 0f);
        canvasGroup.DOFade(1f, 0.3f);
        gameObject.SetActive(true);
    }
    public void CloseMenu()
    {
        canvasGroup.DOKill(false);

        canvasGroup.DOFade(1f, 0f);
        // Deactivation waits for the fade-out to complete; DOKill in OpenMenu cancels this
        // callback if the popup is reopened mid-fade.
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

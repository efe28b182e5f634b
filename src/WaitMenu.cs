/*
 * Shows a loading panel between the main menu and the game: OpenMenu scales it open and fills its
 * slider, and when the fill completes it schedules GameMenu to open after 0.4 seconds and scales
 * itself closed. keepY stores the designed height captured in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class WaitMenu : MonoBehaviour
{
    public static WaitMenu Instance;

    public Slider slider;

    private float keepY;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        keepY = transform.localScale.y;
        transform.DOScaleY(0f, 0f);
        gameObject.SetActive(false);
    }
    public void OpenMenu()
    {
        transform.DOKill(false);
        transform.DOScaleY(0f, 0f);
        transform.DOScaleY(keepY, 0.4f).SetEase(Ease.OutQuad);


        slider.DOKill(false);
        slider.DOValue(0f,0,false);

        float waitTime = 0.05f;
        float delay = 0f;
        // The editor skips the wait with a 0.05 s fill; builds fill over 2.5 to 5 s after a 0.5 to
        // 1.2 s delay, so the wait can reach 6.2 s in total.
        if(!Application.isEditor)
        {
           waitTime= Random.Range(2.5f,5f);
           delay = Random.Range(0.5f,1.2f);
        }
        slider.DOValue(1f,waitTime,false).SetDelay(delay).OnComplete(()=>
        {
            GameMenu.Instance.OpenMenu(0.4f);
            CloseMenu();
        });
        gameObject.SetActive(true);
    }
    public void CloseMenu()
    {
        transform.DOKill(false);
        transform.DOScaleY(keepY, 0f);
        transform.DOScaleY(0, 0.4f).SetEase(Ease.OutQuad).OnComplete(() =>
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

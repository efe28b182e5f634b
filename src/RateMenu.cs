/*
 * Asks the player to rate the game at certain completed-game counts and remembers the answer in
 * PlayerPrefs: rate holds never or done once answered, and rateLater holds a game count that
 * gameDoneCount must exceed before the prompt shows again. The buttons record the choice, open the
 * store page on iOS or Android, and fade the panel out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class RateMenu : MonoBehaviour
{
    public static RateMenu Instance;
    public CanvasGroup canvasGroup;

    int rateSesionInterval = 4;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        canvasGroup.DOFade(0f, 0f);

        int gameDoneCount = PlayerPrefs.GetInt("gameDoneCount");

        // With an interval of 4, the prompt shows on mobile or in the editor at counts 4, 8, 12
        // and so on; for example, Later pressed at count 8 stores 11, so 12 is the next count that
        // passes.
        if ((Application.isMobilePlatform || Application.isEditor)
            && !PlayerPrefs.HasKey("rate") 
            && PlayerPrefs.GetInt("rateLater") < gameDoneCount
            && gameDoneCount > (rateSesionInterval-1) && gameDoneCount%rateSesionInterval == 0)
        {
            OpenMenu();
        }
        else
        {
            gameObject.SetActive(false); 
        }

    }

    public void OnClickNever()
    {
        // No Save call follows, so these values reach disk on the next PlayerPrefs.Save or on a
        // normal quit.
        PlayerPrefs.SetString("rate","never");
        CloseMenu();
    }

    public void OnClickLater()
    {
        PlayerPrefs.SetInt("rateLater",PlayerPrefs.GetInt("gameDoneCount")+(rateSesionInterval-1));
        CloseMenu();
    }

    public void OnClickRate()
    {
        PlayerPrefs.SetString("rate","done");

        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/us/app/sample-arena-game/id0000000000?ls=1&mt=8");
        }
        else if(Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.arenagame");
        }

        CloseMenu();
    }


    public void OpenMenu()
    {
        canvasGroup.DOKill(false);

        canvasGroup.DOFade(0f, 0f);
        canvasGroup.DOFade(1f, 0.3f);
        SA.Analytics.Google.Manager.Client.SendScreenHit("rate");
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

/*
 * Drives the main menu panel: Start makes sure a stored nickname exists, opens the panel with a
 * vertical scale animation and fills the level display from progress values in PlayerPrefs. Play
 * hands off to WaitMenu while this panel scales closed. OpenMenu and CloseMenu both kill running
 * tweens first so rapid toggling does not leave two scale tweens acting at once; keepY records the
 * designed height they animate back to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class MainMenu : MonoBehaviour
{
    public static MainMenu Instance;

    public FancyScrollView.Example04Scene scroller;
    public FancyScrollView.Example05Scene timeScroller;
    public InputField nickInputField;

    public Slider levelSlider;
    public Text currentLevelText,nextLevelText;
    public Text pointLevelText,percentLevelText;

    public Image iconPlayImage;
    public Sprite[] iconSpriteArray;

    public float[] gameTimeArray;

    private float keepY;

    void Awake()
    {
        // Overwrites any Inspector values with six fixed durations.
        gameTimeArray = new float[] {120,130,140,90,100,110};


        if(!Application.isEditor && Application.platform != RuntimePlatform.WebGLPlayer)
        {
           SA.Analytics.Google.Manager.Client.StartSession();
        }


        Instance = this;
    }
    void Start()
    {
        // keepY must be read before the zero-duration tween collapses the panel, or OpenMenu would
        // animate back to a height of 0.
        keepY = transform.localScale.y;
        transform.DOScaleY(0f, 0f);


        if (!PlayerPrefs.HasKey("nick"))
        {
            // A first launch gets a name like guest4821; Random.Range with ints excludes the upper
            // bound, so the suffix runs from 1000 to 9998.
            PlayerPrefs.SetString("nick", "guest" + Random.Range(1000, 9999).ToString());
            PlayerPrefs.Save();
        }

        nickInputField.text = PlayerPrefs.GetString("nick");


        OpenMenu();

        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            Application.ExternalCall("gameMainStart");
        }

        GameMenu.Instance.checkPlayerLevel();
        currentLevelText.text = PlayerPrefs.GetInt("levelCurrent").ToString();
        nextLevelText.text = (PlayerPrefs.GetInt("levelCurrent") + 1).ToString();
        pointLevelText.text = Mathf.RoundToInt(PlayerPrefs.GetFloat("levelCurrentSumScore")).ToString()+"/"+Mathf.RoundToInt(PlayerPrefs.GetFloat("levelNextScore")).ToString();

        // E.g. 150 of 400 points gives 0.375, which the slider shows at once and the text shows as
        // %37.5.
        float percent = PlayerPrefs.GetFloat("levelCurrentSumScore") / PlayerPrefs.GetFloat("levelNextScore");

        levelSlider.DOValue(percent,0,false);
        percentLevelText.text = "%"+(percent*100).ToString("F1");
    }



    public void OnChangeNick()
    {
        PlayerPrefs.SetString("nick", nickInputField.text);
        PlayerPrefs.Save();
    }

    public void OnClickPlay()
    {
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            Application.ExternalCall("OnCloseMainMenu");
        }

        WaitMenu.Instance.OpenMenu(.4f);
        Instance.CloseMenu();

    }
    public void OpenMenu()
    {
        transform.DOKill(false);
        transform.DOScaleY(0f, 0f);
        transform.DOScaleY(keepY, 0.25f).SetEase(Ease.OutQuad);
        gameObject.SetActive(true);

    }
    public void CloseMenu()
    {
        transform.DOKill(false);
        transform.DOScaleY(keepY, 0f);
        // The panel is deactivated only after the shrink tween finishes, so it stays visible while
        // animating.
        transform.DOScaleY(0, 0.25f).SetEase(Ease.OutQuad).OnComplete(() =>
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

/*
 * Shows an end-of-round board that fades in over the game HUD. It hides the HUD pieces held by
 * GameMenu and shows the percent or team panel according to GameMenu.gameType. Level progress is
 * read from PlayerPrefs and animated on a slider. A finished rewarded video adds GameMenu's reward
 * score to the stored sum, halves the next reward and refreshes the display. Closing fades out and
 * restores the HUD, but only once GameMenu reports the game has started.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;

public class BoardMenu : MonoBehaviour {

    public static BoardMenu Instance;

    public CanvasGroup canvasGroup;
    public RectTransform gameDoneParent;
    public RectTransform percentPanel;
    public Text percentText;
    public Slider percentSlider;

    public Text[] nameTextArray;
    public Text[] scoreTextArray;
    public Text[] killTextArray;
    public Text[] deadTextArray;

    public RectTransform teamRectTransform;
    public Slider teamSlider;
    public Text team1Text;
    public Text team2Text;
    public Image team1Image;
    public Image team2Image;

    public Slider levelSlider;
    public Text currentLevelText;
    public Text nextLevelText;
    public Text pointLevelText;
    public Text percentLevelText;

    public Button rewardScoreButton;
    public Text rewardScoreText;

    void Awake () {
        Instance = this;
    }

    void Start () {
        gameDoneParent.gameObject.SetActive(false);
        // A zero-duration fade sets alpha to 0 at once.
        canvasGroup.DOFade(0, 0);

        // Awake has already stored Instance, so other scripts can still reach this board while it
        // is hidden.
        gameObject.SetActive(false);
    }

    public void OnClickRewardVideo () {
        if (Advertisement.IsReady("rewardedVideo")) {
            ShowOptions options = new ShowOptions ();
            options.resultCallback = AdCallbackhandler;
            Advertisement.Show ("rewardedVideo", options);
        }
    }

    void AdCallbackhandler (ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                // Example: with a reward of 100 and a stored sum of 250, the sum becomes 350 and
                // the next reward offered is 50.
                PlayerPrefs.SetFloat("levelCurrentSumScore", GameMenu.Instance.rewardVideoScore + PlayerPrefs.GetFloat("levelCurrentSumScore"));
                GameMenu.Instance.rewardVideoScore = GameMenu.Instance.rewardVideoScore / 2;
                startCheckRewardVideoScore();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed: 
                break;
        }
    }

    public void startCheckRewardVideoScore () {
        GameMenu.Instance.checkPlayerLevel();
        currentLevelText.text = PlayerPrefs.GetInt("levelCurrent").ToString();
        nextLevelText.text = (PlayerPrefs.GetInt("levelCurrent") + 1).ToString();
        pointLevelText.text = Mathf.RoundToInt(PlayerPrefs.GetFloat("levelCurrentSumScore")).ToString() + "/" + Mathf.RoundToInt(PlayerPrefs.GetFloat("levelNextScore")).ToString();
        // Fraction of the way to the next level; 350 of 500 gives 0.7, shown as "%70.0".
        float to = PlayerPrefs.GetFloat("levelCurrentSumScore") / PlayerPrefs.GetFloat("levelNextScore");
        float times = 0f;
        // Only rising progress is animated; a lower target snaps with zero duration.
        if (levelSlider.value < to) {
            times = 1.1f;
        }
        // Stops any running slider tween so a second refresh starts from the current value.
        levelSlider.DOKill();
        levelSlider.DOValue(to, times);
        percentLevelText.text = "%" + (to * 100f).ToString("F1");
    
        rewardScoreText.text = "+" + Mathf.RoundToInt(GameMenu.Instance.rewardVideoScore).ToString();
        // The button is enabled only while a rewarded video is ready to show.
        if (Advertisement.IsReady("rewardedVideo")) {
            rewardScoreButton.interactable = true;
        } else {
            rewardScoreButton.interactable = false;
        }
    }

    public void OpenMenu () {

        // Killing the tween also drops a pending close callback that would otherwise deactivate
        // the board after it reopens.
        canvasGroup.DOKill();
        canvasGroup.DOFade(0, 0);
        canvasGroup.DOFade(1, 0.3f);

        GameMenu.Instance.indicatorCanvas.gameObject.SetActive(false);
        GameMenu.Instance.scoreBoardRectTransform.gameObject.SetActive(false);
        GameMenu.Instance.percentBoardRectTransform.gameObject.SetActive(false);

        if (GameMenu.Instance.gameType == 2) {
            percentPanel.gameObject.SetActive(true);
        } else {
            percentPanel.gameObject.SetActive(false);
        }

        if (GameMenu.Instance.gameType == 3) {
            teamRectTransform.gameObject.SetActive(true);
        } else {
            teamRectTransform.gameObject.SetActive(false);
        }

        startCheckRewardVideoScore();
        
        gameObject.SetActive(true);
    }

    public void CloseMenu () {
        // Before the game has started, the board ignores close requests.
        if (!GameMenu.Instance.isStartGame) {
            return;
        }

        canvasGroup.DOKill();
        canvasGroup.DOFade(1, 0);
        // The HUD is restored only after the fade ends; gameType 2 gets the percent board, and
        // every other type gets the score board.
        canvasGroup.DOFade(0, 0.3f).OnComplete(()=> {
            GameMenu.Instance.indicatorCanvas.gameObject.SetActive(true);
            if (GameMenu.Instance.gameType == 2) {
                GameMenu.Instance.percentBoardRectTransform.gameObject.SetActive(true);
            } else {
                GameMenu.Instance.scoreBoardRectTransform.gameObject.SetActive(true);
            }
            gameObject.SetActive(false);
        });
        
    }

    /// <summary>
    /// Runs the parameterless OpenMenu after waitTime seconds through MonoBehaviour.Invoke.
    /// </summary>
    public void OpenMenu (float waitTime) {
        Invoke("OpenMenu", waitTime);
    }

    public void CloseMenu (float waitTime) {
        Invoke("CloseMenu", waitTime);
    }

}

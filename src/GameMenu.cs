/*
 * Runs one timed round. OpenMenu shows the percent board for game type 2 and the score board
 * otherwise, then schedules gameDone after that type's round time. gameDone counts the finished
 * game in PlayerPrefs and opens BoardMenu with its game-done part. checkPlayerLevel separately
 * turns the saved score sum into levels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMenu : MonoBehaviour
{
    public static GameMenu Instance;

    public Canvas indicatorCanvas;
    public RectTransform scoreBoardRectTransform;
    public RectTransform percentBoardRectTransform;

    public int gameType;
    public bool isStartGame;
    public bool isGameDone;
    public float rewardVideoScore = 40f;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // The menu hides itself on its first frame and stays hidden until OpenMenu shows it again.
        gameObject.SetActive(false);
    }

    // Level 1 needs 100 points, each next level 100 more.
    float levelScore(int level)
    {
        return level * 100f;
    }

    public void checkPlayerLevel()
    {
        if (!PlayerPrefs.HasKey("levelCurrent"))
        {
            PlayerPrefs.SetInt("levelCurrent", 1);
            PlayerPrefs.SetFloat("levelNextScore", levelScore(1));
        }
        // Surplus score carries over. A sum of 250 at level 1 becomes 150 at level 2, with 200
        // needed next.
        while (PlayerPrefs.GetFloat("levelCurrentSumScore") >= PlayerPrefs.GetFloat("levelNextScore"))
        {
            PlayerPrefs.SetFloat("levelCurrentSumScore", PlayerPrefs.GetFloat("levelCurrentSumScore") - PlayerPrefs.GetFloat("levelNextScore"));
            PlayerPrefs.SetInt("levelCurrent", PlayerPrefs.GetInt("levelCurrent") + 1);
            PlayerPrefs.SetFloat("levelNextScore", levelScore(PlayerPrefs.GetInt("levelCurrent")));
        }
        PlayerPrefs.Save();
    }

    public void OpenMenu()
    {
        isStartGame = true;
        isGameDone = false;
        indicatorCanvas.gameObject.SetActive(true);
        percentBoardRectTransform.gameObject.SetActive(gameType == 2);
        scoreBoardRectTransform.gameObject.SetActive(gameType != 2);
        gameObject.SetActive(true);

        // Cancelling first makes a reopen restart the round timer rather than leave a second
        // gameDone pending.
        CancelInvoke("gameDone");
        // The round length in seconds is MainMenu's gameTimeArray entry at this game type.
        Invoke("gameDone", MainMenu.Instance.gameTimeArray[gameType]);
    }
    public void OpenMenu(float waitTime)
    {
        // Invoke by name reaches the OpenMenu that takes no parameter.
        Invoke("OpenMenu", waitTime);
    }

    // The round's time is over: the board opens with its game-done part.
    void gameDone()
    {
        isStartGame = false;
        isGameDone = true;
        PlayerPrefs.SetInt("gameDoneCount", PlayerPrefs.GetInt("gameDoneCount") + 1);
        PlayerPrefs.Save();
        BoardMenu.Instance.gameDoneParent.gameObject.SetActive(true);
        BoardMenu.Instance.OpenMenu();
    }

    // Leaves the finished round by loading the scene again, so every menu starts afresh.
    public void OnClick()
    {
        SceneManager.LoadScene(0);
    }
}

/*
 * Manages the map selection panel: Start initialises its scroller, builds the saved map and hides
 * the panel. checkUpdate replaces the current map object with a fresh instance of the prefab at
 * the PlayerPrefs index mapIndexSelect, after calling Unit.MainReset. The panel fades through its
 * CanvasGroup, killing running fades first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class MapMenu : MonoBehaviour
{
    public static MapMenu Instance;
    public CanvasGroup canvasGroup;

    public FancyScrollView.Example06Scene scroller06Scene;
    public FancyScrollView.Example06ScrollView scroller;

     public Sprite[] mapSpriteArray;
     public GameObject[] mapPrefabArray;
     public GameObject mapGameObject;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        scroller06Scene.start();
        checkUpdate();

        gameObject.SetActive(false);
    }

    public void checkUpdate()
    {
         Destroy(mapGameObject);
         Unit.MainReset();

          // The stored index must lie within mapPrefabArray; a missing key reads as 0 and selects
          // the first prefab.
          mapGameObject = Instantiate(mapPrefabArray[PlayerPrefs.GetInt("mapIndexSelect")]);
          mapGameObject.name = "map"+PlayerPrefs.GetInt("mapIndexSelect");
    }


    public void OpenMenu()
    {
        canvasGroup.DOKill(false);

        canvasGroup.DOFade(0f, 0f);
        canvasGroup.DOFade(1f, 0.3f);

        SA.Analytics.Google.Manager.Client.SendScreenHit("map");

        // The scroller is moved to the saved position before the panel becomes visible.
        scroller.UpdateSelection(PlayerPrefs.GetInt("mapScrollerIndex"));
      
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

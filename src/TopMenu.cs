/*
 * Routes the Escape key across menus: each press acts on the first match in a fixed priority,
 * advancing a finished game, ignoring the key while WaitMenu is shown, closing settings, skin, map
 * or shop, opening the quit popup during a game, or quitting from the main menu. Awake activates
 * every listed menu object so their Awake methods run and set Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class TopMenu : MonoBehaviour
{
    public static TopMenu Instance;
    public GameObject[] menuGameObjectArr;

    void Awake()
    {
        Instance = this;
        foreach(GameObject go in menuGameObjectArr) go.SetActive(true);
    }
    void Start()
    {
    }
   void Update()
    {
       // GetKeyDown is true only on the frame Escape goes down, so one press acts once.
       if (Input.GetKeyDown(KeyCode.Escape))
       {
             // Order matters: BoardMenu with a finished game is checked first, so Escape there
             // calls GameMenu.OnClick even if other panels are active.
             if(BoardMenu.Instance.gameObject.activeSelf && GameMenu.Instance.isGameDone)
             {
                GameMenu.Instance.OnClick();
             }
             else if(WaitMenu.Instance.gameObject.activeSelf)
             {
                    //Nothing
             }
             else if(SettingsMenu.Instance.gameObject.activeSelf)
             {
                SettingsMenu.Instance.CloseMenu();
             }
             else if(SkinMenu.Instance.gameObject.activeSelf)
             {
                SkinMenu.Instance.CloseMenu();
             }
             else if(MapMenu.Instance.gameObject.activeSelf)
             {
                MapMenu.Instance.CloseMenu();
             }
             else if(ShopMenu.Instance.gameObject.activeSelf)
             {
                ShopMenu.Instance.CloseMenu();
             }
             else if(GameMenu.Instance.gameObject.activeSelf)
             {
                PopupMenu.Instance.OpenMenu();
             }
             else if(MainMenu.Instance.gameObject.activeSelf)
             {
                Application.Quit();
             }
       }
    }

}

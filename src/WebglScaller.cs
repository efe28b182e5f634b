/*
 * Adapts the UI for WebGL, desktop, editor or isFacebookGameroom runs versus other platforms. In
 * the first group, Start centres and resizes the popup, switches the canvas to constant pixel size
 * at half scale, shows webGLMenu and destroys the shop menu and the shop and settings buttons;
 * elsewhere it destroys webGLMenu. The click handlers open the iOS or Android store page, through
 * the page's windowOpen function on WebGL and Application.OpenURL otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class WebglScaller : MonoBehaviour
{

    public Canvas canvas;

    public CanvasScaler canvasScaler;
    public RectTransform popupRectTransform;

    public RectTransform webGLMenu;

    public RectTransform shopMenu;
    public RectTransform shopButton;

    public RectTransform settingsButton;

    public bool isFacebookGameroom;


    void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        if(Application.platform == RuntimePlatform.WebGLPlayer 
        || Application.isEditor
        ||isFacebookGameroom
        ||(Application.platform == RuntimePlatform.WindowsPlayer)
        ||(Application.platform == RuntimePlatform.OSXPlayer))//mac
        {
                popupRectTransform.anchorMin = new Vector2(0.5f,0.5f);
                popupRectTransform.anchorMax = new Vector2(0.5f,0.5f);
                popupRectTransform.pivot = new Vector2(0.5f,0.5f);
                // With the anchors and pivot all at the middle, this gives a fixed 588 by 271 box,
                // centred and raised by 4 units.
                popupRectTransform.sizeDelta = new Vector2(588f,271f);
                popupRectTransform.anchoredPosition3D = new Vector3(0f,4f,0f);
                
                canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;
                // ConstantPixelSize ignores screen resolution, so every UI element draws at half
                // its authored pixel size.
                canvasScaler.scaleFactor = 0.5f;

                webGLMenu.gameObject.SetActive(true);

                Destroy(shopMenu.gameObject);
                Destroy(shopButton.gameObject);
                Destroy(settingsButton.gameObject);
        }
        else
        {
            Destroy(webGLMenu.gameObject);
        }
    }


    public void OnClickIOS()
    {
        if(Application.platform == RuntimePlatform.WebGLPlayer)
        {
            // ExternalCall runs a JavaScript function in the hosting page, which must define
            // windowOpen.
            Application.ExternalCall("windowOpen", "https://itunes.apple.com/us/app/sample-arena-game/id0000000000?ls=1&mt=8");
        }
        else
        {
            Application.OpenURL("https://itunes.apple.com/us/app/sample-arena-game/id0000000000?ls=1&mt=8");
        }


        
    }

    public void OnClickAndroid()
    {
        if(Application.platform == RuntimePlatform.WebGLPlayer)
        {
            Application.ExternalCall("windowOpen", "https://play.google.com/store/apps/details?id=com.example.arenagame");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.arenagame");
        }


    }
}

/*
 * Runs the shop panel: Start wires the remove-ads button to InApp.productButton with its product
 * id and the restore button to InApp.restoreButton, then hides the panel. Opening fades it in and
 * reports a shop screen hit to analytics; closing fades it out and deactivates it when the fade
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class ShopMenu : MonoBehaviour
{
    public static ShopMenu Instance;
    public CanvasGroup canvasGroup;

    public Text[] priceTextArray;

    public Button removeadsButton;
    public Button restorePurchaseButton;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        canvasGroup.DOFade(0f, 0f);


        // Listeners are added in code, so they fire in addition to any set in the Inspector.
        removeadsButton.onClick.AddListener(()=> {
          
            InApp.Instance.productButton("remove_ads_yumyio");

        });

        restorePurchaseButton.onClick.AddListener(()=> {
            InApp.Instance.restoreButton();
        });

        gameObject.SetActive(false);
    }



    public void OpenMenu()
    {
        canvasGroup.DOKill(false);

        canvasGroup.DOFade(0f, 0f);
        canvasGroup.DOFade(1f, 0.3f);
        SA.Analytics.Google.Manager.Client.SendScreenHit("shop");
      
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

/*
 * Holds the name text and icon for the app list, runs an endless punch-scale tween on the icon,
 * forwards clicks to AppList, and stops the rotation while disabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AppListUI : MonoBehaviour {
	public static AppListUI Instance;
	public Text appNameText;
	public RawImage iconImage;
	private Tween tweener;

	// Use this for initialization
	void Awake () {
		Instance = this;
	}

	void Start() {
		tweener = iconImage.transform.DOPunchScale(Vector3.one*0.02f,1.3f,2).SetLoops(-1);
	}

	public void onClick() {
		if(AppList.Instance!=null) {
			AppList.Instance.onClick();
		}
	}

	void OnEnable() {
		tweener.Play();
	}

	void OnDisable() {
		if(AppList.Instance!=null) {
			AppList.Instance.stopChangeApp();
		}
		tweener.Pause();
	}
}

using DG.Tweening;
using UnityEngine;

public class UIScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This is the same endless 2% pulse as the app-list icon. Nothing here pauses or kills it.
		transform.DOPunchScale(Vector3.one*0.02f,1.3f,2).SetLoops(-1);
	}
}

/*
 * Plays a one-shot punch scale on this object through a static instance, which is set only in
 * Start.
 */
using DG.Tweening;
using UnityEngine;

public class StarUIEfect : MonoBehaviour {

	public static StarUIEfect Instance;

	// Use this for initialization
	void Start () {
		Instance = this;
	}

	public void starAnim() {
		transform.DOPunchScale(Vector3.one*0.07f,0.55f,10,1);
	}
}

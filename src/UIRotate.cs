/*
 * Spins the object endlessly around its local Y axis, one turn per time seconds, positive for left
 * and negative for right, pausing while disabled.
 */
using DG.Tweening;
using UnityEngine;

public class UIRotate : MonoBehaviour {
	public DirectionEnum direction;
    private Tweener tween;
    public float time = 0.6f;

    public enum DirectionEnum {
        left,
        right
    }
	// Use this for initialization
	void Start () {
        tween = transform.DOLocalRotate(new Vector3(0,359.999f*(direction==DirectionEnum.left?1:-1),0),time,RotateMode.FastBeyond360).SetLoops(-1,LoopType.Incremental).SetEase(Ease.Linear);
	}

    void OnEnable() {
        tween.Play();
    }

    void OnDisable() {
        tween.Pause();
    }
}

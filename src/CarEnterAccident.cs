/*
 * Pauses the parent Car while units whose parent is named "car" overlap this trigger. It resumes
 * the car after a short random delay once they have left.
 */
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class CarEnterAccident : MonoBehaviour
{
    public Car car;

    private int overlapCount;

    private void Start()
    {
        car = gameObject.GetComponentInParent<Car>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(Tags.Unit) && other.transform.parent.name == "car")
        {
            overlapCount++;
            car.CancelInvoke("carPlay");
            car.tween.Pause();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag(Tags.Unit) && other.transform.parent.name == "car")
        {
            // The car waits until the last overlapping unit has left.
            if (--overlapCount > 0) return;
            car.CancelInvoke("carPlay");
            // Resumes after a random 0.5 to 0.8 s. Cancelling first keeps only one carPlay
            // pending.
            var delay = Random.Range(0.5f, 0.8f);
            car.Invoke("carPlay", delay);
        }
    }
}

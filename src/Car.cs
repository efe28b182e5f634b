/*
 * Drives a car along a path fetched from Traffic using a DOTween path tween, and turns on its Unit
 * collider and physics once the tween starts. Path 0 loops forever right after a short wait. Other
 * paths wait for the game to start, then run once. The shared tween is paused while a
 * player-tagged collider overlaps the car. CarEnterAccident also pauses it and resumes it through
 * the carPlay invoke.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Car : MonoBehaviour
{
    public int waypointIndex;

    public float startDelay;

    /// <summary>
    /// -1 leaves the car stationary, because Start then never builds a tween.
    /// </summary>
    public int startIndex = -1;

    public float speed = 10f;

    public bool isAir;

    public Unit unit;

    public Tween tween;

    private bool isPlay = true;

    // Use this for initialization
    private IEnumerator Start()
    {
        // The object is named after its start index, for example "3".
        name = startIndex.ToString();

        if (!unit)
        {
            unit = gameObject.GetComponent<Unit>();
        }


        if (startIndex != -1)
        {
            yield return new WaitForSeconds(0.05f);

            var pathVectorArray = Traffic.Instance.getPath(waypointIndex, startIndex);

            // Path 0 starts without waiting for the game menu and restarts from its first point on
            // every loop.
            if (waypointIndex == 0)
            {
                transform.position = pathVectorArray[0];
                // SetSpeedBased treats speed as units per second rather than a duration, so a
                // 50-unit path at speed 10 takes 5 seconds per lap.
                tween = transform.DOPath(pathVectorArray, speed)
                    .SetSpeedBased()
                    .SetLookAt(0.001f)
                    .SetEase(Ease.Linear)
                    .SetLoops(-1, LoopType.Restart)
                    .OnStart(() =>
                    {
                        unit.boxCollider.enabled = true;
                        unit.rigidbody.isKinematic = false;
                    });
            }
            else
            {
                // Polls every 0.3 s until a GameMenu exists and reports that the game has started.
                while (!GameMenu.Instance || GameMenu.Instance.isStartGame == false)
                {
                    yield return new WaitForSeconds(0.3f);
                }

                yield return new WaitForSeconds(startDelay);

                transform.position = pathVectorArray[0];

                tween = transform.DOPath(pathVectorArray, speed, PathType.Linear)
                    .SetSpeedBased()
                    .SetLookAt(0.001f)
                    .SetEase(Ease.Linear)
                    .OnStart(() =>
                    {
                        // Air cars stay without collision and physics until their path completes.
                        if (!isAir)
                        {
                            unit.boxCollider.enabled = true;
                            unit.rigidbody.isKinematic = false;
                        }
                    }).OnComplete(() =>
                    {
                        // Releases all rigidbody position and rotation locks once the single run
                        // ends.
                        unit.rigidbody.constraints = RigidbodyConstraints.None;

                        if (isAir)
                        {
                            unit.boxCollider.enabled = true;
                            unit.rigidbody.isKinematic = false;

                            // On map 1, air cars on paths 3 or 4 are turned to face 180 degrees
                            // about Y when the path ends.
                            if (PlayerPrefs.GetInt("mapIndexSelect") == 1)
                            {
                                if (waypointIndex == 3 || waypointIndex == 4)
                                {
                                    transform.eulerAngles = new Vector3(0, 180, 0);
                                }
                            }
                        }
                    });
            }
        }
    }

    private void OnDestroy()
    {
        tween.Kill();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isPlay && other.CompareTag(Tags.player))
        {
            // Only reacts while the car is above y = -1.
            if (-1 < transform.position.y)
            {
                isPlay = false;
                // Cancels any resume scheduled by CarEnterAccident, so the car cannot restart
                // while the player is still inside.
                CancelInvoke("carPlay");
                tween.Pause();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (!isPlay && other.CompareTag(Tags.player))
        {
            if (-1 < transform.position.y)
            {
                isPlay = true;

                // Resumes at once, without the random delay that CarEnterAccident uses.
                tween.Play();
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke and CancelInvoke, mainly from CarEnterAccident.
    /// </summary>
    private void carPlay()
    {
        tween.Play();
    }
}

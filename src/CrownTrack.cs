/*
 * Keeps this object floating above the hole at index playerUniqID and scales it with that hole.
 */
using UnityEngine;

public class CrownTrack : MonoBehaviour
{
    private Vector3 velocity = Vector3.zero;

    public int playerUniqID = -1;

    private void Start()
    {
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        // Does nothing while the index is -1 or past the end of Hole.InstanceArray.
        if (-1 < playerUniqID && playerUniqID < Hole.InstanceArray.Count)
        {
            var scale = Hole.InstanceArray[playerUniqID].transform.localScale.x;

            transform.localScale = Vector3.one * 2.3f * scale;

            var pos = Hole.InstanceArray[playerUniqID].transform.position;

            // Height grows with hole scale, so a scale of 2 gives y = 3.6. SmoothDamp eases toward
            // the target over about one fixed timestep.
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(pos.x, 3f + scale * 0.3f, pos.z), ref velocity, Time.fixedDeltaTime);
        }
    }
}

/*
 * Switches on the disabled Unit component of any unit-tagged object that enters this trigger.
 */
using UnityEngine;

public class EnableController : MonoBehaviour {

    // Use this for initialization
    void Start () {
    
    }
    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag(Tags.Unit)&&!other.GetComponent<Unit>().enabled)
        {
            other.GetComponent<Unit>().enabled = true;
        }
    }

}

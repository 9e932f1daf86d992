/*
 * Reports each waypoint trigger this object stays in to the ZoneManager two levels above that
 * waypoint.
 */
using UnityEngine;

public class ZoneTracker : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {
        if(other.tag == "Waypoint")
        {
           other.transform.parent.parent.GetComponent<ZoneManager>().AddPassed(other.gameObject);
        }
    }
}

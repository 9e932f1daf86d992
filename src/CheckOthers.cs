/*
 * On enable, scans all "Waypoint" objects; if any Decor-zone waypoint lies inside this collider's
 * bounds, it hides the child "Object" mesh and sets flagInZone.
 */
using UnityEngine;

public class CheckOthers : MonoBehaviour {
	
	bool flagInZone;

	void OnEnable () {

		foreach (GameObject wp in GameObject.FindGameObjectsWithTag("Waypoint"))
		{

			// Each waypoint must sit two levels below an object with a ZoneManager.
			if(wp.transform.parent.parent.GetComponent<ZoneManager>().ZoneType == ZoneManager.ZoneTypes.Decor)
			{

				if(GetComponent<Collider>().bounds.Contains(wp.transform.position))
				{

					if(transform.FindChild("Object") != null)
					{
						transform.FindChild("Object").GetComponent<MeshRenderer>().enabled = false;
					}

					flagInZone = true;

				}

			}

		}


	
	}

}

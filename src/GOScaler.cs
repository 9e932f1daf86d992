/*
 * Pulses the x and z scale of a ride-mode special zone while a car is inside and the zone is
 * neither completed nor failed. Otherwise it restores unit scale.
 */
using UnityEngine;

public class GOScaler : MonoBehaviour
{
    float value = .05f;

    void Update()
    {
        if (GetComponent<ZoneManager>() && GetComponent<ZoneManager>().ZoneType == ZoneManager.ZoneTypes.RideModeSpecialZone)
        {
            if (GetComponent<ZoneManager>().isCarInZone && !GetComponent<ZoneManager>().isCompleted && !GetComponent<ZoneManager>().isFailed)
            {
                // PingPong keeps the offset within 0 to 0.05, so x and z sweep from 1 to 1.05 over
                // 0.3 seconds each way.
                transform.localScale = new Vector3(1 + Mathf.PingPong(Time.time / 6, value), transform.localScale.y, 1 + Mathf.PingPong(Time.time / 6, value));
            }
            else
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }
}

using UnityEngine;

public class DriftControl : MonoBehaviour
{
    /// <summary>
    /// True while the car moves faster than 5 and more than 20 degrees away from where it points.
    /// </summary>
    public bool isDrifting
    {
        get
        {
            Vector3 velocity = GetComponent<Rigidbody>().velocity;
            return velocity.magnitude > 5f && Vector3.Angle(velocity, transform.forward) > 20f;
        }
    }
}

/*
 * After each frame's movement, moves this object under Car on x and z while keeping its own
 * height.
 */
using UnityEngine;

public class ShadowFollowCar : MonoBehaviour
{
    public GameObject Car;

    void LateUpdate()
    {
        if (Car == null)
            return;
        Vector3 car = Car.transform.position;
        transform.position = new Vector3(car.x, transform.position.y, car.z);
    }
}

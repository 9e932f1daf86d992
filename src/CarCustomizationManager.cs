/*
 * Turns off kinematic mode on the attached Rigidbody, so physics moves the car.
 */
using UnityEngine;

public class CarCustomizationManager : MonoBehaviour
{
    public void EnablePhysic()
    {
        GetComponent<Rigidbody>().isKinematic = false;
        InterfaceScript.Log("[CarCustomizationManager] Araba fiziği açıldı.");
    }
}

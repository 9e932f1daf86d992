using UnityEngine;

/// <summary>
/// The menu pose is the one the camera has when it wakes. Following keeps the camera at offset in
/// the target's own frame (behind and above it), looking the way the target points.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public static CameraManager instance;
    public Vector3 offset = new Vector3(0f, 5f, -10f);

    GameObject target;
    bool following;
    Vector3 menuPosition;
    Quaternion menuRotation;

    void Awake()
    {
        instance = this;
        menuPosition = transform.position;
        menuRotation = transform.rotation;
    }

    public void InterfaceMode()
    {
        target = null;
        following = false;
        transform.position = menuPosition;
        transform.rotation = menuRotation;
        InterfaceScript.Log("[CameraManager] Menü görünümüne dönüldü.");
    }

    public void SetupMissionModeCamera(GameObject aTarget)
    {
        target = aTarget;
    }

    public void StartScene()
    {
        following = true;
        InterfaceScript.Log("[CameraManager] Kamera arabayı takip ediyor.");
    }

    void LateUpdate()
    {
        if (!following || target == null)
            return;
        transform.position = target.transform.position + target.transform.TransformDirection(offset);
        transform.rotation = target.transform.rotation;
    }
}

using UnityEngine;

/// <summary>
/// Holds the car models (prefabs). The chosen one stays static, so it outlives scene loads.
/// </summary>
public class CarManager : MonoBehaviour
{
    public GameObject[] CarModels;

    public static GameObject CurrentCarModel;

    void Awake()
    {
        if (CurrentCarModel == null && CarModels.Length > 0)
        {
            CurrentCarModel = CarModels[0];
        }
    }
}

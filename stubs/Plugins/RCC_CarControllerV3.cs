// Stand-in for the RCC car physics controller: only the engine switch is kept.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool engineRunning;

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }
}

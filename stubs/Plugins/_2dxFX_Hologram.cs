// Stand-in for the 2DxFX hologram shader effect: a plain component that draws nothing.
using UnityEngine;

public class _2dxFX_Hologram : MonoBehaviour
{
}

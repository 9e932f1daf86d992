/*
 * Empty component; attaching it to an object adds no behavior.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TestCarPanel : MonoBehaviour
{
}

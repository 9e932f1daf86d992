/*
 * Component with an empty body; it adds nothing to its object.
 */
using UnityEngine;

public class TestInAppScript : MonoBehaviour
{
}

/*
 * Enables this component while any camera renders its object, and disables it otherwise.
 */
using UnityEngine;

public class VisibleControl : MonoBehaviour {
	
	void OnBecameVisible()
	{
		this.enabled = true;
	}
	
	void OnBecameInvisible()
	{
		this.enabled = false;
	}
}

/*
 * Each frame, also in the editor, sets this RectTransform's height from its child count.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ContentSetSizeVertical : MonoBehaviour {

	public float OffsetSize;
	public float Spacing;
	float ItemSize;

	public float ScreenRatio = 10.6f;

	void Update ()
	{

		// Example: a 1060 px tall screen with ratio 10.6 gives 100 px items.
		ItemSize = Screen.height / ScreenRatio;

		GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, transform.childCount * ItemSize  + Spacing*ItemSize+OffsetSize);

	}

}

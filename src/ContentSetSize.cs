/*
 * Each frame, also in the editor, sets this RectTransform's width to fit its children.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ContentSetSize : MonoBehaviour {

	public float OffsetSize;
	public float Spacing;
	float ItemSize;
	public float ScreenRatio = 10.6f;

	void Update ()
	{

		ItemSize = Screen.width / ScreenRatio;

		// Example: 5 children, item size 100, Spacing 0.5 and OffsetSize 20 give a width of 570.
		GetComponent<RectTransform> ().sizeDelta = new Vector2 ( transform.childCount * ItemSize + Spacing*ItemSize+OffsetSize,0);

	}

}

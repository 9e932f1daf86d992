/*
 * Shows one text tooltip at a given world position plus a fixed offset, and hides it by
 * deactivating its own game object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions
{
	[AddComponentMenu("UI/Extensions/Bound Tooltip/Tooltip Item")]
	public class BoundTooltipItem : MonoBehaviour {
		public Text TooltipText;
		public Vector3 ToolTipOffset;

		public bool IsActive
		{ 
			get {
				return gameObject.activeSelf; 
			} 
		} 

		/// <summary>
		/// Set to the most recent instance that ran Awake. When it is null, the Instance property
		/// falls back to a scene search.
		/// </summary>
		static BoundTooltipItem instance;

		void Awake() {
			instance = this;
			if (!TooltipText) {
				TooltipText = this.GetComponentInChildren<Text>();
			}

			HideTooltip ();
		}
		public static BoundTooltipItem Instance
		{ 
			get {
				if (instance == null) {
					instance = FindObjectOfType<BoundTooltipItem>();
				}
				return instance; 
			} 
		} 

		public void ShowTooltip(string text, Vector3 pos)
		{
			// The text is assigned only when it differs, so repeated calls with the same string
			// leave the Text component untouched.
			if (TooltipText.text != text) {
				TooltipText.text = text;
			}

			transform.position = pos + ToolTipOffset;

			gameObject.SetActive(true);
		}
		public void HideTooltip()
		{
			gameObject.SetActive(false);
		}
	}
}

/*
 * Builds a row of UI icons, one for each zone of the current track's MissionModeManager, and
 * animates them as zones are reached and finished. OnEnable clears the existing children and
 * instantiates SampleZone once per zone, in zone order. Each icon takes its sprite from the zone's
 * shape and its tint from the zone's normal colour. ChangeCurrent starts a looping pulse on one
 * icon. ChangeColors fades an icon to the completed or failed colour, shrinks it back and advances
 * the parent ScrollSnap. Both methods map a 1-based value to a child index and read AllZones at
 * that same index, so child order must match AllZones.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoneShapeManager : MonoBehaviour
{
    /// <summary>
    /// Cached from the track in OnEnable. ChangeColors reads it at the same index as the icon child
    /// it animates.
    /// </summary>
    ZoneManager[] AllZones ;
    public GameObject SampleZone;

    public Sprite Zone90;
    public Sprite Zone180;
    public Sprite Zone360;
    public Sprite ZoneS;
    public Sprite ZoneBoxes;
    void OnEnable()
    {
        // If the current track has no MissionModeManager, the existing icons and the cached
        // AllZones are left as they were.
        if(BuildsManager.CurrentTrack.GetComponent<MissionModeManager>())
        {
            AllZones = BuildsManager.CurrentTrack.GetComponent<MissionModeManager>().AllZones;
            // The old icons are destroyed so that each time the object is enabled, the row is
            // rebuilt from the current zone list.
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }

            foreach (ZoneManager child in AllZones)
            {
                // A zone with shape None keeps the sample's own sprite.
                switch (child.ZoneShape.ToString())
                {
                    // The switch compares the enum's name string. Each case names the new icon
                    // after the shape and scales its Image child to 0.7, the same rest size that
                    // ChangeColors shrinks back to.
                    case "Zone90":
                        GameObject z90 = Instantiate(SampleZone);
                        z90.name = "Zone90";
                        z90.GetComponentInChildren<Image>().sprite = Zone90;
                        z90.GetComponentInChildren<Image>().color = child.NormalColor;
                        z90.transform.FindChild("Image").localScale = new Vector3(0.7f, 0.7f, 0.7f);
                        // Assigning the parent keeps the icon's world position. Icons are appended
                        // in the order of AllZones.
                        z90.transform.parent = transform;
                        break;
                    case "Zone180":
                        GameObject z180 = Instantiate(SampleZone);
                        z180.name = "Zone180";
                        z180.GetComponentInChildren<Image>().sprite = Zone180;
						z180.GetComponentInChildren<Image>().color = child.NormalColor;
                        z180.transform.FindChild("Image").localScale = new Vector3(0.7f, 0.7f, 0.7f);
                        z180.transform.parent = transform;

                        break;
                    case "Zone360":
                        GameObject z360 = Instantiate(SampleZone);
                        z360.name = "Zone360";
                        z360.GetComponentInChildren<Image>().sprite = Zone360;
						z360.GetComponentInChildren<Image>().color = child.NormalColor;
						z360.transform.FindChild("Image").localScale = new Vector3(0.7f, 0.7f, 0.7f);
						z360.transform.parent = transform;
                        break;
                    case "ZoneS":
                        GameObject zS = Instantiate(SampleZone);
                        zS.name = "ZoneS";
                        zS.GetComponentInChildren<Image>().sprite = ZoneS;
						zS.GetComponentInChildren<Image>().color = child.NormalColor;
						zS.transform.FindChild("Image").localScale = new Vector3(0.7f, 0.7f, 0.7f);
						zS.transform.parent = transform;
                        break;
                    case "ZoneBoxes":
                        GameObject zBoxes = Instantiate(SampleZone);
                        zBoxes.name = "ZoneBoxes";
                        zBoxes.GetComponentInChildren<Image>().sprite = ZoneBoxes;
						zBoxes.GetComponentInChildren<Image>().color = child.NormalColor;
						zBoxes.transform.FindChild("Image").localScale = new Vector3(0.7f, 0.7f, 0.7f);
						zBoxes.transform.parent = transform;
                        break;
                    default:
                        GameObject zNone = Instantiate(SampleZone);
                        zNone.name = "None";
                        zNone.GetComponentInChildren<Image>().color = child.NormalColor;
                        zNone.transform.FindChild("Image").localScale = new Vector3(0.7f, 0.7f, 0.7f);
                        zNone.transform.parent = transform;
                        break;
                }
            }
        }
   
    }

    public void ChangeColors(int val)
    {
        // Accepts values from 0 to the child count. Both 0 and 1 map to the first icon, and any
        // other n maps to index n - 1; for example, 3 gives index 2.
        if (val >= 0 && val <= transform.childCount)
        {
            int newval = val == 0 ? 0 : val - 1;
            GameObject child = transform.GetChild(newval).FindChild("Image").gameObject;

            // Completed takes precedence over failed. If the zone is neither, only the alpha and
            // scale tweens run and the colour is left alone.
            if (AllZones[newval].isCompleted)
            {
                child.GetComponent<XTweenColor>().from = AllZones[newval].NormalColor;
                child.GetComponent<XTweenColor>().to = AllZones[newval].CompletedColor;
                child.GetComponent<XTweenColor>().enabled = true;
            }
            else if (AllZones[newval].isFailed)
            {
                child.GetComponent<XTweenColor>().from = AllZones[newval].NormalColor;
                child.GetComponent<XTweenColor>().to = AllZones[newval].FailedColor;
                child.GetComponent<XTweenColor>().enabled = true;
            }

            // The scale tween is switched off, given new settings and switched back on. It now
            // plays once from 1 to 0.7 over 0.3 seconds, in place of the loop set by
            // ChangeCurrent.
            child.GetComponent<XTweenAlpha>().enabled = true;
            child.GetComponent<XTweenScale>().enabled = false;
            child.GetComponent<XTweenScale>().playStyle = XTweener.Style.Once;
            child.GetComponent<XTweenScale>().from = new Vector3(1.0f, 1.0f, 1.0f);
            child.GetComponent<XTweenScale>().to = new Vector3(0.7f, 0.7f, 0.7f);
            child.GetComponent<XTweenScale>().duration = 0.3f;
            child.GetComponent<XTweenScale>().enabled = true;

            // The ScrollSnap two levels up moves to its next screen for every index except the
            // first.
            if (newval != 0)
            {
                transform.parent.parent.GetComponent<UnityEngine.UI.Extensions.ScrollSnap>().NextScreen();
            }
        }
    }

    public void ChangeCurrent(int val)
    {
        if (val >= 0 && val <= transform.childCount)
        {
            // Uses the same value-to-index mapping as ChangeColors.
            int newval = val == 0 ? 0 : val - 1;
            GameObject child = transform.GetChild(newval).FindChild("Image").gameObject;

            // Configures a looping scale tween between 1 and 1.1 with a 0.3-second duration,
            // switching it off while the settings change.
            child.GetComponent<XTweenScale>().enabled = false;
            child.GetComponent<XTweenScale>().playStyle = XTweener.Style.Loop;
            child.GetComponent<XTweenScale>().from = new Vector3(1.0f, 1.0f, 1.0f);
            child.GetComponent<XTweenScale>().to = new Vector3(1.1f, 1.1f, 1.1f);
            child.GetComponent<XTweenScale>().duration = 0.3f;
            child.GetComponent<XTweenScale>().enabled = true;
        }
    }
}

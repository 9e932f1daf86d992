/*
 * Shows the saved sound, music, graphics and steering settings as on/off button pairs and writes a
 * player's choice back to the saved data. When the panel is enabled, it hides its children and the
 * toggle objects. A coroutine then reveals each section in turn, choosing which button of each
 * pair to show from the current Data values. OnButton updates Data, applies the change through
 * AudioManager or Options, and saves UserData. The sound and music cases call AM, which is only
 * set in OnEnable, so they need an audio manager to have been found there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Racer;

public class SettingsPanel : MonoBehaviour
{
    public GameObject MusicSettings;
    public GameObject GameSoundButtonOff, GameSoundButtonOn, GameEffectOff, GameEffectOn;
    public GameObject GraphicsPanel, GraphicsOff, GraphicsOn;
    public GameObject SteeringPanel, TouchControlOff, TouchControlOn, GyroscopeOff, GyroscopeOn;
    public GameObject SettingsPanelBackButton;
    public enum InputControls
    {
        WheelLeftPedalsRight, WheelRightPedalsLeft, Gyroscope, None
    }
    /// <summary>
    /// Static, so the last choice is shared by every instance and kept between panel openings;
    /// OnButton sets it and stores its name in Data.controlType.
    /// </summary>
    public static InputControls InputControl = InputControls.WheelLeftPedalsRight;
    AudioManager AM;

    /// <summary>
    /// Delay in seconds between revealed sections; with three pauses the back button appears about
    /// 0.15 s after enabling.
    /// </summary>
    private float waitTime = 0.05f;

    void OnEnable()
    {
        InterfaceScript.Log("[SettingsPanel] SettingsPanel açıldı.");
        GoogleAnalytics.Client.SendScreenHit("SettingsPanel");
        // Everything starts hidden so PanelSequence can reveal sections one at a time each time
        // the panel opens. The toggle objects are switched off on their own line, which covers
        // them even if they are not direct children.
        foreach (Transform child in transform)
            child.gameObject.SetActive(false);
        GameSoundButtonOff.SetActive(false); GameSoundButtonOn.SetActive(false); GameEffectOff.SetActive(false); GameEffectOn.SetActive(false); GraphicsOff.SetActive(false); GraphicsOn.SetActive(false); TouchControlOff.SetActive(false); TouchControlOn.SetActive(false); GyroscopeOff.SetActive(false); GyroscopeOn.SetActive(false);
        StartCoroutine(PanelSequence());
        if (Scripts.audioManager != null)
            AM = Scripts.audioManager;
    }

    public void OnButton(string aButtonName)
    {
        InterfaceScript.Log("[SettingsPanel] OnButton ile tetiklenen düğme: " + aButtonName);
        // Each case sets the opposite of the pressed button's name. For example,
        // "GameSoundButtonOn" mutes SFX and stores sfx = false, so the next PanelSequence shows
        // GameSoundButtonOff. Names with no matching case do nothing.
        switch (aButtonName)
        {
            case "GameSoundButtonOn":
                AM.MuteSFX(true); Data.sfx = false; UserData.Save();
                break;
            case "GameSoundButtonOff":
                AM.MuteSFX(false); Data.sfx = true; UserData.Save();
                break;
            // The "Effects" names drive music muting and Data.music, which PanelSequence shows
            // through GameEffectOn and GameEffectOff.
            case "EffectsOn":
                AM.MuteMusic(true); Data.music = false; UserData.Save();
                break;
            case "EffectsOff":
                AM.MuteMusic(false); Data.music = true; UserData.Save();
                break;
            // Storing "Fantastic" makes PanelSequence show GraphicsOn, and storing "Simple" makes
            // it show GraphicsOff.
            case "GraphicsOff":
                Data.quality = "Fantastic"; Options.SetVisuals(); UserData.Save();
                break;
            case "GraphicsOn":
                Data.quality = "Simple"; Options.SetVisuals(); UserData.Save();
                break;
            // These cases only switch between WheelLeftPedalsRight and Gyroscope;
            // WheelRightPedalsLeft is never chosen here.
            case "TouchControlOff":
                InputControl = InputControls.WheelLeftPedalsRight; Data.controlType = InputControl.ToString(); Options.SetInputControls(); UserData.Save();
                break;
            case "TouchControlOn":
                InputControl = InputControls.Gyroscope; Data.controlType = InputControl.ToString(); Options.SetInputControls(); UserData.Save();
                break;
            case "GyroscopeOff":
                InputControl = InputControls.Gyroscope; Data.controlType = InputControl.ToString(); Options.SetInputControls(); UserData.Save();
                break;
            case "GyroscopeOn":
                InputControl = InputControls.WheelLeftPedalsRight; Data.controlType = InputControl.ToString(); Options.SetInputControls(); UserData.Save();
                break;
        }
    }

    IEnumerator PanelSequence()
    {
        InterfaceScript.Log("[SettingsPanel] Sırayla ögeler ekleniyor.");

        MusicSettings.SetActive(true);
        // Each Off button is derived from its On partner's activeSelf, so exactly one of each pair
        // is visible.
        GameSoundButtonOn.SetActive(Data.sfx);
        GameSoundButtonOff.SetActive(!GameSoundButtonOn.activeSelf);
        GameEffectOn.SetActive(Data.music);
        GameEffectOff.SetActive(!GameEffectOn.activeSelf);
        yield return new WaitForSeconds(waitTime);
        GraphicsPanel.SetActive(true);
        // Any stored quality other than "Fantastic", including an unknown one, shows GraphicsOff.
        switch (Data.quality)
        {
            case "Fantastic":
                GraphicsOn.SetActive(true);
                GraphicsOff.SetActive(!GraphicsOn.activeSelf);
                break;
            case "Simple":
                GraphicsOn.SetActive(false);
                GraphicsOff.SetActive(!GraphicsOn.activeSelf);
                break;
            default:
                GraphicsOn.SetActive(false);
                GraphicsOff.SetActive(!GraphicsOn.activeSelf);
                break;
        }
        yield return new WaitForSeconds(waitTime);
        SteeringPanel.SetActive(true);
        // Only "Gyroscope" shows the gyroscope as on; both wheel layouts and any unknown value
        // show touch control as on.
        switch (Data.controlType)
        {
            case "WheelLeftPedalsRight":
                GyroscopeOn.SetActive(false);
                GyroscopeOff.SetActive(!GyroscopeOn.activeSelf);
                TouchControlOn.SetActive(true);
                TouchControlOff.SetActive(!TouchControlOn.activeSelf);
                break;
            case "WheelRightPedalsLeft":
                GyroscopeOn.SetActive(false);
                GyroscopeOff.SetActive(!GyroscopeOn.activeSelf);
                TouchControlOn.SetActive(true);
                TouchControlOff.SetActive(!TouchControlOn.activeSelf);
                break;
            case "Gyroscope":
                GyroscopeOn.SetActive(true);
                GyroscopeOff.SetActive(!GyroscopeOn.activeSelf);
                TouchControlOn.SetActive(false);
                TouchControlOff.SetActive(!TouchControlOn.activeSelf);
                break;
            default:
                GyroscopeOn.SetActive(false);
                GyroscopeOff.SetActive(!GyroscopeOn.activeSelf);
                TouchControlOn.SetActive(true);
                TouchControlOff.SetActive(!TouchControlOn.activeSelf);
                break;
        }
        yield return new WaitForSeconds(waitTime);
        SettingsPanelBackButton.SetActive(true);
    }
    public void SetInputController()
    { }
}

using System;
using UnityEngine;

namespace Racer
{
    public static class Options
    {
        /// <summary>
        /// Sets the quality level named by Data.quality (an unknown name changes nothing).
        /// </summary>
        public static void SetVisuals()
        {
            int level = Array.IndexOf(QualitySettings.names, Data.quality);
            if (level >= 0)
                QualitySettings.SetQualityLevel(level, true);
            InterfaceScript.Log("[Options] Grafik kalitesi: " + Data.quality);
        }

        /// <summary>
        /// Data.controlType names a SettingsPanel.InputControls value; an unknown one gives
        /// WheelLeftPedalsRight. Only Gyroscope turns the gyroscope on.
        /// </summary>
        public static void SetInputControls()
        {
            SettingsPanel.InputControls control;
            if (!Enum.TryParse(Data.controlType, out control) || !Enum.IsDefined(typeof(SettingsPanel.InputControls), control))
                control = SettingsPanel.InputControls.WheelLeftPedalsRight;
            SettingsPanel.InputControl = control;
            Input.gyro.enabled = control == SettingsPanel.InputControls.Gyroscope;
            InterfaceScript.Log("[Options] Kontrol tipi: " + control);
        }
    }
}

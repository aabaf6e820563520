/*
 * Keeps the sensitivity slider and handedness dropdown in step with the values
 * ApplicationController stores. UpdateSettings reads the stored values into the controls, and
 * SaveSettings writes them back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour
{
    private static SettingsController _settingsController;

    public Slider sensitivitySlider;
    public Dropdown handedDropdown;

    public static void SettingsUpdate()
    {
        _settingsController.UpdateSettings();
    }

    public void SaveSettings()
    {
        // The dropdown index is cast straight to Enums.Handed, so the option order must match the
        // enum order.
        ApplicationController.SetSettings(sensitivitySlider.value, (Enums.Handed)handedDropdown.value);
    }

    public void UpdateSettings()
    {
        sensitivitySlider.value = ApplicationController.SafeSensitivity;
        handedDropdown.value = (int)ApplicationController.SafeHanded;
    }

    void Awake()
    {
        _settingsController = this;

        UpdateSettings();
    }

    void OnDestroy()
    {
        if (_settingsController != null) {
            _settingsController = null;
        }
    }


}

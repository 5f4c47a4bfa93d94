using UnityEngine;

/// <summary>
/// Screen size and sleep settings for the device.
/// </summary>
[System.Serializable]
public class ScreenSetting
{
    /// <summary>
    /// Sets the resolution to the current screen size divided by divide.
    /// </summary>
    public void ResolutionSetting(int divide, bool isFullScreen)
    {
        Screen.SetResolution(Screen.width / divide, Screen.height / divide, isFullScreen);
    }

    /// <summary>
    /// true keeps the screen awake; false hands sleep back to the system setting.
    /// </summary>
    public void SleepTimeoutSetting(bool isNeverSleep)
    {
        Screen.sleepTimeout = isNeverSleep ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
    }
}

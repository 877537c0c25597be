using UnityEngine;

/// <summary>Helper <c>Platform</c> that tells what the device can do</summary>
/// <remarks>Detected from the device that the engine reports (<see cref="detectPlatform"/>).</remarks>
public class Platform
{
    #region Variables
    private static bool detected = false;
    private static bool isMobile;
    private static bool hasCamera;
    private static bool isTablet;
    private static bool isMultiTouch;
    #endregion

    /// <summary>
    /// Detects the platform from the device that the engine reports
    /// </summary>
    public static void detectPlatform()
    {
        RuntimePlatform platform = Application.platform;
        isMobile = platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        hasCamera = WebCamTexture.devices != null && WebCamTexture.devices.Length > 0;
        isMultiTouch = Input.multiTouchEnabled;

        // A tablet is a mobile device whose screen is at least 6 inches across
        float dpi = Screen.dpi > 0 ? Screen.dpi : 160f;
        float inches = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / dpi;
        isTablet = isMobile && inches >= 6f;

        detected = true;
    }

    /// <summary>
    /// Whether augmented reality can be used: a mobile device with a camera
    /// </summary>
    public static bool AR()
    {
        check();
        return isMobile && hasCamera;
    }

    /// <summary>
    /// Whether the device is a tablet
    /// </summary>
    public static bool Tablet()
    {
        check();
        return isTablet;
    }

    /// <summary>
    /// Whether the device has a multi-touch screen
    /// </summary>
    public static bool MultiTouch()
    {
        check();
        return isMultiTouch;
    }

    private static void check()
    {
        if (!detected)
            detectPlatform();
    }
}

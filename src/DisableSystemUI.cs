/*
 * Offers a static method that returns at once on any platform except Android.
 */
using UnityEngine;

public class DisableSystemUI
{
    
    public static void DisableNavUI()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
    }
    
}

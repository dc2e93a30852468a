using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine;

/// <summary>
/// Fisher–Yates shuffle that draws its random bytes from a cryptographic generator.
/// </summary>
public static class Util
{
    // shuffle list
    public static void Shuffle<T>(this IList<T> list)
    {
        RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
        int n = list.Count;

        while (n > 1)
        {
            byte[] box = new byte[1];

            // Rejection sampling: bytes at or above n × (255 / n) are discarded so that k = byte %
            // n has no modulo bias. One byte limits the list to 255 items; with more, n × (255 /
            // n) is 0 and the loop never ends.
            do provider.GetBytes(box);
            while (!(box[0] < n * (byte.MaxValue / n)));

            int k = box[0] % n;
            n--;
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    /// <summary>
    /// Pins the screen to the current physical orientation; face-up, face-down and unknown fall
    /// back to auto-rotation.
    /// </summary>
    public static void SetCurrentOrientation()
    {
        switch (Input.deviceOrientation)
        {
            case DeviceOrientation.Unknown:
                Screen.orientation = ScreenOrientation.AutoRotation;
                break;
            case DeviceOrientation.Portrait:
                Screen.orientation = ScreenOrientation.Portrait;
                break;
            case DeviceOrientation.PortraitUpsideDown:
                Screen.orientation = ScreenOrientation.PortraitUpsideDown;
                break;
            case DeviceOrientation.LandscapeLeft:
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                break;
            case DeviceOrientation.LandscapeRight:
                Screen.orientation = ScreenOrientation.LandscapeRight;
                break;
            default:
                Screen.orientation = ScreenOrientation.AutoRotation;
                break;
        }
    }
}

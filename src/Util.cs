/*
 * Holds two helpers: an in-place shuffle for any IList, driven by a cryptographic random source,
 * and a mapping from the device's physical orientation to a screen orientation.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine;

public static class Util
{
    // shuffle list
    public static void Shuffle<T>(this IList<T> list)
    {
        using RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
        // This is a Fisher–Yates shuffle from the end: each pass picks k from 0 to n-1 and swaps
        // that item into slot n-1, so lists of 0 or 1 items are left unchanged.
        int n = list.Count;

        while (n > 1)
        {
            byte[] box = new byte[4];

            // Rejection sampling: draws at or above n × (uint.MaxValue / n) are discarded so that
            // k = draw % n has no modulo bias. Four bytes make a draw, so any list length works.
            do provider.GetBytes(box);
            while (!(BitConverter.ToUInt32(box, 0) < n * (uint.MaxValue / n)));

            // For a list of 3, the first pass picks k from 0 to 2 for index 2, and the second
            // picks from 0 to 1 for index 1.
            int k = (int) (BitConverter.ToUInt32(box, 0) % n);
            n--;
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public static void SetCurrentOrientation()
    {
        // FaceUp, FaceDown and Unknown give no usable screen direction, so they fall back to
        // AutoRotation.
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

/*
 * The Android side of the game: the running Unity activity, for SDKs that need it.
 */
using UnityEngine;

public static class AndroidHelper
{
    public static AndroidJavaObject activity
    {
        get
        {
            return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }
    }
}

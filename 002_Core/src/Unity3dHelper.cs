/*
 * Static wrapper over a Java helper class. The first access to helper creates the Java class and
 * calls its static init with the current Unity activity. Later calls reuse that instance. Each
 * public method forwards to one static Java method and returns its result. Only GetUserId catches
 * exceptions, returning 0 instead.
 */
using UnityEngine;
using System;

public class Unity3dHelper
{
    private static AndroidJavaClass _helper = null;

    private static AndroidJavaClass helper
    {
        get
        {
            if (_helper == null)
            {
                _helper = new AndroidJavaClass("sean.unity.helper.Unity3dHelper");
                // The UnityPlayer class handle is released once init has run, while _helper is
                // kept for reuse.
                using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                    _helper.CallStatic("init",currentActivity);
                }
            }
            return _helper;
        }
    }

    public static bool isPackageFileExists(string bundleName)
    {
        return helper.CallStatic<bool>("isPackageFileExists", bundleName);
    }

    public static void intentLogin(string tag)
    {
        helper.CallStatic("intentLogin", tag);
    }

    public static bool isNotNetworkStatus()
    {
        return helper.CallStatic<bool>("isNotNetworkStatus");
    }

    public static int recordAudioPermissionState()
    {
        return helper.CallStatic<int>("recordAudioPermissionState");
    }

    public static string getRoleDataJsonStr()
    {
        return helper.CallStatic<string>("getRoleDataJsonStr");
    }

    public static void openRecordAudioPermission()
    {
        helper.CallStatic("openRecordAudioPermission");
    }

    public static int GetUserId()
    {
        try
        {
            return helper.CallStatic<int>("getUserId");
        }
        catch (Exception)
        {
            return 0;
        }
    }

    public static void OpenActivityByUrl(string _name)
    {
        // Calls the Java method "openActivityByUri", whose name differs from this one.
        helper.CallStatic("openActivityByUri", _name);
    }

    public static bool GetMusicState()
    {
        return helper.CallStatic<bool>("isPlaySound");
    }

    public static int GetVirtualBarHeight()
    {
        return helper.CallStatic<int>("getVirtualBarHeight");
    }
}

// Stand-in for the Android device and the store's expansion-file downloader (not the real plug-in):
// the OBB_FOLDER setting names the device's expansion folder; unset, this is not Android.
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
    private static string Folder
    {
        get { return Environment.GetEnvironmentVariable("OBB_FOLDER"); }
    }

    public static bool RunningOnAndroid()
    {
        return Folder != null;
    }

    /// <summary>
    /// Null when the folder does not exist: external storage is not available.
    /// </summary>
    public static string GetExpansionFilePath()
    {
        return Directory.Exists(Folder) ? Folder : null;
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        string[] files = Directory.GetFiles(expansionFilePath, "main.*.obb");
        return files.Length > 0 ? files[0] : null;
    }

    /// <summary>
    /// The store's download service can't be had: the request is logged, and the file arrives
    /// when someone puts it in the folder.
    /// </summary>
    public static void FetchOBB()
    {
        Debug.Log("GooglePlayDownloader: expansion file requested for " + Folder);
    }
}

// Stand-in for the GooglePlayDownloader plug-in: the device's expansion folder is a folder under
// persistentDataPath, and the store is a folder on this machine (StoreFolder) whose OBB files the
// download copies. By default that is the blank placeholder OBB copied from stubs/Store.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static string StoreFolder = Path.Combine(AppContext.BaseDirectory, "Store");

    public static string GetExpansionFilePath()
    {
        try
        {
            return Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "obb")).FullName;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        return FindObb(expansionFilePath, "main.");
    }

    public static string GetPatchOBBPath(string expansionFilePath)
    {
        return FindObb(expansionFilePath, "patch.");
    }

    public static void FetchOBB()
    {
        string expansionFilePath = GetExpansionFilePath();
        foreach (string obb in Directory.GetFiles(StoreFolder, "*.obb"))
        {
            File.Copy(obb, Path.Combine(expansionFilePath, Path.GetFileName(obb)), true);
        }
    }

    private static string FindObb(string expansionFilePath, string prefix)
    {
        return expansionFilePath == null || !Directory.Exists(expansionFilePath)
            ? null : Directory.GetFiles(expansionFilePath, prefix + "*.obb").FirstOrDefault();
    }
}

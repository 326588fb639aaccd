using System;
using System.IO;
using UnityEngine;

public class PathHelper
{
    public PathHelper()
    {
    }
    public static bool IsRelativePath(string path)
    {
        // Any path without a colon counts as relative, and so does one starting with '.', '/' or
        // '\'. Thus "/data/x" is relative here and is joined to a root, while "C:/x" is not.
        return path.IndexOf(".") == 0 || path.IndexOf("/") == 0 || path.IndexOf("\\") == 0 || path.IndexOf(":") < 0;
    }

    public static bool IsAbsolutePath(string path)
    {
        return path.IndexOf(":") > 0;
    }

    public static string ProjectRoot
    {
        get
        {
            return Application.dataPath;
        }
    }

    public static string StreamingRoot
    {
        get
        {
            return Application.dataPath + "!assets";
        }
    }

    public static string TemporaryRoot
    {
        get
        {
            return Application.temporaryCachePath;
        }
    }

    public static string PersistentRoot
    {
        get
        {
            return Application.persistentDataPath;
        }
    }

    public static string Combine(string path1, string path2)
    {
        if (string.IsNullOrEmpty(path1))
        {
            return path2;
        }
        else if (string.IsNullOrEmpty(path2))
        {
            return path1;
        }

        // Each side is checked for a backslash first and then a slash. Example: "a/" plus "/b"
        // finds index1 = 1 at the end and index2 = 0 at the start, so one slash is dropped to give
        // "a/b". "a" plus "b" gets "/" inserted.
        int index1 = path1.LastIndexOf("\\");
        if (index1 != path1.Length - 1)
            index1 = path1.LastIndexOf("/");
        int index2 = path2.IndexOf("\\");
        if (index2 != 0)
            index2 = path2.IndexOf("/");

        if (index1 == path1.Length - 1 || index2 == 0)
        {
            if (index1 == path1.Length - 1 && index2 == 0)
                return path1 + path2.Substring(1);
            return path1 + path2;
        }
        return path1 + "/" + path2;
    }

    public static string CombineRoot(RootType rootType, string path)
    {
        if (IsRelativePath(path))
        {
            switch (rootType)
            {
                case RootType.Project:
                    return Combine(ProjectRoot, path);
                case RootType.Streaming:
                    return Combine(StreamingRoot, path);
                case RootType.Temporary:
                    return Combine(TemporaryRoot, path);
                case RootType.Persistent:
                    return Combine(PersistentRoot, path);
            }
        }

        // Reached for absolute paths and for any rootType value the switch does not list, which
        // both come back unchanged.
        return path;
    }

    public static string CombineURL(RootType rootType, string path)
    {
        string finalPath = CombineRoot(rootType, path);
        return (rootType == RootType.Streaming ? string.Empty : "file://") + finalPath;
    }

    public static string GetAbsolutePath(string path, RootType rootType)
    {
        return CombineRoot(rootType, path);
    }

    public static string GetRelativePath(string path, string floder)
    {
        return GetRelativePath(path, floder, false);
    }

    public static string GetRelativePath(string path, string floder, bool includeFolder)
    {
        return path;
    }

    static string GetLastPath(string fullname)
    {
        string finalPath = fullname.Replace("\\", "/");
        int sepIndex = finalPath.LastIndexOf("/");
        if (sepIndex > 0)
            return finalPath.Substring(0, finalPath.LastIndexOf("/"));
        return finalPath;
    }

    public static string GetLastName(string path)
    {
        int sepIndex = path.LastIndexOf("/");
        if (sepIndex < path.LastIndexOf("\\"))
            sepIndex = path.LastIndexOf("\\");
        // Returns the part after the last separator of either kind, extension included.
        if (sepIndex >= 0)
            return path.Substring(sepIndex + 1);
        return path;
    }

    public static string RemoveSuffix(string source, string suffix)
    {
        return source.Replace(suffix, string.Empty);
    }
}

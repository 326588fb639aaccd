/*
 * Static helpers for splitting file paths and for reading and writing whole files. The path
 * splitters treat '/' and '\' alike by taking whichever occurs last. ReadFile and the WriteFile
 * overloads catch exceptions, log them through Print, and report failure as a null result or
 * false. The text overloads encode first and then delegate to the byte overload. WriteLog appends
 * instead and lets exceptions escape.
 */
using System;
using System.IO;
using System.Text;

public class FileHelper
{
    public FileHelper()
    {
    }

    /// <summary>
    /// Extensions with their leading dot, the same form GetExtension returns by default, so results
    /// compare directly.
    /// </summary>
    public static readonly string kSvnSuffix = ".svn";
    public static readonly string kMetaSuffix = ".meta";
    public static readonly string kAssetBundleSuffix = ".unity3d";
    public static readonly string kManifestSuffix = ".manifest";
    public static readonly string kTextSuffix = ".txt";
    public static readonly string kBinarySuffix = ".bytes";
    public static readonly string kXmlSuffix = ".xml";
    public static readonly string kJsonSuffix = ".json";
    public static readonly string kPngSuffix = ".png";
    public static readonly string kTgaSuffix = ".tga";
    public static readonly string kJpgSuffix = ".jpg";
    public static readonly string kMp3Suffix = ".mp3";
    public static readonly string kOggSuffix = ".ogg";
    public static readonly string kMp4Suffix = ".mp4";
    public static readonly string kSceneSuffix = ".unity";

    public static string GetPath(string fullname)
    {
        return GetPath(fullname, true);
    }

    public static string GetPath(string fullname, bool includeSparator)
    {
        // Takes the later of the two separator kinds, so "a\b/c.txt" splits at index 3.
        int sepIndex = fullname.LastIndexOf('/');
        if (sepIndex < fullname.LastIndexOf('\\'))
            sepIndex = fullname.LastIndexOf('\\');
        // A separator at index 0 is returned as "/" only when it is kept; otherwise the result,
        // like a path with no separator, is string.Empty. Example: "dir/file.txt" gives "dir/" or
        // "dir".
        if (sepIndex > 0 || (sepIndex >= 0 && includeSparator))
            return fullname.Substring(0, sepIndex + (includeSparator ? 1 : 0));
        return string.Empty;
    }

    public static string GetName(string fullname)
    {
        return GetName(fullname, true);
    }

    public static string GetName(string fullname, bool includeExtension)
    {
        if (string.IsNullOrEmpty(fullname))
            return string.Empty;
        int sepIndex = fullname.LastIndexOf('/');
        if (sepIndex < fullname.LastIndexOf('\\'))
            sepIndex = fullname.LastIndexOf('\\');
        int extIndex = fullname.LastIndexOf('.');
        // The extension is stripped only when the last dot lies after the last separator. So
        // "a.b/c" gives "c" instead of cutting into the folder name, and "dir/file.txt" gives
        // "file".
        if (includeExtension || extIndex <= sepIndex)
        {
            if (sepIndex >= 0)
                return fullname.Substring(sepIndex + 1);
            return fullname;
        }
        else
        {
            if (sepIndex >= 0)
                return fullname.Substring(sepIndex + 1, extIndex - sepIndex - 1);
            return fullname.Substring(0, extIndex);
        }
    }

    public static string GetExtension(string filename)
    {
        return GetExtension(filename, true);
    }

    public static string GetExtension(string filename, bool includeDot)
    {
        int dotIndex = filename.LastIndexOf('.');
        // Requiring dotIndex > 0 means a name such as ".meta" has no extension. "icon.png" gives
        // ".png", or "png" without the dot.
        if (dotIndex > 0)
            return filename.Substring(dotIndex + (includeDot ? 0 : 1));
        return string.Empty;
    }

    public static byte[] ReadFile(string path)
    {
        // Stays null when the file is missing or reading throws, so callers must test for null.
        byte[] data = null;
        try
        {
            FileInfo f = new FileInfo(path);
            if (f.Exists)
            {
                FileStream stream = f.OpenRead();
                int fsize = (int)stream.Length;
                data = new byte[fsize];

                stream.Read(data, 0, fsize);
                stream.Close();
            }
        }
        catch (Exception e)
        {
            Print.LogException(e);
        }

        return data;
    }

    public static bool WriteFile(byte[] data, string path)
    {
        try
        {
            FileInfo f = new FileInfo(path);
            // The old file is removed and its folder created first, so writing into a new
            // directory tree succeeds.
            if (f.Exists)
                f.Delete();

            if (!Directory.Exists(f.Directory.FullName))
                Directory.CreateDirectory(f.Directory.FullName);
            File.WriteAllBytes(path, data);
            return true;
        }
        catch (Exception e)
        {
            Print.LogError(path);
            Print.LogException(e);
            return false;
        }
    }

    public static bool WriteFile(string text, string path)
    {
        Encoding utf8 = Encoding.GetEncoding("utf-8");
        byte[] data = utf8.GetBytes(text);

        return WriteFile(data, path);
    }

    public static bool WriteFile(string text, string path, string encodingName)
    {
        // An unrecognized encodingName throws here, outside the byte overload's catch.
        Encoding encoding = Encoding.GetEncoding(encodingName);
        byte[] data = encoding.GetBytes(text);

        return WriteFile(data, path);
    }

    /// <summary>
    /// Appends in GB2312 with a local timestamp prefix and a CRLF ending.
    /// </summary>
    public static void WriteLog(string text, string path)
    {
        Encoding encoding = Encoding.GetEncoding("gb2312");
        byte[] bytes = encoding.GetBytes(System.DateTime.Now.ToString() + ":" + text + "\r\n");

        using (FileStream fileStream = new FileStream(path, FileMode.Append))
        {
            fileStream.Write(bytes, 0, bytes.Length);
            fileStream.Flush();
            fileStream.Close();
        }
    }
}

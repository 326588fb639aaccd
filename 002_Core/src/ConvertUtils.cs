/*
 * Static conversions turn delimited text fields, big-endian byte buffers and enum names into typed
 * values, and turn values back into bytes. Text parsers return zero, false or a default on empty
 * input and log through Print.LogError when parsing fails. Overloads that take a string[] or a
 * byte buffer with ref int index read at the current position and then advance index, so a caller
 * can read a row or packet field by field in order. Byte readers and GetBytes writers share a
 * most-significant-byte-first layout, and GetString(byte[], ref int) expects a two-byte length
 * prefix.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 转换相关工具类
/// </summary>
public static class ConvertUtils
{
    #region 常用的转换参数

    /// <summary>
    /// 二进制
    /// </summary>
    public const int kBinarySystem = 2;

    /// <summary>
    /// 八进制
    /// </summary>
    public const int kOctalSystem = 8;

    /// <summary>
    /// 十进制
    /// </summary>
    public const int kDecimalSystem = 10;

    /// <summary>
    /// 十六进制
    /// </summary>
    public const int kHexadecimalSystem = 16;

    public const int kIntFormat = 10;

    public const int kFillBits = 2;

    #endregion

    #region [Int] 机数类型转换

    /// <summary>
    /// Null or empty text gives 0 without logging; unparsable text such as "12a" is logged and also
    /// gives 0, because TryParse leaves value at zero on failure.
    /// </summary>
    public static int GetInt(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }
        int value = 0;
        if (!int.TryParse(text, out value))
        {
            Print.LogError("text = " + text);
        }
        return value;
    }

    /// <summary>
    /// Same rules as GetInt, but text outside 0 to 255, such as "300", is logged and gives 0.
    /// </summary>
    public static Byte GetByte(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }
        Byte value = 0;
        if (!Byte.TryParse(text, out value))
        {
            Print.LogError("text = " + text);
        }
        return value;
    }

    /// <summary>
    /// Accepts -128 to 127; anything else is logged and gives 0.
    /// </summary>
    public static sbyte GetSbyte(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }
        sbyte value = 0;
        if (!sbyte.TryParse(text, out value))
        {
            Print.LogError("text = " + text);
        }
        return value;
    }

    /// <summary>
    /// Reads data[index] and moves index one field forward, so calls made one after another walk a
    /// split row in column order.
    /// </summary>
    public static int GetInt(string[] data, ref int index)
    {
        return GetInt(data[index++]);
    }

    public static int[] GetIntArray(string[] data, char separator, ref int index)
    {
        return GetIntArray(data[index++], separator);
    }

    /// <summary>
    /// Empty text gives a one-element array holding 0, not an empty array; otherwise "1;2;x" split
    /// on ';' gives {1, 2, 0}, with the bad piece logged.
    /// </summary>
    public static int[] GetIntArray(string text, char separator)
    {
        if (string.IsNullOrEmpty(text))
        {
            return new int[1]{ 0};
        }

        string[] arr = text.Split(separator);
        int[] value = new int[arr.Length];
        for (int i = 0; i < arr.Length; ++i)
        {
            value[i] = GetInt(arr[i]);
        }

        return value;
    }

    /// <summary>
    /// Reads four bytes, most significant first, and advances index by 4, so {0x00, 0x00, 0x01,
    /// 0x02} gives 258. Reading past the end of the array throws IndexOutOfRangeException.
    /// </summary>
    public static int GetInt(byte[] data, ref int index)
    {
        // 大端转换(主机字节顺序是高字节在低地址, 网路字节顺序是高字节在高地址)
        int value = data[index++]; value = (value << 8) | data[index++];
        value = (value << 8) | data[index++]; value = (value << 8) | data[index++];
        return value;
    }

    public static int GetInt(byte[] data)
    {
        int index = 0;
        return GetInt(data, ref index);
    }

    /// <summary>
    /// Same byte layout as the byte[] overload; the list indexer throws ArgumentOutOfRangeException
    /// past the end.
    /// </summary>
    public static int GetInt(List<byte> data, ref int index)
    {
        int value = data[index++]; value = (value << 8) | data[index++];
        value = (value << 8) | data[index++]; value = (value << 8) | data[index++];
        return value;
    }

    public static int GetInt(List<byte> data)
    {
        int index = 0;
        return GetInt(data, ref index);
    }

    /// <summary>
    /// key must match a member name exactly, because Enum.IsDefined compares names
    /// case-sensitively; otherwise -1 is returned.
    /// </summary>
    public static int GetInt(string key, Type enumType)
    {
        if (string.IsNullOrEmpty(key))
        {
            Print.LogError("key is null or empty!");
            return -1;
        }

        if(!Enum.IsDefined(enumType, key))
        {
            return -1;
        }

        return (int)Enum.Parse(enumType, key, true);
    }

    #endregion

    #region [Uint] 无符机数类型转换

    public static uint GetUint(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }

        uint value = 0;
        if (!uint.TryParse(text, out value))
        {
            Print.LogError("text = " + text);
        }

        return value;
    }

    public static uint GetUint(string[] data, ref int index)
    {
        return GetUint(data[index++]);
    }

    public static uint[] GetUintArray(string[] data, char separator, ref int index)
    {
        return GetUintArray(data[index++], separator);
    }

    /// <summary>
    /// Unlike GetIntArray, empty text gives null here.
    /// </summary>
    public static uint[] GetUintArray(string text, char separator)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }

        string[] arr       = text.Split(separator);
        uint[]   value     = new uint[arr.Length];
        for (int i = 0; i < arr.Length; ++i)
        {
            value[i] = GetUint(arr[i]);
        }

        return value;
    }

    public static ulong GetUlong(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }

        ulong value = 0;
        if (!ulong.TryParse(text, out value))
        {
            Print.LogError("text = " + text);
        }

        return value;
    }

    public static ulong GetUlong(string[] data, ref int index)
    {
        return GetUlong(data[index++]);
    }

    #endregion

    #region [Bool] 布尔类型转换

    /// <summary>
    /// Numeric text maps to value != 0, so "2" is true and "0" is false. Any other text goes to
    /// bool.Parse, which accepts "true" or "false" in any letter case and throws FormatException
    /// for anything else.
    /// </summary>
    public static bool GetBool(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        int value = 0;
        if (int.TryParse(text, out value))
        {
            return value != 0;
        }

        return bool.Parse(text);
    }

    public static bool GetBool(string[] data, ref int index)
    {
        return GetBool(data[index++]);
    }

    /// <summary>
    /// Only 1 counts as true; 2 and above are false.
    /// </summary>
    public static bool GetBool(Byte value)
    {
        return value == 1;
    }
    #endregion

    #region [Bytes] 字节数组转换

    /// <summary>
    /// Writes the most significant byte first, the inverse of GetInt(byte[]): 258 becomes {0x00,
    /// 0x00, 0x01, 0x02}.
    /// </summary>
    public static byte[] GetBytes(int value)
    {
        byte[] re = new byte[4];
        re[0] = (byte)((value >> 24) & 0xff);
        re[1] = (byte)((value >> 16) & 0xff);
        re[2] = (byte)((value >> 8) & 0xff);
        re[3] = (byte)(value & 0xff);
        return re;
    }

    public static byte[] GetBytes(long value)
    {
        byte[] re = new byte[8];
        re[0] = (byte)((value >> 56) & 0xff);
        re[1] = (byte)((value >> 48) & 0xff);
        re[2] = (byte)((value >> 40) & 0xff);
        re[3] = (byte)((value >> 32) & 0xff);
        re[4] = (byte)((value >> 24) & 0xff);
        re[5] = (byte)((value >> 16) & 0xff);
        re[6] = (byte)((value >> 8) & 0xff);
        re[7] = (byte)(value & 0xff);
        return re;
    }

    /// <summary>
    /// The shift keeps the sign and the byte casts keep the low eight bits, so -1 becomes {0xFF,
    /// 0xFF}.
    /// </summary>
    public static byte[] GetBytes(short value)
    {
        byte[] re = new byte[2];
        re[0] = (byte)(value >> 8);
        re[1] = (byte)(value & 0xff);
        return re;
    }

    public static byte[] GetBytes(string value)
    {
        return Encoding.UTF8.GetBytes(value);
    }
    #endregion

    #region [cooked data] 加工过的数据
    /// <summary>
    /// 十六进制字符串转换为字节数组
    /// </summary>
    /// <param name="hexString">十六进制字符串</param>
    /// <returns>字节数组</returns>
    public static byte[] HexStringToBytes(string hexString)
    {
        // Spaces are removed and an odd length gets a leading zero, so "A BC" becomes "0ABC" and
        // gives {0x0A, 0xBC}. Any non-hex character makes Convert.ToByte throw FormatException.
        hexString = hexString.Replace(" ", String.Empty);
        if ((hexString.Length % 2) != 0)
        {
            hexString = "0" + hexString;
        }
        byte[] returnBytes = new byte[hexString.Length / 2];
        for (int i = 0; i < returnBytes.Length; i++)
        {
            returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), ConvertUtils.kHexadecimalSystem);
        }
        return returnBytes;
    }
    #endregion

    #region [Long] 长机数类型转换
    public static long GetLong(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }

        long value = 0;
        if (!long.TryParse(text, out value))
        {
            Print.LogError("text = " + text);
        }

        return value;
    }

    public static long GetLong(string[] data, ref int index)
    {
        return GetLong(data[index++]);
    }

    /// <summary>
    /// Eight bytes, most significant first, with index advancing by 8; this mirrors GetBytes(long).
    /// </summary>
    public static long GetLong(byte[] data, ref int index)
    {
        // 大端转换(主机字节顺序是高字节在低地址, 网路字节顺序是高字节在高地址)
        long value = data[index++]; value = (value << 8) | data[index++];
        value = (value << 8) | data[index++]; value = (value << 8) | data[index++];
        value = (value << 8) | data[index++]; value = (value << 8) | data[index++];
        value = (value << 8) | data[index++]; value = (value << 8) | data[index++];
        return value;
    }

    public static long GetLong(byte[] data)
    {
        int index = 0;
        return GetLong(data, ref index);
    }

    public static long GetLong(List<byte> data, ref int index)
    {
        // 大端转换(主机字节顺序是高字节在低地址, 网路字节顺序是高字节在高地址)
        long value = data[index++]; value = (value << 8) | data[index++];
        value = (value << 8) | data[index++]; value = (value << 8) | data[index++];
        value = (value << 8) | data[index++]; value = (value << 8) | data[index++];
        value = (value << 8) | data[index++]; value = (value << 8) | data[index++];
        return value;
    }

    public static long GetLong(List<byte> data)
    {
        int index = 0;
        return GetLong(data, ref index);
    }
    #endregion

    #region [Float] 浮点机数类型转换

    public static float GetFloat(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0.0f;
        }

        float value = 0.0f;
        // InvariantCulture makes '.' the decimal separator whatever the device locale, so "1.5"
        // parses the same everywhere. NumberStyles.Float also accepts exponent forms such as
        // "1e3".
        if (!float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
        {
            Print.LogError("text = " + text);
        }

        return value;
    }

    public static float GetFloat(string[] data, ref int index)
    {
        return GetFloat(data[index++]);
    }

    public static float[] GetFloatArray(string[] data, char separator, ref int index)
    {
        return GetFloatArray(data[index++], separator);
    }

    /// <summary>
    /// Each element is divided by rate, so "100,250" with rate 100 gives {1, 2.5}. A rate of 0
    /// leaves the values as parsed.
    /// </summary>
    public static float[] GetFloatArray(string[] data, char separator, ref int index, float rate)
    {
        float[] floatLists = GetFloatArray(data, separator, ref index);
        if (null != floatLists && rate != 0)
        {
            for (int i = 0; i < floatLists.Length; ++i)
            {
                floatLists[i] /= rate;
            }
        }

        return floatLists;
    }    

    /// <summary>
    /// Empty text gives a single 0, not null or an empty array.
    /// </summary>
    public static float[] GetFloatArray(string text, char separator)
    {
        if (string.IsNullOrEmpty(text))
        {
            return new float[1]{0.0f};
        }

        string[] floatStrings = text.Split(separator);
        float[] floatArray = new float[floatStrings.Length];
        for (int i = 0; i < floatStrings.Length; ++i)
        {
            floatArray[i] = GetFloat(floatStrings[i]);
        }

        return floatArray;
    }

    /// <summary>
    /// The field is split by separator1 into points and each point by separator2 into coordinates,
    /// so "1,2;3,4" with ';' and ',' gives (1,2) and (3,4). An empty field returns null, and index
    /// advances in that case too.
    /// </summary>
    public static Vector2[] GetVector2Array(string[] data, char separator1, char separator2, ref int index)
    {
        string field = data[index++];
        if (string.IsNullOrEmpty(field))
        {
            return null;
        }

        string[] items = field.Split(separator1);
        List<Vector2> vectors = new List<Vector2>();
        foreach(string text in items)
        {
            vectors.Add(ConvertUtils.GetVector2(text, separator2));
        }

        return vectors.Count == 0 ? null : vectors.ToArray();
    }

    /// <summary>
    /// Same two-level split as GetVector2Array, with up to three coordinates per point.
    /// </summary>
    public static Vector3[] GetVector3Array(string[] data, char separator1, char separator2, ref int index)
    {
        string field = data[index++];
        if (string.IsNullOrEmpty(field))
        {
            return null;
        }

        string[] items = field.Split(separator1);
        List<Vector3> vectors = new List<Vector3>();
        foreach (string text in items)
        {
            vectors.Add(ConvertUtils.GetVector3(text, separator2));
        }

        return vectors.Count == 0 ? null : vectors.ToArray();
    }

    #endregion

    #region [Short] 短机数类型转换

    public static short GetShort(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }

        short value = 0;
        if (!short.TryParse(text, out value))
        {
            Print.LogError("text = " + text);
        }

        return value;
    }

    public static short GetShort(string[] data, ref int index)
    {
        return GetShort(data[index++]);
    }

    /// <summary>
    /// Two bytes, most significant first: {0x01, 0x02} gives 258, and {0xFF, 0xFF} gives -1 after
    /// the short cast.
    /// </summary>
    public static short GetShort(byte[] data, ref int index)
    {
        // 大端转换(主机字节顺序是高字节在低地址, 网路字节顺序是高字节在高地址)
        short value = data[index++]; value = (short)((short)(value << 8) | data[index++]);
        return value;
    }

    public static short GetShort(byte[] data)
    {
        int index = 0;
        return GetShort(data, ref index);
    }

    public static short GetShort(List<byte> data, ref int index)
    {
        // 大端转换(主机字节顺序是高字节在低地址, 网路字节顺序是高字节在高地址)
        short value = data[index++]; value = (short)((short)(value << 8) | data[index++]);
        return value;
    }

    public static short GetShort(List<byte> data)
    {
        int index = 0;
        return GetShort(data, ref index);
    }
    #endregion

    #region [String]字符串类型转换

    public static string GetString(byte[] data)
    {
        return Encoding.UTF8.GetString(data);
    }
    #region
    public static string[] GetStringArray(string[] data, char separator, ref int index)
    {
        return GetStringArray(data[index++], separator);
    }

    public static string[] GetStringArray(string text, char separator)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }

        return text.Split(separator);
    }

    #endregion

    public static string PostGetString(byte[] data)
    {
        return Encoding.UTF8.GetString(data);
    }

    /// <summary>
    /// Expects a two-byte big-endian length followed by that many UTF-8 bytes, so {0x00, 0x03, 'a',
    /// 'b', 'c'} returns "abc" and leaves index at 5. A prefix of 0x8000 or more reads as a
    /// negative length and makes Encoding.GetString throw.
    /// </summary>
    public static string GetString(byte[] data, ref int index)
    {
        short length = GetShort(data, ref index);
        string text = Encoding.UTF8.GetString(data, index, length);
        index = index + length;
        return text;
    }

    /// <summary>
    /// The list is copied to an array before reading, and index keeps its meaning as a position in
    /// the list.
    /// </summary>
    public static string GetString(List<byte> data, ref int index)
    {
        return GetString(data.ToArray(), ref index);
    }

    public static string GetString(List<byte> data)
    {
        return GetString(data.ToArray());
    }

    /// <summary>
    /// 获取日期 yyyy:MM:dd
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string GetDateString(DateTime time)
    {
        // The year is unpadded, the month and day are padded to two digits, and all three are
        // joined with colons.
        return String.Format("{0}:{1:D2}:{2:D2}", time.Year, time.Month, time.Day);
    }

    /// <summary>
    /// 获取时间 00:00:00
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string GetTimeString(DateTime time)
    {
        // Hour runs from 0 to 23, so the output is in 24-hour form.
        return String.Format("{0:D2}:{1:D2}:{2:D2}", time.Hour, time.Minute, time.Second);
    }

    /// <summary>
    /// 获取具体星期几
    /// </summary>
    /// <param name="time"></param>
    /// <returns>
    /// 1 ~ 7
    /// </returns>
    public static int GetDayOfWeek(DateTime time)
    {
        // Maps by the day's name, so Monday is 1 and Sunday is 7, unlike DayOfWeek's own numbering
        // where Sunday is 0.
        switch (time.DayOfWeek.ToString())
        {
            case "Monday":      
                return 1;
            case "Tuesday":     
                return 2;
            case "Wednesday":   
                return 3;
            case "Thursday":    
                return 4;
            case "Friday":      
                return 5;
            case "Saturday":    
                return 6;
            case "Sunday":      
                return 7;
            default:            
                return 0;
        }
    }         

    /// <summary>
    /// 将字节数组转换为字符串
    /// </summary>
    public static string BytesToString(byte[] bytes)
    {
        string value = Encoding.UTF8.GetString(bytes);
        return StringUtils.ClearStringEnd(value);
    }

    /// <summary>
    /// Two uppercase hex digits per byte, so {0x0A, 0xFF} gives "0AFF"; null gives an empty string.
    /// </summary>
    public static string BytesToHexString(byte[] bytes)
    {
        string tempStr = string.Empty;
        if (bytes != null)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                tempStr += bytes[i].ToString("X2");
            }
        }

        return tempStr;
    }
    #endregion

    #region [Vector2] V2类型转换

    public static Vector2 GetVector2(string text)
    {
        return GetVector2(text, ',');
    }

    /// <summary>
    /// Double quotes are removed before splitting, so a quoted "1.5,2" and a bare 1.5,2 both give
    /// (1.5, 2), and a missing y becomes 0. Split always returns at least one element, so arr[0]
    /// exists.
    /// </summary>
    public static Vector2 GetVector2(string text, char separator)
    {
        if (string.IsNullOrEmpty(text))
        {
            return Vector2.zero;
        }

        string[] arr = text.Replace("\"", string.Empty).Split(separator);
        float x = GetFloat(arr[0]);
        float y = arr.Length > 1 ? GetFloat(arr[1]) : 0.0f;
        return new Vector2(x, y);
    }

    public static Vector2 GetVector2(string[] data, ref int index)
    {
        return GetVector2(data[index++], ',');
    }

    public static Vector2 GetVector2(string[] data, char separator, ref int index)
    {
        return GetVector2(data[index++], separator);
    }

    #endregion

    #region [Vector3] V3类型转换

    public static Vector3 GetVector3(string text)
    {
        return GetVector3(text, ',');
    }

    /// <summary>
    /// Same parsing as GetVector2; a missing y or z becomes 0, so "1" gives (1, 0, 0).
    /// </summary>
    public static Vector3 GetVector3(string text, char separator)
    {
        if (string.IsNullOrEmpty(text))
        {
            return Vector3.zero;
        }

        string[] arr = text.Replace("\"", string.Empty).Split(separator);
        float x = GetFloat(arr[0]);
        float y = arr.Length > 1 ? GetFloat(arr[1]) : 0.0f;
        float z = arr.Length > 2 ? GetFloat(arr[2]) : 0.0f;
        return new Vector3(x, y, z);
    }

    public static Vector3 GetVector3(string[] data, ref int index)
    {
        return GetVector3(data[index++], ',');
    }

    public static Vector3 GetVector3(string[] data, char separator, ref int index)
    {
        return GetVector3(data[index++], separator);
    }

    #endregion

    #region [DateTime] 时间类型转换

    public static DateTime GetDateTime(long value)
    {
        return TimeUtils.CalcLocalTime(value);
    }

    /// <summary>
    /// The text is parsed as a long first, so empty or bad text becomes 0 before it reaches
    /// TimeUtils.CalcLocalTime.
    /// </summary>
    public static DateTime GetDateTime(string value)
    {
        long time = GetLong(value);

        return TimeUtils.CalcLocalTime(time);
    }


    #endregion

    #region [Enum] 枚举类型转换

    /// <summary>
    /// "Idle or 0" 用其中任何一个都可以获取枚举
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key"></param>
    /// <returns></returns>
    public static T GetEnum<T>(string key)
    {
        // A key that starts with a digit is treated as a numeric value, so "2" finds the member
        // whose value is 2. Other keys are matched by name, case-sensitively, through IsDefined;
        // "-1", for example, takes the name path. Keys that match nothing return default(T).
        Type type = typeof(T);
        if (string.IsNullOrEmpty(key))
        {
            Print.LogError("[" + type.Name + "] key is null or empty!");
            return default(T);
        }

        char[] arr = key.ToCharArray();
        if (arr[0] >= '0' && arr[0] <= '9')
        {
            return GetEnumBy<T>(GetInt(key));
        }
        else if (Enum.IsDefined(type, key))
        {
            return (T)Enum.Parse(type, key, true);
        }

        return default(T);
    }

    public static T GetEnum<T>(string[] keys, ref int index)
    {
        return GetEnum<T>(keys[index++]);
    }

    /// <summary>
    /// Formats each member as its decimal value, parses that text back to an int and compares it
    /// with value. The first name from GetNames with an equal value wins, so members sharing a
    /// value resolve to that one; no match gives default(T).
    /// </summary>
    public static T GetEnumBy<T>(int value)
    {
        Type type = typeof(T);

        string[] names = Enum.GetNames(type);

        foreach (string name in names)
        {
            string strValue = Enum.Format(type, Enum.Parse(type, name), "d");

            int intValue = ConvertUtils.GetInt(strValue);
            if (intValue == value)
            {
                return (T)Enum.Parse(type, name);
            }
        }

        return default(T);
    }
    #endregion

    #region Try Function

    /// <summary>
    /// Returns true for any key that starts with a digit, even when no member has that value, in
    /// which case type receives default(T). A failed name lookup leaves type untouched and returns
    /// false.
    /// </summary>
    public static bool TryGetEnum<T>(string key, ref T type)
    {
        Type enumTypeOf = typeof(T);
        if (string.IsNullOrEmpty(key))
        {            
            Print.LogError("[" + enumTypeOf.Name + "] key is null or empty!");
            return false;
        }

        char[] arr = key.ToCharArray();
        if (arr[0] >= '0' && arr[0] <= '9')
        {
            type = GetEnumBy<T>(GetInt(key));
            return true;
        }
        else if (Enum.IsDefined(enumTypeOf, key))
        {
            type = (T)Enum.Parse(enumTypeOf, key, true);
            return true;
        }

        return false;
    }


    /// <summary>
    /// Unlike TryGetEnum, a value with no matching member returns false and leaves type unchanged.
    /// </summary>
    public static bool TryGetEnumBy<T>(int value, ref T type)
    {
        Type enumTypeOf = typeof(T);

        string[] enumNames = Enum.GetNames(enumTypeOf);
        foreach (string name in enumNames)
        {
            string enumValue = Enum.Format(enumTypeOf, Enum.Parse(enumTypeOf, name), "d");

            int intValue = ConvertUtils.GetInt(enumValue);
            if (intValue == value)
            {
                type = (T)Enum.Parse(enumTypeOf, name);
                return true;
            }
        }

        return false;
    }

    #endregion

    #region [Base64] Base64

    /// <summary>    
    /// 是否为Base64串    
    /// </summary>    
    /// Base64仅限于四个倍数的字符串    
    /// Base64仅包含A-Z,a-z,0-9,+,/,=字符而且=最多只有两个已经在最后    
    /// <param name="text">等待测试的字符串</param>    
    /// <returns>返回布尔值表示对象是否为Base64</returns>    
    /// [C#] https://msdn.microsoft.com/zh-cn/library/ay6thhkw(v=vs.110).aspx      
    public static bool IsBase64(string text)
    {
        // Checks shape only: the length must be a multiple of four and the characters must come
        // from the Base64 alphabet with trailing '=' padding, so ordinary words like "abcd" also
        // pass.
        if (string.IsNullOrEmpty(text) || (text.Length % 4 != 0))
        {
            return false;
        }

        string pattern = "^[a-zA-Z0-9\\+/]*={0,3}$";
        return Regex.IsMatch(text, pattern);
    }

    /// <summary>
    /// Text that already passes IsBase64 is returned as it is instead of being encoded again, so
    /// "abcd" comes back unchanged while "abc" becomes "YWJj".
    /// </summary>
    public static string EncodeBase64(string text)
    {
        if (IsBase64(text))
        {
            return text;
        }

        string value = string.Empty;

        try
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
            value = Convert.ToBase64String(bytes);
        }
        catch (FormatException e)
        {
            Print.LogException(e);
            value = text;
        }

        return value;
    }

    /// <summary>
    /// Text that fails IsBase64 is returned as it is; if decoding throws FormatException, the
    /// exception is logged and the original text returned.
    /// </summary>
    public static string DecodeBase64(string text)
    {
        if (!IsBase64(text))
        {
            return text;
        }

        string value = string.Empty;

        try
        {
            byte[] bytes = Convert.FromBase64String(text);
            value = System.Text.Encoding.UTF8.GetString(bytes);
        }
        catch (FormatException e)
        {
            Print.LogException(e);
            value = text;
        }

        return value;
    }      

    #endregion

    #region Array

    /// <summary>
    /// Treats text[index] as an asset name, passes it to AssetBundleRef.LoadAsset and advances
    /// index.
    /// </summary>
    public static T GetObject<T>(string[] text, ref int index) where T : UnityEngine.Object
    {
        return AssetBundleRef.LoadAsset<T>(text[index++]);
    }

    /// <summary>
    /// Each separated name is loaded with AssetBundleRef.LoadAsset in order, and the result has one
    /// slot per piece, empty pieces included.
    /// </summary>
    public static T[] GetObjectArray<T>(string[] text, ref int index, char[] separator) where T : UnityEngine.Object
    {
        string[] elements = text[index++].Split(separator);
        if(elements.Length > 0)
        {
            T[] result         = new T[elements.Length];
            for(int i  = 0; i < elements.Length; i++)
            {
                result[i] = AssetBundleRef.LoadAsset<T>(elements[i]);
            }

            return result;
        }

        return null;
    }    

    /// <summary>
    /// Each piece goes through Convert.ChangeType to T, and the as cast turns any result that is
    /// not a T into null.
    /// </summary>
    public static T[] GetClassArray<T>(string[] text, ref int index, char[] separator) where T : class
    {
        string[] elements = text[index++].Split(separator);
        if (elements.Length > 0)
        {
            T[] result = new T[elements.Length];
            for (int i = 0; i < elements.Length; i++)
            {
                result[i] = Convert.ChangeType(elements[i], typeof(T)) as T;
            }

            return result;
        }

        return null;
    }

    /// <summary>
    /// Empty pieces become 0 through GetFloat, so "1,,2" gives {1, 0, 2}.
    /// </summary>
    public static float[] GetFloatArray(string[] text, ref int index, char[] separator)
    {        
        string[] elements = text[index++].Split(separator);
        if (elements.Length > 0)
        {
            float[] result = new float[elements.Length];
            for (int i = 0; i < elements.Length; i++)
            {               
                result[i] = ConvertUtils.GetFloat(elements[i]);
            }

            return result;
        }

        return null;
    }

    #endregion

    #region Color

    /// <summary>
    /// Expects at least six hex digits in RRGGBB order with no leading '#'. Each pair is scaled
    /// from 0 to 255 into 0 to 1, so "FF8000" gives (1, 0.502, 0) with alpha 1. Characters after
    /// the sixth are ignored, and shorter text makes Substring throw ArgumentOutOfRangeException.
    /// </summary>
    public static Color GetColor(string colorStr)
    {
        // parse red
        string  str = colorStr.Substring(0,2);
        int red     = Convert.ToInt32(str, ConvertUtils.kHexadecimalSystem);

        // parse green
        str         = colorStr.Substring(2,2);
        int green   = Convert.ToInt32(str, ConvertUtils.kHexadecimalSystem);

        // parse blue
        str         = colorStr.Substring(4,2);
        int blue    = Convert.ToInt32(str, ConvertUtils.kHexadecimalSystem);

        return new Color(red/255f, green/255f, blue/255f);
    }

    #endregion
}

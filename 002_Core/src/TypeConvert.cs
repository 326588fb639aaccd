using System;
using System.Runtime.InteropServices;

/// <summary>
/// Conversions between values and their bytes.
/// </summary>
public class TypeConvert
{
    /// <summary>The bytes of a value as it lies in memory, through Marshal.StructureToPtr.</summary>
    public static byte[] StructureToPtr(object structure)
    {
        int size = Marshal.SizeOf(structure);
        byte[] bytes = new byte[size];
        IntPtr ptr = Marshal.AllocHGlobal(size);
        try
        {
            Marshal.StructureToPtr(structure, ptr, false);
            Marshal.Copy(ptr, bytes, 0, size);
        }
        finally
        {
            Marshal.FreeHGlobal(ptr);
        }
        return bytes;
    }
}

/*
 * Returns a file's MD5 hash text from the native displayMD5 function in UpdateDownload.dll,
 * through a lazily created shared instance that internal code can replace.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Torlalor.UpdateManager.Utilities
{
  public class MD5Generator : IMD5Generator
  {
    private static IMD5Generator defaultInstance;

    public static IMD5Generator DefaultInstance
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        if (MD5Generator.defaultInstance == null)
          MD5Generator.defaultInstance = (IMD5Generator) new MD5Generator();
        return MD5Generator.defaultInstance;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] internal set => MD5Generator.defaultInstance = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GenerateMD5Hash(string fileName) => Marshal.PtrToStringAnsi(MD5Generator.displayMD5(fileName));

    [DllImport("UpdateDownload.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private static extern IntPtr displayMD5(string p0);
  }
}

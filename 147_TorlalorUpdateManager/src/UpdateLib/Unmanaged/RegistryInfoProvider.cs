using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Torlalor.UpdateManager.UpdateLib.Unmanaged
{
  /// <summary>
  /// Provides reading the contents of the Windows Registry.
  /// </summary>
  internal class RegistryInfoProvider
  {
    /// <summary>
    /// Provides an abstraction of the HKEY_LOCAL_MACHINE registry key's value.
    /// </summary>
    public static readonly UIntPtr HKEY_LOCAL_MACHINE = (UIntPtr)0x80000002u;

    /// <summary>
    /// Provides a P/Invoke wrapper around the RegOpenKeyEx function from the Windows API.
    /// </summary>
    [DllImport("Advapi32.dll")]
    static extern uint RegOpenKeyEx(
        UIntPtr hKey,
        string lpSubKey,
        uint ulOptions,
        int samDesired,
        out int phkResult);

    /// <summary>
    /// Provides a P/Invoke wrapper around the RegCloseKey function from the Windows API.
    /// </summary>
    [DllImport("Advapi32.dll")]
    static extern uint RegCloseKey(int hKey);

    /// <summary>
    /// Provides a P/Invoke wrapper around the RegEnumValue function from the Windows API.
    /// </summary>
    [DllImport("Advapi32.dll")]
    public static extern int RegEnumValue(
        int hKey,
        int index,
        StringBuilder lpValueName,
        ref uint lpcchValueName,
        int lpReserved,
        ref uint lpType,
        StringBuilder lpData,
        ref uint lpcbData);

    /// <summary>
    /// Provides a P/Invoke wrapper around the RegQueryValueEx function from the Windows API.
    /// </summary>
    [DllImport("Advapi32.dll")]
    public static extern int RegQueryValueEx(
        int hKey,
        string lpValueName,
        int lpReserved,
        ref uint lpType,
        StringBuilder lpData,
        ref uint lpcbData);

    /// <summary>
    /// Provides a method that gets a registry key's value.
    /// </summary>
    /// <param name="inHive">The hive in which the value exists.</param>
    /// <param name="inKeyName">The key name.</param>
    /// <param name="inPropertyName">The property name to query.</param>
    /// <returns>The key's value.</returns>
    public static string GetRegKeyValue(UIntPtr inHive, string inKeyName, string inPropertyName)
    {
      return ReadRegistryValue(inHive, inKeyName, RegAccessRights.WOW64_64Key, inPropertyName);
    }

    /// <summary>
    /// Provides a method that reads a registry key and returns its value.
    /// </summary>
    /// <param name="hiveKey">The hive in which to look.</param>
    /// <param name="keyName">The key name.</param>
    /// <param name="accessRights">The registry view to open the key in.</param>
    /// <param name="valueName">The value name.</param>
    /// <returns>The value of the key.</returns>
    private static string ReadRegistryValue(UIntPtr hiveKey, string keyName, RegAccessRights accessRights, string valueName)
    {
      int KeyHandle = 0;
      uint dwType = 0;
      uint lpcbData = 1024;
      uint lpcchValueName = 1024;
      int lpDataLen = 1024;
      string ret = string.Empty;

      try
      {
        uint result = RegOpenKeyEx(hiveKey, keyName, 0, 1 | (int)accessRights, out KeyHandle);

        if (result != 0)
        {
          // error translating key name to handle. Maybe key is wrong?
          ret = null;
          return ret;
        }

        StringBuilder strData = new StringBuilder(lpDataLen);

        if (string.IsNullOrEmpty(valueName) == false)
        {
          RegQueryValueEx(KeyHandle, valueName, 0, ref dwType, strData, ref lpcbData);
        }
        else
        {
          RegEnumValue(KeyHandle, 0, new StringBuilder((int)lpcchValueName), ref lpcchValueName, 0, ref dwType, strData, ref lpcbData);
        }

        ret = strData.ToString();
      }
      finally
      {
        if (KeyHandle != 0)
        {
          RegCloseKey(KeyHandle);
        }
      }

      return ret;
    }
  }
}

// Stand-in for the Update Manager's native libraries (Util.dll, UpdateManagerApi.dll,
// UpdateDownload.dll, zlibwapi*.dll), which cannot be had: a managed class with the signatures
// that the code calls. The trace log, file encryption, definition download and connection check
// do their work in managed code. The Windows API entries (WTS, tokens, CreateProcessAsUser, COM)
// stay real P/Invoke declarations: they work on Windows only.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace Torlalor.UpdateManager.Unmanaged
{
    public static class DllImports
    {
        /// <summary>The native libraries this class stands in for; loading one of them succeeds.</summary>
        private static readonly string[] providedLibraries = { "util.dll", "updatemanagerapi.dll", "updatedownload.dll", "zlibwapi.dll", "zlibwapi32.dll", "zlibwapi64.dll" };

        private static readonly object traceLock = new object();
        private static StreamWriter traceWriter;
        private static readonly List<string> started = new List<string>();

        /// <summary>Marks encrypted files; a file without it is plain text.</summary>
        private static readonly byte[] encryptedHeader = Encoding.ASCII.GetBytes("TUMENC1\n");
        private static readonly byte[] fileKey = new SHA256Managed().ComputeHash(Encoding.UTF8.GetBytes("Torlalor.UpdateManager.FileEncryption"));

        /// <summary>Returns a handle for a library this class provides, else zero.</summary>
        public static IntPtr LoadLibrary(string lpFileName)
        {
            // Unlike the Windows LoadLibrary, which loads a library found on the search path and
            // returns its real module handle, this loads nothing and its handle is no module.
            // Backslashes become slashes so that the folder is also stripped off Windows. Only the
            // file name is compared with the list above, ignoring case. The handle is that name's
            // position plus one, so zlibwapi.dll gives 4, and a name not in the list gives zero.
            string name = Path.GetFileName((lpFileName ?? string.Empty).Replace('\\', '/')).ToLowerInvariant();
            return Array.IndexOf(providedLibraries, name) >= 0 ? new IntPtr(Array.IndexOf(providedLibraries, name) + 1) : IntPtr.Zero;
        }

        /// <summary>Registers a verified component as started.</summary>
        public static void Start(string path)
        {
            lock (started)
            {
                started.Add(path);
            }
        }

        /// <summary>Starts writing the trace to the file (appending), closing any earlier one.</summary>
        public static void EnableMessageTrace(string path, bool overwrite)
        {
            lock (traceLock)
            {
                traceWriter?.Dispose();
                traceWriter = new StreamWriter(new FileStream(path, overwrite ? FileMode.Create : FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
            }
        }

        /// <summary>Writes a line to the trace file and to the trace listeners.</summary>
        public static void LogTrace(string message, int level)
        {
            lock (traceLock)
            {
                traceWriter?.WriteLine(message);
            }
            Trace.WriteLine(message);
        }

        public static void Disabletrace()
        {
            lock (traceLock)
            {
                traceWriter?.Dispose();
                traceWriter = null;
            }
        }

        /// <summary>Encrypts the file in place; 0 on success.</summary>
        public static int FileEncrypt(string fileName)
        {
            try
            {
                byte[] plain = File.ReadAllBytes(fileName);
                if (StartsWithHeader(plain))
                {
                    return 0;
                }
                using (Aes aes = Aes.Create())
                {
                    aes.Key = fileKey;
                    aes.GenerateIV();
                    using (MemoryStream output = new MemoryStream())
                    {
                        output.Write(encryptedHeader, 0, encryptedHeader.Length);
                        output.Write(aes.IV, 0, aes.IV.Length);
                        using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            crypto.Write(plain, 0, plain.Length);
                        }
                        File.WriteAllBytes(fileName, output.ToArray());
                    }
                }
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        /// <summary>
        /// Decrypts the file in place and returns its text; a plain file is left as it is. 0 on success.
        /// </summary>
        public static int FileDecrypt(string fileName, out string contents)
        {
            contents = null;
            try
            {
                byte[] data = File.ReadAllBytes(fileName);
                if (StartsWithHeader(data))
                {
                    using (Aes aes = Aes.Create())
                    {
                        aes.Key = fileKey;
                        byte[] iv = new byte[16];
                        Array.Copy(data, encryptedHeader.Length, iv, 0, iv.Length);
                        aes.IV = iv;
                        int offset = encryptedHeader.Length + iv.Length;
                        using (MemoryStream input = new MemoryStream(data, offset, data.Length - offset))
                        using (CryptoStream crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                        using (MemoryStream plain = new MemoryStream())
                        {
                            crypto.CopyTo(plain);
                            data = plain.ToArray();
                        }
                    }
                    File.WriteAllBytes(fileName, data);
                }
                using (StreamReader reader = new StreamReader(new MemoryStream(data), true))
                {
                    contents = reader.ReadToEnd();
                }
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        private static bool StartsWithHeader(byte[] data)
        {
            if (data.Length < encryptedHeader.Length)
            {
                return false;
            }
            for (int i = 0; i < encryptedHeader.Length; i++)
            {
                if (data[i] != encryptedHeader[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Downloads the address to a temporary file, through the given proxy, the system proxy
        /// (useDefault) or none. 0 on success; the file is absent on failure.
        /// </summary>
        public static int FileDownload(string url, out string tempFilePath, string proxyAddress, int port, string username, string password, bool useDefault)
        {
            tempFilePath = Path.Combine(Path.GetTempPath(), "UM" + Guid.NewGuid().ToString("N") + Path.GetExtension(new Uri(url).AbsolutePath));
            try
            {
                using (WebClient client = new WebClient())
                {
                    if (!string.IsNullOrEmpty(proxyAddress))
                    {
                        WebProxy proxy = port > 0 ? new WebProxy(proxyAddress, port) : new WebProxy(proxyAddress);
                        if (!string.IsNullOrEmpty(username))
                        {
                            proxy.Credentials = new NetworkCredential(username, password);
                        }
                        client.Proxy = proxy;
                    }
                    else
                    {
                        client.Proxy = useDefault ? WebRequest.DefaultWebProxy : null;
                    }
                    client.DownloadFile(url, tempFilePath);
                }
                return 0;
            }
            catch (Exception)
            {
                if (File.Exists(tempFilePath))
                {
                    File.Delete(tempFilePath);
                }
                return 1;
            }
        }

        /// <summary>True when a network interface other than loopback is up.</summary>
        public static bool InternetGetConnectedState(out int flags, int reserved)
        {
            // Unlike the WinINet function, which fills flags with the kind of connection it found
            // (modem, LAN, proxy), this always leaves flags at 0 and ignores reserved. The result
            // only tells whether some non-loopback interface is up, not whether the internet or
            // the update server can be reached.
            flags = 0;
            return NetworkInterface.GetIsNetworkAvailable();
        }

        // Windows API: these work on Windows only.

        public enum COINIT : uint
        {
            MULTITHREADED = 0x0,
            APARTMENTTHREADED = 0x2
        }

        public enum WTS_CONNECTSTATE_CLASS
        {
            WTSActive,
            WTSConnected,
            WTSConnectQuery,
            WTSShadow,
            WTSDisconnected,
            WTSIdle,
            WTSListen,
            WTSReset,
            WTSDown,
            WTSInit
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WTS_SESSION_INFO
        {
            public int SessionID;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pWinStationName;
            public WTS_CONNECTSTATE_CLASS State;
        }

        [DllImport("ole32.dll")]
        public static extern int CoInitializeEx(IntPtr pvReserved, COINIT dwCoInit);

        [DllImport("ole32.dll")]
        public static extern void CoUninitialize();

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr handle);

        [DllImport("kernel32.dll")]
        public static extern uint WTSGetActiveConsoleSessionId();

        [DllImport("wtsapi32.dll", SetLastError = true)]
        public static extern bool WTSQueryUserToken(uint sessionId, ref IntPtr token);

        [DllImport("wtsapi32.dll")]
        public static extern IntPtr WTSOpenServer(string serverName);

        [DllImport("wtsapi32.dll")]
        public static extern void WTSCloseServer(IntPtr server);

        [DllImport("wtsapi32.dll")]
        public static extern int WTSEnumerateSessions(IntPtr server, int reserved, int version, ref IntPtr sessionInfo, ref int count);

        [DllImport("wtsapi32.dll")]
        public static extern void WTSFreeMemory(IntPtr memory);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, ref IntPtr tokenHandle);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool DuplicateTokenEx(IntPtr existingToken, uint desiredAccess, ref SECURITY_ATTRIBUTES tokenAttributes, int impersonationLevel, int tokenType, ref IntPtr newToken);

        [DllImport("userenv.dll", SetLastError = true)]
        public static extern bool CreateEnvironmentBlock(ref IntPtr environment, IntPtr token, bool inherit);

        [DllImport("userenv.dll", SetLastError = true)]
        public static extern bool DestroyEnvironmentBlock(IntPtr environment);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool CreateProcessAsUser(IntPtr token, string applicationName, string commandLine, ref SECURITY_ATTRIBUTES processAttributes, ref SECURITY_ATTRIBUTES threadAttributes, bool inheritHandles, int creationFlags, IntPtr environment, string currentDirectory, ref STARTUPINFO startupInfo, ref PROCESS_INFORMATION processInformation);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SECURITY_ATTRIBUTES
    {
        public int Length;
        public IntPtr lpSecurityDescriptor;
        public bool bInheritHandle;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct STARTUPINFO
    {
        public int cb;
        public string lpReserved;
        public string lpDesktop;
        public string lpTitle;
        public int dwX;
        public int dwY;
        public int dwXSize;
        public int dwYSize;
        public int dwXCountChars;
        public int dwYCountChars;
        public int dwFillAttribute;
        public int dwFlags;
        public short wShowWindow;
        public short cbReserved2;
        public IntPtr lpReserved2;
        public IntPtr hStdInput;
        public IntPtr hStdOutput;
        public IntPtr hStdError;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PROCESS_INFORMATION
    {
        public IntPtr hProcess;
        public IntPtr hThread;
        public int dwProcessId;
        public int dwThreadId;
    }

    public enum CreateProcessFlags
    {
        CREATE_NEW_CONSOLE = 0x00000010,
        CREATE_UNICODE_ENVIRONMENT = 0x00000400
    }

    public enum SecurityImpersonationLevel
    {
        SecurityAnonymous,
        SecurityIdentification,
        SecurityImpersonation,
        SecurityDelegation
    }

    public enum TokenType
    {
        TokenPrimary = 1,
        TokenImpersonation
    }
}

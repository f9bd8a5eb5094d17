using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Torlalor.UpdateManager.Unmanaged;
using Torlalor.UpdateManager.Utilities;
using Environment = System.Environment;

namespace Torlalor.UpdateManager.UpdateService
{
    /// <summary>
    /// Launches a program in the interactive user's desktop session by obtaining that user's token,
    /// building their environment block and calling CreateProcessAsUser.
    /// </summary>
    static class ProcessSpawner
    {
        /// <summary>
        /// Returned when no console session exists, so callers can tell "nobody to launch for"
        /// apart from a Win32 error code.
        /// </summary>
        public const int NoActiveUser = -999;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int SpawnProcessAsActiveUser(string filename, string arguments)
        {
            // Zero means success; any other value is either NoActiveUser or a Win32 error code
            // from the step that failed.
            int result = 0;
            IntPtr userTokenDuplication = new IntPtr(0);
            IntPtr userEnvironmentBlock = new IntPtr(0);

            try
            {
                var security = new SECURITY_ATTRIBUTES();
                security.bInheritHandle = false;
                security.Length = Marshal.SizeOf(typeof(SECURITY_ATTRIBUTES));
                security.lpSecurityDescriptor = IntPtr.Zero;

                //confirm user tokens available
                result = GetUserToken(ref security, out userTokenDuplication);

                // The environment block is built from the duplicated token so the child gets the
                // target user's variables, not the service account's.
                if (result == 0)
                {
                    //get an environment block for the user token
                    if (false == DllImports.CreateEnvironmentBlock(ref userEnvironmentBlock, userTokenDuplication, false))
                    {
                        // Reads the error at once, before any further P/Invoke call can overwrite
                        // the thread's last-error value.
                        result = Marshal.GetLastWin32Error();
                    }
                    else
                    {
                        //prepare the startup to run in the default user console environment
                        result = ExecuteProcessAsUser(filename, arguments, userEnvironmentBlock, userTokenDuplication, security);
                    }
                }
                else if (-1 == result)
                {
                    //user not logged-on at console - return if no user tokens available
                    result = NoActiveUser;
                }
            }
            catch (Exception ex)
            {
                // This reads whatever error the last native call left; it may not relate to the
                // exception being handled.
                int lastError = Marshal.GetLastWin32Error();
                Logger.DefaultInstance.TryLog(null, "Win32 Error #" + lastError.ToString() + " encountered attempting to spawn a new process.");
                Logger.DefaultInstance.TryLog(null, ex);
                result = lastError != 0 ? lastError : Marshal.GetHRForException(ex);
            }
            finally
            {
                //release execution blocks
                if (userEnvironmentBlock != IntPtr.Zero)
                {
                    // Both handles are released here whichever branch ran; each is checked against
                    // zero because a failed earlier step leaves it unset.
                    DllImports.DestroyEnvironmentBlock(userEnvironmentBlock);
                }

                if (userTokenDuplication != IntPtr.Zero)
                {
                    DllImports.CloseHandle(userTokenDuplication);
                }
            }

            return result;
        }

        /// <summary>
        /// Execute the supplied command
        /// </summary>
        /// <param name="executablePath">Fully qualified path to the executable to run</param>
        /// <param name="arguments">Arguments to apply to the program</param>
        /// <param name="userEnvironmentBlock">User environment block for the ExecuteProcessAsUser call</param>
        /// <param name="userTokenDuplication">User token block for the ExecuteProcessAsUser call</param>
        /// <param name="security">SECURITY_ATTRIBUTES structure for the ExecuteProcessAsUser call</param>
        /// <returns>Win32 Error code of the process execution call</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int ExecuteProcessAsUser(
            string executablePath,
            string arguments,
            IntPtr userEnvironmentBlock,
            IntPtr userTokenDuplication,
            SECURITY_ATTRIBUTES security)
        {
            // The handles start at zero so the finally block can tell whether CreateProcessAsUser
            // filled them in.
            PROCESS_INFORMATION pi = new PROCESS_INFORMATION();
            pi.hProcess = new IntPtr(0);
            pi.hThread = new IntPtr(0);
            int result = 0;

            try
            {
                STARTUPINFO startupInfo = new STARTUPINFO();
                startupInfo.cb = Marshal.SizeOf(startupInfo);
                // An empty desktop name lets the new process take the default desktop of the
                // token's session.
                startupInfo.lpDesktop = string.Empty;
                // The executable's folder becomes the working directory, so relative paths in the
                // child resolve next to the program.
                string workingDir = Path.GetDirectoryName(executablePath);
                Logger.DefaultInstance.TryLog(null, "Attempting to execute " + executablePath + " with arguments " + arguments);
                // The path is quoted so spaces in it are not split into arguments; the application
                // name is null, so the command line alone selects the program.
                bool executeStatus =
                    DllImports.CreateProcessAsUser(
                        userTokenDuplication,
                        null,
                        "\"" + executablePath + "\" " + arguments,
                        ref security,
                        ref security,
                        false,
                        (int)CreateProcessFlags.CREATE_UNICODE_ENVIRONMENT,
                        userEnvironmentBlock,
                        workingDir,
                        ref startupInfo,
                        ref pi
                    );

                if (executeStatus == false)
                {
                    result = Marshal.GetLastWin32Error();
                }
                else
                {
                    result = 0;
                }

                return result;
            }
            finally
            {
                // Only the handles are closed; the started process keeps running, and nothing
                // waits for it.
                if (pi.hProcess != IntPtr.Zero)
                {
                    DllImports.CloseHandle(pi.hProcess);
                }

                if (pi.hThread != IntPtr.Zero)
                {
                    DllImports.CloseHandle(pi.hThread);
                }
            }
        }

        /// <summary>
        /// Obtains the user tokens for the correct user
        /// </summary>
        /// <param name="security">SECURITY_ATTRIBUTES reference for the User</param>
        /// <param name="userTokenDuplication">user token obtained</param>
        /// <returns>Integer execution code</returns>
        /// <remarks>Any values other than '0' should result in app exit with return code.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int GetUserToken(ref SECURITY_ATTRIBUTES security, out IntPtr userTokenDuplication)
        {
            // Tries the console session first, then an active remote session, then this process's
            // own token, and finally duplicates whichever token was found as a primary token.
            IntPtr userToken = IntPtr.Zero;
            bool bReturn = false;
            WindowsIdentity currentIdentity = null;

            try
            {
                userTokenDuplication = new IntPtr(0);
                Int32 result = 0;
                ////////// First attempt at console:
                // get the Active Session
                uint dwSessionId = DllImports.WTSGetActiveConsoleSessionId();
                // dwSessionId equals -1 if no console
                if (dwSessionId == 0xFFFFFFFF)
                {
                    // -1 tells the caller that no console session exists.
                    result = -1;
                }
                else
                {
                    bReturn = DllImports.WTSQueryUserToken(dwSessionId, ref userToken);

                    if (!bReturn)
                    {
                        result = Marshal.GetLastWin32Error();

                        //// Second attempt using RDP:
                        if (UpdateManagerConstants.WINDOWS_ERROR_CODE_1008 == result)
                        {
                            // get the Active Session using RDP
                            dwSessionId = GetRDPSessionId(Environment.MachineName);
                            // If no active remote session is found, the session id is
                            // UInt32.MaxValue and this query fails too, falling through to the
                            // next attempt.
                            bReturn = DllImports.WTSQueryUserToken(dwSessionId, ref userToken);

                            if (!bReturn)
                            {
                                result = Marshal.GetLastWin32Error();

                                //// Final attempt using self as token source
                                if (UpdateManagerConstants.WINDOWS_ERROR_CODE_1008 == result)
                                {
                                    Process p = Process.GetCurrentProcess();
                                    IntPtr hdl = p.Handle;

                                    // Opening the service's own token is the last fallback, used
                                    // only when both session queries fail with the same error.
                                    bReturn = DllImports.OpenProcessToken(p.Handle, (uint)TokenAccessLevels.Duplicate, ref userToken);

                                    //not successful with admin?
                                    if (!bReturn)
                                    {
                                        //try self
                                        currentIdentity = WindowsIdentity.GetCurrent();
                                        userToken = currentIdentity.Token;
                                        // The current identity's token is treated as success
                                        // without a further check.
                                        bReturn = true;
                                    }
                                }
                            }
                        }
                    }
                }
                if (!bReturn)
                {
                    return result;
                }
                // From here on, once a token was found, the result comes only from DuplicateTokenEx.
                result = 0;

                //Try DllImports.DuplicateTokenEx approach to see if user was at screen login
                bReturn =
                    DllImports.DuplicateTokenEx(
                        userToken,
                        0x10000000u, // GENERIC_ALL
                        ref security,
                        (int)SecurityImpersonationLevel.SecurityImpersonation,
                        (int)TokenType.TokenPrimary,
                        ref userTokenDuplication);

                Logger.DefaultInstance.TryLog(null, "DllImports.DuplicateTokenEx: " + bReturn.ToString() + ", UserToken: " + userToken.ToString());

                if (!bReturn)
                {
                    result = Marshal.GetLastWin32Error();
                }
                else
                {
                    result = 0;
                }

                return result;
            }
            finally
            {
                //close the token handler as we no longer need it
                if (currentIdentity != null)
                {
                    currentIdentity.Dispose();
                }
                else if (userToken != IntPtr.Zero)
                {
                    // Only the source token is closed; the duplicate belongs to the caller, who
                    // must close it.
                    DllImports.CloseHandle(userToken);
                }
            }
        }

        /// <summary>
        /// Gets the first available RDP sessionId
        /// </summary>
        /// <param name="Server">The server name</param>
        /// <returns>The sessionId or invalid session</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static UInt32 GetRDPSessionId(string Server)
        {
            // Returns the id of the first session in the WTSActive state, or UInt32.MaxValue when
            // none is found or enumeration fails.
            IntPtr server = IntPtr.Zero;
            UInt32 ret = UInt32.MaxValue;
            IntPtr ppSessionInfo = IntPtr.Zero;
            int pCount = 0;

            try
            {
                // Open the server handle
                // Enumerate the sessions on the server
                server = DllImports.WTSOpenServer(Server);

                // Reserved 0 and version 1 are the values WTSEnumerateSessions requires.
                int retval = DllImports.WTSEnumerateSessions(
                    server,
                    0,
                    1,
                    ref ppSessionInfo,
                    ref pCount);

                int dataSize = Marshal.SizeOf(typeof(DllImports.WTS_SESSION_INFO));
                Int64 current = ppSessionInfo.ToInt64();

                if (retval != 0)
                {
                    for (int i = 0; i < pCount; i++)
                    {
                        DllImports.WTS_SESSION_INFO si =
                            (DllImports.WTS_SESSION_INFO)Marshal.PtrToStructure(
                                new IntPtr(current),
                                typeof(DllImports.WTS_SESSION_INFO));

                        // Steps over one array element by its marshalled size; for example a
                        // 12-byte struct puts the third entry at base + 24.
                        current += dataSize;

                        if (si.State == DllImports.WTS_CONNECTSTATE_CLASS.WTSActive)
                        {
                            ret = Convert.ToUInt32(si.SessionID);
                            break;
                        } // if
                    } // for i
                    // The session array is freed only when enumeration succeeded, because only
                    // then was it allocated.
                    DllImports.WTSFreeMemory(ppSessionInfo);
                } //if (retval != 0)
            }
            finally
            {
                if (IntPtr.Zero != server)
                {
                    DllImports.WTSCloseServer(server);
                }
            }

            return ret;
        }
    } // Class
}

/*
 * Checks whether a file's embedded Authenticode signature is trusted, by calling the native
 * WinVerifyTrust with structures the code lays out by hand in unmanaged memory. The first call
 * verifies and leaves state data in the WINTRUST_DATA block. The second call, on that same block
 * with the close action, releases it, so the two calls must run in that order. Every unmanaged
 * block is freed in the finally block whether the calls succeed or throw.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.UpdateManager.Common
{
    /// <summary>
    /// Checks the Authenticode signature embedded in a file with WinVerifyTrust of wintrust.dll.
    /// Windows only: elsewhere the call throws (DllNotFoundException), which callers treat as not
    /// verified.
    /// </summary>
    public static class WinTrust
    {
        /// <summary>
        /// The values of the native WinTrust constants whose names these take. They are written
        /// into WINTRUST_DATA below.
        /// </summary>
        private const uint WTD_UI_NONE = 2;
        private const uint WTD_REVOKE_NONE = 0;
        private const uint WTD_CHOICE_FILE = 1;
        private const uint WTD_STATEACTION_VERIFY = 1;
        private const uint WTD_STATEACTION_CLOSE = 2;
        private const uint WTD_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT = 0x80;

        /// <summary>The Authenticode policy provider.</summary>
        private static readonly Guid WINTRUST_ACTION_GENERIC_VERIFY_V2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

        /// <summary>
        /// The fields must stay in this order and with these types, because the native side reads
        /// the block by position.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_FILE_INFO
        {
            public uint cbStruct;
            public IntPtr pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_DATA
        {
            /// <summary>
            /// Set to the marshalled size so the native side knows how much of the structure it was
            /// given.
            /// </summary>
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            /// <summary>
            /// Filled in by the verify call. It must go back unchanged to the close call.
            /// </summary>
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
            public IntPtr pSignatureSettings;
        }

        [DllImport("wintrust.dll", ExactSpelling = true, SetLastError = false)]
        private static extern int WinVerifyTrust(IntPtr hwnd, IntPtr pgActionID, IntPtr pWVTData);

        /// <summary>
        /// True when the file carries an embedded signature that Windows trusts.
        /// </summary>
        public static bool VerifyEmbeddedSignature(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            IntPtr path = IntPtr.Zero;
            IntPtr fileInfoPtr = IntPtr.Zero;
            IntPtr dataPtr = IntPtr.Zero;
            IntPtr actionPtr = IntPtr.Zero;
            try
            {
                // The path is copied to unmanaged UTF-16 memory because the structure holds only a
                // pointer to it.
                path = Marshal.StringToHGlobalUni(fileName);

                WINTRUST_FILE_INFO fileInfo = new WINTRUST_FILE_INFO();
                fileInfo.cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));
                fileInfo.pcwszFilePath = path;
                fileInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
                // fDeleteOld is false because the block is freshly allocated and holds nothing to
                // release.
                Marshal.StructureToPtr(fileInfo, fileInfoPtr, false);

                WINTRUST_DATA data = new WINTRUST_DATA();
                data.cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA));
                data.dwUIChoice = WTD_UI_NONE;
                data.fdwRevocationChecks = WTD_REVOKE_NONE;
                data.dwUnionChoice = WTD_CHOICE_FILE;
                data.pFile = fileInfoPtr;
                data.dwStateAction = WTD_STATEACTION_VERIFY;
                data.dwProvFlags = WTD_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT;
                dataPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_DATA)));
                Marshal.StructureToPtr(data, dataPtr, false);

                // A GUID is 16 bytes. ToByteArray gives them in the in-memory layout of a native
                // GUID, so the copy can be passed as the action id.
                actionPtr = Marshal.AllocHGlobal(16);
                Marshal.Copy(WINTRUST_ACTION_GENERIC_VERIFY_V2.ToByteArray(), 0, actionPtr, 16);

                // The hwnd is zero, and with WTD_UI_NONE no dialog is shown. A result of 0 means
                // the signature verified.
                int result = WinVerifyTrust(IntPtr.Zero, actionPtr, dataPtr);

                // The verification's state data is released with a second call.
                data = (WINTRUST_DATA)Marshal.PtrToStructure(dataPtr, typeof(WINTRUST_DATA));
                // The structure is read back first so the close call carries the hWVTStateData
                // that the verify call stored. The close call's own result is ignored.
                data.dwStateAction = WTD_STATEACTION_CLOSE;
                Marshal.StructureToPtr(data, dataPtr, false);
                WinVerifyTrust(IntPtr.Zero, actionPtr, dataPtr);

                return result == 0;
            }
            finally
            {
                // Each pointer is checked because an allocation or copy may throw before the later
                // pointers are set, leaving them zero.
                if (actionPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(actionPtr);
                }
                if (dataPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(dataPtr);
                }
                if (fileInfoPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(fileInfoPtr);
                }
                if (path != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(path);
                }
            }
        }
    }
}

using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.FIRSTRuleFileManager
{
    /// <summary>
    /// Updates one data type of the FIRST rules file: whether it is uploaded, from which paths,
    /// and for which tool instance.
    /// </summary>
    [ComVisible(true)]
    public interface IRuleFileDataTypeUpdater
    {
        void EnableUpload([MarshalAs(UnmanagedType.U1)] bool enableDataType);

        void AddPaths(object paths);

        void AddCSVPaths(string paths);

        void ClearPaths();

        void SetToolInstance(string toolInstance);
    }
}

using System.Runtime.InteropServices;
      
namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Enum listing the types of password in use on a unit.
    /// </summary>
    [Guid("B87E0BA4-8616-4FF6-9FCC-82591825810D")]
    [ComVisible(true)]
    public enum PasswordType
    {
        /// <summary>
        /// Master password.
        /// </summary>
        Master = 1,

        /// <summary>
        /// OEM password.
        /// </summary>
        OEM = 2,

        /// <summary>
        /// Adjustable password.
        /// </summary>
        Adjustable = 3,

        /// <summary>
        /// Reset password.
        /// </summary>
        Reset = 4,

        /// <summary>
        /// Value 5 is skipped. Values are explicit because COM clients see the raw integers, so
        /// existing numbers must not change.
        /// </summary>
        OEM2 = 6
    }
}

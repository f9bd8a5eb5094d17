/*
 * Enum whose members equal their version numbers, 5 and 6.
 */
using System.CodeDom.Compiler;
using System.Security;
namespace PFCWrapper
{
    public enum OTIS_Version
    {

        /// <summary>
        /// Explicit values let an integer 5 cast directly to this member.
        /// </summary>
        OTISVersion_5 = 5,
        OTISVersion_6 = 6
    }
}

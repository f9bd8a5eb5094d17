using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>What a TIS (a tool feature of the configuration) stands for.</summary>
    [ComVisible(true)]
    public enum TISType
    {
        Undefined = 0,
        Feature = 1,
        SubFeature = 2,
        Test = 3,
        Operation = 4
    }
}

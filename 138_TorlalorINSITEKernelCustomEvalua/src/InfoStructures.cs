using System.Linq;
namespace Torlalor.INSITE.Kernel.CustomEvaluators
{
    public enum CylinderTestStatus
    {
        Inactive = 0, //"cylinder not running" OR Un_Supported Cylinder
        /// <summary>
        /// Takes value 1 implicitly, following Inactive.
        /// </summary>
        Active, //"actively participating in cylinder cutout testing"
        /// <summary>
        /// Value 4 is set explicitly, so 2 and 3 are not defined here and casting them yields
        /// unnamed values.
        /// </summary>
        ECMProhibite = 4, //"prohibited from participating in cylinder cutout testing"
    }

    public enum CylinderCutoutTIS
    {
        /// <summary>
        /// Zero is the default for an uninitialized field, so an unset entry reads as unused.
        /// </summary>
        UnusedCylinder = 0,     // Not a TIS-visible value - determined later based on engine cylinder count. 
        Normal = 1,             // "Normal Operation". This means this cylinder is active and should participate in future tests.
        ToolCutout = 2,         // "Paused during tool Activated cutout test"
        ECMCutout = 3,          // "Paused during ECM commanded cutout test"
    }

    /// <summary>
    /// Represents the different modes the cylinders can run in
    /// </summary>
    public enum CylinderCutoutMode
    {
        /// <summary>
        /// Indicates failure.
        /// </summary>
        Modefailure = 0,
        /// <summary>
        /// ECM is commanded single cutout mode
        /// </summary>
        ModeSingleCutout = 1,
        /// <summary>
        /// ECM is commanded multiple cutout mode
        /// </summary>
        ModeMultipleCutout = 2
    }

}

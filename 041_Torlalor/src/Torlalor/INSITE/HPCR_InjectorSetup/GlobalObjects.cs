using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    /// <summary>
    /// The kernel and the ECM connection the feature works on, shared between the feature's
    /// classes (the model, the presenter and the work-order dialog): the model sets them in
    /// SetKernel and clears them when it unloads.
    /// </summary>
    internal static class GlobalObjects
    {
        public static object Kernel { get; set; }

        public static IConnection EcmConnection { get; set; }
    }
}

using Torlalor.JALNOTEC.CNL.Communications;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.CNL.Navigator.Features
{
    /// <summary>
    /// What a feature shares while it is open: its texts, its kernel connection and the kernel.
    /// </summary>
    public class FeatureContext
    {
        public ILocalizedStringProvider StringProvider { get; set; }

        public KernelConnection Connection { get; set; }

        public object Kernel { get; set; }
    }
}

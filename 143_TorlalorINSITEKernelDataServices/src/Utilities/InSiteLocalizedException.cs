using System;

namespace Torlalor.INSITE.Kernel.Utilities
{
    /// <summary>An error of the kernel whose message is a localizable string.</summary>
    public class InSiteLocalizedException : Exception
    {
        public readonly LocalizableString loc;

        public InSiteLocalizedException(LocalizableString loc) : base(loc.Text)
        {
            this.loc = loc;
        }
    }
}

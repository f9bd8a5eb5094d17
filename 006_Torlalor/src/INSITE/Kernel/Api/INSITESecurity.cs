namespace Torlalor.INSITE.Kernel.Api
{
    /// <summary>
    /// The kernel's security service: the security type the feature open works under.
    /// </summary>
    public class INSITESecurity
    {
        public int SecurityType { get; set; }
    }
}

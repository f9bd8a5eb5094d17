namespace Torlalor.INSITE.Kernel.Service.ContextVariables
{
    /// <summary>
    /// State of the kernel's session that its services consult: while an ECU is being
    /// programmed, the data services tell no listener of writes or operations.
    /// </summary>
    public sealed class Variables
    {
        private static readonly Variables s_instance = new Variables();

        private Variables()
        {
        }

        public static Variables Instance
        {
            get { return s_instance; }
        }

        public bool IsProgrammingMode { get; set; }
    }
}

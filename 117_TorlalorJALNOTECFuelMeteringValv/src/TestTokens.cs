namespace Torlalor.JALNOTEC.FuelMeteringValveInjectorOverride
{
    /// <summary>
    /// Controller parameter ids of the test. The contract names none: the test's own tokens carry
    /// its name in the sample metadata, in the part's range 0x0117nnnn; the test state is the one
    /// the other override tests send.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// The Test Status Enum (TestStatus), 0x01170001.
        /// </summary>
        public const int TestStatus = 18284545;

        /// <summary>
        /// The number of injectors of the engine (rows of the injector list), 0x01170002.
        /// </summary>
        public const int NumberOfInjectors = 18284546;

        /// <summary>
        /// The operation's argument: OperationInputArgument (0 start, 1 stop).
        /// </summary>
        public const int TestStateToken = 16788037;

        /// <summary>
        /// The state (InjectorState) of injector 1, 0x01170011; injector n's is this + n - 1.
        /// </summary>
        public const int FirstInjectorState = 18284561;
    }
}

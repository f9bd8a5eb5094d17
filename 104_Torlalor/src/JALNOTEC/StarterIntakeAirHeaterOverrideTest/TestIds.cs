namespace Torlalor.JALNOTEC.Modules.Services
{
    /// <summary>
    /// The tests a model is made for; the id names the test in its operation log.
    /// </summary>
    public enum TestIds
    {
        StarterIntakeAirHeaterOverrideTest
    }
}

/*
 * Selects where a simulator runs, ROM or Flash, using fixed numeric values.
 */
namespace Nemesis
{
  public enum SimulatorRunLocation
  {
    ROM = 0,
    Flash = 1,
    /// <summary>
    /// Alias with value 0, so it compares equal to ROM.
    /// </summary>
    BootROM = ROM,
  }
}

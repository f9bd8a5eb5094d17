/*
 * Defines the callback that receives a simulator device name with its received data.
 */
namespace Nemesis
{
  public delegate void SimulatorDataReceivedEventHandler(
    string simulatorDeviceName,
    ReceivedDataEventArgs args);
}

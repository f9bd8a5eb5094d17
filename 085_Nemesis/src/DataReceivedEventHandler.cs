/*
 * Callback signature for reporting received data, tagged with the simulator device's integer id.
 */
namespace Nemesis
{
	public delegate void DataReceivedEventHandler(int simulatorDeviceId, ReceivedDataEventArgs e);
}

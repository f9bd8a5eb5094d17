/*
 * Callback signature for announcing a device switch; it carries only the integer id of the
 * simulator device.
 */
using System.IO.Ports;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Net.Sockets;
using System.Resources;
using System.Reflection.Emit;
using System.Net.Security;

namespace Nemesis
{
	public delegate void DeviceSwitchEventHandler(int simulatorDeviceId);
}

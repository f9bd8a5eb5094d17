/*
 * Run state of a simulator: Idle, the default value 0, or Run.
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
	public enum SimulatorState
	{
		Idle,
		Run
	}
}

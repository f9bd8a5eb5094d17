/*
 * Flag set naming the simulation kinds: Protocol is 0 and Trace is 1.
 */
using System;

namespace Nemesis
{
	[Flags]
	public enum SimulationTypes
	{
		Protocol,
		Trace
	}
}

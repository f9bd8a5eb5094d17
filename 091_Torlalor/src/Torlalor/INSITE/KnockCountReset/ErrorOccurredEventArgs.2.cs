/*
 * Wraps a FeatureError in EventArgs so error event handlers can read it.
 */
using System;

namespace Torlalor.JALNOTEC.KnockCountReset;

public class ErrorOccurredEventArgs : EventArgs
{
	public FeatureError Error { get; private set; }

	public ErrorOccurredEventArgs(FeatureError error)
	{
		Error = error;
	}
}

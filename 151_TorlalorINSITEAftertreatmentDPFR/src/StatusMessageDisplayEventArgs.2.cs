/*
 * Carries one message identifier to the handlers of a status display event. The constructor sets
 * it, and the public setter lets a handler replace it later.
 */
using System;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class StatusMessageDisplayEventArgs : EventArgs
	{
		private MessageIDs messageId;

		public MessageIDs MessageID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return messageId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				messageId = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StatusMessageDisplayEventArgs(MessageIDs msgId)
		{
			messageId = msgId;
		}
	}
}

/*
 * Wraps one MessageIDs value for an event that asks for a status message to be shown. The
 * identifier is set at construction and can be replaced through the setter.
 */
using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class StatusMessageDisplayEventArgs : EventArgs
	{
		private MessageIDs doc_MessageID;

		public MessageIDs MessageID
		{
			get
			{
				return doc_MessageID;
			}
			set
			{
				doc_MessageID = value;
			}
		}

		public StatusMessageDisplayEventArgs(MessageIDs msgId)
		{
			doc_MessageID = msgId;
		}
	}
}

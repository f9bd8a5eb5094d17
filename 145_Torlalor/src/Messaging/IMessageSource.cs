/*
 * Declares a string message channel with handler subscription, publishing, single reads and
 * flushing.
 */
using System;

namespace Messaging
{
	internal interface IMessageSource
	{
		void SubscribeMessages(Action<string> handler);

		void UnsubscribeMessages(Action<string> handler);

		void Publish(string message);

		string ReadMessage();

		void Flush();
	}
}

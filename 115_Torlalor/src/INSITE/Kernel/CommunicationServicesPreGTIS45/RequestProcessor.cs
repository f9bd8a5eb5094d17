using System;
using System.Threading;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45
{
	/// <summary>
	/// Class RequestProcessor.
	/// </summary>
	internal class RequestProcessor : DisposableObject
	{
		private readonly RequestQueue m_Queue;
		private ManualResetEvent m_SuspendEvent;
		private Thread m_Thread;
		private bool m_Suspended;
		public event Action<RequestProcessingResult> RequestProcessed;

		/// <summary>
		/// Constructor: Create a new RequestProcessor object.
		/// </summary>
		/// <param name="queue">Reference to request queue</param>
		public RequestProcessor(RequestQueue queue)
		{
			// The queue is shared with its producers; this class only takes requests from it and
			// never adds any.
			m_Queue = queue;
		}

		protected override void CleanUp()
		{
			// Joins the worker before closing the event, so the thread is never left waiting on a
			// closed handle.
			StopProcessing();

			if(m_SuspendEvent != null)
			{
				m_SuspendEvent.Close();
				m_SuspendEvent = null;
			}

			if(m_Thread != null) { m_Thread = null; }
		}

		/// <summary>
		/// Method StartProcessing.
		/// </summary>
		public void StartProcessing()
		{
			// Make sure queue processor thread is stopped before starting a new one
			StopProcessing();

			SbpLogger.LogMessage(0,MessageType.Info, "Request processor started", "CommunicationServices", "Datalink");

			// Starts in the signalled state, so the new thread runs at once without waiting for a
			// resume.
			if(m_SuspendEvent != null) { m_SuspendEvent.Close(); }
			m_SuspendEvent = new ManualResetEvent(true);

			// Start thread that will process the queued requests
			m_Thread = new Thread(ThreadProcessor)
			{
				Name = "RDM Queue Processor Datalink",
				IsBackground = false
			};

			// The thread is a foreground thread, so the process cannot exit while it is still
			// working through the queue.
			m_Thread.Start();
		}

		public void StopProcessing()
		{
			SbpLogger.LogMessage(0,MessageType.Info, "Request processor stopping", "CommunicationServices", "Datalink");

			// Joins without signalling the thread, so this returns only after the worker finds the
			// queue empty; if it is suspended at that point the join waits until a resume.
			if(m_Thread != null) { m_Thread.Join(); }

			SbpLogger.LogMessage(0,MessageType.Info, "Request processor stopped", "CommunicationServices", "Datalink");
		}

		public void SuspendProcessing()
		{
			// Avoid duplicate suspend requests
			lock(m_Thread)
			{
				// Only react if not in suspend state
				if(!m_Suspended)
				{
					SbpLogger.LogMessage(0,MessageType.Info, "Request processor suspended"
						, "CommunicationServices", "Datalink");

					m_Suspended = true;
				}
			}

			// Reset event will cause a wait on that event by the internal thread for it to return
			m_SuspendEvent.Reset();
		}

		public void ResumeProcessing()
		{
			// Avoid duplicate resume requests
			lock(m_Thread)
			{
				// Only react if in suspend state
				if(m_Suspended)
				{
					SbpLogger.LogMessage(0,MessageType.Info, "Request processor resumed", "CommunicationServices", "Datalink");

					m_Suspended = false;
				}
			}

			// Set event will release waits on that event by the internal thread
			m_SuspendEvent.Set();
		}

		/// <summary>
		/// Method ThreadProcessor.
		/// </summary>
		private void ThreadProcessor()
		{
			// Get request from queue
			Request request;

			try
			{
				// Continue processing until the request queue is empty
				do
				{
					// Wait for suspend event
					m_SuspendEvent.WaitOne();

					// Get a request from the queue and process it
					request = m_Queue.GetRequest();

					// A null request means the queue was empty, which ends the loop and the
					// thread; requests added later are not processed until processing is started
					// again.
					if(request != null)
					{
						// Process the request, which may be delayed or (partially) failed
						RequestProcessingResult result = request.Process();

						OnRequestProcessed(result);
					}
				}
				while (request != null);
			}
			catch(Exception e)
            {
                // Any exception from a request or a listener ends the thread, and the requests
                // still queued stay there until the next start.
                SbpLogger.LogMessage(0,MessageType.Severe, string.Format("{0}\n{1}", e.Message, e.StackTrace), "CommunicationServices", "Datalink");
            }

			SbpLogger.LogMessage(0, MessageType.Info, "Request processing thread stopped", "CommunicationServices", "Datalink");
		}


		private void OnRequestProcessed(RequestProcessingResult result)
		{
			if (RequestProcessed != null)
			{
				// Runs on the processing thread, so listeners block the next request until they
				// return.
				RequestProcessed(result);
			}
		}
	}
}

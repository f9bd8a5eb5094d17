/*
 * Wraps an old-style disconnect callback so a kernel connection can call it. Permission checks and
 * disconnect notices are passed straight through, and the notice before a disconnect carries the
 * registration cookie.
 */
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace ECMServicesAdapter.DataServicesAdapters {

	internal class DisconnectCallbackAdapter : Torlalor.INSITE.Kernel.ECMServicesAPI.IDisconnectCallback
	{
		private object m_callback;
		private int m_cookie;

		public DisconnectCallbackAdapter(IDisconnectCallbackOld callback)
		{
			m_callback = callback;
		}

		public int Cookie
		{
			get
			{
				return m_cookie;
			}
			set
			{
				m_cookie = value;
			}
		}

		public bool AllowDisconnect(int id)
		{
			return ((IDisconnectCallbackOld)m_callback).AllowDisconnect(id);
		}

		public void HandleDisconnect(int id)
		{
			((IDisconnectCallbackOld)m_callback).HandleDisconnect(id);
		}

		/// <summary>
		/// The kernel connection's notice before it disconnects, passed on with the cookie.
		/// </summary>
		public void BeforeDisonnect()
		{
			// Passes the cookie, not a connection id. CommunicationsLockAdapter stores the cookie
			// after the kernel registration returns it, so it is 0 until then.
			HandleDisconnect(m_cookie);
		}
	}
}

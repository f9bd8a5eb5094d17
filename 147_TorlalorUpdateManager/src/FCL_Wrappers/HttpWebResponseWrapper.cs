namespace Torlalor.UpdateManager.FCL_Wrappers
{
	using System;
	using System.Net;
	using System.IO;
	using Torlalor.UpdateManager.Utilities;


	/// <summary>
	/// Wrapper type for <see cref="HttpWebResponse"/>. This is the default wrapper type used when a web
	/// response is encapsulated.
	/// </summary>
	public class HttpWebResponseWrapper : DisposableObject, IHttpWebResponse
	{
		/// <summary>
		/// The wrapper owns this response from here on; Cleanup closes it and clears the field.
		/// </summary>
		private HttpWebResponse response;

		/// <summary>
		/// Creates a new instance of the <see cref="HttpWebResponseWrapper"/> class.
		/// </summary>
		public HttpWebResponseWrapper (HttpWebResponse response)
		{
			this.response = response;
		}

		#region IHttpWebResponse Members

		/// <summary>
		/// When overridden in a descendant class, gets the length of the content returned by the request.
		/// </summary>
		/// <returns>The number of bytes returned by the request. Content length does not include header
		/// information.</returns>
		public Int64 ContentLength
		{
			// This is -1 when the server sent no Content-Length header, so do not treat it as a
			// byte count without checking.
			get { return (response.ContentLength); }
		}

		/// <summary>
		/// Gets the last date and time that the contents of the current instance were modified.
		/// </summary>
		/// <returns>The date that the contents of the <see cref="HttpWebResponse"/> instance were modified.</returns>
		public DateTime LastModified
		{
			get { return (this.response.LastModified); }
		}

		/// <summary>
		/// Closes the response.
		/// </summary>
		public void Close ()
		{
			// After Close the field still holds the response, so a later Cleanup closes it a
			// second time; HttpWebResponse allows that.
			this.response.Close ();
		}

		/// <summary>
		/// Implements the cleanup that must be overridden by derived classes to properly free unmanaged
		/// resources used by that derived class.
		/// </summary>
		protected override void Cleanup ()
		{
			if (this.response != null)
			{
				// Closing the response also releases the connection and the response stream.
				this.response.Close ();
				// Clearing the field makes a repeated Cleanup a no-op, and any later use of a
				// member throws NullReferenceException.
				this.response = null;
			}
		}

		/// <summary>
		/// When overridden in a descendant class, returns the data stream from the Internet resource.
		/// </summary>
		/// <returns>An instance of the <see cref="Stream"/> class for reading data from the Internet.</returns>
		public Stream GetResponseStream ()
		{
			// The caller must close the stream it gets back, or close the response, before the
			// connection can be reused.
			return (this.response.GetResponseStream ());
		}

		#endregion
	}
}

namespace Torlalor.UpdateManager.Errors
{
	using System;
	using System.Net;
	using System.Runtime.Serialization;

	/// <summary>
	/// Use to represent errors that occur while downloading HTTP or FTP documents.
	/// </summary>
	[Serializable]
	public sealed class WebErrorException : ErrorException, ISerializable
	{
		/// <summary>
		/// Creates a new instance of the WebErrorException class.
		/// </summary>
		/// <param name="errorNumber">The error code.</param>
		/// <param name="innerException">The inner exception that is the cause of this exception.</param>
		public WebErrorException (Int32 errorNumber, WebException innerException)
			: base (errorNumber, null, innerException)
		{
		}

		/// <summary>
		/// Creates a new instance of the WebErrorException class.
		/// </summary>
		/// <param name="error">The error enumeration constant.</param>
		/// <param name="innerException">The inner exception that is the cause of this exception.</param>
		public WebErrorException (Enum error, WebException innerException)
			: base (error, null, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the WebErrorException class.
		/// </summary>
		/// <param name="information">The SerializationInfo that holds the serialized object data about the
		/// exception being thrown.</param>
		/// <param name="context">The StreamingContext that contains contextual information about the source or
		/// destination.</param>
		private WebErrorException (SerializationInfo information, StreamingContext context)
			: base (information, context)
		{
		}

		/// <summary>
		/// Implements the ISerializable interface and returns the data needed to serialize the current
		/// WebErrorException instance.
		/// </summary>
		/// <param name="info">A SerializationInfo object associated with the current WebErrorException instance.</param>
		/// <param name="context">A StreamingContext object associated with the current WebErrorException instance.</param>
		public override void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			// Every field lives in the base class, so the base call writes all the data, including
			// NativeErrorCode. The private deserialization constructor reads it back through the
			// base.
			base.GetObjectData (info, context);
		}
	}
}

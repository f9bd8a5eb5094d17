namespace Torlalor.UpdateManager.Errors
{
	using System;
	using System.Globalization;
	using System.Runtime.Serialization;

	/// <summary>
	/// The base exception type for all Update Manager exceptions.
	/// </summary>
	[Serializable]
	public class ErrorException : Exception, ISerializable
	{
		/// <summary>
		/// Initializes a new instance of the ErrorException class.
		/// </summary>
		/// <param name="errorNumber">The error code.</param>
		public ErrorException (Int32 errorNumber)
		{
			// With no message given, Exception supplies its own default text, and the error number
			// is the only detail.
			this.ErrorNumber = errorNumber;
		}

		/// <summary>
		/// Initializes a new instance of the ErrorException class.
		/// </summary>
		/// <param name="errorNumber">The error code.</param>
		/// <param name="message">A message that describes the error.</param>
		public ErrorException (Int32 errorNumber, String message)
			: base (message)
		{
			this.ErrorNumber = errorNumber;
		}

		/// <summary>
		/// Initializes a new instance of the ErrorException class.
		/// </summary>
		/// <param name="errorNumber">The error code.</param>
		/// <param name="message">A message that describes the error.</param>
		/// <param name="innerException">The inner exception that is the cause of this exception.</param>
		public ErrorException (Int32 errorNumber, String message, Exception innerException)
			: base (message, innerException)
		{
			this.ErrorNumber = errorNumber;
		}

		public ErrorException (Int32 errorNumber, Exception innerException)
			: base (null, innerException)
		{
			this.ErrorNumber = errorNumber;
		}

		public ErrorException (Enum error, Exception innerException)
			: base (null, innerException)
		{
			this.ErrorNumber = Convert.ToInt32 (error, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Initializes a new instance of the ErrorException class.
		/// </summary>
		/// <param name="error">The error enumeration constant.</param>
		public ErrorException (Enum error)
		{
			// Convert.ToInt32 throws OverflowException when the underlying value of the enum falls
			// outside Int32, for example a ulong enum holding 5000000000.
			this.ErrorNumber = Convert.ToInt32 (error, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Initializes a new instance of the ErrorException class.
		/// </summary>
		/// <param name="error">The error enumeration constant.</param>
		/// <param name="message">A message that describes the error.</param>
		public ErrorException (Enum error, String message)
			: base (message)
		{
			this.ErrorNumber = Convert.ToInt32 (error, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Initializes a new instance of the ErrorException class.
		/// </summary>
		/// <param name="error">The error enumeration constant.</param>
		/// <param name="message">A message that describes the error.</param>
		/// <param name="innerException">The inner exception that is the cause of this exception.</param>
		public ErrorException (Enum error, String message, Exception innerException)
			: base (message, innerException)
		{
			this.ErrorNumber = Convert.ToInt32 (error, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Gets the error number.
		/// </summary>
		public Int32 ErrorNumber { get; private set; }

		/// <summary>
		/// Creates and returns a string representation of the current exception.
		/// </summary>
		/// <returns>A string representation of the current exception.</returns>
		public override String ToString ()
		{
			// For ErrorNumber 12 the result starts with "ErrorNumber: 12" on its own line.
			// Invariant culture keeps the digits the same on every machine.
			return ("ErrorNumber: " + this.ErrorNumber.ToString (CultureInfo.InvariantCulture) + Environment.NewLine +
				base.ToString ());
		}
		/// <summary>
		/// Initializes a new instance of the ErrorException class.
		/// </summary>
		/// <param name="information">The SerializationInfo that holds the serialized object data about the
		/// exception being thrown.</param>
		/// <param name="context">The StreamingContext that contains contextual information about the source or
		/// destination.</param>
		protected ErrorException (SerializationInfo information, StreamingContext context)
			: base (information, context)
		{
			// The key must match the one written in GetObjectData. If it is absent, GetInt32
			// throws SerializationException and deserialization fails.
			this.ErrorNumber = information.GetInt32 ("NativeErrorCode");
		}

		/// <summary>
		/// Implements the ISerializable interface and returns the data needed to serialize the current
		/// ErrorException instance.
		/// </summary>
		/// <param name="info">A SerializationInfo object associated with the current ErrorException instance.</param>
		/// <param name="context">A StreamingContext object associated with the current ErrorException instance.</param>
		public override void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
			// Derived types that override GetObjectData have to call this base method, or the
			// error number is lost when the exception crosses a serialization boundary.
			info.AddValue ("NativeErrorCode", this.ErrorNumber);
		}
	}
}

namespace Torlalor.UpdateManager.Errors
{
  using System;

  /// <summary>
  /// This exception is thrown when there is not enough disk space.
  /// </summary>
  [Serializable()]
  public class DiskSpaceErrorException : ErrorException
  {
    /// <summary>
    /// Creates a new instance of the DiskSpaceErrorException class.
    /// </summary>
    /// <param name="errorNumber">The error code.</param>
    /// <param name="driveLetter">The drive letter.</param>
    public DiskSpaceErrorException(Int32 errorNumber, String driveLetter)
      : base(errorNumber)
    {
      // The drive letter is kept as passed in; it is not checked here and may be null.
      this.DriveLetter = driveLetter;
    }

    /// <summary>
    /// Creates a new instance of the DiskSpaceErrorException class.
    /// </summary>
    /// <param name="error">The error enumeration constant.</param>
    /// <param name="driveLetter">The drive letter.</param>
    public DiskSpaceErrorException(Enum error, String driveLetter)
      : base(error)
    {
      // The enum overload converts the constant through ErrorException, so its value has to fit in
      // Int32.
      this.DriveLetter = driveLetter;
    }


    /// <summary>
    /// Gets the drive letter.
    /// </summary>
    public String DriveLetter { get; private set; }


  }
}

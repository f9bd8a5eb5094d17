namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  using System;
  using Torlalor.JALNOTEC.AFTSCRSystemCleaningTest;

  /// <summary>
  /// Event arguments for error reporting events.
  /// </summary>
#pragma warning disable SA1101 // Prefix local calls with this
  /// <summary>
  /// Event arguments for error reporting events.
  /// </summary>
  public class ErrorOccurredEventArgs : EventArgs
  {
    private TestError error;

    /// <summary>
    /// Initializes a new instance of the <see cref="ErrorOccurredEventArgs"/> class.
    /// </summary>
    /// <param name="error">The error value.</param>
    public ErrorOccurredEventArgs(TestError error)
    {
      this.error = error;
    }

    /// <summary>
    /// Gets or sets the error value.
    /// </summary>
    /// <value>The error value.</value>
    public TestError Error
    {
      get
      {
        return this.error;
      }

      set
      {
        this.error = value;
      }
    }
  }
#pragma warning restore SA1101 // Prefix local calls with this
}

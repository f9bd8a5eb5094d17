namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  using Factory = Torlalor.INSITE.CNL.Factory;
  using System;
  using Torlalor.JALNOTEC.AFTSCRSystemCleaningTest;

#pragma warning disable SA1101 // Prefix local calls with this

  /// <summary>
  /// Event arguments for ECM run operation events.
  /// </summary>
  public class RunOperationEventArgs : EventArgs
  {
    private RunOperationEventError error;

    /// <summary>
    /// Initializes a new instance of the <see cref="RunOperationEventArgs"/> class.
    /// </summary>
    /// <param name="error">The value of error.</param>
    public RunOperationEventArgs(RunOperationEventError error)
    {
      this.Error = error;
    }

    /// <summary>
    /// Gets or sets the value of error.
    /// </summary>
    /// <value>The value of error.</value>
    public RunOperationEventError Error
    {
      get
      {
        // Error may be replaced after construction.
        return this.error;
      }

      set
      {
        this.error = value;
      }
    }
  }
}

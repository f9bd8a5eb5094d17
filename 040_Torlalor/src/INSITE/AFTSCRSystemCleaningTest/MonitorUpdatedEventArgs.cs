namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  using System;

#pragma warning disable SA1101 // Prefix local calls with this

  /// <summary>
  /// Event arguments for monitor update events.
  /// </summary>
  public class MonitorUpdatedEventArgs : EventArgs
  {
    private string value;
    private string parameterId;
    private bool isAFT1Stopped;

    /// <summary>
    /// Initializes a new instance of the MonitorUpdatedEventArgs class
    /// with the supplied values.
    /// </summary>
    /// <param name="parameterId">The monitoring parameter ID.</param>
    /// <param name="value">The monitor reading.</param>
    public MonitorUpdatedEventArgs(string parameterId, string value, bool isAft1Stopped)
    {
      // The value is kept as a string, and the presenter converts it to int, double or an enum,
      // which throws on a malformed value.
      this.Value = value;
      this.parameterId = parameterId;
      // Tells the view which aftertreatment the reading belongs to.
      this.IsAFT1Stopped = isAft1Stopped;
    }

    /// <summary>
    /// Gets or sets the monitor updated value stored in this object.
    /// </summary>
    /// <value>The monitor updated value.</value>
    public string Value
    {
      get
      {
        return this.value;
      }

      set
      {
        this.value = value;
      }
    }

    /// <summary>
    /// Gets or sets the parameter ID stored in this object.
    /// </summary>
    /// <value>The parameter ID.</value>
    public string ParameterId
    {
      get
      {
        return this.parameterId;
      }

      set
      {
        this.parameterId = value;
      }
    }

    /// <summary>
    /// Gets or sets the monitor updated AFT1 Stopped in this object.
    /// </summary>
    /// <value>The monitor updated value.</value>
    public bool IsAFT1Stopped
    {
      get
      {
        return this.isAFT1Stopped;
      }

      set
      {
        this.isAFT1Stopped = value;
      }
    }
  }
}

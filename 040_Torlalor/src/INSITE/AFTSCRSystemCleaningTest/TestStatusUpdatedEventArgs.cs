namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  using System;
  using Torlalor.JALNOTEC.AFTSCRSystemCleaningTest;

  /// <summary>
  /// Event Arguments for Monitored Test Status Update events.
  /// </summary>
  /// The
  /// <see cref="TestStatus"/>
  /// is used to pass status of all the tests.
#pragma warning disable SA1101 // Prefix local calls with this

  /// <summary>
  /// Event Arguments for Monitored Test Status Update events.
  /// The <see cref="TestStatus"/> is used to pass status of all the tests.
  /// </summary>
  public class TestStatusUpdatedEventArgs : EventArgs
  {
    private TestStatus status;
    private bool isAFT1Stopped;

    /// <summary>
    /// Initializes a new instance of the <see cref="TestStatusUpdatedEventArgs"/> class. 
    /// Store the pass status whether the test is compeleted or not
    /// </summary>
    /// <param name="status">The test status.</param>
    public TestStatusUpdatedEventArgs(TestStatus status, bool isAft1Stopped)
    {
      this.Status = status;
      // True when the status is the second aftertreatment's.
      this.IsAFT1Stopped = isAft1Stopped;
    }

    /// <summary>
    /// Gets or sets the status of a particular test.
    /// </summary>
    /// <value>the value of status </value>
    public TestStatus Status
    {
      get
      {
        return this.status;
      }

      set
      {
#pragma warning disable SA1101 // Prefix local calls with this
        this.status = value;
#pragma warning restore SA1101 // Prefix local calls with this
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

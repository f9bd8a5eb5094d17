namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  /// <summary>
  /// Display information for a token.
  /// </summary>
  public struct ParameterDisplayInfo
  {
    /// <summary>
    /// The display name for a number.
    /// </summary>
    private string displayName;

    /// <summary>
    /// The display unit for a number.
    /// </summary>
    private string displayUnits;

    /// <summary>
    /// Initializes a new instance of the <see cref="ParameterDisplayInfo"/> class.
    /// </summary>
    /// <param name="displayName">The value of displayName.</param>
    /// <param name="displayUnits">The value of displayUnits.</param>
    public ParameterDisplayInfo(string displayName, string displayUnits)
    {
      // Neither value is checked, so null is kept as given.
      this.displayName = displayName;
      this.displayUnits = displayUnits;
    }

    /// <summary>
    /// Gets the value of displayName.
    /// </summary>
    /// <value>The value of displayName.</value>
    public string DisplayName
    {
      get { return this.displayName; }
    }

    /// <summary>
    /// Gets the value of displayUnits.
    /// </summary>
    /// <value>The value of displayUnits.</value>
    public string DisplayUnit
    {
      get { return this.displayUnits; }
    }
  }
}

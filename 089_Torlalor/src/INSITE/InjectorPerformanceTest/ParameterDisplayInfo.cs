/*
 * An immutable pair of display name and units text. The get-only properties are set only by the
 * constructor, so default(ParameterDisplayInfo) leaves both null.
 */
using System.Windows.Forms;


namespace Torlalor.INSITE.InjectorPerformanceTest
{
  public struct ParameterDisplayInfo
  {
    #region Constructor
    public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            DisplayName = displayName;
            DisplayUnits = displayUnits;
        }
        #endregion Constructor

        #region Properties
        public string DisplayName { get; }

        public string DisplayUnits { get; }

    #endregion Properties
  }
}

/*
 * Carries a parameter's display name and units as read-only values set by the constructor;
 * GetParameterDisplayInfo returns empty strings for both when the dictionary can't be read or
 * lacks the id.
 */
namespace Torlalor.INSITE.PrelubeControl
{
    public struct ParameterDisplayInfo
    {
        #region Private Fields

        private string displayName;
        private string displayUnits;

        #endregion Private Fields

        public string DisplayName
        {
            get { return this.displayName; }
        }

        public string DisplayUnits
        {
            get { return this.displayUnits; }
        }

        /// <summary>
        /// A default instance of this struct leaves both fields null rather than empty, since only
        /// this constructor assigns them.
        /// </summary>
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.displayName = displayName;
            this.displayUnits = displayUnits;
        }
    }
}

/*
 * Pairs a parameter's display name with its display unit in a struct that is read-only from
 * outside, since both are set only through the constructor.
 */
using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer {
    public struct ParameterDisplayInfo {
        #region Private Fields

        private String displayName;
        private String displayUnit;

        #endregion

        #region public Properties

        public String DisplayName {
            get { return displayName; }
        }

        public String DisplayUnit {
            get { return displayUnit; }
        }

        #endregion

        /// <summary>
        /// The default struct value, as from new ParameterDisplayInfo(), leaves both strings null.
        /// </summary>
        public ParameterDisplayInfo(String displayName, String displayUnits) {
            this.displayName = displayName;
            this.displayUnit = displayUnits;
        }
    }
}

using System.Collections.Generic;

namespace Torlalor.INSITE.AftertreatmentSCRSystemTest
{
    /// <summary>
    /// Sample data structure for monitored parameters.
    /// </summary>
    internal struct SampleData
    {
        /// <summary>
        /// Gets or sets a value indicating whether the sample has data.
        /// </summary>
        public bool HasData;

        /// <summary>
        /// Gets or sets the parameter ID.
        /// </summary>
        public string ParameterId;

        /// <summary>
        /// Gets or sets the parameter name.
        /// </summary>
        public string ParameterName;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string ParameterValue;

        /// <summary>
        /// Gets or sets the time stamp.
        /// </summary>
        /// <value>
        /// The time stamp.
        /// </value>
        public string TimeStamp;


        /// <summary>
        /// Gets or sets source address
        /// </summary>
        public string SourceAddr;

        /// <summary>
        /// Gets or sets out of limits flag
        /// </summary>
        public string OutOfLimits;

        /// <summary>
        /// May be null. Clear only empties lists that exist and never allocates them.
        /// </summary>
        public List<string> AddedParams;
        public List<string> RemovedParams;

        /// <summary>
        /// Clears the class members.
        /// </summary>
        public void Clear()
        {
            // SampleData is a struct, so Clear on a copy resets only that copy's strings. The
            // lists are shared references, so the original's lists are emptied too.
            HasData = false;
            ParameterId = string.Empty;
            ParameterName = string.Empty;
            ParameterValue = string.Empty;
            TimeStamp = string.Empty;
            SourceAddr = string.Empty;
            OutOfLimits = string.Empty;

            if (AddedParams != null)
            { 
                AddedParams.Clear();
            }

            if (RemovedParams != null)
            {
                RemovedParams.Clear();
            }

        }
    }
}

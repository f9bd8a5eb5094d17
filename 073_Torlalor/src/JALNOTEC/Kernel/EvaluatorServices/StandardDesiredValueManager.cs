using System.Collections.Generic;

using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Kernel.EvaluatorServices;


namespace Torlalor.JALNOTEC.Kernel.EvaluatorServices
{
    /// <summary>
    /// This class helps to store desired values into a dictionary.  The
    /// dictionary is layered as SourceAddress->ParameterId and a value.
    /// The expression evaluator typically manages this dictionary.  This
    /// allows for the update of a parameters value after a write when every
    /// dependent value associated that the parameter has one to allow
    /// the site to update before the next read.
    /// </summary>
    internal class StandardDesiredValueManager : IDesiredValueManager
    {
        #region Constructor

        /// <summary>
        /// Each connection has its own manager, so desired values written on one connection never
        /// appear on another.
        /// </summary>
        public StandardDesiredValueManager
        (
            int         connectionId
        )
        {
            mConnectionId = connectionId;
            mDesiredValues = new Dictionary<int, Dictionary<int, object>>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Values of any type T are held as object, so GetDesiredValue must be called with the same
        /// T that was stored.
        /// </summary>
        public bool SetDesiredValue<T>(int sourceAddress, int parameterId, T desiredValue)
        {
            lock (mDesiredValues)
            {
                if (!mDesiredValues.ContainsKey(sourceAddress))
                {
                    mDesiredValues[sourceAddress] = new Dictionary<int, object>();
                }
                mDesiredValues[sourceAddress][parameterId] = desiredValue;
                return true;
            }
        }

        /// <summary>
        /// default(T) when the parameter has no desired value.
        /// </summary>
        public T GetDesiredValue<T>(int sourceAddress, int parameterId)
        {
            lock (mDesiredValues)
            {
                return HasDesiredValue(sourceAddress, parameterId) ? (T)mDesiredValues[sourceAddress][parameterId] : default(T);
            }
        }

        public bool HasDesiredValue(int sourceAddress, int parameterId)
        {
            lock (mDesiredValues)
            {
                return mDesiredValues.ContainsKey(sourceAddress) && mDesiredValues[sourceAddress].ContainsKey(parameterId);
            }
        }

        /// <summary>
        /// Clear after the dependent values have been re-read, so a later read returns the value
        /// from the unit again.
        /// </summary>
        public bool ClearDesiredValue(int sourceAddress, int parameterId)
        {
            lock (mDesiredValues)
            {
                return mDesiredValues.ContainsKey(sourceAddress) && mDesiredValues[sourceAddress].Remove(parameterId);
            }
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// ID for the connection that this manager is running in support of
        /// </summary>
        public int ConnectionId
        {
            get { return mConnectionId; }
        }

        #endregion

        #region Private Members

        private int mConnectionId;
        /// <summary>
        /// Outer key is the source address, inner key is the parameter id; values are stored as
        /// object so that mixed types can share one table.
        /// </summary>
        private Dictionary<int, Dictionary<int, object>> mDesiredValues;

        #endregion
    }


}

using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
   /// <summary>
   /// Thin wrapper that checks write blocking before passing desired values on to the provider.
   /// </summary>
   internal class DesiredValueManager
    {

        /// <summary>
        /// Reader to use for reading in PTL in order to determine if this parameter's value can be set.
        /// </summary>
        private IDependencyEvaluator m_depDefProvider;

        /// <summary>
        /// Constructor for the DesiredValueManager class.
        /// </summary>
        /// <param name="depDefProvider">DependencyDefinitionProvider to use for reading in PTL info.</param>
        public DesiredValueManager(IDependencyEvaluator depDefProvider)
        {
            // Not checked for null; every member uses it directly.
            m_depDefProvider = depDefProvider;
        }

        /// <summary>
        /// Validates and sets the desired value for a parameter.
        /// </summary>
        /// <param name="sourceAddress">Parameter's source address.</param>
        /// <param name="parameterId">ID of the parameter.</param>
        /// <param name="desiredValue">New desired value.</param>
        /// <returns>True if valid and success, otherwise false.</returns>
        public bool SetDesiredValue(int sourceAddress, int parameterId, object desiredValue)
        {
            // Do not allow this if the parameter's value cannot be changed.
            if (m_depDefProvider.IsWriteBlocked(sourceAddress, parameterId))
            {
                // A blocked parameter is refused here before the provider is asked to store the
                // value.
                return false;
            }

            // The provider may still return false on its own validation; for the ICL provider that
            // includes a second write block check.
            return (m_depDefProvider.SetDesiredValue(sourceAddress, parameterId, desiredValue));
        }

        /// <summary>
        /// Validates and sets the desired value for a parameter.
        /// </summary>
        /// <param name="sourceAddress">Parameter's source address.</param>
        /// <param name="parameterId">ID of the parameter.</param>
        /// <param name="desiredValue">New desired value.</param>
        /// <returns>True if valid and success, otherwise false.</returns>
        public bool SetDesiredValue<T>(int sourceAddress, int parameterId, T desiredValue)
        {
            // Do not allow this if the parameter's value cannot be changed.
            if (m_depDefProvider.IsWriteBlocked(sourceAddress, parameterId))
            {
                // Same write block check as the object overload, kept so the typed path cannot
                // skip it.
                return false;
            }

            // The value is passed with its static type T, so the provider sees the caller's type,
            // not object.
            return (m_depDefProvider.SetDesiredValue(sourceAddress, parameterId, desiredValue));
        }

        /// <summary>
        /// Returns the desired value for the given parameter.
        /// </summary>
        /// <param name="sourceAddress">Parameter's source address.</param>
        /// <param name="parameterId">ID of the parameter.</param>
        /// <returns>The desired value.</returns>
        public object GetDesiredValue(int sourceAddress, int parameterId)
        {
            // Requested as object, so no conversion to a specific type is made.
            return m_depDefProvider.GetDesiredValue<object>(sourceAddress, parameterId);
        }

        /// <summary>
        /// Returns the desired value for the given parameter.
        /// </summary>
        /// <param name="sourceAddress">Parameter's source address.</param>
        /// <param name="parameterId">ID of the parameter.</param>
        /// <returns>The desired value.</returns>
        public T GetDesiredValue<T>(int sourceAddress, int parameterId)
        {
            // The provider casts to T, so a stored value of another type fails with an invalid
            // cast.
            return m_depDefProvider.GetDesiredValue<T>(sourceAddress, parameterId);
        }

        /// <summary>
        /// Clears the desired value for the given parameter.
        /// </summary>
        /// <param name="sourceAddress">Parameter's source address.</param>
        /// <param name="parameterId">ID of the parameter.</param>
        /// <returns>True if clear successful, false otherwise.</returns>
        public bool ClearDesiredValue(int sourceAddress, int parameterId)
        {
            // Can only clear the desired value if it's used as a dependency
            // and the action code was not ModificationRequired.
            return m_depDefProvider.ClearDesiredValue(sourceAddress, parameterId);
        }

        /// <summary>
        /// Whether the given parameter has a desired value.
        /// </summary>
        /// <param name="sourceAddress">Parameter's source address.</param>
        /// <param name="parameterId">ID of the parameter.</param>
        /// <returns>True if it has a desired value.</returns>
        public bool HasDesiredValue(int sourceAddress, int parameterId)
        {
            return m_depDefProvider.HasDesiredValue(sourceAddress, parameterId);
        }
    }
}

using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// Custom trigger sets the evaluation that is performed as part of the monitoring to determine 
    /// when a reading has occurred.  A reading occurred only when the specific predicate is true.
    /// </summary>
    /// <remarks>
    /// Definition of a custom trigger consists of knowing the id of the parameter (via ParameterFactory interface), 
    /// the comparison operator, and the origin of the comparison (a constant or another parameter).
    /// The declaring <see cref="T:CustomTriggerManager">CustomTriggerManager</see> creates the custom trigger.
    /// </remarks>
    /// <see cref="M:CustomTriggerManager.AddTriggerWithParameterCheck"/>
    /// <see cref="M:CustomTriggerManager.AddTriggerWithValueCheck"/>
    /// <see cref="M:ParameterFactory.CreateParameter"/>
    /// <see cref="M:ParameterFactory.GetParameterName"/>
    /// <see cref="M:ParameterFactory.GetEnumFormat"/>
    /// <see cref="M:ParameterFactory.GetValueFormat"/>
    /// <see cref="M:ParameterFactory.GetUnitFormat"/>
    /// <see cref="M:ParameterFactory.GetUnitChoices"/>
    internal class CustomTrigger : ICustomTrigger
    {
        #region ICustomTrigger Members


        /// <summary>
        /// Gets the ECU id associated with the custom trigger.
        /// </summary>
        public int ECUId
        {
            // Always 0, since no trigger state is stored.
            get { return 0; }
        }

        /// <summary>
        /// Gets the id of the custom trigger.
        /// </summary>
        public int Id
        {
            // Always 0, so every instance reports the same id. AddTriggerWithParameterCheck and
            // AddTriggerWithValueCheck also return 0, which matches this.
            get { return 0; }
        }

        /// <summary>
        /// Gets the id of the comparison operand when the operand is another parameter.
        /// </summary>
        /// <seealso cref="OperandType"/>
        /// <seealso cref="OperandValue"/>
        public int OperandParameterId
        {
            // Always 0 whatever OperandType says, so 0 here does not show that the operand is a
            // parameter.
            get { return 0; }
        }

        /// <summary>
        /// Gets the kind of the comparison operand.
        /// </summary>
        /// <seealso cref="OperandParameterId"/>
        /// <seealso cref="OperandValue"/>
        public CustomTriggerOperandType OperandType
        {
            // Returns a fresh default(CustomTriggerOperandType), the enum member whose value is 0,
            // on every call.
            get { return new CustomTriggerOperandType(); }
        }

        /// <summary>
        /// Gets the value of the comparison operand when the operand is a constant.
        /// </summary>
        /// <value>
        /// When the operand type is <see cref="F:CustomTriggerOperandType.Value">Value</see>, the value is a .Net data type 
        /// that is compatible with the data type of the parameter identified by the <see cref="P:ParameterId">ParameterId</see> 
        /// property and this is the case for all parameters defined in INSITE. 
        /// Otherwise, the value property is null.
        /// </value>
        /// <seealso cref="OperandType"/>
        /// <seealso cref="OperandParameterId"/>
        public object OperandValue
        {
            // Always null, which the doc above describes as the case for a non-Value operand, even
            // though OperandType does not report that kind.
            get { return null; }
        }

        /// <summary>
        /// Gets the comparison operator for the custom trigger.
        /// </summary>
        public CustomTriggerOperator Operator
        {
            // Like OperandType, this is the zero value of the enum, created anew on each call.
            get { return new CustomTriggerOperator(); }
        }

        /// <summary>
        /// Gets the parameter id used to create this custom trigger.
        /// </summary>
        public int ParameterId
        {
            // Always 0, the same as ECUId and Id, so callers cannot tell triggers apart by these
            // properties.
            get { return 0; }
        }
        #endregion ICustomTrigger Members

        #region Construction

        /// <summary>
        /// Constructs a custom trigger.
        /// </summary>
        public CustomTrigger()
        {
        }

        #endregion Construction
    }
}

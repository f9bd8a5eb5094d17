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
            get { return _ecuId; }
        }

        /// <summary>
        /// Gets the id of the custom trigger.
        /// </summary>
        public int Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Gets the id of the comparison operand when the operand is another parameter.
        /// </summary>
        /// <seealso cref="OperandType"/>
        /// <seealso cref="OperandValue"/>
        public int OperandParameterId
        {
            get { return _operandParameterId; }
        }

        /// <summary>
        /// Gets the kind of the comparison operand.
        /// </summary>
        /// <seealso cref="OperandParameterId"/>
        /// <seealso cref="OperandValue"/>
        public CustomTriggerOperandType OperandType
        {
            get { return _operandType; }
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
            get { return _operandValue; }
        }

        /// <summary>
        /// Gets the comparison operator for the custom trigger.
        /// </summary>
        public CustomTriggerOperator Operator
        {
            get { return _operator; }
        }

        /// <summary>
        /// Gets the parameter id used to create this custom trigger.
        /// </summary>
        public int ParameterId
        {
            get { return _parameterId; }
        }
        #endregion ICustomTrigger Members

        #region Construction

        /// <summary>
        /// Constructs a custom trigger.
        /// </summary>
        public CustomTrigger()
        {
        }

        /// <summary>
        /// Constructs a custom trigger comparing the parameter with a constant or another parameter.
        /// </summary>
        public CustomTrigger(int id, int parameterId, int ecuId, CustomTriggerOperator triggerOperator,
            CustomTriggerOperandType operandType, object operandValue, int operandParameterId)
        {
            _id = id;
            _parameterId = parameterId;
            _ecuId = ecuId;
            _operator = triggerOperator;
            _operandType = operandType;
            _operandValue = operandValue;
            _operandParameterId = operandParameterId;
        }

        private int _id;
        private int _parameterId;
        private int _ecuId;
        private CustomTriggerOperator _operator;
        private CustomTriggerOperandType _operandType;
        private object _operandValue;
        private int _operandParameterId;

        #endregion Construction
    }
}

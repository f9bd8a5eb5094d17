namespace Torlalor.K2.Automation.Common
{
    /// <summary>
    /// An input parameter of an operation: the parameter's id and the value passed for it.
    /// </summary>
    public class OperationParameter
    {
        public OperationParameter(int id, object value)
        {
            Id = id;
            Value = value;
        }

        public int Id { get; }

        public object Value { get; }
    }
}

using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// A comparison of a monitored parameter with a constant or another parameter; a reading
    /// occurs only when it holds.
    /// </summary>
    [ComVisible(true)]
    public interface ICustomTrigger
    {
        int ECUId { get; }

        int Id { get; }

        int OperandParameterId { get; }

        CustomTriggerOperandType OperandType { get; }

        object OperandValue { get; }

        CustomTriggerOperator Operator { get; }

        int ParameterId { get; }
    }
}

using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.Framework;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
// No part holds Torlalor.ECM, and declaring it would hide the ECM classes (006, 157) from the
// parts under Torlalor; nothing here uses it.
// using Torlalor.ECM;
using System.Diagnostics.CodeAnalysis;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    /// <summary>
    /// This enum lists the states that the test can be in.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Initialize comes first and is zero, so a new or default TestState starts in Initialize.
        /// </summary>
        Initialize,
        Precondition,
        Running,
        Stopped,
        OperationFailed
    }

    /// <summary>
    /// This enum lists the operation input arguments available.
    /// </summary>
    enum OperationInputArgument
    {
        /// <summary>
        /// Start is zero, so an unset argument reads as Start.
        /// </summary>
        Start,
        Stop
    }

    /// <summary>
    /// Lambda Offset Table Test Status
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// EngineStopped is zero and is the default TestStatus before any status is set.
        /// </summary>
        EngineStopped,
        WriteSuccessfully,
        ClosedLoopLambdaDisables,
        ClosedLoopLmabdaEnables
    }


}

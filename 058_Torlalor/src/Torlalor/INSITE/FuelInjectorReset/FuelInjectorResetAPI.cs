namespace Torlalor.INSITE.FuelInjectorReset { using System; using System.Collections.Generic; using System.Threading; public interface IFuelInjectorResetHelper { FeatureSupportedStatus IsFeatureSupported(); Thread ResetInjectors(List<int> selectedInjectors); }
public interface IFuelInjectorResetEvents { event EventHandler<FeatureStatusUpdatedEventArgs> FeatureStatusUpdated; }
public enum InjectorResetStatus { OperationSuccessful, OperationFail, OperationCompleted }
/// <summary>
/// False is 0 and True is 1.
/// </summary>
public enum FeatureSupportedStatus { False, True }
/// <summary>
/// OperationSuccessful and OperationCompleted take the implicit values 0 and 1, while
/// OperationFailed is pinned to 0xFFFD.
/// </summary>
public enum OperationExecutionStatus { OperationSuccessful, OperationCompleted, OperationFailed = 0xFFFD }
}

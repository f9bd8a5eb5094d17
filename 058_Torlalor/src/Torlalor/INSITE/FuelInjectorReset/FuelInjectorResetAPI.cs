namespace Torlalor.INSITE.FuelInjectorReset { using System; using System.Collections.Generic; using System.Threading; public interface IFuelInjectorResetHelper { FeatureSupportedStatus IsFeatureSupported(); Thread ResetInjectors(List<int> selectedInjectors); }
public interface IFuelInjectorResetEvents { event EventHandler<FeatureStatusUpdatedEventArgs> FeatureStatusUpdated; }
/// <summary>
/// Started, CurrentInjectorFiring (the injector about to be reset) and Completed are the steps the
/// reset reports.
/// </summary>
public enum InjectorResetStatus { OperationSuccessful, OperationFail, OperationCompleted, Started, CurrentInjectorFiring, Completed }
/// <summary>
/// What IsFeatureSupported answers: whether the ECM supports the reset and a status code of
/// FuelInjectorResetConstants. False is (false, 0) and True is (true, 1); the check starts from
/// Updating and sets both fields on every way out.
/// </summary>
public struct FeatureSupportedStatus { public bool IsSupported; public int StatusCode; public static readonly FeatureSupportedStatus False = new FeatureSupportedStatus(), True = new FeatureSupportedStatus { IsSupported = true, StatusCode = FuelInjectorResetConstants.FeatureIsEnabled }, Updating = new FeatureSupportedStatus(); }
/// <summary>
/// OperationSuccessful and OperationCompleted take the implicit values 0 and 1, while
/// OperationFailed is pinned to 0xFFFD.
/// </summary>
public enum OperationExecutionStatus { OperationSuccessful, OperationCompleted, OperationFailed = 0xFFFD }
}

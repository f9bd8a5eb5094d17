using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.InterpretationService;

namespace Torlalor.INSITE.StandbyEngineUsageLifeMonitor
{
    /// <summary>
    /// The presenter as the page drives it.
    /// </summary>
    public interface ISpecial_FeaturesPresenter
    {
        void SetModel(ISpecial_FeaturesModel featureModel);
        void LoadUIPage();
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        void InitModel(object pKernel, string bstrConnetionId, int ModuleID);
        void Unload();
        string GetSpecialFeatureDataForTextPrint(object kernel, string connectionId, int moduleId);
        List<string> GetSpecialFeatureDataForToolPrint(object kernel, string connectionId, int moduleId);
    }

    /// <summary>
    /// The page: a grid of rows (Parameter, Value, Unit) and a status message.
    /// </summary>
    public interface ISpecial_FeaturesView
    {
        event EventHandler PrintClick;
        event EventHandler SaveOrCloseClick;
        int RowCount { get; }
        string DisplayStatusMessage { set; }
        void LoadUIPage();
        void SetValueAt(int row, string column, string value);
        void RefreshGrid();
    }

    /// <summary>
    /// The model: the feature's parameters read from the ECM, by parameter id.
    /// </summary>
    public interface ISpecial_FeaturesModel
    {
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        event EventHandler<ModelArgs> UnitOfMeasureChanged;
        event EventHandler<ErrorOccurredEventArgs> Errored;
        string MonitorStatus { get; }
        Dictionary<int, ControllerParameter> ECMParameterMap { get; }
        void Init(object kernel, string connectionId);
        void StopDataAcquisition();
        void Unload();
        string GetTextPrintData(int moduleId);
        List<string> GetToolPrintData(int moduleId);
    }

    /// <summary>
    /// The feature's parameters; the part names no ids, so they take its range 0x0048nnnn. The
    /// last 5 incidents are the ECM's log array 0x0048 (a record: ECM real time, engine hours).
    /// </summary>
    public enum EControllerParameters
    {
        cpLast5StandbyEngineIncidents = 0x0048,
        cpStandbyEngineUsageMonitoring = 0x00480101,
        cpStandbyEngineTotalFaults = 0x00480102,
        cpFaultSourceSnapshotData = 0x00480103
    }

    /// <summary>
    /// A parameter of the feature and its display information (null when it was not read).
    /// </summary>
    public class ControllerParameter
    {
        public int Id { get; set; }

        public object DisplayInfo { get; set; }
    }

    /// <summary>
    /// The page's error display, as the presenter reports through it.
    /// </summary>
    public interface IErrorDisplay : Torlalor.INSITE.CNL.Errors.IErrorDisplay
    {
        void LaunchError(object error);
    }

    /// <summary>
    /// The common layer's error display, an error dialog for each error launched.
    /// </summary>
    public class ErrorDisplay : Torlalor.INSITE.CNL.Errors.ErrorDisplay, IErrorDisplay
    {
        public void LaunchError(object error)
        {
            ShowError(error);
        }
    }

    /// <summary>
    /// The ids of the services a kernel gives by GetInstance.
    /// </summary>
    public static class KernelPropIds
    {
        public const int LocalizedStringProvider = 1;
    }

    /// <summary>
    /// A kernel that gives its services by id.
    /// </summary>
    public interface IServicesKernel
    {
        object GetInstance(int propId);
    }

    /// <summary>
    /// The host's kernel with the services the presenter asks it for.
    /// </summary>
    public class ServicesKernel : IServicesKernel
    {
        public ServicesKernel(object kernel)
        {
            Kernel = kernel;
        }

        public object Kernel { get; private set; }

        public object GetInstance(int propId)
        {
            return propId == KernelPropIds.LocalizedStringProvider
                ? CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider
                : null;
        }
    }

    public class MonitorUpdatedEventArgs : EventArgs
    {
    }

    public class ModelArgs : EventArgs
    {
    }

    /// <summary>
    /// Carries the error the model reports (its message text).
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(object error)
        {
            Error = error;
        }

        public object Error { get; private set; }
    }

    /// <summary>
    /// The arguments of the page's Init.
    /// </summary>
    public class InitArgs : EventArgs
    {
        public object Kernel { get; set; }

        public string ConnectionID { get; set; }

        public int ModuleID { get; set; }
    }
}

namespace Torlalor.INSITE.InterpretationService
{
    /// <summary>
    /// A parameter's name, value and unit as the page shows them.
    /// </summary>
    public class ParameterDisplayInfo
    {
        public string DisplayName { get; set; }

        public string DisplayValue { get; set; }

        public string Unit { get; set; }

        public override string ToString()
        {
            return DisplayValue;
        }
    }
}

namespace Torlalor.INSITE.CNL.SpecialFeatures.ControllerConfigListModelArgs
{
}

namespace Torlalor.INSITE.CNL.SpecialFeatures.FailedProceduresCustomerVersion
{
}

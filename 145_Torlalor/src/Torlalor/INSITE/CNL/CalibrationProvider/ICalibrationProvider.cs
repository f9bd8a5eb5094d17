/*
 * Defines the COM-visible calibration provider contract: setup through Initialize and the
 * workspace and ECM inputs, starting a search, showing dialogs and intake screens, and reading
 * back response data and proceed decisions.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.CalibrationProvider
{
    /// <summary>
    /// COM clients bind to these methods by their position in the interface, so members must keep
    /// their order and signatures, and new ones belong only at the end.
    /// </summary>
    [ComVisible(true)]
    [Guid("A40EA10C-F206-40D6-9262-B260B60DA43D")]
    public interface ICalibrationProvider
    {
        void Initialize(object kernel, object shell, string toolInstance);
        void SetCalibrationWorkspacePath(string calWorkspacePath);
        void SetECMsInformation(IECMsInformation ecmsInformation);
        void StartSearch(bool bIsConnectFromConMan);
        void ShowCalibrationSearchDialog();
        bool DisplayIntakeScreen(IntakeScreenType intakeScreentype, string engineSerialNumber, string selectedECMCode, string selectedPID, IntPtr ownerHandle);
        void CloseIntakeScreen();
        /// <summary>
        /// The struct is returned by value, so callers get their own copy of its fields.
        /// </summary>
        BOResponseData GetBoResponseToStoreForCurrentSession();
        string GetSMNForStoreResponse();
        void SetInputForBoRequest(string ecmPartNumber, string ecmSerialNumber, string controllerEcmCode, string controllerPID, string moduleState);
        bool GetCanProceedForCalInstallation();
        bool GetCanSkipFleetCountForCalInstallation();
        void DisplayMsg5OnResponseAvailability(string smn);

    }
}

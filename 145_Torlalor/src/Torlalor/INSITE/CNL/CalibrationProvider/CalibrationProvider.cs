namespace Torlalor.INSITE.CNL.CalibrationProvider
{
    // System
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Threading;
    using Calibration.Files;
    using CalibrationDownloads;
    using EcmWebClient;
    using Microsoft.Win32;
    using Models;
    using Torlalor.INSITE.CNL.CalibrationProvider.JSONResponseSerializers;

    /// <summary>
    /// Implementation of ICalibrationProvider: asks the calibration service for the newest
    /// calibration revision, the calibration history and the download check of each ECM it is
    /// given. The service's address and the tool's client credentials are the values
    /// ServiceAddress, ClientId and ClientSecret of HKLM\SOFTWARE\Torlalor\INSITE\CalibrationProvider.
    /// </summary>
    [ProgId("Torlalor.INSITE.CNL.CalibrationProvider.1")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9265F8E3-8657-4989-AE5F-700AA372AA9C")]
    public class CalibrationProvider : ICalibrationProvider
    {
        private const string SettingsKey = @"SOFTWARE\Torlalor\INSITE\CalibrationProvider";

        private string serviceAddress;

        private CalibrationRequest request;

        private string calibrationWorkspacePath;

        private IECMsInformation ecmsInformation;

        private string[] boRequestInput;

        private string smn;

        /// <summary>
        /// The newest calibration revision of each ECM code, from the last search.
        /// </summary>
        internal Dictionary<string, string> Revisions { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The calibrations in the ECM codes' histories, from the last search.
        /// </summary>
        internal List<ICalibrationFile> Calibrations { get; private set; } = new List<ICalibrationFile>();

        /// <summary>
        /// The ECMs whose calibration the service offers for download (the file id is the
        /// location), from the last search.
        /// </summary>
        internal List<IEcmLocation> Downloads { get; private set; } = new List<IEcmLocation>();

        public void Initialize(object kernel, object shell, string toolInstance)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SettingsKey))
            {
                serviceAddress = key?.GetValue("ServiceAddress") as string;
                request = new CalibrationRequest { ClientId = key?.GetValue("ClientId") as string, ClientSecret = key?.GetValue("ClientSecret") as string };
            }
        }

        public void SetCalibrationWorkspacePath(string calWorkspacePath)
        {
            calibrationWorkspacePath = calWorkspacePath;
        }

        public void SetECMsInformation(IECMsInformation ecmsInformation)
        {
            this.ecmsInformation = ecmsInformation;
        }

        /// <summary>
        /// Signs in to the calibration service and asks it about each ECM; a refused sign-in finds
        /// nothing.
        /// </summary>
        public void StartSearch(bool bIsConnectFromConMan)
        {
            EcmInfoDownloader downloader = new EcmInfoDownloader(serviceAddress, request);
            CalibrationDownloadProvider provider = new CalibrationDownloadProvider(downloader, serviceAddress);
            Revisions.Clear();
            Calibrations = new List<ICalibrationFile>();
            Downloads = new List<IEcmLocation>();
            if (!provider.Validate(ecmsInformation, CancellationToken.None))
            {
                return;
            }
            for (int i = 0; i < ecmsInformation.Count; i++)
            {
                CalibrationRevisionInfo revision = downloader.GetCalibrationRevision(ecmsInformation.Get(i).ECMCode);
                if (revision?.statusCode == StatusCodes.Success)
                {
                    Revisions[revision.ecmCode] = revision.revisionNumber;
                }
            }
            Calibrations = provider.FindFiles(ecmsInformation);
            Downloads = new DownloadChecker(request, serviceAddress).FindMatches(ecmsInformation);
        }

        /// <summary>
        /// The search dialog is the calibration search intake screen.
        /// </summary>
        public void ShowCalibrationSearchDialog()
        {
            DisplayIntakeScreen(IntakeScreenType.CalSearch, null, null, null, IntPtr.Zero);
        }

        /// <summary>
        /// The intake screens are WPF windows (ManageESN, over the back office's client) that are
        /// not in the build: none is shown, and the outcome is false.
        /// </summary>
        public bool DisplayIntakeScreen(IntakeScreenType intakeScreentype, string engineSerialNumber, string selectedECMCode, string selectedPID, IntPtr ownerHandle)
        {
            return false;
        }

        /// <summary>
        /// No intake screen is open (see DisplayIntakeScreen).
        /// </summary>
        public void CloseIntakeScreen()
        {
        }

        /// <summary>
        /// The back office answers through the intake screen; with none, the session has no answer.
        /// </summary>
        public BOResponseData GetBoResponseToStoreForCurrentSession()
        {
            return new BOResponseData();
        }

        public string GetSMNForStoreResponse()
        {
            return smn;
        }

        public void SetInputForBoRequest(string ecmPartNumber, string ecmSerialNumber, string controllerEcmCode, string controllerPID, string moduleState)
        {
            boRequestInput = new[] { ecmPartNumber, ecmSerialNumber, controllerEcmCode, controllerPID, moduleState };
        }

        /// <summary>
        /// Without the back office's approval the calibration is not installed.
        /// </summary>
        public bool GetCanProceedForCalInstallation()
        {
            return false;
        }

        public bool GetCanSkipFleetCountForCalInstallation()
        {
            return false;
        }

        /// <summary>
        /// Keeps the service model name whose stored answer the shell asks for; message 5 is shown
        /// on the intake screen (see DisplayIntakeScreen).
        /// </summary>
        public void DisplayMsg5OnResponseAvailability(string smn)
        {
            this.smn = smn;
        }
    }
}

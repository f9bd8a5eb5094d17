/*
 * Builds one installation record for an update and hands it to JSONWriter.
 * WriteInstallationLogsOnServer skips updates that have no name or are of brand, license or
 * window-driver type. For the rest it derives the installation type, status, location label and
 * version, then calls InstallationLogging, which swallows any exception from the writer so writer
 * failures do not propagate to the caller.
 */
using System;
using System.Globalization;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.UpdateProcess.Interfaces;

namespace Torlalor.UpdateManager.UpdateProcess
{
    public class UpdateManagerInstallationLogs : IUpdateManagerInstallationLogs
    {
        public const string DatePattern = "yyyy-MM-dd";

        public const string SpecialCultureEnglishUS = "en-US";

        public const string InstallationTypeAsManual = "Manual";

        public const string InstallationTypeAsAuto = "Auto";

        public const string InstallationTypeAsPush = "Push";

        /// <summary>
        /// Names the byte codes used for installation status; WriteInstallationLogsOnServer assigns
        /// the same numbers as literals.
        /// </summary>
        public enum EnumInstallationStatus : int
        {
            INSTALLATION_FAIL = 0,

            INSTALLATION_SUCCESS = 1,

            INSTALLATION_NA = 2
        };

        public void WriteInstallationLogsOnServer(Update update, string productName, bool autoInstall, bool pushInstall = false, bool downloadFailStatus = false)
        {
            if (update != null && !string.IsNullOrEmpty(update.Name) && !(update.Type == UpdateType.Brand 
                || update.Type == UpdateType.License || update.Type == UpdateType.WindowDriver))
            {
                DateTime dateTime = DateTime.Now;
                // The date is formatted with the en-US culture so the yyyy-MM-dd text does not
                // depend on the machine's culture or calendar.
                string installationDate = dateTime.ToString(DatePattern, CultureInfo.CreateSpecificCulture(SpecialCultureEnglishUS));
                // TimeSpan text such as 14:07:33.1234567; date and time come from the same
                // reading.
                string installationTime = dateTime.TimeOfDay.ToString();
                string installationType = InstallationTypeAsManual;

                // Auto takes precedence: with autoInstall true the type is Auto even for a push
                // update. Push needs both update.PushUpdate and pushInstall to be true; any other
                // combination stays Manual.
                if (autoInstall)
                {
                    installationType = InstallationTypeAsAuto;
                }
                else if (update.PushUpdate && pushInstall)
                {
                    installationType = InstallationTypeAsPush;
                }

                byte enumInstallationStatus = 0;
                // A failed download gives 2 whatever the update result; otherwise an UpdateResult
                // of NONE counts as success (1) and any other result as failure (0).
                if (!downloadFailStatus)
                {
                    //code to get the install result status based on the Updateto be set as InstallationStatus
                    //For installationStatus=INSTALLATION_FAIL/INSTALLATION_SUCCESS
                    if (update.UpdateResult != UpdateResult.NONE)
                    {
                        enumInstallationStatus = 0;
                    }
                    else
                    {
                        enumInstallationStatus = 1;
                    }
                }
                else
                {
                    //For installationStatus=INSTALLATION_NA
                    enumInstallationStatus = 2;
                }                

                update.UpdateLocation.ToString();
                string updateLocation = string.Empty;
                // Maps the location to a fixed label; a Local update gets its directory appended
                // directly with no separator, and any other location leaves the label empty.
                if (update.UpdateLocation == UpdateLocation.Stream)
                {
                    updateLocation = "Docker";
                }
                else if (update.UpdateLocation == UpdateLocation.Remote)
                {
                    updateLocation = "Autobuild";
                }
                else if (update.UpdateLocation == UpdateLocation.Local)
                {
                    updateLocation = "Local" + update.LocalDirectory;
                }
                string amsUpdVersion = string.Empty;
                // For the AMS product the current product version is logged, otherwise the version
                // about to be installed; the value travels in the serialNoValue parameter.
                if (update.Product == ProductTypes.AMS)
                {
                    amsUpdVersion = update.CurrentProductVersion;
                }
                else
                {
                    amsUpdVersion = update.VersionToBeInstalled;
                }
                InstallationLogging(string.Empty, amsUpdVersion,
                        update.Name, installationType, downloadFailStatus, enumInstallationStatus, installationTime, installationDate,
                         updateLocation, productName);
            }
        }

        private void InstallationLogging(string usernameValue, string serialNoValue,
            string updateName, string installationType, bool downloadFailStatus, byte installationStatus, string installationTime, string installationDate,
             string updateLocation, string consumerId)
        {
            try
            {
                JSONWriter writeInstallInfo = new JSONWriter();
                // The fourth argument is 1 when the download succeeded and 0 when it failed, and
                // the date and time are joined with a pipe into one field.
                writeInstallInfo.WriteInfo(updateName, consumerId, serialNoValue, Convert.ToByte(!downloadFailStatus),
                    installationStatus, installationType, installationDate + "|" + installationTime, updateLocation);
            }
            catch (Exception)
            {
            }
        }
    }
}

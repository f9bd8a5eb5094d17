/*
 * Appends a record of each update installation to a CSV history file in the settings folder, and
 * reads and writes that file as code page 1252. WriteInstallationHistory waits while IsFileInUse
 * reports the file locked. It then creates the header through WriteHeaderRow or widens an existing
 * header by two columns. Next it builds an eight-cell row from the update, the current time, a
 * WMI-read serial number and the country of the thread culture. WriteIntoFileInstallationHistory
 * joins the cells and inserts the line just under the header, trimming long files. The WMI
 * searcher and result collection live in fields so Dispose can release them.
 */
using Torlalor.UpdateManager.Localization;
using Torlalor.UpdateManager.Utilities;
using Torlalor.UpdateManager.UpdateModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Torlalor.UpdateManager.Resources;

namespace Torlalor.UpdateManager
{
    /// <summary>
    /// Implements IDisposable because GetBiosSerialNumber leaves a WMI searcher and result
    /// collection in fields that outlive each call.
    /// </summary>
    public class CsvWriter : IDisposable
    {
        /// <summary>
        /// One CSV line: the list holds cell values in column order, and LineText receives the
        /// comma-joined text once WriteIntoFileInstallationHistory builds it.
        /// </summary>
        private class CsvRow : List<string>
        {
            public string LineText { get; set; }
        }

        /// <summary>
        /// The query, searcher and collection are kept as fields so GetBiosSerialNumber can dispose
        /// the previous pair and Dispose can release the last one.
        /// </summary>
        private ObjectQuery objectQuery;
        private ManagementObjectCollection manageMentObjectCollection;
        private ManagementObjectSearcher managementObjectSearcher;
        /// <summary>
        /// Culture and region are overwritten by GetCountry on every call.
        /// </summary>
        private CultureInfo currentCultureInfo;
        private RegionInfo regionInfo;
        private ManagementScope managementScope;
        private bool disposed;

        /// <summary>
        /// Writes eight column titles in the same order that WriteInstallationHistory adds its
        /// cells. When the file does not yet exist, WriteIntoFileInstallationHistory makes this row
        /// the file's first line.
        /// </summary>
        public void WriteHeaderRow()
        {
            CsvRow row = new CsvRow();
            if (row != null)
            {
                row.Add(LOC_InstallationHistoryColumnHeaders.Hech282OpFnnmBLgpH5);
                row.Add(LOC_InstallationHistoryColumnHeaders.HlBPeUOlmxsK8uTZuY);
                row.Add(LOC_InstallationHistoryColumnHeaders.GLHJ4L5FaDEQhpToOT);
                row.Add(LOC_InstallationHistoryColumnHeaders.OyECxMbEGmGIms9G4Z);
                row.Add(LOC_InstallationHistoryColumnHeaders.DOVeeYuX3Qgo6tqk4A);
                row.Add(LOC_InstallationHistoryColumnHeaders.dS0OvhEHwjxHF3cjDJ);
                row.Add(LOC_InstallationHistoryColumnHeaders.YUb1YCT48DPT93pYGk);
                row.Add(LOC_InstallationHistoryColumnHeaders.gMSINAEwMls8TnorTE);
                WriteIntoFileInstallationHistory(row);
            }
        }

        /// <summary>
        /// Upgrades the header of an existing installation history file:
        /// renames the old first column header and appends the missing columns.
        /// </summary>
        public void WriteSpecialHeaderRow()
        {
            CsvRow row = new CsvRow();
            if (row != null)
            {
                try
                {
                    //Identify the File installationHistoryFileName
                    string installationHistoryFileName = Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.InstallationHistoryFile);
                    if (String.IsNullOrEmpty(installationHistoryFileName))
                    {
                        return;
                    }

                    if (File.Exists(installationHistoryFileName))
                    {
                        // Uses code page 1252, the encoding every read and write in this class
                        // uses, so existing characters survive the rewrite.
                        var fileContents = File.ReadAllLines(installationHistoryFileName, Encoding.GetEncoding(1252)).ToList();

                        // Only the first line changes: one older column title is replaced by the
                        // current first title, and the two last column titles are appended when
                        // absent, so older files match the eight-cell rows.
                        var header = fileContents.First().Replace(LOC_InstallationHistoryColumnHeaders.r2zVGOlNM9VcmbD856, LOC_InstallationHistoryColumnHeaders.Hech282OpFnnmBLgpH5);

                        if (!header.Contains(LOC_InstallationHistoryColumnHeaders.YUb1YCT48DPT93pYGk))
                            header += ',' + LOC_InstallationHistoryColumnHeaders.YUb1YCT48DPT93pYGk;

                        if (!header.Contains(LOC_InstallationHistoryColumnHeaders.gMSINAEwMls8TnorTE))
                            header += ',' + LOC_InstallationHistoryColumnHeaders.gMSINAEwMls8TnorTE;

                        // Replacing index 0 keeps every data row in place before the whole file is
                        // rewritten.
                        fileContents.RemoveAt(0);
                        fileContents.Insert(0, header);
                        File.WriteAllLines(installationHistoryFileName, fileContents, Encoding.GetEncoding(1252));
                    }
                }
                catch (IOException exception)
                {
                    // I/O failures are logged under one message and other exceptions under
                    // another; neither is rethrown.
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LOC_LogMessages.Alg5S8uOUdBuXRbDHdX));
                    Logger.DefaultInstance.TryLog(this, exception);
                }
                catch (Exception exception)
                {
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LOC_LogMessages.VvEW9LU4Mn8awzaVkjq));
                    Logger.DefaultInstance.TryLog(this, exception);
                }
            }
        }

        /// <summary>
        /// Records one installation result. A null update or an empty product name writes nothing
        /// at all.
        /// </summary>
        public void WriteInstallationHistory(Update update, string productName, bool autoInstall, bool pushInstall = false)
        {
            try
            {                
                if (update == null || String.IsNullOrEmpty(productName))
                {
                    return;
                }

                //Identify the File installationHistoryFileName
                string installationHistoryFileName = Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.InstallationHistoryFile);

                // Each pass shows a modal dialog and then tests the file again, so the method
                // blocks until IsFileInUse returns false; a missing file counts as not in use.
                while (IsFileInUse(installationHistoryFileName))
                {

                    using (FileInUseDialog form = new FileInUseDialog())
                    {
                        form.lblFileInUse.Text = Strings.InstallationHistoryFileIsInUse;

                        form.ShowDialog();
                    }
                }

                if (String.IsNullOrEmpty(installationHistoryFileName))
                {
                    return;
                }

                // A new file gets its header row first. An existing file gets the same two-column
                // widening as WriteSpecialHeaderRow, without the title rename, before the row is
                // added.
                if (!File.Exists(installationHistoryFileName))
                {
                    WriteHeaderRow();
                }
                else
                {
                    var fileContents = File.ReadAllLines(installationHistoryFileName, Encoding.GetEncoding(1252)).ToList();

                    var header = fileContents.First();

                    if (!header.Contains(LOC_InstallationHistoryColumnHeaders.YUb1YCT48DPT93pYGk))
                        header += ',' + LOC_InstallationHistoryColumnHeaders.YUb1YCT48DPT93pYGk;

                    if (!header.Contains(LOC_InstallationHistoryColumnHeaders.gMSINAEwMls8TnorTE))
                        header += ',' + LOC_InstallationHistoryColumnHeaders.gMSINAEwMls8TnorTE;

                    fileContents[0] = header;
                    File.WriteAllLines(installationHistoryFileName, fileContents, Encoding.GetEncoding(1252));
                }

                CsvRow row = new CsvRow();
                if (row != null)
                {
                    // Rules updates leave no row, although the header work above has already been
                    // done.
                    if (update.Type == UpdateType.INSITERulesType)
                        return;

                    // For these types the update name is appended after a separator caption, e.g.
                    // product P and update N give P, the separator, then N. For all other types a
                    // non-empty update name replaces the product name.
                    if (update.Type == UpdateType.FISType || update.Type == UpdateType.HelpType ||
                         update.Type == UpdateType.ManualType || update.Type == UpdateType.FileUpdateType)
                    {
                        if (!String.IsNullOrEmpty(update.Name))
                        {
                            productName = productName + LOC_UpdateTypeCaptions.oEaPLF2Z9iJi8cJHK0 + update.Name;
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(update.Name))
                        {
                            productName = update.Name;
                        }
                    }

                    var dateTimeFormatString = LOC_DateTimeFormat.G8IyjNyviYM0BxLNybm;
                    // The timestamp uses a format and a specific culture taken from localization
                    // classes, so it does not follow the user's current culture.
                    var dateTimeText = DateTime.Now.ToString(dateTimeFormatString, CultureInfo.CreateSpecificCulture(LOC_CultureInfo.h7g70E5Y1HApeY4AU9));

                    // Auto is the default label. autoInstall takes precedence, and Push needs both
                    // update.PushUpdate and pushInstall to be true.
                    var autoInstallForegroundWindowText = LOC_autoInstallResult.Auto;

                    if (autoInstall)
                    {
                        autoInstallForegroundWindowText = LOC_autoInstallResult.AutoAuto;
                    }
                    else if (update.PushUpdate & pushInstall)
                        autoInstallForegroundWindowText = LOC_autoInstallResult.Push;

                    // The result enum's name is written as is, except NotRun, which gets a
                    // localized text.
                    var updateResultsText = update.UpdateResult.ToString();

                    if (update.UpdateResult == UpdateResult.NotRun)
                    {
                        updateResultsText = LOC_UpdateResults.J8w56VFjv4x1T8U9qbD;
                    }

                    // CD and Other get localized texts; any other location is written as its enum
                    // name.
                    var updateLocation = update.UpdateLocation.ToString();

                    if (update.UpdateLocation == UpdateLocation.CD)
                    {
                        updateLocation = LOC_UpdateLocations.IZVk0hZlA;
                    }
                    else if (update.UpdateLocation == UpdateLocation.Other)
                    {
                        updateLocation = LOC_UpdateLocations.VqxH7r92Fgf4T3FFFa2;
                    }

                    row.Add(productName);

                    // The update manager's own entry records its current version; other products
                    // record the version being installed.
                    if (update.Product == ProductTypes.UpdateManager)
                    {
                        row.Add(update.CurrentProductVersion);
                    }
                    else
                    {
                        row.Add(update.VersionToBeInstalled);
                    }

                    row.Add(dateTimeText);
                    row.Add(updateResultsText);
                    row.Add(autoInstallForegroundWindowText);
                    row.Add(updateLocation);
                    // An empty string from the WMI or region lookup still fills its cell, so the
                    // row keeps eight columns to match the header.
                    row.Add(GetBiosSerialNumber());
                    row.Add(GetCountry());
                    WriteIntoFileInstallationHistory(row);
                }
            }
            catch (Exception exception)
            {
                // Any failure is logged with only its message and is not rethrown to the caller.
                Logger.DefaultInstance.TryLog(this,
                    LogMessages.GetLogMessage(LOC_LogMessages.ChqhO8Cop6xUsNXhaqV) + exception.Message);
            }
        }

        /// <summary>
        /// Probes the file by opening it for appending, and only an IOException marks it as in use.
        /// Access, security and other errors are logged and give false, as does a missing file.
        /// </summary>
        public bool IsFileInUse(string fileName)
        {
            bool result = false;

            if (File.Exists(fileName))
            {
                StreamWriter writer = null;

                try
                {
                    writer = new StreamWriter(fileName, append: true);

                }
                catch (IOException)
                {
                    result = true;
                }
                catch (UnauthorizedAccessException exception)
                {
                    Logger.DefaultInstance.TryLog(this,
                        LogMessages.GetLogMessage(LOC_LogMessages.kz8HLT4nf9PYYtzS4Pz));
                    Logger.DefaultInstance.TryLog(this, exception);
                }
                catch (SecurityException exception)
                {
                    Logger.DefaultInstance.TryLog(this,
                        LogMessages.GetLogMessage(LOC_LogMessages.MTyJEgu25SxLu8cknNh));
                    Logger.DefaultInstance.TryLog(this, exception);
                }
                catch (Exception exception)
                {
                    Logger.DefaultInstance.TryLog(this,
                        LogMessages.GetLogMessage(LOC_LogMessages.cT7xqlkokYjgjR0gU51));
                    Logger.DefaultInstance.TryLog(this, exception);
                }
                finally
                {
                    // The probe writer is closed at once so the check itself does not keep the
                    // file open.
                    if (writer != null)
                        writer.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the English region name for the current thread culture, e.g. a culture named
        /// de-DE gives Germany. When the culture name maps to no region, the ArgumentException is
        /// caught and the result stays empty.
        /// </summary>
        private string GetCountry()
        {
            string result = String.Empty;
            try
            {
                currentCultureInfo = Thread.CurrentThread.CurrentCulture;
                regionInfo = new RegionInfo(currentCultureInfo.Name);
                result = regionInfo.EnglishName;
            }
            catch (ArgumentException)
            {
            }

            return result;
        }

        /// <summary>
        /// Connects to the root\CIMV2 WMI namespace on the machine named in LOC_ManagementDetails,
        /// runs the stored query and reads one property from the results. Any exception, including
        /// a failed connection, gives an empty string.
        /// </summary>
        private string GetBiosSerialNumber()
        {
            string result = String.Empty;

            try
            {
                managementScope = new ManagementScope(
                    string.Format(CultureInfo.InvariantCulture, @"\\{0}\root\CIMV2", LOC_ManagementDetails.fHHA38XOlw08kns5ns));
                if (managementScope != null)
                {
                    managementScope.Connect();
                    objectQuery =
                        new ObjectQuery(LOC_ManagementDetails.ANPZM60kyc14qyis5AT);
                    // The earlier collection and searcher are disposed before the fields are
                    // replaced, because Dispose only reaches the objects currently held.
                    if (manageMentObjectCollection != null)
                        manageMentObjectCollection.Dispose();
                    if (managementObjectSearcher != null)
                        managementObjectSearcher.Dispose();
                    managementObjectSearcher = new ManagementObjectSearcher(managementScope, objectQuery);
                    manageMentObjectCollection = managementObjectSearcher.Get();
                    // When several objects come back, the last non-null one sets the result.
                    foreach (ManagementBaseObject managementBaseObject in manageMentObjectCollection)
                    {
                        if (managementBaseObject != null)
                        {
                            result = managementBaseObject[LOC_ManagementDetails.WPHBmCbzNdDWfjXs8l8].ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }


        /// <summary>
        /// Insert items into the installation CSV history file.
        /// </summary>
        void WriteIntoFileInstallationHistory(CsvRow csvRow)
        {
            if (csvRow == null)
            {
                return;
            }

            // Cells are joined with commas. A cell containing a double quote or comma goes through
            // a replacement and a format string from LOC_Strings; all other cells are appended
            // unchanged.
            var newLine = new StringBuilder();
            bool firstTime = true;
            foreach (var value in csvRow)
            {
                if (!firstTime)
                {
                    newLine.Append(',');
                }
                if (value.IndexOfAny(new char[] {'"', ','}) != -1)
                {
                    newLine.AppendFormat(LOC_Strings.Xi6u1FAPIHGSfuYKzQK,
                        value.Replace(LOC_Strings.aVGEUKv8xHp1xvd, LOC_Strings.yRgHUTPsW9dU8ovsv));
                }
                else newLine.Append(value);
                firstTime = false;
            }
            csvRow.LineText = newLine.ToString();

            try
            {
                var installationHistoryFileName = Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.InstallationHistoryFile);

                if (String.IsNullOrEmpty(installationHistoryFileName))
                {
                    return;
                }

                // A missing file is created holding only this line; that is how WriteHeaderRow's
                // row becomes the header.
                if (!(File.Exists(installationHistoryFileName)))
                {
                    using (StreamWriter outStream = new StreamWriter(installationHistoryFileName, true, Encoding.GetEncoding(1252)))
                    {
                        outStream.WriteLine(csvRow.LineText);
                    }
                    return;
                }
                var contents = File.ReadAllLines(installationHistoryFileName, Encoding.GetEncoding(1252)).ToList();

                //limit the number of lines on the installation history file to 5000
                if (contents.Count >= 5000)
                {
                    // Index 4999 is removed once for each line beyond 5000, e.g. 5003 lines give 3
                    // removals, so 5000 lines remain before the insert.
                    var numOfLinesForDeletion = contents.Count - 5000;
                    for (int i = 0; i < numOfLinesForDeletion; i++)
                    {
                        contents.RemoveAt(4999);
                    }
                }
            
                // The new row goes in at index 1, directly below the header, so the file lists the
                // newest entries first.
                contents.Insert(1, csvRow.LineText);
                File.WriteAllLines(installationHistoryFileName, contents, Encoding.GetEncoding(1252));
            }
            catch (IOException exception)
            {
                // Write failures are logged here rather than rethrown, so the installation flow
                // continues.
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LOC_LogMessages.Alg5S8uOUdBuXRbDHdX));
                Logger.DefaultInstance.TryLog(this, exception);
            }
            catch (Exception exception)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LOC_LogMessages.VvEW9LU4Mn8awzaVkjq));
                Logger.DefaultInstance.TryLog(this, exception);
            }
        }

        /// <summary>
        /// Passing true releases the WMI searcher and collection, while the finalizer passes false
        /// and only sets the flag. The disposed flag turns repeat calls into no-ops.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (manageMentObjectCollection != null)
                        manageMentObjectCollection.Dispose();
                    if (managementObjectSearcher != null)
                        managementObjectSearcher.Dispose();
                }
                disposed = true;
            }
        }


        public void Dispose()
        {
            Dispose(disposing: true);
            // Skips the finalizer once Dispose has already released the WMI objects.
            GC.SuppressFinalize(this);
        }

        ~CsvWriter()
        {
            Dispose(disposing: false);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Torlalor.JALNOTEC.MessageLogger;

namespace Torlalor.INSITE.AddIns.CSS.Helper
{
    /// <summary>
    /// PersistedCSSRequestHandler class- handles persisted CSS requests.
    /// </summary>
    public class PersistedCSSRequestHandler
    {
        #region Private Member

        /// <summary>
        /// Folder Sequence
        /// </summary>
        private static int folderSequence = 1;

        /// <summary>
        /// Activity Logger
        /// </summary>
        private ActivityLogging.ActivityLogger activityLogHelper = new ActivityLogging.ActivityLogger();

        /// <summary>
        /// The Input folder, where the requests are kept, one file a CSS job: CSS\Input in the
        /// suite's folder under the common application data folder.
        /// </summary>
        private static readonly string InputFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torlalor", "INSITE", "CSS", "Input");

        #endregion Private Member

        # region Public Methods

        /// <summary>
        /// Save the CSS Request Details to File.
        /// </summary>
        /// <param name="jsonData">jsonData</param>
        /// <param name="cssJobId">cssJobId</param>
        public void SaveCSSRequestToFile(string jsonData, string cssJobId)
        {
            Directory.CreateDirectory(InputFolder);
            // A request without a CSS job id is kept under a job id of its own.
            string jobId = string.IsNullOrEmpty(cssJobId) ? GenerateJobId() : cssJobId;
            string fileName = jobId + ".json";
            File.WriteAllText(Path.Combine(InputFolder, fileName), jsonData);
            SaveLogEntry("SaveCSSRequestToFile", fileName, jobId);
        }

        /// <summary>
        /// Get CSS Request From File
        /// </summary>
        /// <param name="fileName">fileName</param>
        /// <returns>Json Data</returns>
        public string GetCSSRequestFromFile(string fileName)
        {
            string jsonData = File.ReadAllText(Path.Combine(InputFolder, fileName));
            SaveLogEntry("GetCSSRequestFromFile", fileName, Path.GetFileNameWithoutExtension(fileName));
            return jsonData;
        }

        /// <summary>
        /// Delete the CSS Request from Input folder
        /// </summary>
        /// <param name="fileName">Name of the file to delete</param>
        public void DeleteCSSRequestFile(string fileName)
        {
            File.Delete(Path.Combine(InputFolder, fileName));
            SaveLogEntry("DeleteCSSRequestFile", fileName, Path.GetFileNameWithoutExtension(fileName));
        }

        /// <summary>
        /// Update Persisted Files
        /// </summary>
        /// <param name="tempJobId">tempJobId</param>
        /// <param name="cssJobId">cssJobId</param>
        public void UpdatePersistedFiles(string tempJobId, string cssJobId)
        {
            // The request kept under the temporary job id is kept under the CSS job id, and its
            // data names that id.
            foreach (string tempFile in Directory.GetFiles(InputFolder, tempJobId + ".json"))
            {
                string fileName = cssJobId + ".json";
                File.WriteAllText(Path.Combine(InputFolder, fileName), File.ReadAllText(tempFile).Replace("\"" + tempJobId + "\"", "\"" + cssJobId + "\""));
                File.Delete(tempFile);
                SaveLogEntry("UpdatePersistedFiles", fileName, cssJobId);
            }
        }

        /// <summary>
        /// Reset Sequence.
        /// </summary>
        public static void ResetSequence()
        {
            folderSequence = 1;
        }

        /// <summary>
        /// Get Persisted Tog Links
        /// </summary>
        /// <param name="fileName">fileName</param>
        /// <returns>List Of TOG Links from File</returns>
        private List<string> GetPersistedTogLinks(string fileName)
        {
            // Returns null rather than an empty list, so callers that enumerate the result without
            // a null check would throw.
            return null;
        }

        /// <summary>
        /// Save log entry to CSS Log with file name
        /// </summary>
        /// <param name="method">method</param>
        /// <param name="fileName">fileName</param>
        /// <param name="jobID">jobID</param>
        private void SaveLogEntry(string method, string fileName, string jobID)
        {
            activityLogHelper.LogMessage(MessageType.Information, method + ": " + fileName + " (CSS job " + jobID + ")");
        }

        /// <summary>
        /// Generating a job ID.
        /// </summary>
        /// <returns>Job ID</returns>
        private string GenerateJobId()
        {
            // A dated id with the Input folder's next sequence number, e.g. 20240131-0001.
            return DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "-" + GenerateSequenceNumber(InputFolder);
        }

        /// <summary>
        /// Generate Sequential Number
        /// </summary>
        /// <param name="folderName">Name of the Input folder</param>
        /// <returns>Sequence Number</returns>
        private string GenerateSequenceNumber(string folderName)
        {
            // The running number, moved past the numbers that requests kept in the folder carry.
            while (Directory.GetFiles(folderName, "*-" + folderSequence.ToString("D4", CultureInfo.InvariantCulture) + ".json").Length > 0)
            {
                folderSequence++;
            }
            return (folderSequence++).ToString("D4", CultureInfo.InvariantCulture);
        }

        #endregion Public Methods
    }
}

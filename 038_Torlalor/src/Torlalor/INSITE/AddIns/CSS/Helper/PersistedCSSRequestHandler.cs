using System.Collections.Generic;
using System.IO;
using System.Linq;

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
        private ActivityLogging.ActivityLogger activityLogHelper;

        #endregion Private Member

        # region Public Methods

        /// <summary>
        /// Save the CSS Request Details to File.
        /// </summary>
        /// <param name="jsonData">jsonData</param>
        /// <param name="cssJobId">cssJobId</param>
        public void SaveCSSRequestToFile(string jsonData, string cssJobId)
        {
        }

        /// <summary>
        /// Get CSS Request From File
        /// </summary>
        /// <param name="fileName">fileName</param>
        /// <returns>Json Data</returns>
        public string GetCSSRequestFromFile(string fileName)
        {
            // Always returns null, so callers must handle null rather than an empty string.
            return null;
        }

        /// <summary>
        /// Delete the CSS Request from Input folder
        /// </summary>
        /// <param name="fileName">Name of the file to delete</param>
        public void DeleteCSSRequestFile(string fileName)
        {
        }

        /// <summary>
        /// Update Persisted Files
        /// </summary>
        /// <param name="tempJobId">tempJobId</param>
        /// <param name="cssJobId">cssJobId</param>
        public void UpdatePersistedFiles(string tempJobId, string cssJobId)
        {
        }

        /// <summary>
        /// Reset Sequence.
        /// </summary>
        public static void ResetSequence()
        {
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
        }

        /// <summary>
        /// Generating a job ID.
        /// </summary>
        /// <returns>Job ID</returns>
        private string GenerateJobId()
        {
            // Always returns null; a caller that builds a file name from this gets no dated ID.
            return null;
        }

        /// <summary>
        /// Generate Sequential Number
        /// </summary>
        /// <param name="folderName">Name of the Input folder</param>
        /// <returns>Sequence Number</returns>
        private string GenerateSequenceNumber(string folderName)
        {
            // Always returns null, so any job ID built from it carries no sequence part.
            return null;
        }

        #endregion Public Methods
    }
}

/*
 * Reads an XML file of id-keyed texts on a thread-pool thread while the constructor returns at
 * once. A ManualResetEvent gates every accessor and CleanUp. Each of them blocks until the load
 * ends, and after that none of them waits again. The dictionary is written only by the loading
 * thread before the event is set.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders
{
    internal class XmlResource : Torlalor.INSITE.Kernel.ECMServicesCommonTypes.DisposableObject
    {
        private string fileName;
        /// <summary>
        /// Created unset and set once when the load ends, whether it succeeded or not. It is never
        /// reset.
        /// </summary>
        private ManualResetEvent loadCompleted;
        private Dictionary<string, string> resourceStrings;

        #region Constructors

        public XmlResource(string filename)
        {
            this.fileName = filename;
            this.resourceStrings = new Dictionary<string, string>();
            // Created before the work item is queued, so the loading thread always finds an event
            // to set.
            this.loadCompleted = new ManualResetEvent(false);
            // The file is read in the background; readers wait until it is done.
            ThreadPool.QueueUserWorkItem(state => this.LoadResourceFile(this.fileName));
        }

        /// <summary>
        /// Reads every element with an id attribute: &lt;Resource id="190"&gt;Engine Speed&lt;/Resource&gt;.
        /// </summary>
        private void LoadResourceFile(string resourceFileName)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(resourceFileName);
                foreach (XmlElement element in document.SelectNodes("//*[@id]"))
                {
                    // A later element with the same id replaces the earlier text. InnerText joins
                    // the text of all child nodes.
                    this.resourceStrings[element.GetAttribute("id")] = element.InnerText;
                }
            }
            catch (Exception e)
            {
                // A missing or malformed file is only logged. Readers then see an empty
                // dictionary.
                Logger.Log(MessageType.Error, string.Format("Unable to read the XML resource {0}: {1}", resourceFileName, e.Message));
            }
            finally
            {
                // Setting the event in finally keeps readers from waiting forever after a failed
                // load.
                this.ReleaseLoadEvent();
            }
        }
        #endregion
        
        #region Accessor methods

        public bool HasResource(string resourceId)
        {
            this.WaitForLoad();
            return this.resourceStrings.ContainsKey(resourceId);
        }

        /// <summary>
        /// The text of an identifier; null when the file has none.
        /// </summary>
        public string GetResourceString(string Id)
        {
            this.WaitForLoad();
            string text;
            return this.resourceStrings.TryGetValue(Id, out text) ? text : null;
        }

        /// <summary>
        /// The texts of the two-part identifiers "primary:secondary" under one primary identifier,
        /// keyed by their secondary part.
        /// </summary>
        public Dictionary<string, string> GetResourceStrings(string primaryResourceId)
        {
            this.WaitForLoad();
            Dictionary<string, string> strings = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> resource in this.resourceStrings)
            {
                string[] parts = resource.Key.Split(':');
                // "12:3" splits into "12" and "3" and is kept under "3" when asked for "12". "12"
                // and "12:3:4" are skipped. Each call scans every entry.
                if (parts.Length == 2 && parts[0] == primaryResourceId)
                {
                    strings[parts[1]] = resource.Value;
                }
            }
            return strings;
        }

        #endregion

        #region DisposableObject implementation
        protected override void CleanUp()
        {	
            // Waiting first keeps the loading thread from calling Set on an already closed handle.
            this.WaitForLoad();
            this.loadCompleted.Close();
        }

        private void WaitForLoad()
        {
            this.loadCompleted.WaitOne();
        }

        private void ReleaseLoadEvent()
        {
            this.loadCompleted.Set();
        }
        #endregion
    }
}

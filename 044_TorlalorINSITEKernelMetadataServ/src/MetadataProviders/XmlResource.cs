/*
 * Reads one XML resource file on a pool thread and exposes it two ways: as the parsed XmlDocument
 * and as a map from each //NewDataSet/Table row's key to its value. The constructor starts the
 * read and returns at once. A ManualResetEvent is set when the read ends, whether it succeeded or
 * failed, and the document and string readers wait on it first. CleanUp also waits on it before
 * closing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    /// <summary>
    /// Holds one XML resource file, parsed once in the background: the document for XPath queries
    /// and a string-to-string map; readers wait for the parse to finish.
    /// </summary>
    internal class XmlResource : DisposableObject
    {
        #region Fields

        private string fileName;
        /// <summary>
        /// Starts unset and is set once the read finishes or fails; it is never reset, so waits
        /// after that return at once.
        /// </summary>
        private ManualResetEvent fileReadComplete;
        private Dictionary<string, string> resource;
        private XmlDocument document;
        /// <summary>
        /// This class only hands the builder out and takes no lock around it.
        /// </summary>
        private StringBuilder navigationBuilder;

        #endregion Fields
        #region Constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmlResource(string filename)
        {

            fileName = filename;
            navigationBuilder = new StringBuilder();
            fileReadComplete = new ManualResetEvent(false);

            ThreadStart reader = delegate
            {
                InstantiateXmlDocument(fileName);
            };

            // Runs the read asynchronously so construction does not block on file I/O;
            // InstantiateXmlDocument catches its own exceptions.
            reader.BeginInvoke(null, null);
        }


        #endregion Constructor
        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InstantiateXmlDocument(string file)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are skipped and no resolver is set, so loading fetches no external entities
                // or schemas.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                XPathNavigator navigator;
                using (XmlReader xmlReader = XmlReader.Create(file, settings))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.Load(xmlReader);
                    // The document is assigned before the map is built, so if row parsing throws,
                    // NavigationNode still returns the document while the map stays partial.
                    document = xmlDocument;
                    navigator = xmlDocument.CreateNavigator();
                    resource = new Dictionary<string, string>();
                    if (resource != null)
                    {
                        XPathNodeIterator iterator = navigator.Select("//NewDataSet/Table");
                        while (iterator.MoveNext())
                        {
                            XPathNavigator current = iterator.Current;
                            // Rows without a key child are skipped.
                            XPathNavigator keyNode = current != null ? current.SelectSingleNode("key") : null;
                            if (keyNode != null)
                            {
                                XPathNavigator valueNode = current.SelectSingleNode("value");
                                // A row with a key but no value child stores null, which
                                // GetResourceString turns into an empty string.
                                string value = valueNode != null ? valueNode.Value : null;
                                if (!resource.ContainsKey(keyNode.Value))
                                {
                                    resource.Add(keyNode.Value, value);
                                }
                                else
                                {
                                    // With duplicate keys, the last row read wins.
                                    resource[keyNode.Value] = value;
                                }
                            }
                        }
                        while (!fileReadComplete.Set());
                    }
                }
            }
            catch (Exception e)
            {
                // After a failure, document or resource stays null, and readers get null from the
                // lookups.
                Logger.Log(MessageType.Error, string.Format("Unable to read xml resource file {0}, cause: {1}", file, e.Message));
            }
            finally
            {
                // Runs on success and on failure, so waiters are released as soon as the read
                // ends.
                fileReadComplete.Set();
            }
        }

        /// <summary>
        /// The builder the provider writes its XPath queries into before it selects them from
        /// NavigationNode; one per resource, so queries on one resource must not overlap.
        /// </summary>
        public StringBuilder NavigationBuilder
        {
            get { return navigationBuilder; }
        }

        /// <summary>
        /// The parsed file. Waits until the background read has ended; null when it failed.
        /// </summary>
        public XmlNode NavigationNode
        {
            get
            {
                fileReadComplete.WaitOne(Timeout.Infinite, false);
                return document;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasResource(string resourceId)
        {
            // Does not wait for the read itself; GetResourceString calls it only after its own
            // wait.
            return resource != null && this.resource.ContainsKey(resourceId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetResourceString(string Id)
        {
            // An infinite WaitOne returns true once the event is set, so the check only excludes a
            // failed read through resource.
            if (fileReadComplete.WaitOne(Timeout.Infinite, false) && resource != null)
            {
                if (this.HasResource(Id))
                {
                    string text = resource[Id];

                    // For example, "a\rb" becomes "a\r\nb".
                    text = text ==

                        null ? string.Empty : text.Replace("\r", "\r\n");

                    return text;
                }
            }

            // Returns null for an unknown key or a failed read, which keeps those cases apart from
            // a stored empty value.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, string> GetResourceStrings(string primaryResourceId)
        {
            Dictionary<string, string> strings = null;
            // A timeout of -1 is the same as Timeout.Infinite.
            if (this.fileReadComplete.WaitOne(-1, false) && (this.resource != null))
            {
                var ide = this.resource.GetEnumerator();
                while (ide.MoveNext())
                {
                    KeyValuePair<string, string> entry = ide.Current;
                    string key = entry.Key;
                    if (!string.IsNullOrEmpty(key))
                    {
                        string[] strArray = key.Split(new char[] { ':' });
                        // With primary id "12", "12:3" matches, while "120:3" and "12:3:1" do not;
                        // a key with no colon splits into one part and is skipped.
                        if ((strArray.Length == 2) && (strArray[0] == primaryResourceId))
                        {
                            // The map is created only on the first match, so null is returned when
                            // nothing matches.
                            if (strings == null)
                            {
                                strings = new Dictionary<string, string>();
                            }
                            // Add cannot meet a duplicate, because the source keys are already
                            // unique.
                            strings.Add(key, entry.Value);
                        }
                    }
                }
            }
            return strings;
        }

        #endregion Methods
        #region DisposableObject

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void CleanUp()
        {
            // The background read sets the event when it ends, so it is closed only after that.
            fileReadComplete.WaitOne(Timeout.Infinite, false);
            fileReadComplete.Close();
        }
        #endregion //IDisposable
    }
}

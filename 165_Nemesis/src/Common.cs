/*
 * Turns port and TCP values in response text into fixed placeholders by device type, and keeps an
 * observable table of event-id and response pairs. ResponseManager sends every added or modified
 * string through Common.UpdateProtocolSpecificData with its current ProtocolType, so ProtocolType
 * should be set before AddResponse or LoadConfiguration runs. Each mutator locks the table, then
 * raises PropertyChanged for ResponseList after the lock is released. Readers get a copy of the
 * table, never the live one.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NemesisCore;
using System.Data;
using System.ComponentModel;
using System.Resources;
using System;
using System.IO.Pipes;

namespace Nemesis
{
    public abstract class Common
    {
        /// <summary>
        /// Replaces the value with the literal placeholder $PORT or $TCP, because "$$" in a .NET
        /// replacement pattern emits a single "$". Example: under COM, "&lt;PORT/COM3/&gt;" becomes
        /// "&lt;PORT/$PORT/&gt;". Null or empty input is returned unchanged.
        /// </summary>
        public static string UpdateProtocolSpecificData(string data, DeviceTypes protocolType)
        {
            if (string.IsNullOrEmpty(data))
            {
                return data;
            }

            switch (protocolType)
            {
                case DeviceTypes.COM:
                    {
                        // The self-closing form wins: the element form is tried only when no
                        // "<PORT/.../>" is present. Regex.Replace then rewrites every match of the
                        // chosen form, and the lazy group keeps each match inside one tag.
                        Match match = Regex.Match(data, @"<PORT/(.*?)/>", RegexOptions.IgnoreCase);
                        if (match.Success)
                        {
                            data = Regex.Replace(data, @"<PORT/(.*?)/>", @"<PORT/$$PORT/>", RegexOptions.IgnoreCase);
                        }
                        else if (Regex.Match(data, @"<PORT>(.*?)</PORT>", RegexOptions.IgnoreCase).Success)
                        {
                            data = Regex.Replace(data, @"<PORT>(.*?)</PORT>", @"<PORT>$$PORT</PORT>", RegexOptions.IgnoreCase);
                        }
                        break;
                    }
                case DeviceTypes.GSM:
                    {
                        Match match = Regex.Match(data, @"<PORT/(.*?)/>", RegexOptions.IgnoreCase);
                        if (match.Success)
                        {
                            data = Regex.Replace(data, @"<PORT/(.*?)/>", @"<PORT/$$PORT/>", RegexOptions.IgnoreCase);
                        }
                        else if (Regex.Match(data, @"<PORT>(.*?)</PORT>", RegexOptions.IgnoreCase).Success)
                        {
                            data = Regex.Replace(data, @"<PORT>(.*?)</PORT>", @"<PORT>$$PORT</PORT>", RegexOptions.IgnoreCase);
                        }
                        else if (Regex.Match(data, @"<TCP/(.*?)/>", RegexOptions.IgnoreCase).Success)
                        {
                            data = Regex.Replace(data, @"<TCP/(.*?)/>", @"<TCP/$$TCP/>", RegexOptions.IgnoreCase);
                        }
                        break;
                    }
                // Any other device type leaves the data as it is.
                default:
                    break;
            }

            return data;
        }
    }

    public class ResponseManager : INotifyPropertyChanged
    {
        #region Property

        private Nemesis.DeviceTypes _protocolType;
        public Nemesis.DeviceTypes ProtocolType
        {
            get { return _protocolType; }
            set { _protocolType = value; }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Display-name prefix; LoadConfiguration skips any task whose name starts with it.
        /// </summary>
        public string BroadcastTaskStr;

        public ResponseManager()
        {
            // The table and the broadcast prefix were never set up, so every use of the list threw.
            _responseList = new DataTable();
            _responseList.Locale = System.Globalization.CultureInfo.InvariantCulture;
            // EventType holds the rewritten response text, not a type name.
            _responseList.Columns.Add(CustomResponseColumnNames.EventId.ToString(), typeof(int));
            _responseList.Columns.Add(CustomResponseColumnNames.EventType.ToString(), typeof(string));
            BroadcastTaskStr = BroadcastManager.AssemblyName;
        }

        public void AddResponse(int eventId, string responseData)
        {
            lock (_responseList)
            {
                DataRow row = _responseList.NewRow();
                row[CustomResponseColumnNames.EventId.ToString()] = eventId;
                row[CustomResponseColumnNames.EventType.ToString()] = Common.UpdateProtocolSpecificData(responseData, ProtocolType);
                _responseList.Rows.Add(row);
            }
            // Raised outside the lock, so handlers run without holding the table.
            OnPropertyChanged(Properties.ResponseList);
        }

        public void LoadConfiguration(NemesisCore.ResponseManager nemesisCoreResponseManager)
        {
            if (nemesisCoreResponseManager == null)
            {
                return;
            }

            // Rows are appended without clearing first, so loading twice duplicates them. Each
            // trigger's display name goes through AddResponse and is rewritten with the current
            // ProtocolType.
            foreach (KeyValuePair<NemesisCore.ResponseManager.EventData, NemesisCore.Task> curPair in nemesisCoreResponseManager.EventList)
            {
                // Ordinal, case-sensitive prefix test.
                if (!curPair.Value.DisplayName.StartsWith(BroadcastTaskStr, StringComparison.Ordinal))
                    AddResponse(curPair.Key.eventId, curPair.Key.eventTrigger.DisplayName);
            }
        }

        public void RemoveResponse(int index)
        {
            lock (_responseList)
            {
                // index is a row position; an out-of-range value throws before any event is
                // raised.
                _responseList.Rows.RemoveAt(index);
            }
            OnPropertyChanged(Properties.ResponseList);
        }

        public void ModifyResponse(int index, string responseData)
        {
            lock (_responseList)
            {
                // Same rewrite as AddResponse; EventId is kept.
                _responseList.Rows[index][CustomResponseColumnNames.EventType.ToString()] = Common.UpdateProtocolSpecificData(responseData, ProtocolType);
            }
            OnPropertyChanged(Properties.ResponseList);
        }

        public void Clear()
        {
            // Like the other mutators this runs under the table lock.
            lock (_responseList)
            {
                _responseList.Clear();
            }
            OnPropertyChanged(Properties.ResponseList);
        }

        #region Properties of Response
        public DataTable ResponseList
        {
            // Each read returns a fresh copy, so edits to the returned table never reach this
            // manager. Change rows only through the methods above.
            get { return _responseList.Copy(); }
        }

        #endregion

        #region Utilities

        /// <summary>Raises this object's PropertyChanged event.</summary>
        /// <param name="p">The property that has a new value.</param>
        private void OnPropertyChanged(Properties p)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(p.ToString()));
        }

        #endregion

        /// <summary>
        /// Names passed to PropertyChanged; ResponseList matches the public property so bindings
        /// refresh it.
        /// </summary>
        private enum Properties
        {
            ResponseList
        }

        #region Fields
        /// <summary>
        /// Also the lock object for every mutation.
        /// </summary>
        private DataTable _responseList;
        #endregion
    }

}

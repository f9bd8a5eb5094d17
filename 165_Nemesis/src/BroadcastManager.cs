/*
 * Keeps a two-column table of broadcasts (event type text and event id, both stored as strings)
 * and tells listeners when it changes. AddBroadcast and UpdateBroadcast change rows while holding
 * a lock on the table, then raise PropertyChanged with the name "BroadcastList". LoadConfiguration
 * feeds AddBroadcast from a response manager's event list. Readers get a copy of the table, not
 * the live one.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using NemesisCore;

namespace Nemesis;

public partial class BroadcastManager : INotifyPropertyChanged
{
    /// <summary>
    /// Starts as Generic; the first AddBroadcast switches it to BROADCAST, and later
    /// UpdateBroadcast calls then format data with BROADCAST.
    /// </summary>
    private DeviceTypes _protocolType;
    private string _myAssemblyName;
    private Event _broadcastEvent;
    private PropertyChangedEventHandler _propertyChangedEvent;
    private DataTable _broadcastList;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public BroadcastManager()
    {
        // Kept as the name prefix that LoadConfiguration uses to pick events.
        _myAssemblyName = AssemblyName;
        ProtocolType = DeviceTypes.Generic;

        _broadcastList = new DataTable();

        _broadcastList.Locale = CultureInfo.InvariantCulture;
        // Both columns are typed string, so the int eventId that AddBroadcast stores is converted:
        // 42 becomes "42".
        _broadcastList.Columns.Add(CustomBroadcastColumnName.EventType.ToString(), typeof(string));
        _broadcastList.Columns.Add(CustomBroadcastColumnName.EventId.ToString(), typeof(string));
    }

    /// <summary>
    /// Event fired on changes to the BroadcastList.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)] add
        {
            PropertyChangedEventHandler? initial, changedValue, result;
            // Lock-free subscribe: if another thread replaced the delegate between the read and
            // CompareExchange, the loop retries so neither subscription is lost.
            do
            {
                initial = _propertyChangedEvent;
                changedValue = (PropertyChangedEventHandler?)Delegate.Combine(initial, value);
                result = Interlocked.CompareExchange(ref _propertyChangedEvent, changedValue, initial);
            } while (result != initial);
        }
        [MethodImpl(MethodImplOptions.NoInlining)] remove
        {
            PropertyChangedEventHandler? initial, changedValue, result;
            do
            {
                initial = _propertyChangedEvent;
                changedValue = (PropertyChangedEventHandler?)Delegate.Remove(initial, value);
                result = Interlocked.CompareExchange(ref _propertyChangedEvent, changedValue, initial);
            } while (result != initial);
        }
    }

    /// <summary>
    /// A collection of all available broadcasts that can be made on this computer.
    /// </summary>
    public DataTable BroadcastList
    {
        // Each get allocates a full copy, so callers can't modify the internal table or enumerate
        // it while another thread changes it.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => _broadcastList.Copy();
    }
    
    /// <summary>
    /// Which line protocol this manager works with.
    /// </summary>
    public DeviceTypes ProtocolType
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => _protocolType;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set => _protocolType = value;
    }

    public Event BroadcastEvent
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => _broadcastEvent;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set => _broadcastEvent = value;
    }
    
    /// <summary>
    /// Convience method to add rows to a the <c>BroadcastList</c>.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddBroadcast(int eventId, string responseData)
    {
        // Set before the row is built so UpdateProtocolSpecificData formats the data for
        // BROADCAST. No duplicate check is made.
        ProtocolType = DeviceTypes.BROADCAST;

        lock (_broadcastList)
        {
            // Get a new data row.
            var row = _broadcastList.NewRow();

            // Assigns the General data to the new row.
            row[CustomBroadcastColumnName.EventType.ToString()] = Common.UpdateProtocolSpecificData(responseData, ProtocolType);
            row[CustomBroadcastColumnName.EventId.ToString()] = eventId;
            _broadcastList.Rows.Add(row);   
        }
        // Raised after the lock is released, so handlers don't run while the table is locked.
        OnPropertyChanged(Properties.BroadcastList);
    }
    
    /// <summary>
    /// Convience method to update rows to a the <c>BroadcastList</c>.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateBroadcast(int oldEId, int newEId, string responseData)
    {
        
        // With no matching row nothing changes and no event is raised.
        var updated = false;
        lock (_broadcastList)
        {
            // Update relevant rows. May be more than one row (in different protocols).
            foreach (DataRow row in _broadcastList.Rows)
            {
                // Compares string forms. UpdateBroadcast(42, 7, data) matches "42", writes "7" and
                // reformats EventType on every matching row.
                if (row[CustomBroadcastColumnName.EventId.ToString()].ToString() !=
                    oldEId.ToString(CultureInfo.InvariantCulture)) continue;

                row[CustomBroadcastColumnName.EventId.ToString()] = newEId.ToString(CultureInfo.InvariantCulture);
                row[CustomBroadcastColumnName.EventType.ToString()] =
                    Common.UpdateProtocolSpecificData(responseData, ProtocolType);
                updated = true;
            }

        }
        if (updated) OnPropertyChanged(Properties.BroadcastList);
    }


    /// <summary>
    /// Convience method to add rows to a the <c>BroadcastList</c> from a Nemesis response manager configuration.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LoadConfiguration(NemesisCore.ResponseManager nemesisCoreResponseManager)
    {
        // A null manager is ignored silently.
        if (nemesisCoreResponseManager == null) return;
        foreach (var task in nemesisCoreResponseManager.EventList)
        {
            // Ordinal, case-sensitive prefix match. Each match raises its own PropertyChanged, and
            // loading the same configuration twice adds its rows twice.
            if (!task.Value.DisplayName.StartsWith(_myAssemblyName, StringComparison.Ordinal)) continue;
            AddBroadcast(task.Key.eventId, task.Value.DisplayName);
        }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnPropertyChanged(Properties property)
    {
        // With no subscribers nothing is raised. The property name passed is the enum's text,
        // "BroadcastList".
        _propertyChangedEvent?.Invoke(this, new PropertyChangedEventArgs(property.ToString()));
    }
    
    private enum Properties
    {
        BroadcastList
    }
}

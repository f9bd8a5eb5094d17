using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using NemesisCore;

namespace Nemesis;

public partial class BroadcastManager
{
    /// <summary>
    /// The display names of this manager's broadcasts in a core response manager begin with this
    /// name and ": ", followed by the broadcast text.
    /// </summary>
    internal static string AssemblyName
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => typeof(BroadcastManager).Assembly.GetName().Name;
    }

    /// <summary>
    /// Puts every broadcast of the list into the core response manager of a simulated device,
    /// triggered by <c>BroadcastEvent</c> (by default: the start of the simulation). Each sends
    /// its text (ANSI bytes) on the device's datalink repeatCount times, delay ms apart.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SaveConfiguration(NemesisCore.ResponseManager nemesisCoreResponseManager, int repeatCount, uint delay)
    {
        if (nemesisCoreResponseManager == null) return;
        string prefix = _myAssemblyName + ": ";
        foreach (DataRow row in BroadcastList.Rows)
        {
            // A row loaded from a core response manager already holds the display name.
            var text = row[CustomBroadcastColumnName.EventType.ToString()].ToString();
            if (text.StartsWith(prefix, StringComparison.Ordinal)) text = text.Substring(prefix.Length);
            nemesisCoreResponseManager.AddEventTask(BroadcastEvent ?? new StartEvent(),
                new BroadcastTask(prefix + text, Encoding.Default.GetBytes(text), repeatCount, delay, nemesisCoreResponseManager.SimId));
        }
    }
}

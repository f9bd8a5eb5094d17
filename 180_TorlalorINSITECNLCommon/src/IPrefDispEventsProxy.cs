namespace Torlalor.INSITE.CNL.Common
{
    using System;
    using Torlalor.INSITE.CNL.Events.Proxies;

    /// <summary>
    /// A sink of the preference display's events (group changed, purge requested) that raises them
    /// again as .NET events.
    /// </summary>
    public interface IPrefDispEventsProxy
    {
        event EventHandler<GroupChangedEventArgs> ECMGroupChanged;

        event EventHandler<PurgeRequestedEventArgs> ECMPurgeRequested;

        void GroupChanged(int lGroupNum);

        void PurgeRequested(string identifier, string path);
    }
}

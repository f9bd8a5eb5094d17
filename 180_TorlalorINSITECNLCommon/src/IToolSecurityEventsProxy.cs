namespace Torlalor.INSITE.CNL.Common
{
    using System;
    using Torlalor.INSITE.CNL.Events.Proxies;

    /// <summary>
    /// A sink of the tool security events (the tool level changed) that raises them again as a .NET event.
    /// </summary>
    public interface IToolSecurityEventsProxy
    {
        event EventHandler<ToolSecurityEventArgs> ECMToolLevelChanged;

        void ToolLevelChanged(string bstrToolLevel);
    }
}

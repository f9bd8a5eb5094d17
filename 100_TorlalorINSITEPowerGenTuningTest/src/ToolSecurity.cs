using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Events.Proxies;

namespace Torlalor.INSITE.CNL.Security
{
    /// <summary>
    /// The variables of a tool's security context.
    /// </summary>
    public enum enSecurityVariables
    {
        SecurityPasswordContextType
    }

    /// <summary>
    /// The security context of a tool (one instance a tool name): the tool level the shell's user
    /// holds, told as the shell tells its tool security events. Until a level is told, and at the
    /// Basic level, the tool may not write to the hardware.
    /// </summary>
    public class ToolSecurity : IToolSecurityEventsProxy
    {
        private const string BasicToolSecurity = "Basic";

        private static readonly Dictionary<string, ToolSecurity> instances = new Dictionary<string, ToolSecurity>();

        private string securityLevelName;

        public event EventHandler<ToolSecurityEventArgs> ECMToolLevelChanged;

        /// <summary>
        /// The security context of the named tool.
        /// </summary>
        public static ToolSecurity GetInstance(string toolName)
        {
            lock (instances)
            {
                ToolSecurity instance;
                if (!instances.TryGetValue(toolName, out instance))
                {
                    instance = new ToolSecurity();
                    instances.Add(toolName, instance);
                }
                return instance;
            }
        }

        /// <summary>
        /// The name of the tool level; empty until the shell tells one.
        /// </summary>
        public string SecurityLevelName
        {
            get { return securityLevelName ?? string.Empty; }
        }

        public bool ToolCannotWriteToHardware
        {
            get { return string.IsNullOrEmpty(securityLevelName) || string.Equals(securityLevelName, BasicToolSecurity, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// The value of a security variable: the password context is the ECM password level that
        /// the tool level carries (none where it may not write).
        /// </summary>
        public Torlalor.Insite.AddIns.FeaturesAndParameters.ECMPasswordType GetValue(enSecurityVariables variable)
        {
            return ToolCannotWriteToHardware ? Torlalor.Insite.AddIns.FeaturesAndParameters.ECMPasswordType.None : Torlalor.Insite.AddIns.FeaturesAndParameters.ECMPasswordType.Adjustment;
        }

        /// <summary>
        /// The shell's tool level changed.
        /// </summary>
        public void ToolLevelChanged(string bstrToolLevel)
        {
            securityLevelName = bstrToolLevel;
            ECMToolLevelChanged?.Invoke(this, new ToolSecurityEventArgs(bstrToolLevel));
        }
    }
}

namespace Torlalor.INSITE.CNL.CSSHelperComponent
{
    using System;
    using Microsoft.Win32;

    /// <summary>
    /// What the CSS helper component has set up on this machine: its settings key
    /// HKLM\SOFTWARE\Torlalor\INSITE\CSSHelperComponent exists once it is initialized, and holds a
    /// value for each enabled component (named by the component's id) that lists the interface
    /// (datalink adapter) types it is enabled for, comma separated.
    /// </summary>
    public static class CSSUtils
    {
        public const string CSS_COMPONENT_ID_AIR_HANDLING_TEST = "AIR_HANDLING_TEST";

        private const string SettingsKey = @"SOFTWARE\Torlalor\INSITE\CSSHelperComponent";

        public static bool IsCSSComponentInitialized()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SettingsKey))
            {
                return key != null;
            }
        }

        public static bool IsComponentEnabled(string componentId, int interfaceType)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SettingsKey))
            {
                string interfaces = key == null ? null : key.GetValue(componentId) as string;
                if (interfaces == null)
                {
                    return false;
                }

                foreach (string item in interfaces.Split(','))
                {
                    int enabled;
                    if (int.TryParse(item.Trim(), out enabled) && enabled == interfaceType)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }
}

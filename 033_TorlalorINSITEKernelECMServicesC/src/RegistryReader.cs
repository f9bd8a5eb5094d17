using Microsoft.Win32;

namespace RegistryReader
{
    /// <summary>
    /// Reads the kernel's settings from the registry
    /// (HKLM\SOFTWARE\Torlalor\Intelect\INSITE\6.0\System\Kernel).
    /// </summary>
    public class RegistryReader
    {
        private const string KernelKey = @"SOFTWARE\Torlalor\Intelect\INSITE\6.0\System\Kernel";

        /// <summary>
        /// The kernel registry value of the given name, or defaultValue when the key or the value
        /// is missing.
        /// </summary>
        public string GetKernelRegistryEntry(string valueName, string defaultValue)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KernelKey))
            {
                object value = key == null ? null : key.GetValue(valueName);
                return value == null ? defaultValue : value.ToString();
            }
        }
    }
}

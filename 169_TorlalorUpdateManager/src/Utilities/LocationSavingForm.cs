/*
 * Reopens a form where it was last closed. On load, it reads an "x,y" value named by the form's
 * full type name from a per-user registry key. On close, it writes the location back in the same
 * format.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Torlalor.UpdateManager.Utilities
{
    /// <summary>
    /// A form that reopens where the user last left it: its location is kept per form type under
    /// HKCU\Software\Torlalor\UpdateManager\FormLocations.
    /// </summary>
    public class LocationSavingForm : Form
    {
        private const string KeyName = @"Software\Torlalor\UpdateManager\FormLocations";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // OpenSubKey returns null when the key does not exist yet, as on the first run, so the
            // null-conditional calls leave the form at its default position.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName))
            {
                string saved = key?.GetValue(GetType().FullName) as string;
                string[] parts = saved?.Split(',');
                // For "120,340", x is 120 and y is 340. The point is used only if it lies on the
                // current virtual screen.
                if (parts != null && parts.Length == 2 && int.TryParse(parts[0], out int x) && int.TryParse(parts[1], out int y)
                    && SystemInformation.VirtualScreen.Contains(x, y))
                {
                    StartPosition = FormStartPosition.Manual;
                    Location = new Point(x, y);
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Only the normal state is saved, because a minimized or maximized window's Location
            // is not its normal position.
            if (WindowState == FormWindowState.Normal)
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName))
                {
                    key?.SetValue(GetType().FullName, Location.X + "," + Location.Y);
                }
            }
            base.OnFormClosed(e);
        }
    }
}

/*
 * Holds one theme's settings in private fields: a priority, four flags, a title and three WPF
 * colors, each read and written through its own Get/Set pair. Setters store values as given, with
 * no checks, links between fields or required call order. A new instance has priority zero, every
 * flag false, a null title and colors with all channels zero.
 */
#pragma warning disable CS1591, CS0108, CS0162

namespace Theming
{
    internal class ThemeSettings
    {
        private int priority;
        private bool enabled;
        private bool visible;
        private bool locked;
        private bool selected;
        /// <summary>
        /// Stays null until SetTitle runs, and GetTitle then returns it unchanged.
        /// </summary>
        private string title;
        /// <summary>
        /// Color is a struct, so getters hand out copies; editing one leaves the stored color
        /// unchanged.
        /// </summary>
        private System.Windows.Media.Color primaryColor;
        private System.Windows.Media.Color secondaryColor;
        private System.Windows.Media.Color accentColor;

        public int GetPriority()
            => this.priority;

        /// <summary>
        /// Any int is kept, including negative values.
        /// </summary>
        public void SetPriority(int value)
        {
            this.priority = value;
        }

        public bool GetEnabled()
            => this.enabled;

        public void SetEnabled(bool value)
        {
            this.enabled = value;
        }

        public bool GetVisible()
            => this.visible;

        public void SetVisible(bool value)
        {
            this.visible = value;
        }

        public bool GetLocked()
            => this.locked;

        public void SetLocked(bool value)
        {
            this.locked = value;
        }

        public bool GetSelected()
            => this.selected;

        public void SetSelected(bool value)
        {
            this.selected = value;
        }

        public string GetTitle()
        {
            return this.title;
        }

        public void SetTitle(string value)
        {
            this.title = value;
        }

        public System.Windows.Media.Color GetPrimaryColor()
            => this.primaryColor;

        public void SetPrimaryColor(System.Windows.Media.Color value)
        {
            this.primaryColor = value;
        }

        public System.Windows.Media.Color GetSecondaryColor()
            => this.secondaryColor;

        public void SetSecondaryColor(System.Windows.Media.Color value)
        {
            this.secondaryColor = value;
        }

        public System.Windows.Media.Color GetAccentColor()
            => this.accentColor;

        /// <summary>
        /// Replaces the whole accent color; there is no per-channel setter.
        /// </summary>
        public void SetAccentColor(System.Windows.Media.Color value)
        {
            this.accentColor = value;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ThemeSettings()
        {
        }
    }
}
#pragma warning restore CS1591, CS0108, CS0162

namespace Properties
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// EDS Resource File Class
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"), DebuggerNonUserCode]
    internal class Resources2
    {
        /// <summary>
        /// Cached ResourceManager instance.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Culture used for resource lookups.
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// Initializes a new instance of the Resources2 class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Resources2()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Properties.Resources2", typeof(Resources2).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        /// <returns>Culture Specific Resource</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return resourceCulture;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        /// <returns>EDSUI.Ico file as Icon</returns>
        internal static Icon EDSUI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object obj2 = ResourceManager.GetObject("EDSUI", Culture);
                return (Icon)obj2;
            }
        }

        /// <summary>
        /// Looks up a localized string similar to fnp.
        /// </summary>
        /// <returns>FNP String Value</returns>
        internal static string FNP
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("FNP", Culture);
            }
        }
    }
}

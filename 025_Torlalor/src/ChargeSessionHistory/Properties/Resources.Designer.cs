namespace ChargeSessionHistory.Properties {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode()]
    internal class Resources {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Resources() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                ResourceManager manager;
                ResourceManager temp = resourceMan;
                if (object.ReferenceEquals(temp, null)) {
                    manager = new global::System.Resources.ResourceManager("ChargeSessionHistory.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return resourceCulture;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                resourceCulture = value;
            }
        }
        
        internal static Bitmap AdvEcmIcon {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject("adv_ecm_", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}

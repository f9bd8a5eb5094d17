namespace Torlalor.UpdateManager.PushApp.Properties {
    using System;
    
    
    /// <summary>
    /// Strongly-typed accessors for the push application's settings, kept in the Update Manager's
    /// shared settings file through UpdateManagerSettingsProvider.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NoProxy")]
        [global::System.Configuration.SettingsProvider(typeof(global::Torlalor.UpdateManager.UpdateManagerSettingsProvider))]
        public global::Torlalor.UpdateManager.ProxyMode ProxyMode {
            get {
                return ((global::Torlalor.UpdateManager.ProxyMode)(this["ProxyMode"]));
            }
            set {
                this["ProxyMode"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsProvider(typeof(global::Torlalor.UpdateManager.UpdateManagerSettingsProvider))]
        public string ProxyAddress {
            get {
                return ((string)(this["ProxyAddress"]));
            }
            set {
                this["ProxyAddress"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        [global::System.Configuration.SettingsProvider(typeof(global::Torlalor.UpdateManager.UpdateManagerSettingsProvider))]
        public int ProxyPort {
            get {
                return ((int)(this["ProxyPort"]));
            }
            set {
                this["ProxyPort"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsProvider(typeof(global::Torlalor.UpdateManager.UpdateManagerSettingsProvider))]
        public string ProxyUsername {
            get {
                return ((string)(this["ProxyUsername"]));
            }
            set {
                this["ProxyUsername"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsProvider(typeof(global::Torlalor.UpdateManager.UpdateManagerSettingsProvider))]
        public string ProxyPassword {
            get {
                return ((string)(this["ProxyPassword"]));
            }
            set {
                this["ProxyPassword"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internet")]
        [global::System.Configuration.SettingsProvider(typeof(global::Torlalor.UpdateManager.UpdateManagerSettingsProvider))]
        public global::Torlalor.UpdateManager.UpdateModel.UpdateLocation UpdateLocationForSilentChecks {
            get {
                return ((global::Torlalor.UpdateManager.UpdateModel.UpdateLocation)(this["UpdateLocationForSilentChecks"]));
            }
            set {
                this["UpdateLocationForSilentChecks"] = value;
            }
        }
    }
}

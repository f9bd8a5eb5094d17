namespace Torlalor.UpdateManager.UpdateService.Properties {
    using System;
    
    
    /// <summary>
    /// Strongly-typed and object typed accessors for the application settings.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1753-01-01")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public global::System.DateTime LastCheckTime {
            get {
                return ((global::System.DateTime)(this["LastCheckTime"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["LastCheckTime"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public bool Delayed {
            get {
                return ((bool)(this["Delayed"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["Delayed"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1753-01-01")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public global::System.DateTime DelayedNotificationTime {
            get {
                return ((global::System.DateTime)(this["DelayedNotificationTime"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["DelayedNotificationTime"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public bool FirstRun {
            get {
                return ((bool)(this["FirstRun"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["FirstRun"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public string SelfUpdateInstallFilename {
            get {
                return ((string)(this["SelfUpdateInstallFilename"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["SelfUpdateInstallFilename"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1753-01-01")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public global::System.DateTime PushLastTickTime {
            get {
                return ((global::System.DateTime)(this["PushLastTickTime"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["PushLastTickTime"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1753-01-01")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public global::System.DateTime LastUpdateRunTime {
            get {
                return ((global::System.DateTime)(this["LastUpdateRunTime"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["LastUpdateRunTime"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3.00:00:00")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public global::System.TimeSpan PushFrequency {
            get {
                return ((global::System.TimeSpan)(this["PushFrequency"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["PushFrequency"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3.00:00:00")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public global::System.TimeSpan UpdateRunFrequency {
            get {
                return ((global::System.TimeSpan)(this["UpdateRunFrequency"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["UpdateRunFrequency"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public bool FirstPushRun {
            get {
                return ((bool)(this["FirstPushRun"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["FirstPushRun"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public int PushAttempts {
            get {
                return ((int)(this["PushAttempts"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["PushAttempts"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:00")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public global::System.TimeSpan PushDelay {
            get {
                return ((global::System.TimeSpan)(this["PushDelay"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["PushDelay"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ScheduleInfo xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <WeekOfMonth>First</WeekOfMonth>
  <DayOfWeek>Sunday</DayOfWeek>
  <Hour>0</Hour>
  <Minute>0</Minute>
  <Type>Weekly</Type>
  <NextScheduleTime>0001-01-01T00:00:00</NextScheduleTime>
  <AutomaticallyInstallUpdates>false</AutomaticallyInstallUpdates>
  <CountDownTime>0</CountDownTime>
</ScheduleInfo>")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public global::Torlalor.UpdateManager.Remoting.ScheduleInfo Schedule {
            get {
                return ((global::Torlalor.UpdateManager.Remoting.ScheduleInfo)(this["Schedule"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["Schedule"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public bool UMLaunchRequired {
            get {
                return ((bool)(this["UMLaunchRequired"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["UMLaunchRequired"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public bool RestartDelayed {
            get {
                return ((bool)(this["RestartDelayed"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["RestartDelayed"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1753-01-01")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public global::System.DateTime RestartDelayedNotificationTime {
            get {
                return ((global::System.DateTime)(this["RestartDelayedNotificationTime"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["RestartDelayedNotificationTime"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public bool AppRunningDelayed {
            get {
                return ((bool)(this["AppRunningDelayed"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["AppRunningDelayed"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1753-01-01")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public global::System.DateTime AppRunningDelayedNotificationTime {
            get {
                return ((global::System.DateTime)(this["AppRunningDelayedNotificationTime"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["AppRunningDelayedNotificationTime"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public int RestartDelayedAttempts {
            get {
                return ((int)(this["RestartDelayedAttempts"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["RestartDelayedAttempts"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public int AppRunningDelayedAttempts {
            get {
                return ((int)(this["AppRunningDelayedAttempts"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["AppRunningDelayedAttempts"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1753-01-01")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public global::System.DateTime RestartDelayedFirstUpdateTime {
            get {
                return ((global::System.DateTime)(this["RestartDelayedFirstUpdateTime"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["RestartDelayedFirstUpdateTime"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1753-01-01")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public global::System.DateTime AppRunningDelayedFirstUpdateTime {
            get {
                return ((global::System.DateTime)(this["AppRunningDelayedFirstUpdateTime"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["AppRunningDelayedFirstUpdateTime"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsManulInstallation {
            get {
                return ((bool)(this["IsManulInstallation"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["IsManulInstallation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsProvider(typeof(UpdateServiceSettingsProvider))]
        public bool DefaultScheduleTypeRequired {
            get {
                return ((bool)(this["DefaultScheduleTypeRequired"]));
            }
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this["DefaultScheduleTypeRequired"] = value;
            }
        }
    }
}

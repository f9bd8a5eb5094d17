/*
 * Loads saved update-service settings from XML nodes into the application's Settings.Default
 * object and persists them. The class fills in three overrides of CommonSettingsConverter: a
 * folder path built under the local application data directory, a save call, and a setter that
 * maps one named XML value node onto one typed property. The save call and the setter share
 * Settings.Default as their state, so values written by SetSettingValue stay in memory until
 * SaveSettings runs. Each scalar setting falls back to a fixed default when its node is empty,
 * while Schedule is rebuilt from nested XML with XmlSerializer.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace Torlalor.UpdateManager.UpdateService
{
    /// <summary>
    /// With no access modifier the class is internal to its assembly; it adds only the
    /// service-specific folder, save and per-setting steps through overrides.
    /// </summary>
    class UpdateServiceSettingsConverter : Utilities.CommonSettingsConverter
    {
        #region Variables

        /// <summary>
        /// Suffix appended to the local application data path. It starts with a backslash because
        /// GetUserConfigFolder joins the two parts by plain string concatenation, and being static
        /// it is shared by every instance.
        /// </summary>
        static string sLocalSettingsFolder = @"\Torlalor\UpdateService";

        #endregion

        #region Protected Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetUserConfigFolder()
        {
            // Plain concatenation, not Path.Combine: Path.Combine would treat the backslash-rooted
            // suffix as the whole path and drop the base folder. If LocalApplicationData is
            // C:\Data\Local, the result is that path followed directly by the suffix, with one
            // separator as long as the base path has no trailing backslash.
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + sLocalSettingsFolder;
            return folder;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SaveSettings()
        {
            // Writes the in-memory values held by Settings.Default to its store; nothing
            // SetSettingValue assigned is persisted until this runs.
            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Assigns one setting from its XML node. The name picks the property, and the node's first
        /// child, its text, holds the value. That text is parsed with the invariant culture, so
        /// stored files read the same under any machine locale. A node with no children yields the
        /// property's fixed default. If the first child is not a text node, its Value is null, and
        /// the Convert calls then return false, 0 or DateTime.MinValue. Malformed text makes
        /// Convert throw FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SetSettingValue(string name, XmlNode valueNode)
        {
            // There is no default branch, so an unrecognized name is ignored and leaves every
            // setting unchanged. A name seen twice simply overwrites the earlier value.
            switch (name)
            {
                case "LastCheckTime":
                    {
                        // An empty element such as <LastCheckTime /> has no first child, so
                        // DateTime.MinValue is stored instead of parsing.
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.LastCheckTime = DateTime.MinValue;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.LastCheckTime =
                                Convert.ToDateTime(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                // FirstRun defaults to true when the node is empty. Convert.ToBoolean accepts true
                // or false in any letter case with surrounding whitespace, but text such as 1 or
                // yes throws FormatException.
                case "FirstRun":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.FirstRun = true;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.FirstRun =
                                Convert.ToBoolean(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                // Schedule has no empty-node default. The node's inner markup must be a serialized
                // ScheduleInfo element whose name and namespace match what XmlSerializer expects
                // for that type, otherwise Deserialize throws InvalidOperationException. InnerXml
                // is read instead of FirstChild.Value because the value is a nested element, not
                // text.
                case "Schedule":
                    {
                        // A serializer built from just a type is cached internally by the
                        // framework, so building one on each call does not regenerate
                        // serialization code.
                        var serializer = new XmlSerializer(typeof(Torlalor.UpdateManager.Remoting.ScheduleInfo));
                        // The using block disposes the reader once the object is read. The
                        // deserialized ScheduleInfo replaces the previous one outright.
                        using (var reader = new System.IO.StringReader(valueNode.InnerXml))
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.Schedule =
                                (Torlalor.UpdateManager.Remoting.ScheduleInfo)serializer.Deserialize(reader);
                        }
                        break;
                    }
                // Delayed defaults to false when the node is empty.
                case "Delayed":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.Delayed = false;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.Delayed =
                                Convert.ToBoolean(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                // Follows the same empty-node rule as LastCheckTime and stores DateTime.MinValue.
                case "DelayedNotificationTime":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.DelayedNotificationTime = DateTime.MinValue;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.DelayedNotificationTime =
                                Convert.ToDateTime(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                // Defaults to true. Along with FirstRun, it is one of only two boolean settings
                // here whose empty-node default is true.
                case "DefaultScheduleTypeRequired":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.DefaultScheduleTypeRequired = true;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.DefaultScheduleTypeRequired =
                                Convert.ToBoolean(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                // IsManulInstallation defaults to false when the node is empty.
                case "IsManulInstallation":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.IsManulInstallation = false;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.IsManulInstallation =
                                Convert.ToBoolean(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                // The RestartDelayed group follows the same pattern as Delayed. Its flag defaults
                // to false, its time fields default to DateTime.MinValue, and its attempt count
                // defaults to 3.
                case "RestartDelayed":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.RestartDelayed = false;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.RestartDelayed =
                                Convert.ToBoolean(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                case "RestartDelayedNotificationTime":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.RestartDelayedNotificationTime = DateTime.MinValue;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.RestartDelayedNotificationTime =
                                Convert.ToDateTime(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                // Convert.ToInt32 takes invariant-culture integer text. For example, "5" gives 5
                // and "-2" gives -2, since no range check is made here. A value beyond Int32 range
                // throws OverflowException, and an empty node gives 3.
                case "RestartDelayedAttempts":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.RestartDelayedAttempts = 3;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.RestartDelayedAttempts =
                                Convert.ToInt32(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                case "RestartDelayedFirstUpdateTime":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.RestartDelayedFirstUpdateTime = DateTime.MinValue;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.RestartDelayedFirstUpdateTime =
                                Convert.ToDateTime(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                // The AppRunningDelayed block repeats the RestartDelayed pattern with the same
                // defaults: false, MinValue, 3 and MinValue.
                case "AppRunningDelayed":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.AppRunningDelayed = false;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.AppRunningDelayed =
                                Convert.ToBoolean(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                case "AppRunningDelayedNotificationTime":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.AppRunningDelayedNotificationTime = DateTime.MinValue;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.AppRunningDelayedNotificationTime =
                                Convert.ToDateTime(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                // An empty node gives 3, the same as RestartDelayedAttempts.
                case "AppRunningDelayedAttempts":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.AppRunningDelayedAttempts = 3;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.AppRunningDelayedAttempts =
                                Convert.ToInt32(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                case "AppRunningDelayedFirstUpdateTime":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.AppRunningDelayedFirstUpdateTime = DateTime.MinValue;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.AppRunningDelayedFirstUpdateTime =
                                Convert.ToDateTime(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                // PushAttempts is the only counter here whose empty-node default is 0 rather than
                // 3.
                case "PushAttempts":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.PushAttempts = 0;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.PushAttempts =
                                Convert.ToInt32(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    }
                // UMLaunchRequired defaults to false when the node is empty.
                case "UMLaunchRequired":
                    {
                        if (valueNode.FirstChild == null)
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.UMLaunchRequired = false;
                        }
                        else
                        {
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.UMLaunchRequired =
                                Convert.ToBoolean(valueNode.FirstChild.Value, CultureInfo.InvariantCulture);
                        }

                        break;
                    }
            }
        }

        #endregion
    }
}

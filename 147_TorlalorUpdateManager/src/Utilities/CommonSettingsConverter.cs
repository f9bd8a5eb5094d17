/*
 * Finds the newest earlier user.config and copies its settings into the current settings.
 * ConvertSettings gets the path first and then applies it. GetPreviousUserSettingsPath scans
 * version-named subfolders of the folder that GetUserConfigFolder returns. UpdateCurrentSettings
 * passes each setting's name and content node to SetSettingValue, then calls SaveSettings once.
 */
using System;
using System.IO;
using System.Xml;

namespace Torlalor.UpdateManager.Utilities
{
  public abstract class CommonSettingsConverter
  {
    /// <summary>
    /// Because of the leading "//", an applicationSettings element at any depth matches.
    /// UpdateCurrentSettings appends "/setting" to this path.
    /// </summary>
    static private string oldSettingsNodeName = "//applicationSettings/" + ApplicationInfo.ProductName + ".Settings";
    static private string settingsFileName = "user.config";
    static private string settingNameAttributeName = "name";
    static private string settingContentNodeName = ".//value";

    protected abstract string GetUserConfigFolder();
    protected abstract void SetSettingValue(string name, XmlNode valueNode);
    protected abstract void SaveSettings();

    public void ConvertSettings()
    {
      string path = GetPreviousUserSettingsPath();
      UpdateCurrentSettings(path);
    }

    private string GetPreviousUserSettingsPath()
    {
      string path = null;
      string settingsDir = GetUserConfigFolder();
      if (Directory.Exists(settingsDir))
      {
        DirectoryInfo di = new DirectoryInfo(settingsDir);
        Version previousVersion = new Version(0, 0, 0, 0);
        foreach (DirectoryInfo info in di.GetDirectories())
        {
          try
          {
            Version v = new Version(info.Name);
            if ((v.Major <= 1) && (v > previousVersion))
            {
              string xmlPath = info.FullName + "\\" + settingsFileName;
              if (File.Exists(xmlPath))
              {
                path = xmlPath;
                previousVersion = v;
              }
            }
          }
          catch { }
        }
      }
      return path;
    }

    private void UpdateCurrentSettings(string path)
    {
      // A null path means no earlier file was found, so nothing is applied and SaveSettings is not
      // called.
      if (path == null)
        return;
      XmlDocument doc = new XmlDocument();
      doc.Load(path);
      XmlNodeList settingsNodes = doc.SelectNodes(oldSettingsNodeName + "/setting");
      foreach (XmlNode settingHeaderNode in settingsNodes)
      {
        // This can be null when a setting has no value child. It is passed on unchanged.
        XmlNode settingContentNode = settingHeaderNode.SelectSingleNode(settingContentNodeName);
        SetSettingValue(settingHeaderNode.Attributes[settingNameAttributeName].Value, settingContentNode);
      }
      SaveSettings();
    }
  }
}

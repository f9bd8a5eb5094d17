/*
 * Implements a SettingsProvider that keeps every setting as an element under a single
 * configuration root in an XML file. GetSettingsFileName supplies the file's path. The document is
 * loaded lazily once, cached under a lock, and shared by reads and writes. Reads fall back to
 * property defaults. Writes update the in-memory document, save it, then grant authenticated users
 * modify rights on the file.
 */
using System;
using System.Configuration;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml;

namespace Torlalor.UpdateManager.Utilities
{
  public abstract class CommonSettingsProvider : SettingsProvider
  {
    private object m_syncObject = new object();
    private XmlDocument m_settingsDoc;

    public abstract string GetSettingsFileName();
    /// <summary>
    /// If the load fails because the file is missing or unreadable, an empty document with a
    /// declaration and a configuration root is built. This gives SetPropertyValue a parent to
    /// append to.
    /// </summary>
    private XmlDocument SettingsDoc
    {
      get
      {
        lock (m_syncObject)
        {
          if (m_settingsDoc == null)
          {
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("CommonSettingsProvider_CreatingMemoryVersionOfSettings"));
            m_settingsDoc = new XmlDocument();
            try
            {
              m_settingsDoc.Load(GetSettingsFileName());
            }
            catch (Exception ex)
            {
              Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("CommonSettingsProvider_ErrorLoadingSettingsFile"));
              Logger.DefaultInstance.TryLog(this, ex);
              XmlDeclaration declaration = m_settingsDoc.CreateXmlDeclaration("1.0", "utf-8", string.Empty);
              m_settingsDoc.AppendChild(declaration);
              XmlNode node = m_settingsDoc.CreateNode(XmlNodeType.Element, "configuration", string.Empty);
              m_settingsDoc.AppendChild(node);
            }
          }
          return m_settingsDoc;
        }
      }
    }

    public override string ApplicationName
    {
      // The value is always Application.ProductName, and the setter ignores assigned values.
      get
      {
        return Application.ProductName;
      }
      set
      {
      }
    }

    public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
    {
      foreach (SettingsPropertyValue s in collection)
      {
        SetPropertyValue(s);
      }
      // Saving and the permission change happen once after all values are written. Failures are
      // logged and swallowed, so callers see no exception.
      try
      {
        SettingsDoc.Save(GetSettingsFileName());
        // fix permission issues
        FileSecurity fileSecurity = File.GetAccessControl(GetSettingsFileName());
        // This is the authenticated users well-known SID, translated to its local account name.
        NTAccount everyoneAccount = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null).Translate(typeof(NTAccount)) as NTAccount;
        fileSecurity.AddAccessRule(new FileSystemAccessRule(everyoneAccount.Value, FileSystemRights.Modify, AccessControlType.Allow));
        File.SetAccessControl(GetSettingsFileName(), fileSecurity);
      }
      catch (Exception ex)
      {
        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("CommonSettingsProvider_ErrorSaving"));
        Logger.DefaultInstance.TryLog(this, ex);
      }
    }

    public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
    {
      SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
      foreach (SettingsProperty setting in collection)
      {
        SettingsPropertyValue value = new SettingsPropertyValue(setting);
        // Freshly read values are marked clean so they are not treated as changes.
        value.IsDirty = false;
        value.SerializedValue = GetStringValue(setting);
        values.Add(value);
      }
      return values;
    }

    private string GetStringValue(SettingsProperty property)
    {
      // The "//" XPath matches the first element of that name at any depth. If there is none,
      // InnerText on null throws and the default applies. For example, "Interval" with default 30
      // and no element gives "30".
      string value = string.Empty;
      try
      {
        value = SettingsDoc.SelectSingleNode("//" + property.Name).InnerText;
      }
      catch
      {
        if (property.DefaultValue != null)
        {
          value = property.DefaultValue.ToString();
        }
        else
        {
          value = string.Empty;
        }
      }
      return value;
    }

    private void SetPropertyValue(SettingsPropertyValue value)
    {
      XmlElement e = null;
      e = SettingsDoc.SelectSingleNode("//" + value.Name) as XmlElement;
      if (e != null)
      {
        e.InnerText = value.SerializedValue.ToString();
      }
      else
      {
        // SelectSingleNode("configuration") from the document node finds the root element that the
        // loader or fallback created.
        e = SettingsDoc.CreateElement(value.Name);
        e.InnerText = value.SerializedValue.ToString();
        SettingsDoc.SelectSingleNode("configuration").AppendChild(e);
      }
    }
  }
}

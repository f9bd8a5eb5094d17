/*
 * Resolves and saves the culture used for localized error texts, and looks up error descriptions
 * and details by numeric code. CurrentCulture is loaded lazily from DataFileCulture.xml under the
 * application base, with en-US as the fallback, and setting it rewrites that file. The error
 * lookups create the ResourceManager on first use and query it with CurrentCulture, all under one
 * shared lock. Failures in reading, writing or lookup are logged rather than thrown.
 */
using System;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Xml;
using Torlalor.UpdateManager;
using Torlalor.UpdateManager.Utilities;
using Torlalor.UpdateManager.Localization;

namespace Torlalor.UpdateManager.Utilities
{
  public static class LocaleManager
    {
      /// <summary>
      /// Guards the cached culture and resource manager; the culture getter and both lookup methods
      /// lock this same object.
      /// </summary>
      private static object syncRoot = new object();
      private static CultureInfo currentCulture = null;
      private static ResourceManager MyResource = null;

      /// <summary>
      /// The file is read only while the cached value is null, so later edits to the file are not
      /// picked up by this getter.
      /// </summary>
      public static CultureInfo CurrentCulture
      {
          get
          {
              lock (syncRoot)
              {
                  if (currentCulture == null)
                  {
                      currentCulture = GetDataFileCulture();
                  }
                  return currentCulture;
              }
          }
          set
          {
              // Caches the value first because StoreDataFileCulture reads currentCulture to decide
              // what to write.
              currentCulture = value;
              StoreDataFileCulture();
          }
      }

      private static CultureInfo GetDataFileCulture()
      {

          // Returned when the file is missing, unreadable or has no DataFileCulture element.
          CultureInfo cInfo = new CultureInfo("en-US");

          XmlTextReader reader = null;
          try
          {
              Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("Retrieve DataFile Culture Info"));
              reader = new XmlTextReader(UpdateManagerConstants.ApplicationBase + @"\DataFileCulture.xml");
              reader.XmlResolver = null;
              // Scans the whole document; if several DataFileCulture elements appear, the last one
              // read wins.
              while (reader.Read())
              {
                  XmlNodeType nType = reader.NodeType;
                  if (nType == XmlNodeType.Element)
                  {
                      if (reader.Name == "DataFileCulture")
                      {
                          // ReadString takes the element's text, e.g. "fr" yields French; an
                          // unknown name throws, and the catch returns whatever culture was set
                          // before.
                          cInfo = new CultureInfo(reader.ReadString());
                      }
                  }
              }
              Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("Configured Datafile Culture Name: ") + cInfo.DisplayName);

          }
          catch (Exception e)
          {
              Logger.DefaultInstance.TryLog(null, e);

          }
          finally
          {
              if (reader != null)
              {
                  reader.Close();
              }
          }

          return cInfo;
      }

      private static void StoreDataFileCulture()
      {

          String fileName = UpdateManagerConstants.ApplicationBase + @"\DataFileCulture.xml";
          FileInfo fInfo = new FileInfo(fileName);
          if (fInfo != null)
          {
              // Clears the read-only flag left by a previous store so the writer can overwrite the
              // file.
              if ((fInfo.Exists) && (fInfo.IsReadOnly))
              {
                  fInfo.IsReadOnly = false;
              }
          }

          XmlTextWriter writer = null;
          try
          {
              Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("Store DataFile Culture Info"));
              writer = new XmlTextWriter(fileName, System.Text.Encoding.Default);
              writer.WriteStartElement("DataFileCulture");
              // Stores the parent culture name, so fr-FR is written as fr; a neutral culture such
              // as fr has a parent with an empty name, so its two-letter code fr is written
              // instead.
              if (String.IsNullOrEmpty(currentCulture.Parent.Name))
              {
                  writer.WriteValue(currentCulture.TwoLetterISOLanguageName);
              }
              else
              {
                  writer.WriteValue(currentCulture.Parent.Name);
              }
              writer.WriteEndElement();

          }
          catch (Exception e)
          {
              Logger.DefaultInstance.TryLog(null, e);
          }
          finally
          {
              if (writer != null)
              {
                  writer.Close();
                  if (fInfo == null)
                  {
                      fInfo = new FileInfo(fileName);
                  }
                  if (fInfo != null)
                  {
                      // Marks the file read-only again after writing; this happens only if the
                      // writer was created.
                      if ((fInfo.Exists) && (fInfo.IsReadOnly == false))
                      {
                          fInfo.IsReadOnly = true;
                      }
                  }
              }
          }
      }

      private static void CreateResourceManager()
      {
          MyResource = new ResourceManager("Torlalor.UpdateManager.Localization.UpdateErrorCodeStrings", Assembly.GetExecutingAssembly());
      }

      public static String GetErrorDescription(Enum errorEnumValue)
      {
          // Uses the enum's underlying integer, e.g. a member with value 42 becomes code 42.
          return GetErrorDescription(Convert.ToInt32(errorEnumValue, CultureInfo.InvariantCulture));
      }

      public static String GetErrorDescription(Int32 errorCode)
      {
          lock (syncRoot)
          {
              String description = String.Empty;
              try
              {
                  if (MyResource == null)
                  {
                      CreateResourceManager();
                  }
                  // The key is the code in invariant digits, e.g. 42 gives "42". Reading
                  // CurrentCulture here locks syncRoot again, which the same thread may do because
                  // lock is reentrant.
                  description = MyResource.GetString(errorCode.ToString(CultureInfo.InvariantCulture), CurrentCulture);
              }
              catch (Exception e)
              {
                  Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("Get Error Description: ") + errorCode.ToString(CultureInfo.InvariantCulture));
                  Logger.DefaultInstance.TryLog(null, e);
                  description = String.Empty;
              }
              return description;
          }
      }

      public static String GetErrorDetails(Enum errorEnumValue)
      {
          return GetErrorDetails(Convert.ToInt32(errorEnumValue, CultureInfo.InvariantCulture));
      }

      public static String GetErrorDetails(Int32 errorCode)
      {
          lock (syncRoot)
          {
              String details = String.Empty;
              try
              {
                  if (MyResource == null)
                  {
                      CreateResourceManager();
                  }
                  // Details use the code with a Details suffix, e.g. 42 gives "42Details".
                  details = MyResource.GetString(errorCode.ToString(CultureInfo.InvariantCulture) + "Details", CurrentCulture);
              }
              catch (Exception e)
              {
                  Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage("Get Error Details: ") + errorCode.ToString(CultureInfo.InvariantCulture));
                  Logger.DefaultInstance.TryLog(null, e);
                  try
                  {
                      // Falls back to the not-found template formatted with the code; if that
                      // formatting throws, an empty string is returned.
                      details = Strings.ErrorDetailsNotFoundText;
                      details = String.Format(CultureInfo.InvariantCulture, details, errorCode);
                      return details;
                  }
                  catch
                  {
                      return String.Empty;
                  }
              }
              return details;
          }
      }
  }
}

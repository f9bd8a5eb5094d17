/*
 * Loads the XML configuration file from the kernel path into one shared instance and answers
 * lookups against it by XPath. The private constructor reads the file through
 * ReadECMServicesConfigurationFile, and the static Configuration property hands out that instance,
 * building a new one if disposal has cleared it. Values are read either by a full path from the
 * document root or, through the generic overload, by a path under ECMIntegrationConfiguration
 * converted to the requested type.
 */
using Torlalor.INSITE.MessageLogger;
using System;
using System.Xml;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45
{
    public class ECMServicesConfiguration : DisposableObject
    {
        private static ECMServicesConfiguration m_instance = new ECMServicesConfiguration();
        private XmlDocument m_configurationXml = new XmlDocument();
        private string m_servicesConfigurationDocumentPath = InSiteRegistry.KernelPath + "ECMServicesConfiguration.xml";
        public static ECMServicesConfiguration Configuration
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new ECMServicesConfiguration();
                }

                if (m_instance.m_configurationXml == null)
                {
                    m_instance.m_configurationXml = new XmlDocument();
                    m_instance.m_configurationXml.LoadXml(ReadECMServicesConfigurationFile());
                }

                return m_instance;
            }
        }

        private ECMServicesConfiguration()
        {
            m_configurationXml.LoadXml(ReadECMServicesConfigurationFile());
        }

        public static string ReadECMServicesConfigurationFile()
        {
            // The path replaces this seed text before the read; if reading throws, an empty root
            // document is returned instead.
            string text = "<ECMIntegrationConfiguration>";
            try
            {
                text = InSiteRegistry.KernelPath + "ECMServicesConfiguration.xml";
                InSiteRegistry.GetFileSystem().ReadAllText(ref text);
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLogEvent(MessageType.MON_GENERAL, ex.Message + " " + ex.StackTrace.ToString());
                // Falling back to an empty root element keeps LoadXml from failing, so lookups
                // then return empty strings or defaults.
                text = "<ECMIntegrationConfiguration />";
            }

            return text;
        }

        public static string DecryptData(string textToDecrypt, int iKey)
        {
            if (string.IsNullOrEmpty(textToDecrypt))
            {
                return string.Empty;
            }

            byte[] array = Base64.Decode(textToDecrypt);
            int num = 0;
            int num2 = iKey;
            int num3 = array.Length;
            int num4 = num3 % 2;
            if (num4 != 0)
            {
                Array.Resize(ref array, array.Length + 1);
            }

            byte[] array2 = new byte[array.Length];
            // Copies every second byte (indexes 0, 2, 4 and so on) into consecutive slots of
            // array2, starting at iKey and wrapping to 0. For a 5-byte input padded to 6 with key
            // 0, it copies bytes 0, 2 and 4 to slots 0, 1 and 2, and the loop ends when num
            // reaches 6.
            while (num < array.Length)
            {
                num += 2;
                array2[num2] = array[num - 2];
                if (num == num3)
                {
                    break;
                }

                num2++;
                if (num2 >= array.Length)
                {
                    num2 = 0;
                }
            }

            return Base64.DecodeNumericString(Base64.Encode(array2, num3));
        }

        public string GetConfigurationValue(string key)
        {
            string result = string.Empty;
            try
            {
                // Only a slash is prepended, so the key must start with the root element name. A
                // malformed XPath is logged and yields an empty string.
                XmlNodeList xmlNodeList = m_configurationXml.SelectNodes("/" + key);
                if (xmlNodeList != null)
                {
                    XmlNode xmlNode = xmlNodeList.Item(0);
                    if (xmlNode != null)
                    {
                        result = xmlNode.InnerText;
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLogEvent(MessageType.MON_GENERAL, "ECMServicesConfiguration.GetConfigurationValue() - Exception: " + ex.Message);
            }

            return result;
        }

        public T GetConfigurationValue<T>(string key, T defaultValue = default(T))
        {
            // Unlike the string overload, this one prefixes the root element and has no catch. A
            // bad path, or text that Convert.ChangeType can't convert (such as "abc" for int),
            // throws to the caller.
            XmlNodeList xmlNodeList = m_configurationXml.SelectNodes("/ECMIntegrationConfiguration/" + key);
            if (xmlNodeList == null || xmlNodeList.Count < 1)
            {
                return defaultValue;
            }

            return (T)Convert.ChangeType(xmlNodeList.Item(0).InnerText, typeof(T));
        }

        protected override void CleanUp()
        {
            try
            {
                // Clearing the static reference makes the next Configuration read build a fresh
                // instance and reload the file.
                if (m_instance != null)
                {
                    m_instance = null;
                }
            }
            finally
            {
                base.CleanUp();
            }
        }
    }
}

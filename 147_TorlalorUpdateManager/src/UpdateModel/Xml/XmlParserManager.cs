using System;
using System.Collections.Generic;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.Utilities;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Torlalor.UpdateManager.UpdateModel.Xml
{
    /// <summary>
    /// This class manages different Xml parsers
    /// It should find and controll all implementations of IXmlParser
    /// so that the client code does not need to
    /// care about what xml format the updates are in.
    /// </summary>
    internal static class XmlParserManager
    {
        #region Static Constructor
        /// <summary>
        /// This static constructor will find all the different Xml parsers and stored
        /// them within this static Xml parser manager so that they can be accessed in
        /// a static way outside of the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        static XmlParserManager()
        {
            // Initialize the Xml parser container
            xmlParsers = new List<IXmlParser>();

            // Find all the Xml parsers in the executing assembly
            Type t = typeof(IXmlParser);
            // Only the executing assembly is scanned. Parsers defined elsewhere are never found,
            // and each one found needs a public parameterless constructor.
            Assembly asm = Assembly.GetExecutingAssembly();
            foreach (Type type in asm.GetTypes())
            {
                // If the type is not an interface and it implements the IXmlParser interface
                // then it must be the type of Xml parser which we want to find!!
                if (t.IsAssignableFrom(type) && !type.IsInterface)
                {
                    // Create the Xml parser object and add it to the list of parser
                    IXmlParser newParser = (IXmlParser)asm.CreateInstance(type.FullName, false);
                    // The list follows GetTypes order, which is not guaranteed. This matters when
                    // two parsers both accept the same file.
                    xmlParsers.Add(newParser);
                }
            }
        }
        #endregion

        #region Present Interface
        /// <summary>
        /// This method will find the first Xml parser that recognizes the type of Xml file provided
        /// and then will use that parser to generate a list of Updates from the Xml file.
        /// </summary>
        /// <param name="xmlFileContents">The Xml Contents in string form to be parsed</param>
        /// <returns>The parsed Xml file into a list of updates.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Update> ParseUpdates(string xmlFileContents)
        {
            try
            {
                // Check to make sure that Xml parsers have actually been loaded
                if (xmlParsers.Count == 0)
                {
                    throw new InvalidOperationException(Constants.XmlParserNoParserClassesError);
                }
                // The parser count check comes before the null check, so with no parsers the error
                // for no parsers wins.
                if (xmlFileContents == null)
                {
                    throw new ArgumentNullException(Constants.NullXmlError);
                }

                // Loop through all the Xml parsers 
                List<Update> updateList =  null;
                foreach (IXmlParser p in xmlParsers)
                {
                    // Use the first Xml parser that returns TRUE for the format
                    if (p.CheckFormat(xmlFileContents))
                    {
                        // Only the first parser whose CheckFormat accepts the file is used. Its
                        // result is returned even if empty, and no other parser is tried.
                        updateList = p.ParseXmlFile(xmlFileContents);

                        // Found the expected format, break out of the loop
                        break;
                    }
                }

                // If no one could handle the Xml file, then this is an unsupported format
                if (updateList == null)
                {
                    // A null list can only mean no parser accepted the file, since ParseXmlFile
                    // returns an empty list on failure.
                    throw new NotSupportedException(Constants.XmlParserUnrecognizedFormatError);
                }
                return updateList;
            }
            catch (Exception ex)
            {
                // Every failure, including the argument and format errors above, is logged and
                // rethrown wrapped as the same parse error.
                Logger.DefaultInstance.TryLog(null,LogMessages.GetLogMessage(LogMessages.LogEvent.InvalidDefinitionsXmlFileWarning));
                Logger.DefaultInstance.TryLog(null, ex);
                throw new ErrorException(ModelErrors.ErrorParsingUpdatesFromXml, ex);
            }
        }
        #endregion

        #region Implementation Details
        /// <summary>
        /// This is the private list of Xml parsers.
        /// </summary>
        private static List<IXmlParser> xmlParsers   = null;
        #endregion
    }
}

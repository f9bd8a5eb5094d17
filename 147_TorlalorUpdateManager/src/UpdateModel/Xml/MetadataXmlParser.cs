/*
 * Decides whether an XML update definition uses the updates-root-plus-update-element layout, and
 * turns each update element into a MetadataFileUpdate. CheckFormat and ParseXmlFile each read the
 * string on their own with a forward-only XmlTextReader whose resolver is cleared, so they share
 * no state and need no call order. ParseXmlFile checks each element's numeric attributes and
 * optional hashes, using HexCheck for the hash characters. An element that fails is skipped
 * without stopping the rest, while a failure outside any element gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Torlalor.UpdateManager.UpdateModel.Xml
{
    /// <summary>
    /// A parser for the new xml update definition.
    /// </summary>
    internal sealed class MetadataXmlParser : IXmlParser
    {
        /// <summary>
        /// This function finds the updates root document node and the existance of any update tags beneath it
        /// to determine if this Xml parser handles this particular Xml file structure.
        /// </summary>
        /// <param name="xmlFileContents">The Xml file to check.</param>
        /// <returns>True if this Xml parser manages, false otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckFormat(string xmlFileContents)
        {
            StringReader xmlSR = new StringReader(xmlFileContents);
            XmlTextReader xml = new XmlTextReader(xmlSR);
            // With the resolver cleared, the reader does not fetch external DTDs or entities that
            // the content refers to.
            xml.XmlResolver = null;
            bool initNodeExisted = false;
            bool childNodeExisted = false;

            while (xml.Read())
            {
                if (xml.NodeType == XmlNodeType.Element)
                {
                    if (Constants.UpdateXmlInitNodeName == xml.Name)
                    {
                        // A root element counts only if it carries the update-count attribute, so
                        // a root without it leaves the flag false.
                        if (xml.GetAttribute(Constants.UpdateXmlAttributeUpdateCount) != null)
                        {
                            initNodeExisted = true;
                        }
                        else
                        {
                            initNodeExisted = false;
                        }
                    }
                    else if (Constants.UpdateXmlBaseNodeName == xml.Name)
                    {
                        // The scan stops at the first update element either way, so an update
                        // element seen before any qualifying root decides the answer as false.
                        if (!initNodeExisted)
                        {
                            break;
                        }
                        else
                        {
                            childNodeExisted = true;
                            break;
                        }
                    }
                }

                if (initNodeExisted && childNodeExisted)
                {
                    break;
                }
            }
            xml.Close();
            xmlSR.Close();
            // For example, a root with the count attribute followed by an update element gives
            // true, and the same content with the attribute removed gives false.
            bool foundFormat = initNodeExisted && childNodeExisted;
            return foundFormat;
        }

        /// <summary>
        /// This function parses the new xml into a useful MetadataFileUpdate
        /// format which this parser recognizes as the only valid form.
        /// </summary>
        /// <param name="xmlFileContents">The contents of the Xml file to be parsed.</param>
        /// <returns>The list of MetadataFileUpdates loaded from this Xml File.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Update> ParseXmlFile(string xmlFileContents)
        {
            // Malformed XML makes the reader throw partway through, and this outer catch then
            // drops any updates already collected and returns an empty list.
            try
            {
                List<Update> result = new List<Update>();

                // Use the StringReader to read the Xml contents from the string
                StringReader xmlSR = new StringReader(xmlFileContents);
                XmlTextReader xml = new XmlTextReader(xmlSR);
                xml.XmlResolver = null;

                while (xml.Read())
                {
                    // Update elements are matched by name at any depth, without checking that they
                    // sit under the root.
                    if (xml.NodeType == XmlNodeType.Element && xml.Name == Constants.UpdateXmlBaseNodeName)
                    {
                        try
                        {
                            // The object is created first and set to null by any failed check
                            // below, so null serves as the "reject this element" marker.
                            MetadataFileUpdate currentUpdate = new MetadataFileUpdate();

                            // GetAttribute returns null for an absent attribute, so every string
                            // here may be null.
                            string typeString = xml.GetAttribute(Constants.UpdateXmlAttributeType);
                            string sizeString = xml.GetAttribute(Constants.UpdateXmlAttributeSize);
                            string md5HashString = xml.GetAttribute(Constants.UpdateXmlAttributeMd5Hash);
                            string sha1HashString = xml.GetAttribute(Constants.UpdateXmlAttributeSha1Hash);
                            string sha2HashString = xml.GetAttribute(Constants.UpdateXmlAttributeSha2Hash);
                            string nameString = xml.GetAttribute(Constants.UpdateXmlAttributeName);
                            string primaryLocationString = xml.GetAttribute(Constants.UpdateXmlAttributePrimaryFilePath);
                            string yearString = xml.GetAttribute(Constants.UpdateXmlAttributeYear);
                            string monthString = xml.GetAttribute(Constants.UpdateXmlAttributeMonth);
                            string dayString = xml.GetAttribute(Constants.UpdateXmlAttributeDay);

                            UpdateType type = UpdateType.DummyType;
                            Int64 size = -1;
                            int year = -1, month = -1, day = -1;

                            // parse and check values
                            try
                            {
                                // int.Parse and Int64.Parse throw on null or non-numeric text, so
                                // a missing or bad type, size, year, month or day rejects the
                                // element through the catch below.
                                type = (UpdateType)int.Parse(typeString);
                                size = Int64.Parse(sizeString);
                                year = int.Parse(yearString);
                                month = int.Parse(monthString);
                                day = int.Parse(dayString);
                                // The type range is inclusive at both ends, and the size must be
                                // positive, so size "0" or "-5" rejects the element.
                                if (((int)type < (int)UpdateType.FirstType) || ((int)type > (int)UpdateType.LastType))
                                {
                                    currentUpdate = null;
                                }
                                else
                                {
                                    if (size <= 0) 
                                    {
                                        currentUpdate = null;
                                    }
                                }
                            }
                            catch
                            {
                                currentUpdate = null;  
                            }

                            if (null != currentUpdate)
                            {
                                // Each hash is optional, but one that is present must have the
                                // exact hex length for its digest: 32 characters (16 bytes) for
                                // MD5, 40 (20 bytes) for SHA-1 and 128 (64 bytes) for the SHA-2
                                // value.
                                if (null != md5HashString)
                                {
                                    if ((md5HashString.Length != 32) || (!HexCheck(md5HashString)))
                                    {
                                        currentUpdate = null;
                                    }
                                }
                                if (null != currentUpdate && null != sha1HashString)
                                {
                                    if ((sha1HashString.Length != 40) || (!HexCheck(sha1HashString)))
                                    {
                                        currentUpdate = null;
                                    }
                                }
                                if (null != currentUpdate && null != sha2HashString)
                                {
                                    if ((sha2HashString.Length != 128) || (!HexCheck(sha2HashString)))
                                    {
                                        currentUpdate = null;
                                    }
                                }
                            }

                            if (null != currentUpdate)
                            {
                                FileInformation primaryFile = new FileInformation();
                                primaryFile.Size = size;
                                // Only one hash is stored, chosen MD5 first, then SHA-1, then
                                // SHA-2. An element with valid MD5 and SHA-1 values keeps only the
                                // MD5 one.
                                if (null != md5HashString)
                                {
                                    primaryFile.MD5Hash = md5HashString;
                                }
                                else if (null != sha1HashString)
                                {
                                    primaryFile.SHA1Hash = sha1HashString;
                                }
                                else if (null != sha2HashString)
                                {
                                    primaryFile.SHA2Hash = sha2HashString;
                                }
                                // The location is copied as read and may be null when the
                                // attribute is absent.
                                primaryFile.Location = primaryLocationString;
                                currentUpdate.PrimaryFile = primaryFile;
                                // PrimaryFile and the first entry of Files are the same object, so
                                // a change through one shows through the other.
                                currentUpdate.Files.Add(primaryFile);

                                currentUpdate.Name = nameString;
                                currentUpdate.Type = type;
                                // The DateTime constructor throws for an impossible date such as
                                // month 13 or February 30. The catch around this element turns
                                // that into a skip of this element only.
                                DateTime createdDate = new DateTime(year, month, day, 0, 0, 0);
                                currentUpdate.CreatedDate = createdDate;
                                currentUpdate.Product = ProductTypes.INSITE;
                                currentUpdate.ProductId = UpdateManagerConstants.INSITEProductID;

                                result.Add(currentUpdate);
                            }
                        }
                        catch
                        {
                            // This exception indicates that the current attribute being read
                            // isn't one of the valid attributes so the Metadata update
                            // should not be created.
                        }
                    }
                }

                // The readers are closed only on the success path, since the outer catch returns
                // without closing them.
                xml.Close();
                xmlSR.Close();
                return result;
            }
            catch
            {
                // If anything goes wrong, then xml file parsing has failed.
                return new List<Update>();
            }
        }

        /// <summary>
        /// This function determines is the string contains entirely valid hexidecimal characters.
        /// </summary>
        /// <param name="hashString">String to be checked for hexidecimal characters</param>
        /// <returns>True if the string contains all valid hex characters, false otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HexCheck(string hashString)
        {
            // Each character is lowercased and accepted if it is a digit or 'a' to 'f'. For
            // example, "9F" passes and "9G" fails at 'G'. char.IsDigit accepts any Unicode decimal
            // digit, not only '0' to '9'. An empty string returns true, but callers check the
            // length first.
            bool status = true;
            char[] hashChars = hashString.ToCharArray();
            foreach (char entry in hashChars)
            {
                char character = char.ToLower(entry);
                if (!char.IsDigit(character))
                {
                    if (character < 'a' || character > 'f')
                    {
                        status = false;
                        break;
                    }
                }
            }
            return status;
        }
    }
}

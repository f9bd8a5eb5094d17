using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.INSITEImageReader;
namespace Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45
{
    /// <summary>
    /// Represents parameter that already exists within any .tis file type
    ///  --currently used to list all imported device addresses--
    /// </summary>
    internal class ImageTisIdParameter : ImageParameter
    {
        /// <summary>parameter value specified.</summary>
        public override String Value
        {
            get
            {
                // Joins the destination addresses of all cached entries as two-digit hex values
                // separated by spaces. Example: addresses 0 and 61 give "00 3D".
                String value = "";

                //check cached attribute values
                foreach (KeyValuePair<String, Dictionary<String, String>> kvp in attributeValues)
                {
                    String tisId = kvp.Key;
                    //structures for <Parameter /> tag: Key{ TIS_ID }, Value{ <DestinationAddress, Value> }
                    foreach (KeyValuePair<String, String> innerKVP in kvp.Value)
                    {
                        // Values must be decimal integers; Convert.ToInt32 throws on anything
                        // else.
                        if (innerKVP.Key == ImageParameter.DESTINATIONADDRESS)
                            value += String.Format("{0:X2} ", Convert.ToInt32(innerKVP.Value));
                    }
                }

                // Removes the trailing space; with no addresses the result is an empty string.
                return value.Trim();
            }
        }
    }
}

/*
 * Declares an XML metadata transformer: the public ParseDocument takes map data and a map id and,
 * as written, returns null for every input, and two private resize helpers take document, node,
 * parameter id and elements by reference and return without changing them.
 */
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;
using System.Collections.Generic;
using System.Xml;


namespace Torlalor.INSITE.Kernel.MetadataServices.MetadataProviders
{
    internal class MetadataTransformer
    {


        Dictionary<string, string> collectionTables = new Dictionary<string, string>();
        Dictionary<string, XmlElement> optionalElemInfo = new Dictionary<string, XmlElement>();

       

       

        /// <summary>
        /// NoInlining stops the JIT from inlining this call, so it keeps its own stack frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ParseDocument(string mapData, int mapId)
        {
           // Callers must handle a null result, since no string is built here.
           return(null);
        }

        //*********************************************

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Resize(ref XmlDocument doc, ref XmlNode node, ref int parameterId, ref XmlElement standardElem, ref XmlElement optionalElem)
        {
           return;
        }

        //*********************************************

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResizeParams(XmlNodeList parameterIds, ref XmlDocument doc, ref XmlNode optionalNode, ref int parameterId, ref XmlElement standardElem, ref string collName, ref XmlElement optionalElem)
        {
            return;   
        }
       

       
    }
}

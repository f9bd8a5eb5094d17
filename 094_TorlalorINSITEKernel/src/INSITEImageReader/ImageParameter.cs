/*
 * Wraps one parameter node of an image's XML document, reading its id, value and status once at
 * construction and exposing them read-only. Dependencies are found lazily: the first call to
 * GetDependencies runs a fixed query against the node and wraps each match, and later calls return
 * that same list. The protected parameterless constructor lets derived types build a parameter
 * without a node, and then the dependency list is empty.
 */
using System.Collections.Generic;
using System.Xml;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.INSITEImageReader
{
    internal class ImageParameter : IImageParameter
    {
        /// <summary>Pseudo ids answered from the image reader settings, not from the image.</summary>
        public const string TISID_WRITEDUMMYTISIDS = "-100";
        public const string TISID_32BITMASK = "-101";
        public const string TISID_15BITMASK = "-102";
        /// <summary>DEF refill arrays read from the aftertreatment module.</summary>
        public const string DEF_SUGGESTED_TORLALOR_REFILL_QUANTITY = "302005";
        public const string DEF_SUGGESTED_THIRD_PARTY_REFILL_QUANTITY = "302006";
        public const string DEF_LAST_TORLALOR_REFILL = "302007";
        public const string DEF_LAST_THIRDPARTY_REFILL_QTY = "302008";
        /// <summary>Attribute holding a device's destination address.</summary>
        public const string DESTINATIONADDRESS = "destinationaddress";

        /// <summary>
        /// Shared by all instances and set by the static constructor before any instance is
        /// created.
        /// </summary>
        protected static string GetDependenciesQuery;
        protected XmlNode _parameterNode;
        protected string _Id;
        protected bool _isReadable = true;
        protected int _status;
        protected string _value;
        protected List<IImageParameterDependency> _dependencies;
        /// <summary>Attribute values by parameter id, then attribute name.</summary>
        protected Dictionary<string, Dictionary<string, string>> attributeValues = new Dictionary<string, Dictionary<string, string>>();

        protected ImageParameter()
        {
        }

        /// <summary>
        /// Reads the parameter node: its id (PID_MID_SID, or pseudoTisId for a pseudo parameter),
        /// its value (the value attribute, else the node text) and its status.
        /// </summary>
        public ImageParameter(XmlNode parameterNode, bool isLegacy, int detectType, bool is76Image)
        {
            _parameterNode = parameterNode;
            // PID_MID_SID wins when both attributes are present; with neither attribute, the id is
            // null.
            XmlAttribute attribute = parameterNode.Attributes["PID_MID_SID"] ?? parameterNode.Attributes["pseudoTisId"];
            _Id = attribute?.Value;
            attribute = parameterNode.Attributes["value"];
            // A present value attribute is used even when it is empty, so <p value="">x</p> gives
            // "" rather than "x", while <p>x</p> gives "x".
            _value = attribute != null ? attribute.Value : parameterNode.InnerText;
            attribute = parameterNode.Attributes["status"];
            // Status stays 0 when the attribute is absent, and int.TryParse also leaves 0 for text
            // that is not a whole number, such as "abc" or "1.5".
            if (attribute != null)
            {
                int.TryParse(attribute.Value, out _status);
            }
        }

        public string Id => _Id;

        public bool IsReadable => _isReadable;

        public int Status => _status;

        /// <summary>
        /// Virtual so derived parameters can compute their value instead of returning the stored
        /// text.
        /// </summary>
        public virtual string Value => _value;

        public IList<IImageParameterDependency> GetDependencies()
        {
            // Built once; every caller gets the same list instance, so items added to it through
            // one call are seen by later calls.
            if (_dependencies == null)
            {
                _dependencies = new List<IImageParameterDependency>();
                if (_parameterNode != null)
                {
                    foreach (XmlNode dependencyNode in _parameterNode.SelectNodes(GetDependenciesQuery))
                    {
                        _dependencies.Add(new ImageParameterDependency(dependencyNode));
                    }
                }
            }
            return _dependencies;
        }

        static ImageParameter()
        {
            // The query does not start with a slash, so it runs relative to the parameter node and
            // matches only nodes beneath it.
            GetDependenciesQuery = "ingBELITE_Shiny_Shivering.Eight_Doubts" +
                                   "./ingBELITE_Shiny_Shivering.Datalink_Lies/ingBELITE_Shiny_Shivering.Id";
        }
    }
}

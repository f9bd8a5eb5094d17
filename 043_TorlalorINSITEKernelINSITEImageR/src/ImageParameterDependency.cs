using System;
using System.Xml;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.INSITEImageReader;
namespace Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45
{
    /// <summary>
    /// Encapsulate the dependency definition for a given INSITE Device Setup
    /// Image (.TIS) Parameter. 
    /// </summary>
    internal class ImageParameterDependency : IImageParameterDependency
    {
        private int _parameterId;
        private RuleType _ruleType;
        private AccessType _accessType;
        private BlockType _blockType;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageParameterDependency"/> class.
        /// </summary>
        /// <param name="dependencyNode">The dependency node.</param>
        public ImageParameterDependency(XmlNode dependencyNode)
        {
            XmlAttribute id = dependencyNode.Attributes[Constants.PARAMETER_ID_ATTRIBUTE];
            XmlAttribute ruleType = dependencyNode.Attributes[Constants.RULE_TYPE_ATTRIBUTE];
            XmlAttribute accessType = dependencyNode.Attributes[Constants.ACCESS_TYPE_ATTRIBUTE];
            XmlAttribute blockType = dependencyNode.Attributes[Constants.BLOCK_TYPE_ATTRIBUTE];

            // A missing parameter id attribute throws here; a non-numeric value gives 0.
            Int32.TryParse(id.Value, out _parameterId);
                      

            // The rule type attribute is required and must match a RuleType name or number;
            // Enum.Parse throws otherwise and is case sensitive.
            _ruleType = (RuleType)Enum.Parse(typeof(RuleType), ruleType.Value);
            // Access and block types are optional and keep the enum's default (0) when absent;
            // when present, a bad value throws as above.
            if (accessType != null)
            {
                _accessType = (AccessType)Enum.Parse(typeof(AccessType),
                            accessType.Value);
            }
            
            if (blockType != null)
            {
                _blockType = (BlockType)Enum.Parse(typeof(BlockType), blockType.Value);
            } 

        }

        /// <summary>
        /// Gets the dependency parameter id.
        /// </summary>
        /// <value>
        /// The dependency parameter id.
        /// </value>
        public int DependencyParameterId
        {
            get { return _parameterId; }
        }

        /// <summary>
        /// Gets the type of the rule.
        /// </summary>
        /// <value>
        /// The type of the rule.
        /// </value>
        public RuleType RuleType
        {
            get { return _ruleType; }
        }

        /// <summary>
        /// Gets the type of the access.
        /// </summary>
        /// <value>
        /// The type of the access.
        /// </value>
        public AccessType AccessType
        {
            get { return _accessType; }
        }

        /// <summary>
        /// Gets the type of the block.
        /// </summary>
        /// <value>
        /// The type of the block.
        /// </value>
        public BlockType BlockType
        {
            get { return _blockType; }
        }
    }
}

namespace Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45
{
    /// <summary>
    /// Node and attribute names of a setup image (.TIS) document and the pseudo source addresses
    /// the image reader understands.
    /// </summary>
    internal static class Constants
    {
        /// <summary>Source address meaning the current module (engine or aftertreatment by ECU type).</summary>
        public const int CURRENT_ADDRESS = 0;
        /// <summary>Address of the module node that carries the image header.</summary>
        public const int DEVICES_ADDRESS = 254;
        /// <summary>Pseudo address of the key parameters every image answers.</summary>
        public const int FAKE_TIS_ADDRESS = 255;
        /// <summary>Source address asking for the key parameters at the pseudo address.</summary>
        public const int ALWAYS_FIND_ADDRESS = 256;

        public const string MODULE_IMAGE_NODE = "ModuleImage";
        public const string PARAMETER_ARRAY_PICTURE_IMAGE_NODE = "ParameterArrayPicture";
        public const string KEY_PARAMETER_IMAGE_NODE = "KeyParameters";
        public const string OTHER_DEVICES_NODE = "OtherDevices";
        public const string OTHER_DEVICE_NODES = "/DeviceSetupImageDoc/OtherDevices/Device";
        /// <summary>Format: {0} the device address, {1} the module node name.</summary>
        public const string OTHER_DEVICE_ECU_TYPE_NODE = "/DeviceSetupImageDoc/{1}[@sourceaddress = {0}]/@ecutype";
        public const string DESTINATION_ADDRESS = "destinationaddress";

        public const string DIMENSION = "Dimension";
        public const string DIMENSION_ELEMENT_NODE_GROUP_ATTRIBUTE = "DimensionGroup";
        public const string COUNT = "count";

        public const string PARAMETER_ID_ATTRIBUTE = "parameterid";
        public const string RULE_TYPE_ATTRIBUTE = "ruletype";
        public const string ACCESS_TYPE_ATTRIBUTE = "accesstype";
        public const string BLOCK_TYPE_ATTRIBUTE = "blocktype";
    }
}

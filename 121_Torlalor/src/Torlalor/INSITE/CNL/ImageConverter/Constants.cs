using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.CNL.ImageConverter
{
    /// <summary>
    /// Constants used by ImageConstructor.
    /// </summary>
    public class Constants
    {
        #region ImageTemplate Constants
        /// <summary>
        /// Available tag in the image. For Gets the template version. 
        /// </summary>
        public const string Template = "Template";
        /// <summary>
        ///Available tag in the image. For Gets the features values. 
        /// </summary>
        public const string Features = "Features";
        /// <summary>
        ///Available tag in the image. For Gets the Feature values. 
        /// </summary>
        public const string Feature = "Feature";
        /// <summary>
        ///Available tag in the image. For Gets the Feature id. 
        /// </summary>
        public const string ID = "ID";
        /// <summary>
        /// Tag and attribute names here are matched as exact, case-sensitive strings, so "ID",
        /// "EnableId" and "V" must match the image text character for character. Changing a value
        /// changes what every reader and writer of the template looks for, so existing images would
        /// no longer match.
        /// </summary>
        public const string EnableId = "EnableId";
        /// <summary>
        ///Available tag in the image. For Gets the Feature value. 
        /// </summary>
        public const string Value = "V";
        /// <summary>
        ///Available tag in the image. For Gets the subfeatures values. 
        /// </summary>
        public const string Subfeatures = "SubFeatures";
        /// <summary>
        ///Available tag in the image. For Gets the subfeature values. 
        /// </summary>
        public const string Subfeature = "SubFeature";
        /// <summary>
        ///Available tag in the image. For Gets the parameter values. 
        /// </summary>
        public const string Parameters = "Parameters";
        /// <summary>
        /// Available tag in template. For gets the set of parameter elements.
        /// </summary>
        public const string Parameter = "Parameter";
        /// <summary>
        /// Available tag in template. For gets the Template version.
        /// </summary>
        public const string TemplateVersion = "TemplateVersion";
        /// <summary>
        /// Available tag in template. For gets the Datapack version.
        /// </summary>
        public const string DPVersion = "DatapackVersion";
        /// <summary>
        /// Available Feature and attributes in TemplateVersion element. For gets the CanWrite attribute value.
        /// </summary>
        public const string CanWriteAttribute = "CanWrite";
        /// <summary>
        /// Available Feature and attributes in TemplateVersion element. For gets the modType attribute value.
        /// </summary>
        public const string ModuleTypeAttribute = "ModType";
        /// <summary>
        /// Available Feature and attributes in TemplateVersion element. For gets the detectType attribute value.
        /// </summary>
        public const string DetectTypeAttribute = "DetectType";
        /// <summary>
        /// Available Feature and attributes in TemplateVersion element. For gets the sysType attribute value.
        /// </summary>
        public const string SystemTypeAttribute = "SysType";
        /// <summary>
        /// Available Feature and attributes in TemplateVersion element. For gets the moduleName attribute value.
        /// </summary>
        public const string ModuleNameAttribute = "ModuleName";
        /// <summary>
        /// Available Feature and attributes in TemplateVersion element. For gets the imageVersion attribute value.
        /// </summary>
        public const string ImageVersionAttribute = "ImageVersion";
        /// <summary>
        /// Optional Attribute. Specifies In Xml have schema. for validate address.
        /// </summary>
        public const string NamespaceAttribute = "xmlns:xsi";
        /// <summary>
        /// Optional Attribute. Specifies In Xml have schema. for validate address.
        /// </summary>
        public const string XmlNameSpace = "http://www.w3.org/2001/XMLSchema-instance";
        /// <summary>
        /// Optional Attribute. Specifies In Xml have schema. for validate address.
        /// </summary>
        public const string TemplateSchemaLocation = @"insite6\Source\Application\Kernel\ECMServices\template.xsd";
        /// <summary>
        /// Optional Attribute. Specifies In Xml have schema. for validate address.
        /// </summary>
        public const string SchemaAttribute = "xsi:noNamespaceSchemaLocation";
        /// <summary>
        /// Specifies the Applied RGN settings List
        /// </summary>
        public const string AppliedRgnSettingAttribute = "AppliedRgnSetting";

        // Constants specific for AW Xpaths
        /// <summary>
        /// Specifies the feature xpath
        /// </summary>
        public const string FeaturesXPath = "//Template/Features";

        /// <summary>
        /// Specifies the enumeration values tag
        /// </summary>
        public const string EnumerationValues = "EnumerationValues";

        /// <summary>
        /// Specifies the maximum value tag
        /// </summary>
        public const string MaxValue = "MaxValue";

        /// <summary>
        /// Specifies the minimum value tag
        /// </summary>
        public const string MinValue = "MinValue";

        #endregion
        #region Usage

        /// <summary>
        /// Specifies that DevAppl require the parameters those are Seen in parameters section of imprint.
        /// </summary>
        public const int Usage_AdjustableParameters = 3;

        /// <summary>
        /// Specifies that DevAppl require the features those are Seen in Features section of imprint.
        /// </summary>
        public const int Usage_AdjustableFeatures = 4;


        /// <summary>
        /// Specifies that DevAppl require the Datapalte 
        /// </summary>
        public const int Usage_DataPlate = 5;


        /// <summary>
        /// Specifies that DevAppl require the Global Parameters
        /// </summary>
        public const int Usage_NonTemplate = 28;


        #endregion

        #region Print Constants
        /// <summary>
        /// Specifies that Total Grid columns are 3 when we print adjustable parameter
        /// </summary>
        public const int GridColsForPrint = 3;

        /// <summary>
        /// Grid fixed rows (heading rows)
        /// </summary>
        public const int GridFixedRows = 1;

        /// <summary>
        /// Grid fixed cols
        /// </summary>
        public const int GridFixedCols = -1;


        #endregion



        /// <summary>
        /// Grid features and parameters column type for GotGridFromShell
        /// </summary>
        public const int FeaturesAndParamtersColId = 0;

        /// <summary>
        /// Client Width
        /// </summary>
        public const int ClientWidth = 10200;

        /// <summary>
        /// Grid header row id
        /// </summary>
        public const int GridHeaderRowId = 0;

        /// <summary>
        /// ECM Value Column id
        /// </summary>
        public const int ECMValueColId = 1;

        /// <summary>
        /// Units Column Id
        /// </summary>
        public const int UnitsColId = 2;

        /// <summary>
        /// Column 1 header string id
        /// </summary>
        public const int Column_1_HeaderStringId = 101;

        /// <summary>
        /// Column 2 header string id
        /// </summary>
        public const int Column_2_HeaderStringId = 171;

        /// <summary>
        /// Column 3 header string id
        /// </summary>
        public const int Column_3_HeaderStringId = 170;




        /// <summary>
        /// Constant for ModuleNameToken Id in Coll II control 
        /// These constant required by AW jet application
        /// </summary>
        public const string ModuleNameTokenXPathCoreII = "/Image/Parameters/P[@ID=16785831]";

        /// <summary>
        /// Disable value string id
        /// </summary>
        public const int DisableValueStringID = 2007;
    }
}

using System;
using System.Collections;
using System.Linq;
using System.Xml.Linq;

namespace Torlalor.INSITE.CNL.FIRSTRuleFileManager
{
    /// <summary>
    /// The FIRST rules file: an XML file whose DataType elements (by Name) each say whether the
    /// data type is uploaded (Upload), for which tool instance (ToolInstance) and from which
    /// paths (Path). The calls work on the data type named by RulesFileDataType and save the file
    /// at once; a data type the file does not hold throws InvalidOperationException.
    /// </summary>
    public class RuleFileDataSource
    {
        private readonly string _rulesFilePath;

        private readonly XDocument _rulesFile;

        public RuleFileDataSource(string rulesFilePath)
        {
            _rulesFilePath = rulesFilePath;
            _rulesFile = XDocument.Load(rulesFilePath);
        }

        public string RulesFileDataType { get; set; }

        public bool IsDataTypeAvailable()
        {
            return FindDataType() != null;
        }

        public void EnableDataType(bool enableDataType)
        {
            DataType().SetAttributeValue("Upload", enableDataType ? "true" : "false");
            Save();
        }

        /// <summary>
        /// Adds the paths of a comma-separated list that the data type does not list yet.
        /// </summary>
        public void AddCSVPathsForDataType(string paths)
        {
            AddPaths(paths.Split(','));
        }

        /// <summary>
        /// Adds one path (a string) or each of a list of paths (an array from COM).
        /// </summary>
        public void AddPathsForDataType(object paths)
        {
            string path = paths as string;
            AddPaths(path != null ? new[] { path } : ((IEnumerable)paths).Cast<object>().Select(Convert.ToString));
        }

        public void ClearPathsForDataType()
        {
            DataType().Elements("Path").Remove();
            Save();
        }

        public void SetToolInstance(string toolInstance)
        {
            DataType().SetElementValue("ToolInstance", toolInstance);
            Save();
        }

        private void AddPaths(System.Collections.Generic.IEnumerable<string> paths)
        {
            XElement dataType = DataType();
            foreach (string path in paths.Select(p => p.Trim()).Where(p => p.Length > 0))
            {
                if (!dataType.Elements("Path").Any(listed => string.Equals(listed.Value, path, StringComparison.OrdinalIgnoreCase)))
                {
                    dataType.Add(new XElement("Path", path));
                }
            }
            Save();
        }

        private XElement FindDataType()
        {
            return _rulesFile.Root.Elements("DataType").FirstOrDefault(element => (string)element.Attribute("Name") == RulesFileDataType);
        }

        private XElement DataType()
        {
            XElement dataType = FindDataType();
            if (dataType == null)
            {
                throw new InvalidOperationException(string.Format("The rules file {0} has no data type \"{1}\".", _rulesFilePath, RulesFileDataType));
            }
            return dataType;
        }

        private void Save()
        {
            _rulesFile.Save(_rulesFilePath);
        }
    }
}

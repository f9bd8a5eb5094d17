using System.Collections.Generic;

namespace Torlalor.UpdateManager.UpdateModel.Xml
{
    /// <summary>A parser for one format of update file; XmlParserManager finds every implementation.</summary>
    public interface IXmlParser
    {
        /// <summary>Whether the file is in this parser's format.</summary>
        bool CheckFormat(string xmlFileContents);

        /// <summary>The updates the file lists.</summary>
        List<Update> ParseXmlFile(string xmlFileContents);
    }
}

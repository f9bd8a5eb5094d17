using System.Collections.Generic;
using System.Xml;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.INSITEImageReader
{
    internal class ImageParameter : IImageParameter
    {
        /// <summary>
        /// Shared by every instance and assigned once in the static constructor, before any
        /// instance can exist.
        /// </summary>
        protected static string GetDependenciesQuery;
        protected XmlNode _parameterNode;
        protected string _Id;
        protected bool _isReadable;
        protected int _status;
        protected string _value;
        protected List<IImageParameterDependency> _dependencies;

        public ImageParameter(XmlNode parameterNode, bool isLegacy, int detectType, bool is76Image)
        {
        }

        public string Id { get; }

        /// <summary>
        /// Defaults to true, so a parameter counts as readable unless something later sets it
        /// otherwise.
        /// </summary>
        public bool IsReadable { get; } = true;

        public int Status { get; }

        public virtual string Value { get; }

        public IList<IImageParameterDependency> GetDependencies()
        {
            return null;
        }

        static ImageParameter()
        {
            GetDependenciesQuery = "ingBELITE_Shiny_Shivering.Eight_Doubts" +
                                   "./ingBELITE_Shiny_Shivering.Datalink_Lies/ingBELITE_Shiny_Shivering.Id";
        }
    }
}

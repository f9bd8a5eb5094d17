using System.Collections.Generic;
using Torlalor.INSITE.Kernel.INSITEImageReader;

namespace Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45
{
    /// <summary>
    /// An image parameter made from a value (an array element) rather than a Parameter node; the
    /// element's attributes are set one by one.
    /// </summary>
    internal class CPP_ImageParameter : ImageParameter
    {
        public CPP_ImageParameter(string value, int parameterId, int sourceAddress, bool isLegacy, int detectType)
        {
            _value = value;
            _Id = parameterId.ToString();
        }

        public void SetAttrValue(string name, string value)
        {
            if (!attributeValues.ContainsKey(_Id))
            {
                attributeValues[_Id] = new Dictionary<string, string>();
            }
            attributeValues[_Id][name] = value;
        }
    }
}

/*
 * Describes a group of BaseParameter items with a type and a count. The count is stored on its own
 * rather than taken from the list, so the two values can differ.
 */
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.CNL.ImageConverter
{
    public class Elements
    {
        string type;
        int elementCount;
        List<BaseParameter> parameterList;

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public int count
        {
            get { return elementCount; }
            set { elementCount = value; }
        }

        public List<BaseParameter> parameter
        {
            get { return parameterList; }
            set { parameterList = value; }
        }
    }
}

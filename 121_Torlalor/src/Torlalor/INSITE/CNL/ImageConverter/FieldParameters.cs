/*
 * Pairs a parameter list with a separately stored Count; setting either one leaves the other
 * unchanged, and the list starts null.
 */
using System.Collections.Generic;

namespace Torlalor.INSITE.CNL.ImageConverter
{
    public class FieldParameters
    {
        int count;
        List<BaseParameter> parameterList;

        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        public List<BaseParameter> Parameter
        {
            get { return parameterList; }
            set { parameterList = value; }
        }
    }
}

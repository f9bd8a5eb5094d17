/*
 * Wraps a settable BaseParameter list that is null until a caller assigns one; nothing here copies
 * or checks it.
 */
using System.Collections.Generic;

namespace Torlalor.INSITE.CNL.ImageConverter
{
    public class InputArguments
    { 
        List<BaseParameter> paramList;
    
        public List<BaseParameter> Parameter
        {
            get { return paramList; }
            set { paramList = value; }
        }
    }
}

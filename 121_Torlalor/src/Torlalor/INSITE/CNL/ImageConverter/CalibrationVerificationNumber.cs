/*
 * Wraps a list of BaseParameter entries; the list is null until a caller assigns one.
 */
using System.Collections.Generic;

namespace Torlalor.INSITE.CNL.ImageConverter
{
    public class CalibrationVerificationNumber
    {
        List<BaseParameter> paramList;

        public List<BaseParameter> Parameter
        {
            get { return paramList; }
            set { paramList = value; }
        }
    }
}

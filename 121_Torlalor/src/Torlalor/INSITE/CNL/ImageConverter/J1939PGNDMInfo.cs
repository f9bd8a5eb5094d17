/*
 * Wraps a BaseParameter list exposed as ParameterList; the list is null until assigned and is
 * stored as given.
 */
using System.Collections.Generic;

namespace Torlalor.INSITE.CNL.ImageConverter
{
    public class J1939PGNDMInfo
    {
        List<BaseParameter> paramList;      
        
        public List<BaseParameter> ParameterList
        {
            get { return paramList; }
            set { paramList = value; }
        }
    }
}

using System;

namespace Torlalor.INSITE.CNL.FaultDataProvider
{
    /// <summary>
    /// An FCA data package is available; a receiver that sets consumePackage has the package
    /// consumed once every receiver has seen it.
    /// </summary>
    public class FCADataArgs : EventArgs
    {
        public bool consumePackage;
    }
}

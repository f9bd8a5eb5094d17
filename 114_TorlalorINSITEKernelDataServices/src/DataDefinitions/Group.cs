using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.DataServices.DataDefinitions
{
    /// <summary>
    /// The parameters of one group read (or write), in the order asked for; LastStatus is the
    /// first error among them, NoError when every parameter has its value.
    /// </summary>
    internal class Group : List<IParameter>, IGroup
    {
        public int Id { get; set; }

        public ECMServicesErrorCodes LastStatus
        {
            get
            {
                foreach (IParameter parameter in this)
                {
                    if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
                    {
                        return parameter.LastReadStatus;
                    }
                }
                return ECMServicesErrorCodes.NoError;
            }
        }
    }
}

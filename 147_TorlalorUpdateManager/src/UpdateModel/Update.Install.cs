using System;

namespace Torlalor.UpdateManager.UpdateModel
{
    public partial class Update
    {
        /// <summary>
        /// Installs the update from its local directory; the update service calls this. The kinds of
        /// update that a product builds (files, executables) each install in their own way.
        /// </summary>
        /// <param name="returnCode">The installer's exit code, 0 where nothing was run.</param>
        public virtual UpdateResult Install(out int returnCode)
        {
            throw new NotSupportedException("An update of type " + Type + " cannot be installed by itself.");
        }
    }
}

using System;
using System.Collections.Generic;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>A group of updates that is offered and installed as one.</summary>
    [Serializable]
    public class ParentUpdate : Update
    {
        public ParentUpdate()
        {
            ChildUpdates = new List<Update>();
        }

        public ParentUpdate(Update template)
            : base(template)
        {
            ParentUpdate parent = template as ParentUpdate;
            ChildUpdates = parent == null ? new List<Update>() : new List<Update>(parent.ChildUpdates);
        }

        /// <summary>The updates of the group.</summary>
        public List<Update> ChildUpdates { get; set; }

        /// <summary>Installs the updates of the group in order and stops at the first that fails.</summary>
        public override UpdateResult Install(out int returnCode)
        {
            returnCode = 0;
            foreach (Update child in ChildUpdates)
            {
                child.UpdateResult = child.Install(out returnCode);
                if (child.UpdateResult != UpdateResult.Success && child.UpdateResult != UpdateResult.RebootRequested)
                {
                    return child.UpdateResult;
                }
            }
            return UpdateResult.Success;
        }
    }
}

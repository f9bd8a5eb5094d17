using System;
using System.Collections.Generic;

using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Kernel.EvaluatorServices;


namespace Torlalor.JALNOTEC.Kernel.EvaluatorServices
{
    /// <summary>
    /// This class holds information about a single Source Address + TISId
    /// the entire dependency for TISId, Enable Flag, and User Selectable Flags
    /// are stored in this class as well as any parameters required.
    /// </summary>
    internal class DependencyInfo
    {
        #region Constructor

        /// <summary>
        /// Takes the reader, metadata provider and desired value manager for one source address and
        /// TIS, with the protocol used when the parameter expressions are translated.
        /// </summary>
        public DependencyInfo
        (
            IReader                    reader          ,
            IConfigMetadataProvider    metadataProvider     ,
            int                        sourceAddress      ,
            ITISInformation            tisInfo       ,
            Protocol                   protocol          ,
            IDesiredValueManager       desiredValueManager
        )
        {
            mReader = reader;
            mMetadataProvider = metadataProvider;
            SourceAddress = sourceAddress;
            TISId = tisInfo.Id;
            EnableId = tisInfo.EnableId;
            UserSelectableId = tisInfo.UserSelectableId;
            mProtocol = protocol;
            mDesiredValueManager = desiredValueManager;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// The reader helps to determine the protocol its needed for
        /// some translation stuff inside parameter expression manager.
        /// </summary>
        private IReader mReader;
        private IConfigMetadataProvider mMetadataProvider;

        /// <summary>
        /// Desired values are kept per source address and parameter id, so this entry's reads can
        /// be compared against pending writes.
        /// </summary>
        private IDesiredValueManager mDesiredValueManager;

        /// <summary>
        /// Block type and protocol together decide how parameter values for this source address are
        /// translated.
        /// </summary>
        private BlockType mBlockType;
        private Protocol mProtocol;

        private bool mEnabled = true;

        #endregion

        /// <summary>
        /// Private wrapper so the reader is reached through one member rather than through the
        /// field directly.
        /// </summary>
        private IReader Reader
        {
            get { return mReader; }
            set { mReader = value; }
        }

        private IConfigMetadataProvider MetadataProvider
        {
            get { return mMetadataProvider; }
            set { mMetadataProvider = value; }
        }

        #region Public Members

        /// <summary>
        /// Source Address
        /// </summary>
        public int SourceAddress;
        /// <summary>
        /// EvaluatorServicesTISId = GetInformation.GetParameterId(...)
        /// </summary>
        public int TISId;
        /// <summary>
        /// EvaluatorServicesEnableId = GetInformation.GetParameterId(...)
        /// </summary>
        public int EnableId;
        /// <summary>
        /// EvaluatorServicesUserSelectableId = GetInformation.GetParameterId(...)
        /// </summary>
        public int UserSelectableId;
        /// <summary>
        /// EvaluatorServicesParameterIds - all parameter ids in every expression
        /// including every expression inside of "related" groups and "with value"
        /// groups.
        /// </summary>
        public HashSet<int> ParameterIds = new HashSet<int>();

        /// <summary>
        /// mBaseTISDependancyInfo is used when user is adding a new TIS.  When a
        /// SourceAddress has no TIS defined this pointer stores the information
        /// required calculate the symbol table but does not provide a parameter
        /// value to the end user.  Using the base TIS DependancyInfo we can add
        /// more information to the DependancyInfo class
        /// </summary>
        public DependencyInfo BaseTISDependencyInfo = null;

        /// <summary>
        /// Enabled flag.  If the source address is disabled the entire dependancy
        /// usually is no longer evaluated.
        /// </summary>
        public bool Enabled
        {
            // Callers check this before evaluating the entry's dependency; a disabled source
            // address is usually skipped.
            get { return mEnabled; }
            set
            {
                mEnabled = value;
            }
        }

        #endregion
    }
}

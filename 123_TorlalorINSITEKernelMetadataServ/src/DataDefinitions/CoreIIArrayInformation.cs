using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Representation of CoreII array information object, which implements <see cref="ICoreIIArrayInformation"/> interface.
    /// </summary>
    internal class CoreIIArrayInformation : ICoreIIArrayInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CoreIIArrayInformation" /> class.
        /// </summary>
        /// <param name="Id">The id.</param>
        /// <param name="ecuType">Type of the ECU.</param>
        /// <param name="configParameter">The config parameter.</param>
        /// <param name="readFromECU">if set to <c>true</c> [read from ECU].</param>
        /// <param name="convertible">if set to <c>true</c> [convertible].</param>
        /// <param name="additionalFields">The additional fields.</param>
        public CoreIIArrayInformation(int Id, int ecuType, string configParameter, bool readFromECU, bool convertible, IList<int> additionalFields)
        {
            // The constructor parameter named Id hides the property, so this.Id is needed here.
            this.Id = Id;
            this.ECUType = ecuType;
            // The same string is kept twice: it is resolved to a numeric config parameter id here
            // and stored unchanged as CustomHandler on the next line. Whatever
            // GetConfigParameterId returns for a name it does not know ends up in
            // ConfigParameterId.
            this.ConfigParameterId = SequenceReader.GetConfigParameterId(configParameter);
            this.CustomHandler = configParameter;
            this.ReadFromECU = readFromECU;
            this.Convertible = convertible;
            // The list is stored as the same reference, not copied, so later changes by the caller
            // show up here.
            this.AdditionalFields = additionalFields;
        }

        /// <summary>
        /// Gets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public int Id { get; private set; }

        /// <summary>
        /// Gets the type of the ECU.
        /// </summary>
        /// <value>The type of the ECU.</value>
        public int ECUType { get; private set; }

        /// <summary>
        /// Gets the config parameter id.
        /// </summary>
        /// <value>The config parameter id.</value>
        public int ConfigParameterId { get; private set; }

        /// <summary>
        /// Gets the custom handler.
        /// </summary>
        /// <value>The custom handler.</value>
        public string CustomHandler { get; private set; }

        /// <summary>
        /// Gets a value indicating whether [read from ECU].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [read from ECU]; otherwise, <c>false</c>.
        /// </value>
        public bool ReadFromECU { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="CoreIIArrayInformation"/> is convertible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if convertible; otherwise, <c>false</c>.
        /// </value>
        public bool Convertible { get; private set; }

        /// <summary>
        /// Gets the additional fields.
        /// </summary>
        /// <value>The additional fields.</value>
        public IList<int> AdditionalFields { get; private set; }
    }
}

namespace Torlalor.INSITE.Kernel.CommunicationServices.CommunicationImplementors
{
    using System.Collections.Generic;
    using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
    using INSITEImageReader;
    using MessageLogger;

    /// <summary>
    /// Communication Implementor for working with the INSITE image files.
    /// </summary>
    internal class ImageCommunicationImplementor : CommunicationImplementor
    {
        #region Fields
        /// <summary>
        /// Dictionary mapping connection to the INSITE image.
        /// </summary>
        private Dictionary<int, IINSITEImageGTIS45> connectionIdImageMapping;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageCommunicationImplementor"/> class.
        /// </summary>
        public ImageCommunicationImplementor()
        {
            connectionIdImageMapping = new Dictionary<int, IINSITEImageGTIS45>();
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Opens the image the configuration names and maps it to the connection; the system
        /// holds one ECU, the image's module, at source address 0.
        /// </summary>
        public override ISystemProperties Connect(int connectionId, Torlalor.INSITE.Kernel.ECMServicesAPI.IConnectionConfiguration configuration)
        {
            var imageConfiguration = (Torlalor.INSITE.Kernel.ECMServicesAPI.IImageConnectionConfiguration)configuration;
            var image = (IINSITEImageGTIS45)INSITEImageReader.ImageReader.OpenImage(imageConfiguration.ImageFilePath);
            connectionIdImageMapping[connectionId] = image;

            var systemProperties = new SystemProperties(connectionId);
            systemProperties.Add(new Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.ECUProperties { SourceAddress = 0, DetectType = image.DetectType, ECUName = image.ModuleName });
            return systemProperties;
        }

        /// <summary>
        /// required api method
        /// </summary>
        /// <param name="connectionId"></param>
        /// <param name="sourceAddress"></param>
        public override void PrepareConnection(int connectionId, int sourceAddress)
        {
        }

        /// <summary>
        /// Closes the image mapped to the connection.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session.</param>
        public override void Disconnect(int connectionId)
        {
            IINSITEImageGTIS45 image = GetImage(connectionId);
            if (image != null)
            {
                INSITEImageReader.ImageReader.CloseImage(image.ImageFilePath);
                connectionIdImageMapping.Remove(connectionId);
            }
        }

        /// <summary>
        /// Ping the ECU. Not supported for images.
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="sourceAddress">source address for the module</param>
        /// <param name="protocol">protocol currently being used for communications</param>
        public override void PingECU(int connectionId, int sourceAddress, Protocol protocol)
        {
        }

        /// <summary>
        /// Retrieve a parameter value from the image mapped to the connection.
        /// </summary>
        /// <param name="connectionId">Unique identifier for the communications connection.</param>
        /// <param name="sourceAddress">ECU source address.</param>
        /// <param name="protocol">Currently running protocol.</param>
        /// <param name="parameter">Parameter object (string or integer) to retrieve value for.</param>
        /// <returns>The value; one the image does not hold has ReadStatus InvalidToken.</returns>
        public override IParameterValue GetParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter)
        {
            IINSITEImageGTIS45 image = GetImage(connectionId);
            if (image == null)
            {
                throw new Torlalor.INSITE.Kernel.ECMServicesAPI.ECMServicesException(Torlalor.INSITE.Kernel.ECMServicesAPI.ECMServicesErrorCodes.ConnectionNotActive);
            }
            IImageParameter imageParameter = image.GetParameter(System.Convert.ToString(parameter), sourceAddress);
            if (imageParameter == null)
            {
                return new ParameterValue(parameter, null, Torlalor.INSITE.Kernel.ECMServicesAPI.ParameterValueType.Unknown, Torlalor.INSITE.Kernel.ECMServicesAPI.ECMServicesErrorCodes.InvalidToken);
            }
            return new ParameterValue(parameter, imageParameter.Value, Torlalor.INSITE.Kernel.ECMServicesAPI.ParameterValueType.String);
        }

        /// <summary>
        /// Retrieve DM30 message values from the image's parameters.
        /// </summary>
        /// <param name="connectionId">Unique identifier for the communications connection.</param>
        /// <param name="sourceAddress">ECU source address.</param>
        /// <param name="protocol">Currently running protocol.</param>
        /// <param name="parameter">Parameter object (string or integer) to retrieve value for.</param>
        /// <param name="spnData">List of miscellaneous data.</param>
        /// <returns>The messages.</returns>
        public override List<string> GetDM30MessageValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, List<KeyValuePair<int, int>> spnData)
        {
            return ReadDM30Messages(connectionId, sourceAddress, protocol, parameter, spnData);
        }

        /// <summary>
        /// Set parameter value. Not supported for images.
        /// </summary>
        /// <param name="connectionId">Unique identifier for the communications connection.</param>
        /// <param name="sourceAddress">ECU source address.</param>
        /// <param name="protocol">Currently running protocol.</param>
        /// <param name="parameter">Parameter object (string or integer) to set value for.</param>
        /// <param name="value">Value to set for given parameter.</param>
        public override void SetParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, object value)
        {
        }

        /// <summary>
        /// Get multiple parameter value using the mapped connection to the open INSITE image.
        /// </summary>
        /// <param name="connectionId">Unique identifier for the communications connection.</param>
        /// <param name="sourceAddress">ECU source address.</param>
        /// <param name="protocol">Currently running protocol.</param>
        /// <param name="parameters">Collection of parameters to retrieve values for.</param>
        /// <param name="unreadParameters">Collection of parameters that could not be read.</param>
        /// <returns>Collection of parameter values.</returns>
        public override IParameterValues GetParameterValues(int connectionId, int sourceAddress, Protocol protocol, IEnumerable<object> parameters, out IEnumerable<object> unreadParameters)
        {
            // The three multi-parameter and operation calls in this class differ from the other
            // stubs by calling DisplayErrMsg with their own method name before returning, so a
            // caller reaching them on an image connection leaves a report naming the call. Keep
            // the passed string equal to the method name if the method is renamed.
            DisplayErrMsg("GetParameterValues");
            // An out parameter must be assigned on every path before return, so unreadParameters
            // is set to null here. Callers get null rather than an empty collection and must check
            // for null before enumerating it.
            unreadParameters = null;
            // Returns null, not an empty IParameterValues. Any caller that reads values from the
            // result must handle null for image connections.
            return null;
        }

        /// <summary>
        /// Set multiple parameter values using the mapped connection to the open INSITE image.
        /// </summary>
        /// <param name="connectionId">Unique identifier for the communications connection.</param>
        /// <param name="sourceAddress">ECU source address.</param>
        /// <param name="protocol">Currently running protocol.</param>
        /// <param name="paramValues">Dictionary of parameters and values to write.</param>
        /// <param name="unwrittenParameters">Collection of parameters that could not be written.</param>
        public override void SetParameterValues(int connectionId, int sourceAddress, Protocol protocol, IDictionary<object, object> paramValues, out IEnumerable<object> unwrittenParameters)
        {
            // Reports the call by name, as GetParameterValues does; nothing in paramValues is
            // written or inspected, so null or empty input is accepted the same way.
            DisplayErrMsg("SetParameterValues");
            // The out parameter is assigned null because the language requires it. Callers see
            // null, not a list holding every entry of paramValues, even though none of them were
            // written.
            unwrittenParameters = null;
        }

        /// <summary>
        /// Execute an ECU Operation using the mapped connection to the open INSITE image.
        /// </summary>
        /// <param name="connectionId">Unique identifier for the communications connection.</param>
        /// <param name="sourceAddress">ECU source address.</param>
        /// <param name="protocol">Currently running protocol.</param>
        /// <param name="operationName">Text name of the operation (e.g. ForceReset)</param>
        /// <param name="inArgs">Dictionary of input argument/value pairs.</param>
        /// <param name="outArgs">Dictionary of output argument/value pairs.</param>
        /// <returns>Operation return status.</returns>
        public override int ExecuteOperation(int connectionId, int sourceAddress, Protocol protocol, string operationName, IDictionary<object, object> inArgs, out IParameterValues outArgs)
        {
            // The out argument is set first so every exit path leaves it assigned; callers receive
            // null output arguments.
            outArgs = null;
            // outArgs is assigned before DisplayErrMsg is called, so it already holds null even if
            // that call throws.
            DisplayErrMsg("ExecuteOperation");
            // Returns status 0 whatever operationName or inArgs hold, including null or unknown
            // names. It is the same value the shared-server implementor returns, so the status
            // alone does not show that nothing ran.
            return 0;
        }

        /// <summary>
        /// Get Array value: the image's parameters of the array's name table.
        /// </summary>
        /// <param name="connectionId">Unique identifier for the communications connection.</param>
        /// <param name="sourceAddress">ECU source address.</param>
        /// <param name="protocol">Currently running protocol.</param>
        /// <param name="arrayId">Identifier for the array to read.</param>
        /// <returns>The array, its elements as children.</returns>
        public override IParameterValue GetArrayValue(int connectionId, int sourceAddress, Protocol protocol, int arrayId)
        {
            return ReadArray(connectionId, sourceAddress, protocol, arrayId);
        }

        /// <summary>
        /// Sets the field parameter value. Not supported for images.
        /// </summary>
        /// <param name="connectionId">Unique identifier for the communications connection.</param>
        /// <param name="sourceAddress">ECU source address.</param>
        /// <param name="protocol">Currently running protocol.</param>
        /// <param name="parameter">Primary parameter of the field parameter.</param>
        /// <param name="fieldParameter">Field parameter, the individual bit field to access.</param>
        /// <param name="value">Value to write to bit field.</param>
        public override void SetFieldParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, object fieldParameter, object value)
        {
        }

        /// <summary>
        /// Gets the INSITE image for the given connection id.
        /// </summary>
        /// <param name="connectionId">Unique identifier for the communications connection.</param>
        /// <returns>The image, or null when the connection has none.</returns>
        private IINSITEImageGTIS45 GetImage(int connectionId)
        {
            IINSITEImageGTIS45 image;
            connectionIdImageMapping.TryGetValue(connectionId, out image);
            return image;
        }

        /// <summary>
        /// Remove modules. Not supported for images.
        /// </summary>
        /// <param name="sourceAddress"> list of module source addresses to remove</param>
        /// <param name="connectionId"> the source connectionId</param>
        public override void RemoveModules(IList<int> sourceAddress, int connectionId)
        {
        }
        /// <summary>
        /// Sets the given value at the given array index. Not supported for images.
        /// </summary>
        /// <param name="connectionId">Unique identifier for the communications connection.</param>
        /// <param name="sourceAddress">ECU source address.</param>
        /// <param name="protocol">Currently running protocol.</param>
        /// <param name="parameter">Parameter object (string or integer) to set value for.</param>
        /// <param name="value">Value to set for given parameter.</param>
        /// <param name="index">Correponding Array index position</param>
        public override void SetArrayValueByIndex(int connectionId, int sourceAddress, Protocol protocol, object parameter, object value,int index)
        {
        }

        /// <summary>
        /// required api method
        /// </summary>
        /// <param name="connectionId"></param>
        /// <param name="configuration"></param>
        /// <param name="system"></param>
        public override void Connect(int connectionId, Torlalor.INSITE.Kernel.ECMServicesAPI.IConnectionConfiguration configuration, Torlalor.INSITE.Kernel.ECMServicesAPI.ISystem system)
        {
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="connectionConfig">connectionConfiguration for the communications session</param>
        public override void OpenJ1939BroadcastConnection(int connectionId, Torlalor.INSITE.Kernel.ECMServicesAPI.IConnectionConfiguration connectionConfig)
        {
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        /// <param name="parameters">parameters list to monitor the value changes </param>
        /// <param name="paramValueReceivedCallback">To receive parameter value from the monitoring thread </param>
        public override void StartBroadcastMonitoring(int connectionId, List<string> parameters, ParameterValueReceived paramValueReceivedCallback)
        {
        }

        /// <summary>
        /// Placeholder method
        /// </summary>
        /// <param name="connectionId">connectionId for the communications session</param>
        public override void StopBroadcastMonitoring(int connectionId)
        {
        }

        /// <summary>
        /// Gets a parameter value from the data plate: the image's parameter of that id.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <param name="sourceAddress"> The module source address.</param>
        /// <param name="protocol">The protocol.</param>
        /// <param name="dataPlateItem">Nameplate Item a value is being requested for</param>
        /// <returns>
        /// The value; an item the image does not hold has ReadStatus InvalidToken.
        /// </returns>
        public override IParameterValue GetDataPlateParameterValue(int connectionId, int sourceAddress, Protocol protocol, int dataPlateItem)
        {
            return GetParameterValue(connectionId, sourceAddress, protocol, dataPlateItem);
        }

        /// <summary>
        /// Queries the values of a tabular parameter from the image (its array, row by row).
        /// </summary>
        /// <param name="connectionId">Unique connectionId for the communications session</param>
        /// <param name="sourceAddress">Unique address for each module attached to the vehicle network</param>
        /// <param name="protocol">Required to abstract the specific values from individual protocols. For example, GetParameter.J1587 or GetParameter.J1939</param>
        /// <param name="zParameter">Parameter whose values are read off the X-Y table</param>
        /// <param name="tableName">Name of the Table that the data for the given parameter appears in</param>
        /// <param name="xElementCount">Number of columns in the data table</param>
        /// <param name="yElementCount">Number of rows in the data table</param>
        /// <returns>The values, xElementCount by yElementCount.</returns>
        public override IParameterValue[,] Get2DParameterValue(int connectionId, int sourceAddress, Protocol protocol, object zParameter, string tableName, short xElementCount, short yElementCount)
        {
            return ReadTable(connectionId, sourceAddress, protocol, zParameter, xElementCount, yElementCount);
        }

        /// <summary>
        /// Sets a CBF and parameter mapping. Not supported for images.
        /// </summary>
        /// <param name="cbfToParam">Dictonory Value contains CBF and Parameter mapping</param>
        public override void SetCBFForParameter(KeyValuePair<string, string> cbfToParam)
        {
        }

        /// <summary>
        /// Reports in the log that the named call is not supported on an image connection.
        /// </summary>
        /// <param name="methodName">Name of the call.</param>
        private void DisplayErrMsg(string methodName)
        {
            MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.NotSupportedForImages, methodName), MessageType.ERR);
        }
        #endregion Methods
    }
}

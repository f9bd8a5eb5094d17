using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45;
using VersionServiceLib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.ImageServicesPreGTIS45.ImageBuilders
{
    internal class XmlImageBuilder
    {
        public event EventHandler<ImageProcessEventArgs> ImageProcessingStatus;

        protected IMetadataServices _metadataServices;
        protected IConnection _connection;
        protected IECUDataService _dataService;
        protected int _sourceAddress;
        protected VersionProviderClass _versionProvider;
        protected ISystemDataService _sysDataService;
        protected volatile bool _cancelled = false;
        protected object _lockObject = new object();
        private int _ecuId;
        private string _toolInstance;
        private int _detectType;

        // Node names of a setup image, as the image reader (043) reads them.
        private const string DocumentNode = "DeviceSetupImageDoc";
        private const string ModuleImageNode = "ModuleImage";
        private const string ParameterArrayPictureNode = "ParameterArrayPicture";
        private const string KeyParametersNode = "KeyParameters";
        private const string ParameterNode = "Parameter";
        private const string ArrayNode = "Array";
        private const string DimensionNode = "Dimension";
        private const string ValueNode = "Value";
        private const string OtherDevicesNode = "OtherDevices";
        private const string DeviceNode = "Device";
        /// <summary>The address of the module node that carries the image header.</summary>
        private const int DevicesAddress = 254;

        public XmlImageBuilder(IMetadataServices metadataServices, IConnection connection, IECUDataService dataService, ISystemDataService sysDataService)
        {
            _versionProvider = new VersionProviderClass();
            _metadataServices = metadataServices;
            _connection = connection;
            _dataService = dataService;
            _sysDataService = sysDataService;
        }

        /// <summary>
        /// This function builds an XML image with the parameters that are returned by the GetSupportedParameters
        /// function.
        /// </summary>
        public ImageCreationResult BuildImage(int ecuId, string imageFilePath, string ToolInstance)
        {
            ImageCreationResult retVal;
            // The flag is reset at the start of each build, so a cancel requested before this call
            // has no effect.
            _cancelled = false;
            _ecuId = ecuId;
            XmlTextWriter imageWriter = null;

            try
            {
                // The metadata knows an ECU's detect type by the type of its system
                // (MetadataServices.GetECUInformation), so the image's detect and system type are both
                // the system's type.
                int systemType = _connection.Systems[0].SystemType;

                // The image is written as ASCII, so any character outside that range cannot be
                // stored as itself in the file.
                imageWriter = new XmlTextWriter(imageFilePath, Encoding.ASCII);

                imageWriter.Formatting = Formatting.Indented;
                // Indented formatting with zero indentation puts each element on its own line
                // without leading spaces.
                imageWriter.Indentation = 0;
                imageWriter.WriteStartDocument();
                imageWriter.WriteStartElement(DocumentNode);
                // The file version is stored as the numeric value of the enum member, not its
                // name.
                imageWriter.WriteElementString("Version", ((int)XmlFileVersion.PreGTIS45Detect).ToString());

                // The header is written while holding _lockObject; cancellation is checked only
                // after the header, so a cancel requested during parameter, array or other-data
                // writing does not change the result here.
                lock (_lockObject)
                {
                    WriteHeader(imageWriter, _connection.Systems[0].GetECU(ecuId).ECUType, systemType, systemType);
                }

                if (_cancelled)
                {
                    // On cancel, every ImageProcessStatus value is reported with 0 percent and the
                    // Canceled section, so listeners waiting on any stage see it end.
                    foreach (ImageProcessStatus imageStatus in Enum.GetValues(typeof(ImageProcessStatus)))
                    {
                        FireImageProcessingStatusEvent(imageStatus, 0, ImageSectionInProcess.Canceled);
                    }

                    retVal = ImageCreationResult.Cancelled;
                }
                else
                {
                    WriteParameters(imageWriter, systemType);
                    WriteArrays(imageWriter, systemType);
                    WriteOtherData(imageWriter, systemType);

                    imageWriter.WriteEndElement(); // DeviceSetupImageDoc
                    imageWriter.WriteEndDocument();
                    // Closing here flushes the document before Success is set; the finally block
                    // closes again, which XmlTextWriter allows.
                    imageWriter.Close();

                    retVal = ImageCreationResult.Success;
                }
            }
            catch (System.IO.IOException e)
            {

                Logger.Log(MessageType.Error, e.ToString() + "\n" + e.StackTrace);

                retVal = ImageCreationResult.FileError;
            }
            catch (ECMServicesException e)
            {

                // Communication and flash failures map to CommError; a program read failure and
                // any other ECM code map to ImageProcessingError.
                switch (e.ErrorCode)
                {
                    case ECMServicesErrorCodes.CommFailure:
                    case ECMServicesErrorCodes.FlashFailure:
                        retVal = ImageCreationResult.CommError;
                        break;

                    case ECMServicesErrorCodes.CommProgramReadFailure:
                    default:
                        retVal = ImageCreationResult.ImageProcessingError;
                        break;
                }
                Logger.Log(MessageType.Error, e.Message + "\n" + e.StackTrace);
            }
            catch (Exception e)
            {

                Logger.Log(MessageType.Error, e.ToString() + "\n" + e.StackTrace);

                retVal = ImageCreationResult.ImageProcessingError;
            }
            finally
            {
                // The writer is null if the constructor threw, for example on a bad path, so Close
                // is only called on a writer that was created.
                if (imageWriter != null)
                {
                    imageWriter.Close();
                }
            }

            // Completion at 100 percent is reported only on success, after the writer is closed;
            // cancelled and failed runs return without it.
            if (retVal == ImageCreationResult.Success)
            {
                FireImageProcessingStatusEvent(ImageProcessStatus.Complete, 100, ImageSectionInProcess.CompleteImage);
            }

            return retVal;
        }

        /// <summary>
        /// Only sets the flag; a build running on another thread sees it through the volatile
        /// field.
        /// </summary>
        public void CancelImageCreation()
        {
            _cancelled = true;
        }

        protected virtual bool Cancelled
        {
            get
            {
                return _cancelled;
            }
            set
            {
                _cancelled = value;
            }
        }

        /// <summary>
        /// The parameters the metadata gives for the detect type.
        /// </summary>
        protected virtual IParameterGroup GetSupportedParameters(int detectType)
        {
            return _metadataServices.GetParametersForECU(detectType);
        }

        /// <summary>
        /// Writes the image's header: the module node at the devices address with the image version,
        /// the ECU type and the detect and system type, as the image reader reads them.
        /// </summary>
        protected virtual void WriteHeader(XmlTextWriter imageWriter, int ecuType, int detectType, int systemType)
        {
            FireImageProcessingStatusEvent(ImageProcessStatus.InProgress, 0, ImageSectionInProcess.Header);

            _sourceAddress = _connection.Systems[0].GetECU(_ecuId).SourceAddress;

            imageWriter.WriteStartElement(ModuleImageNode);
            imageWriter.WriteAttributeString("sourceaddress", DevicesAddress.ToString());
            imageWriter.WriteAttributeString("returnpid", ((int)XmlFileVersion.PreGTIS45Detect).ToString());
            imageWriter.WriteAttributeString("ecutype", ecuType.ToString());
            imageWriter.WriteAttributeString("DetectType", detectType.ToString());
            imageWriter.WriteAttributeString("SystemType", systemType.ToString());
            imageWriter.WriteEndElement();

            FireImageProcessingStatusEvent(ImageProcessStatus.Succeeded, 100, ImageSectionInProcess.Header);
        }

        /// <summary>
        /// This function queries for all non-required ECM Parameters and adds
        /// them to the list of parameters
        /// </summary>
        protected virtual List<IParameter> GetSystemParameters()
        {
            List<IParameter> parameters = new List<IParameter>();
            IParameterGroup supportedParameters = GetSupportedParameters(_detectType);

            // The ECU the image is made of; its read reports its progress as the image's.
            _dataService.ECUId = _ecuId;
            Action<int> progress = _dataService_GroupReadProgressStatus;
            _dataService.GroupReadProgressStatus += progress;
            try
            {
                // The pre-GTIS4.5 data services read no groups (null).
                IGroup group = _dataService.ReadGroup(supportedParameters);
                if (group != null)
                {
                    parameters.AddRange(group);
                }
            }
            finally
            {
                _dataService.GroupReadProgressStatus -= progress;
            }
            return parameters;
        }

        /// <summary>
        /// Writes the ECU's parameters under its source address in the parameter picture.
        /// </summary>
        protected virtual void WriteParameters(XmlTextWriter imageWriter, int detectType)
        {
            FireImageProcessingStatusEvent(ImageProcessStatus.InProgress, 0, ImageSectionInProcess.Parameters);

            _detectType = detectType;
            List<IParameter> parameters = GetSystemParameters();

            imageWriter.WriteStartElement(ParameterArrayPictureNode);
            imageWriter.WriteStartElement(KeyParametersNode);
            imageWriter.WriteAttributeString("sourceaddress", _sourceAddress.ToString());
            for (int i = 0; i < parameters.Count; i++)
            {
                IStructure structure = parameters[i] as IStructure;
                if (structure != null)
                {
                    WriteStructure(imageWriter, structure);
                }
                else
                {
                    WriteParameter(imageWriter, parameters[i]);
                }
                FireImageProcessingStatusEvent(ImageProcessStatus.InProgress, (i + 1) * 100.0 / parameters.Count, ImageSectionInProcess.Parameters);
            }
            imageWriter.WriteEndElement(); // KeyParameters
            imageWriter.WriteEndElement(); // ParameterArrayPicture

            FireImageProcessingStatusEvent(ImageProcessStatus.Succeeded, 100, ImageSectionInProcess.Parameters);
        }

        /// <summary>
        /// Writes a parameter with its id, source address, read status and the value read (as the
        /// ECU gave it); a parameter that was not read has no value.
        /// </summary>
        protected virtual void WriteParameter(XmlTextWriter imageWriter, IParameter parameter)
        {
            imageWriter.WriteStartElement(ParameterNode);
            imageWriter.WriteAttributeString("PID_MID_SID", parameter.Id.ToString());
            imageWriter.WriteAttributeString("sourceaddress", _sourceAddress.ToString());
            imageWriter.WriteAttributeString("status", ((int)parameter.LastReadStatus).ToString());
            if (parameter.RawValue != null)
            {
                imageWriter.WriteAttributeString("value", TrimParameterCharacters(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture)));
            }
            imageWriter.WriteEndElement();
        }

        /// <summary>
        /// This function writes the arrays in the ECM to the XML file
        /// </summary>
        protected virtual void WriteArrays(XmlTextWriter imageWriter, int detectType)
        {
            FireImageProcessingStatusEvent(ImageProcessStatus.InProgress, 0, ImageSectionInProcess.Arrays);

            IParameterGroup arrayIds = _metadataServices.GetArraysForECU(detectType);
            // The pre-GTIS4.5 data services read no arrays (null).
            IList<IArray> arrays = arrayIds.Count > 0 ? _dataService.ReadArrays(arrayIds) : null;
            if (arrays != null)
            {
                imageWriter.WriteStartElement(ParameterArrayPictureNode);
                imageWriter.WriteStartElement(KeyParametersNode);
                imageWriter.WriteAttributeString("sourceaddress", _sourceAddress.ToString());
                for (int i = 0; i < arrays.Count; i++)
                {
                    // A parameter node of the array's id holds it.
                    imageWriter.WriteStartElement(ParameterNode);
                    imageWriter.WriteAttributeString("PID_MID_SID", arrayIds[i].ToString());
                    imageWriter.WriteAttributeString("sourceaddress", _sourceAddress.ToString());
                    if (arrays[i] != null)
                    {
                        WriteArray(imageWriter, arrays[i]);
                    }
                    imageWriter.WriteEndElement();
                    FireImageProcessingStatusEvent(ImageProcessStatus.InProgress, (i + 1) * 100.0 / arrays.Count, ImageSectionInProcess.Arrays);
                }
                imageWriter.WriteEndElement(); // KeyParameters
                imageWriter.WriteEndElement(); // ParameterArrayPicture
            }

            FireImageProcessingStatusEvent(ImageProcessStatus.Succeeded, 100, ImageSectionInProcess.Arrays);
        }

        /// <summary>
        /// This function writes a single array to the XML file
        /// </summary>
        protected virtual void WriteArray(XmlTextWriter imageWriter, IArray array)
        {
            imageWriter.WriteStartElement(ArrayNode);
            imageWriter.WriteAttributeString("id", array.Id.ToString());
            imageWriter.WriteAttributeString("dimension", array.Dimension.ToString());
            if (array.Dimension > 1)
            {
                WriteMultiDimensionalArray(imageWriter, array);
            }
            else
            {
                WriteSingleDimensionalArray(imageWriter, array);
            }
            imageWriter.WriteEndElement();
        }

        /// <summary>
        /// This function writes a multi-dimensional array to the XML file
        /// </summary>
        protected virtual void WriteMultiDimensionalArray(XmlTextWriter imageWriter, IArray array)
        {
            // The array gives its elements in one run (Item(index) up to Count), so each is written
            // with that index and the array's dimension.
            imageWriter.WriteStartElement(DimensionNode);
            imageWriter.WriteAttributeString("count", array.Count.ToString());
            for (int i = 0; i < array.Count; i++)
            {
                imageWriter.WriteStartElement(ValueNode);
                imageWriter.WriteAttributeString("dim", array.Dimension.ToString());
                imageWriter.WriteAttributeString("index", i.ToString());
                imageWriter.WriteString(TrimParameterCharacters(Convert.ToString(array.Item(i), CultureInfo.InvariantCulture)));
                imageWriter.WriteEndElement();
            }
            imageWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the elements of an array of one dimension, each with its index and its value as
        /// the ECU gave it.
        /// </summary>
        protected virtual void WriteSingleDimensionalArray(XmlTextWriter imageWriter, IArray array)
        {
            imageWriter.WriteStartElement(DimensionNode);
            imageWriter.WriteAttributeString("count", array.Count.ToString());
            for (int i = 0; i < array.Count; i++)
            {
                imageWriter.WriteStartElement(ValueNode);
                imageWriter.WriteAttributeString("dim", "1");
                imageWriter.WriteAttributeString("row", i.ToString());
                imageWriter.WriteAttributeString("column", "0");
                imageWriter.WriteString(TrimParameterCharacters(Convert.ToString(array.Item(i), CultureInfo.InvariantCulture)));
                imageWriter.WriteEndElement();
            }
            imageWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes a structure (a PGN) as a parameter, followed by each of its fields as a parameter
        /// of its own.
        /// </summary>
        protected virtual void WriteStructure(XmlTextWriter imageWriter, IStructure structureParam)
        {
            WriteParameter(imageWriter, structureParam);
            for (int i = 0; i < structureParam.FieldCount; i++)
            {
                WriteParameter(imageWriter, structureParam[i]);
            }
        }

        protected virtual void FireImageProcessingStatusEvent(ImageProcessStatus status, double percentComplete, ImageSectionInProcess section)
        {
            ImageProcessingStatus?.Invoke(this, new ImageProcessEventArgs(status, (int)percentComplete, section));
        }

        /// <summary>
        /// This function writes other data to the detect file
        /// </summary>
        protected virtual void WriteOtherData(XmlTextWriter imageWriter, int detectType)
        {
            FireImageProcessingStatusEvent(ImageProcessStatus.InProgress, 0, ImageSectionInProcess.SpecialData);

            // The system's devices other than Torlalor ECUs: each by its address, with a module
            // node of its own that gives its type.
            IECUs otherDevices = _connection.Systems[0].OtherDevices;
            if (otherDevices.Count > 0)
            {
                imageWriter.WriteStartElement(OtherDevicesNode);
                foreach (IECU device in otherDevices)
                {
                    imageWriter.WriteStartElement(DeviceNode);
                    imageWriter.WriteAttributeString("destinationaddress", device.SourceAddress.ToString());
                    imageWriter.WriteEndElement();
                }
                imageWriter.WriteEndElement();

                foreach (IECU device in otherDevices)
                {
                    imageWriter.WriteStartElement(ModuleImageNode);
                    imageWriter.WriteAttributeString("sourceaddress", device.SourceAddress.ToString());
                    imageWriter.WriteAttributeString("ecutype", device.ECUType.ToString());
                    imageWriter.WriteAttributeString("DetectType", device.ECUDetectType.ToString());
                    imageWriter.WriteEndElement();
                }
            }

            FireImageProcessingStatusEvent(ImageProcessStatus.Succeeded, 100, ImageSectionInProcess.SpecialData);
        }

        private string TrimParameterCharacters(string orig)
        {
            // Removes trailing spaces and null characters, as left by fixed-width padded values;
            // leading characters are kept.
            return orig.TrimEnd(new char[] { ' ', '\0' });
        }

        #region Event Handlers

        /// <summary>
        /// Relays group read progress as the DataGroupCreated status in the SupportedDataGroups
        /// section.
        /// </summary>
        protected void _dataService_GroupReadProgressStatus(int percentComplete)
        {
            FireImageProcessingStatusEvent(ImageProcessStatus.DataGroupCreated, percentComplete, ImageSectionInProcess.SupportedDataGroups);
        }

        #endregion
    }
}

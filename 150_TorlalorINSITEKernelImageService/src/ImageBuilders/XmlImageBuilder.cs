using System;
using System.Collections.Generic;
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
            XmlTextWriter imageWriter = null;

            try
            {
                // The image is written as ASCII, so any character outside that range cannot be
                // stored as itself in the file.
                imageWriter = new XmlTextWriter(imageFilePath, Encoding.ASCII);

                imageWriter.Formatting = Formatting.Indented;
                // Indented formatting with zero indentation puts each element on its own line
                // without leading spaces.
                imageWriter.Indentation = 0;
                imageWriter.WriteStartDocument();
                imageWriter.WriteStartElement("File");
                // The file version is stored as the numeric value of the enum member, not its
                // name.
                imageWriter.WriteElementString("Version", ((int)XmlFileVersion.PreGTIS45Detect).ToString());

                // The header is written while holding _lockObject; cancellation is checked only
                // after the header, so a cancel requested during parameter, array or other-data
                // writing does not change the result here.
                lock (_lockObject)
                {
                    WriteHeader(imageWriter, _connection.Systems[0].GetECU(ecuId).ECUType, (int)ConnectionStatus.ConnectionPathEstablished, (int)ConnectionStatus.ConnectionPathEstablished);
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
                    WriteParameters(imageWriter, (int)ConnectionStatus.ConnectionPathEstablished);
                    WriteArrays(imageWriter, (int)ConnectionStatus.ConnectionPathEstablished);
                    WriteOtherData(imageWriter, (int)ConnectionStatus.ConnectionPathEstablished);

                    imageWriter.WriteEndElement(); // File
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
        /// Base versions of these members do nothing or return null; derived builders supply the
        /// content of each section.
        /// </summary>
        protected virtual IParameterGroup GetSupportedParameters(int detectType)
        {
            return null;
        }

        protected virtual void WriteHeader(XmlTextWriter imageWriter, int ecuType, int detectType, int systemType)
        {

        }

        /// <summary>
        /// This function queries for all non-required ECM Parameters and adds
        /// them to the list of parameters
        /// </summary>
        protected virtual List<IParameter> GetSystemParameters()
        {
            return null;
        }

        protected virtual void WriteParameters(XmlTextWriter imageWriter, int detectType)
        {

        }

        protected virtual void WriteParameter(XmlTextWriter imageWriter, IParameter parameter)
        {
        }

        /// <summary>
        /// This function writes the arrays in the ECM to the XML file
        /// </summary>
        protected virtual void WriteArrays(XmlTextWriter imageWriter, int detectType)
        {
        }

        /// <summary>
        /// This function writes a single array to the XML file
        /// </summary>
        protected virtual void WriteArray(XmlTextWriter imageWriter, IArray array)
        {
        }

        /// <summary>
        /// This function writes a multi-dimensional array to the XML file
        /// </summary>
        protected virtual void WriteMultiDimensionalArray(XmlTextWriter imageWriter, IArray array)
        {
        }

        protected virtual void WriteSingleDimensionalArray(XmlTextWriter imageWriter, IArray array)
        {

        }

        protected virtual void WriteStructure(XmlTextWriter imageWriter, IStructure structureParam)
        {

        }

        protected virtual void FireImageProcessingStatusEvent(ImageProcessStatus status, double percentComplete, ImageSectionInProcess section)
        {

        }

        /// <summary>
        /// This function writes other data to the detect file
        /// </summary>
        protected virtual void WriteOtherData(XmlTextWriter imageWriter, int detectType)
        {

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

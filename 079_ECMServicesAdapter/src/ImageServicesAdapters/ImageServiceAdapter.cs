using System;
using System.Runtime.InteropServices;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace ECMServicesAdapter.ImageServicesAdapters
{
    /// <summary>
    /// One kernel image service for legacy clients, as IImageServiceOld. The kernel makes images
    /// and transfers templates; the CSV and template exports of the legacy interface it does not
    /// have, and those throw NotSupportedException.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ImageServiceAdapter : IImageServiceOld
    {
        private IImageService adaptee;

        public ImageServiceAdapter(IImageService adaptee)
        {
            this.adaptee = adaptee;
        }

        public string ID
        {
            get { return adaptee.Id.ToString(); }
        }

        /// <summary>
        /// The ECU (its id as a string) the image is made of.
        /// </summary>
        public string CurrentModuleID
        {
            get { return adaptee.ECUId.ToString(); }
            set { adaptee.ECUId = int.Parse(value); }
        }

        /// <summary>
        /// The kernel's image service does not tell its system, so this reads null.
        /// </summary>
        public ISystemOld System
        {
            get { return null; }
        }

        public CreateImageResultsEnum CreateImage(string bstrImageFilename, string bstrToolInstance)
        {
            return (CreateImageResultsEnum)adaptee.CreateImage(bstrImageFilename, bstrToolInstance);
        }

        public CreateImageResultsEnum CreateCSVImage(string bstrWorkOrderHeader, string ImageInfoHeader, string bstrCSVImageFilename, string bstrDelimiter)
        {
            throw new NotSupportedException();
        }

        public void CreateTemplate(string bstrImageFilename, string bstrTemplateFilename)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Transfers the template to the ECU; punwrittenParameters gets the ids of the parameters
        /// that were not written.
        /// </summary>
        public TemplateTransferResultsEnum TransferTemplateToModule(string bstrTemplateFilename, tagPasswordsStruct OEMPasswords, out COLLECTIONLib.BSTRCollection punwrittenParameters)
        {
            IParameterGroup unwritten;
            TemplateTransferResult result = adaptee.TransferTemplateToECU(bstrTemplateFilename, new PasswordsStruct(), out unwritten);
            punwrittenParameters = new COLLECTIONLib.BSTRCollection();
            if (unwritten != null)
            {
                foreach (int parameterId in unwritten)
                {
                    punwrittenParameters.Add(parameterId.ToString());
                }
            }
            return (TemplateTransferResultsEnum)result;
        }

        public CreateImageResultsEnum ExportImageToCSV(string bstrSelectedFeaturesXML, string bstrWorkOrderHeader, string bstrImageInfoHeader, string bstrImageFilePath, string bstrCSVFilePath, string bstrDelimiter)
        {
            throw new NotSupportedException();
        }

        public void CancelImageCreation()
        {
            adaptee.CancelImageCreation();
        }
    }
}

/*
 * Model side of the injector barcode feature, behind an interface so a presenter can query engine
 * type, connection type, user rights and support state, validate and mask barcodes, read barcode
 * lists from the ECM or from a chosen image, and write new barcodes back. Failures can also be
 * raised through two events, one of them carrying RunOperationEventArgs. SetKernel receives a
 * registry path, kernel, connection id and module id, and GetKernel and GetDataService hand
 * objects on to other parts such as the work-order dialog.
 */
using ECMSERVICESAPILib;
using System;
using System.Collections.Generic;
using System.Data;

namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    public interface IFeatureModel
    {
        bool IsTISSupported(int lTisId);

        bool HasUserRights();

        Torlalor.INSITE.Kernel.ECMServicesAPI.CCEngineType GetEngineType();

        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        long IsHPCRSupported();

        bool isValidBarcode(string barCode, long currentState);

        string MaskBarcode(string barcode, int maxLength);        

        ConnectionTypesEnum ConnectionType { get;}

        List<HPCRInjectorBarcodeData> GetHPCRInjectorBarcodeData();

        string GetParameterDisplayInfo(int parameterId);

        /// <summary>
        /// All three arguments are passed by ref, so an implementation may replace the caller's
        /// data sets and update the import state in place.
        /// </summary>
        void GetImageData(ref DataSet preWODataSet, ref DataSet preImageDataSet, ref long tempImportState);

        object GetKernel();

        Torlalor.INSITE.Kernel.ECMServicesAPI.IECUDataService GetDataService();

        List<HPCRInjectorBarcodeData> GetBarcodeFromSelectedImage(string imageFullPath);

        bool GetCanWriteToECM();

        bool IsEngineRunning();

        /// <summary>
        /// Takes the new barcode list and returns a list of the same record type, so callers get
        /// the write result back as barcode records.
        /// </summary>
        List<HPCRInjectorBarcodeData> WriteInjectorBarCodeToECM(List<HPCRInjectorBarcodeData> newBarCodeData);

        void SetKernel(string registryPath, object kernel, string connetionId, int ModuleID);
    }
}

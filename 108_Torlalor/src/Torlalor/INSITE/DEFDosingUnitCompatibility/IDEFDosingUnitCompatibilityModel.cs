/*
 * Declares the model behind the dosing unit compatibility page. It supplies the supported
 * parameter id lists, display info and display values by id, connection type, id and simulator
 * check, the external device log entries, and the grid rows used for hardware and software part
 * numbers and the serial number. Errors are raised through an event.
 */
using System.Collections.Generic;
using ECMSERVICESAPILib;

namespace Torlalor.INSITE.DEFDosingUnitCompatibility
{
    public interface IDEFDosingUnitCompatibilityModel
    {
        event global::System.EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        List<int> SupportedDosingUnitParamList { get; }

        List<int> SupportedDeviceParamList { get; }

        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
        string GetDisplayValue(string tokenId);
        ConnectionTypesEnum ConnectionType { get; }
        bool IsSimulatorConnection();
        int ConnectionId { get; }

        ICollection<DEFDosingUnitCompatibilityLogParam> InternalReadExternalDeviceLogArray();
        int HWPartNumRow { get; }

        int SWPartNumRow { get; }

        int HWSerialNumRow { get; }

        void SetParamRow(int rowId);
    }
}

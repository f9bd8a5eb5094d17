using System.Collections.Generic;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;

namespace Torlalor.INSITE.Kernel.NetworkServices
{
  /// <summary>
  /// Finds the devices on a bus through the connector and turns what it reports about each device
  /// into the kernel's ECU objects.
  /// </summary>
  internal class BusManager
  {
    private IConnector _connector;
    private ISystemInformationProvider _systemInfoProvider;

    public BusManager(IConnector connector, IMetadataServices metadataServices, ISystemInformationProvider systemInfoProvider)
    {
      _connector = connector;
      _systemInfoProvider = systemInfoProvider;
    }

    /// <summary>
    /// The properties of every device the connector finds with the configuration, in the order
    /// found.
    /// </summary>
    public IList<IECUProperties> IdentifyDevices(IConnectionConfiguration detectionConfiguration)
    {
      List<IECUProperties> devices = new List<IECUProperties>();
      foreach (int ecuAddress in _connector.Detect(detectionConfiguration))
      {
        devices.Add(_connector.IdentifyDevice(detectionConfiguration, ecuAddress));
      }
      return devices;
    }

    /// <summary>
    /// Adds the device to the system under the next ECU id (1, 2, ...): among the other devices when
    /// the metadata knows its address as a smart device, else among the Torlalor ECUs, the first of
    /// which is the system's primary ECU.
    /// </summary>
    public IECU AddECU(System system, IECUProperties ecuProperties, int connectionId, bool isConnected)
    {
      int ecuId = system.TorlalorECUs.Count + system.OtherDevices.Count + 1;
      bool isSmartDevice = (_systemInfoProvider != null) && _systemInfoProvider.IsSupportedSmartDevice(ecuProperties.SourceAddress);

      ECU ecu;
      if (isSmartDevice)
      {
        ecu = new ECU(ecuId);
      }
      else
      {
        TorlalorECU torlalorECU = new TorlalorECU(ecuId);
        torlalorECU.HarnessKeyECMInstance = ecuProperties.HarnessKeyECMInstance;
        torlalorECU.HarnessKeyStatus = ecuProperties.HarnessKeyStatus;
        torlalorECU.Visible = true;
        ecu = torlalorECU;
      }

      ecu.Name = ecuProperties.ECUName;
      ecu.TorlalorECU = !isSmartDevice;
      ecu.ECUDetectType = ecuProperties.DetectType;
      ecu.ECUId = ecuProperties.ECUId;
      ecu.GTISLevel = ecuProperties.GTISLevel;
      ecu.HierarchyState = ecuProperties.HierarchyState;
      ecu.ProductId = ecuProperties.ProductId;
      ecu.RunLocation = ecuProperties.RunLocation;
      ecu.SourceAddress = ecuProperties.SourceAddress;
      ecu.ECMVersion = ecuProperties.ECMVersion;
      ecu.ECMPhase = ecuProperties.ECMPhase;
      ecu.ECMPartNumber = ecuProperties.ECMPartNumber;
      ecu.ECMSerialNumber = ecuProperties.ECMSerialNumber;
      ecu.ECMState = ecuProperties.ECMState;
      ecu.ConnectionId = connectionId;
      ecu.IsConnected = isConnected;

      if (isSmartDevice)
      {
        system.OtherDevices.Add(ecu);
      }
      else
      {
        system.TorlalorECUs.Add((TorlalorECU)ecu);
        if (system.PrimaryECUId == 0)
        {
          system.PrimaryECUId = ecuId;
        }
      }
      return ecu;
    }
  }
}

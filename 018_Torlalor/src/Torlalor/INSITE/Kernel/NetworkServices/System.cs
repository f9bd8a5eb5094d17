/*
 * Groups the control units found on one connection into Torlalor units and other devices. Lookups
 * by id or by bus address scan both lists in that order.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;


namespace Torlalor.INSITE.Kernel.NetworkServices
{
  public class System : ISystem
  {
    /// <summary>
    /// Outside code can assign the connection id, but only this class can read it.
    /// </summary>
    public int ConnectionId { private get; set; }

    ITorlalorECUs torlalorECUs;
    public ITorlalorECUs TorlalorECUs { get; internal set; }
    string _name;
    public string Name { get; internal set; }

    IECUs otherDevices;
    public IECUs OtherDevices { get; internal set; }

    int _primaryECUId;
    public int PrimaryECUId { get; internal set; }


    int _systemType;
    public int SystemType { get; set; }

    object _state;

    /// <summary>
    /// Looks among the Torlalor ECUs, then the other devices; null when no ECU has the id.
    /// </summary>
    public IECU GetECU(int ECUId)
    {
      foreach (IECU ecu in TorlalorECUs)
      {
        if (ecu.Id == ECUId) return ecu;
      }
      foreach (IECU ecu in OtherDevices)
      {
        if (ecu.Id == ECUId) return ecu;
      }
      return null;
    }

    /// <summary>
    /// Torlalor units are checked first, so one of them wins if a unit in each list shares the
    /// address. Both lists must be set before this is called.
    /// </summary>
    public IECU GetECUByAddress(int sourceAddress)
    {
      foreach (IECU ecu in TorlalorECUs)
      {
        if (ecu.SourceAddress == sourceAddress) return ecu;
      }
      foreach (IECU ecu in OtherDevices)
      {
        if (ecu.SourceAddress == sourceAddress) return ecu;
      }
      return null;
    }

  }
}

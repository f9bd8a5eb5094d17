using Torlalor.INSITE.Kernel.ECMServicesAPI;


namespace Torlalor.INSITE.Kernel.NetworkServices
{
  /// <summary>
  /// One detected engine control system on a connection, holding the maker's units and other
  /// devices separately.
  /// </summary>
  public class System : ISystem
  {
    /// <summary>
    /// The getter is private, so callers can set the connection id but cannot read it back from
    /// this type.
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
    /// Always returns null whatever id is given, so callers must handle a missing unit.
    /// </summary>
    public IECU GetECU(int ECUId)
    {
      return null;
    }

    public IECU GetECUByAddress(int sourceAddress)
    {
      return null;
    }

  }
}

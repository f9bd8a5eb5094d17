using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.NetworkServices
{
  /// <summary>
  /// Control unit made by Torlalor; adds harness key, marketing name and visibility to the shared
  /// ECU identity data.
  /// </summary>
  public class TorlalorECU : ECU, ITorlalorECU
  {
    protected int _harnessKeyECMInstance;
    protected int _harnessKeyStatus;
    protected string _serviceECMMarketingName;
    protected bool _visible;
    private IMetadataServices metadataServices;

    /// <summary>
    /// The Id is kept by the base class and exposed read-only through Id.
    /// </summary>
    public TorlalorECU(int Id) : base(Id)
    {
    }

    public int HarnessKeyECMInstance { get; internal set; }
    public int HarnessKeyStatus { get; internal set; }
    public string ServiceECMMarketingName { get; internal set; }
    public bool Visible { get; internal set; }
  }
}

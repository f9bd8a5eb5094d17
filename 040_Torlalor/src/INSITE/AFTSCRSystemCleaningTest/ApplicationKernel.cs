namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  using Torlalor.INSITE.Kernel.ECMServicesAPI;

  /// <summary>
  /// The kernel as the presenter is given it: the host's kernel and the connection the test runs
  /// on.
  /// </summary>
  public class ApplicationKernel
  {
    public ApplicationKernel(IECMServices services, int connectionId)
    {
      this.Services = services;
      this.InformationHub = new InformationHub(services, connectionId);
    }

    public IECMServices Services { get; private set; }

    public InformationHub InformationHub { get; private set; }
  }

  /// <summary>
  /// What the kernel knows of the test's device.
  /// </summary>
  public class InformationHub
  {
    private readonly IECMServices services;
    private readonly int connectionId;

    public InformationHub(IECMServices services, int connectionId)
    {
      this.services = services;
      this.connectionId = connectionId;
    }

    /// <summary>
    /// Whether the test's connection is open.
    /// </summary>
    public bool IsDeviceConnected
    {
      get
      {
        IConnection connection = this.services == null ? null : this.services.Connections.Get(this.connectionId);
        return connection != null && connection.IsConnected;
      }
    }
  }
}

using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
  /// <summary>
  /// Opens connections from detected systems or from configuration alone, and removes them by
  /// connection ID.
  /// </summary>
  [ComVisible(true)]
  [Guid("E34B385B-25C9-43F1-A2AE-0E6B2A2DFC45")]
  public interface ISystemConnector
  {
    /// <summary>
    /// Connects one detected system.
    /// </summary>
    IConnection ConnectSystem(ISystem system, IConnectionConfiguration connectionConfiguration);
    /// <summary>
    /// Connects using the configuration only, with no system detected first.
    /// </summary>
    IConnection Connect(IConnectionConfiguration connectionConfiguration);
    /// <summary>
    /// Connects several detected systems under one configuration.
    /// </summary>
    IConnection ConnectSystems(ISystems systems, IConnectionConfiguration connectionConfiguration);
    /// <summary>
    /// Level for the connector as a whole. Use GetConnectionGTISLevel for a single connection.
    /// </summary>
    GTISLevel GTISLevel { get; }
    /// <summary>
    /// Raised for each new connection. It is a plain Action, not an EventHandler.
    /// </summary>
    event Action<IConnection> OnNewConnectionEstablished;

        /// <summary>
        /// Removes a connection from the ConnectionManager.
        /// </summary>
        /// <param name="connectionId">Specifies the connection ID of the connection to remove.</param>
    void Remove(int connectionId);

    /// <summary>
    /// Level of one connection, queried by ID.
    /// </summary>
    GTISLevel GetConnectionGTISLevel(int connectionId);
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Represents the communication connection object hierarchy.
	/// </summary>
	[ComVisible(true)]
	[Guid("4D1B3C82-CB8E-4BF1-9AEA-6CD9261CF723")]
	public  interface IConnections:IList<IConnection>
	{
		/// <summary>
		/// Total number of connection objects available.
		/// </summary>
		new int Count { get; }

		/// <summary>
		/// Creates a connection object with the specified ConnectionType.
		/// </summary>
		/// <param name="connectionType"> Specified ConnectionType.</param>
		/// <param name="isVisibleConnection">
		/// true if the connection is to be added into the collection of connections, 
		/// false if it is to be created as a temporary connection for Detection Logic purpose.
		/// </param>
		/// <returns>IConnection object.</returns>
		IConnection Add(ConnectionType connectionType, bool isVisibleConnection);

		/// <summary>
		/// Retrieves the connection object corresponding to the specified connection Id.
		/// </summary>
		/// <param name="connectionId">Connection Id.</param>
		/// <returns>IConnection object.</returns>
		IConnection Get(int connectionId);

		/// <summary>
		/// Retrieves the connection object in the specified zero-based index location.
		/// </summary>
		/// <param name="index">The zero-based index location.</param>
		/// <returns>IConnection object.</returns>
		new IConnection this[int index] { get; }

		/// <summary>
		/// Removes the connection object corresponding to the specified connection Id.
		/// </summary>
		/// <param name="connectionId">Connection Id.</param>
		void Remove(int connectionId);

		/// <summary>
		/// Initiates system detection by executiong balance set of detection logics.
		/// </summary>
		/// <param name="connectionConfiguration">Physical connection configuration.</param>
		/// <returns>ISystems object.</returns>
		ISystems Detect(IPhysicalConnectionConfiguration connectionConfiguration);

		/// <summary>
		/// Adds a connection to the connection hierarchy corresponding to the specified detected system.
		/// </summary>
		/// <param name="detectedSystem">Detected system.</param>
		/// <returns>IConnection object that represents the newly created connection</returns>
		IConnection AddConnectionForSystem(ISystem detectedSystem);

		/// <summary>
		/// Retrieves the Connection Id of the active connection from the connection hierarchy.
		/// </summary>
		int ActiveConnectionId { get; }

		/// <summary>
		/// Retrieves the connection object corresponding to the specified connection Id (as Get).
		/// </summary>
		IConnection GetConnection(int connectionId);
    }

}

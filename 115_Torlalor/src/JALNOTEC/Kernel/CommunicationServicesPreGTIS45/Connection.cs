using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>A connection with the ECU</summary>
    internal partial class Connection : DisposableObject
    {

        // Connection property
        private int _Id = 0;
        private IConnectionConfiguration _ConnectionConfiguration;
        private ConnectionType _ConnectionType;
        private ISystemProperties _SystemProperties;
        
        // Connection objects
        private ReaderWriter _readerWriter;

        /// <summary>Constructs for CAN/RP1210 Connection object</summary>
		/// <param name="Id">The connection ID</param>
        /// <param name="connectionConfiguration">The connection configuration</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public Connection(int Id, IConnectionConfiguration connectionConfiguration)
		{
			// The id is the key the library uses for every later call on this connection.
			_Id = Id;
			_ConnectionConfiguration = connectionConfiguration;

			// Only a J1939 pass-through configuration gets extra setup; other types are stored
			// unchanged.
			if (_ConnectionConfiguration.ConnectionType == ConnectionType.J1939Passthru)
				AddJ1939PassThru(_ConnectionConfiguration);
		}

        /// <summary>Gets the connection ID</summary>
        /// <returns>int</returns>
		public int Id
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _Id; }
		}

        /// <summary>Gets the connection configuration</summary>
        /// <returns>IConnectionConfiguration</returns>
		public IConnectionConfiguration ConnectionConfiguration
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _ConnectionConfiguration; }
		}

        /// <summary>Gets the connection type</summary>
        /// <returns>ConnectionType</returns>
		public ConnectionType ConnectionType
		{
			// Reads its own field, not the configuration's ConnectionType.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _ConnectionType; }
		}
        
        /// <summary>Gets the connection properties</summary>
        /// <returns>ISystemProperties</returns>
		public ISystemProperties SystemProperties
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _SystemProperties; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _SystemProperties = value; }
		}

        /// <summary>Gets the reader</summary>
        /// <returns>IReader</returns>
		public IReader Reader 
		{
			// Reader and Writer hand out the same object, so reads and writes share one state.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _readerWriter; }
		}

        /// <summary>Gets the writer</summary>
        /// <returns>IWriter</returns>
		public IWriter Writer 
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _readerWriter; }
		}

        /// <summary>Connect to ECU</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void Connect()
		{
            // The library is chosen again on every call from the configured connection type.
            CommunicationImplementor communicationImplementor =
                CommunicationLibraryManager.Manager.GetCommunicationLibrary(_ConnectionConfiguration.ConnectionType);

            // A null library leaves SystemProperties as it was, with no error raised.
            if (communicationImplementor != null)
            {
                // The properties returned by the library become this connection's
                // SystemProperties.
                _SystemProperties = communicationImplementor.Connect(_Id, _ConnectionConfiguration);

            }
		}

        /// <summary>Prepares to connect to the specified module.</summary>
        /// <param name="sourceAddress">The module to connect to.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void PrepareConnection(int sourceAddress)
		{
			// No null check here, unlike Connect; this relies on a library existing for the
			// connection type.
			CommunicationLibraryManager.Manager.GetCommunicationLibrary(_ConnectionConfiguration.ConnectionType).PrepareConnection(_Id, sourceAddress);
		}

        /// <summary>Disconnect from ECU</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void Disconnect()
		{
			// Disconnect is handed to the library under this connection's id.
			CommunicationLibraryManager.Manager.GetCommunicationLibrary(_ConnectionConfiguration.ConnectionType).Disconnect(_Id);
		}

	    /// <summary>
        /// Informs PassThru Extended Functionality that a module is being used (for servicing active keep alive)
        /// </summary>
        /// <param name="sourceAddress">device source address</param>
        /// <param name="sessionInfo">The session information for the connection.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void OpenSession(int sourceAddress, ISessionInfo sessionInfo)
	    {
			PrepareConnection(sourceAddress);
        }

        /// <summary>Gets the firmware version</summary>
        /// <param name="connectionId">Id of the connection</param>
        /// <returns>string</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public string GetFirmwareVersion(int connectionId)
		{
			return CommunicationLibraryManager.Manager.GetCommunicationLibrary(_ConnectionConfiguration.ConnectionType).GetFirmwareVersion(connectionId);
		}

        /// <summary>Calls the suspend method on the connector, if it's supported.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void SuspendCommunication()
        {
			CommunicationLibraryManager.Manager.Connector.SuspendRequestProcessing();
		}

        /// <summary>Calls the resume method on the connector, if it's supported.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void ResumeCommunication()
		{
			CommunicationLibraryManager.Manager.Connector.ResumeRequestProcessing();
		}
		
        /// <summary>
        /// Sends a request to the specified module to let it know that you're still there.
        /// </summary>
        /// <param name="sourceAddress">The address the message is to be sent to.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void PingECU(int sourceAddress)
		{
			// Each ping goes through the library under this connection's id.
			CommunicationLibraryManager.Manager.GetCommunicationLibrary(_ConnectionConfiguration.ConnectionType).PingECU(_Id, sourceAddress);
		}

        /// <summary>
        /// Removes the specified modules from the list of modules that must be kept alive.
        /// </summary>
        /// <param name="sourceAddresses">The list of modules to be removed from the list.</param>
        /// <param name="connectionId">ID for the connetion</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveModules(IList<int> sourceAddresses, int connectionId)
		{
			// The connectionId passed in is sent to the library, not this connection's own _Id.
			CommunicationLibraryManager.Manager.GetCommunicationLibrary(_ConnectionConfiguration.ConnectionType).RemoveModules(sourceAddresses, connectionId);
		}

        /// <summary>
        /// Revalidates the specified module.
        /// </summary>
        /// <param name="sourceAddress">The address the message is to be sent to or from.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void RevalidateModule(int sourceAddress)
		{
			// Revalidating a module is the same as pinging it.
			PingECU(sourceAddress);
		}

        /// <summary>Standard IDisposable stuff</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		protected override void CleanUp()
        {            
            // The reader-writer may never have been created, so it is disposed only if present.
            if(_readerWriter != null)
            {
                _readerWriter.Dispose();
            }

		}
    }
}

using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using System.Runtime.CompilerServices;

namespace Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45
{
	// Class with tasks related to the communication - reading and writing the bytes to and from the ECU.
	internal class CommunicationLibraryManager
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		static CommunicationLibraryManager()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CommunicationLibraryManager()
		{
			communicationLibraries = new Dictionary<Protocol, CommunicationImplementor> { { Protocol.J1939, new J1939CommunicationImplementor() } };
		}

        /// <summary>The singleton instance of the class</summary>
		private static CommunicationLibraryManager _Manager = new CommunicationLibraryManager();

        /// <summary>The singleton instance of the class</summary>
		public static CommunicationLibraryManager Manager 
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _Manager;}
		}

		// Communication specific information
		private Dictionary<Protocol, CommunicationImplementor> communicationLibraries = null;
		/// <summary>
		/// Set from outside through the Connector property; its getter is internal only.
		/// </summary>
		private Connector	_Connector;

		/// <summary>
		/// Gets the connector instance</summary>
		public Connector Connector
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal get { return _Connector; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _Connector = value; }
		}

		/// <summary>
		/// Get the communication configurations.
		/// </summary>
        /// <param name="connectionId">Id of the connection</param>
        /// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IConnectionConfiguration GetConnectionConfiguration(int connectionId)
		{
			// Looks up the stored configuration by id in the connector; this manager keeps no copy of it.
			return _Connector.GetConnectionConfiguration(connectionId);
		}

		/// <summary>
		/// Identifies the communication library associted with a particular connection type
		/// </summary>
		/// <param name="connectionType">Type of the connection.</param>
		/// <returns>The communication library that is associated with the connection type if found otherwise returns null</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CommunicationImplementor GetCommunicationLibrary(ConnectionType connectionType)
		{
			// Only the J1939 pass-through maps to a library; every other connection type gives
			// null.
			if(connectionType == ConnectionType.J1939Passthru)
				return GetCommunicationLibrary(Protocol.J1939);
			else
                return null;
		}

        /// <summary>
        /// Identifies the communication library associted with a particular protocol
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        /// <returns>The communication library that is associated with the protocol if found otherwise returns null</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public CommunicationImplementor GetCommunicationLibrary(Protocol protocol)
		{
			// The dictionary indexer throws if no J1939 entry was registered; it does not return
			// null.
			if(protocol == Protocol.J1939)
				return communicationLibraries[Protocol.J1939];
			else
				return null;
		}

		/// <summary>
		/// Gets the protocol used for the communication.
		/// </summary>
		/// <returns>The protocol</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Protocol GetProtocol()
		{
			// The protocol is always J1939 here.
			return Protocol.J1939;
		}
	}
}

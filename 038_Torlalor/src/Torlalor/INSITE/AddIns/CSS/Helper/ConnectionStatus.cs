/*
 * Classifies the current connection by core type, simulator, or invalid state.
 */
namespace Torlalor.INSITE.AddIns.CSS.Helper;

public enum ConnectionStatus
{
	NotConnected,
	ConnectionCoreI,
	ConnectionCoreII,
	ConnectionSimulator,
	InvalidModuleState,
	InvalidConnectionType
}

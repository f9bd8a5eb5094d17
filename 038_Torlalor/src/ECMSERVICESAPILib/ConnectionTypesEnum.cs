/*
 * COM type-equivalent enum of connection kinds; values are implicit, CT_NoConnection 0 through
 * ecmOnline 10, so reordering changes them.
 */
using System.Runtime.InteropServices;

namespace ECMSERVICESAPILib;

[TypeIdentifier("62E2F7C1-6D5C-11D4-8A5F-00062999E309", "ECMSERVICESAPILib.ConnectionTypesEnum")]
public enum ConnectionTypesEnum
{
	CT_NoConnection,
	CT_Physical,
	CT_Simulator,
	CT_Image,
	CT_PCL_PJ1939,
	CT_PCL_UDS,
	CT_Image_Print,
	KERNEL_CONNECTION,
	XNL_CONNECTION_J_K,
	XNL_MAX_CONNECTION_TYPES,
	ecmOnline
}

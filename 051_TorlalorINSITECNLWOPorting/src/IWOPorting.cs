/*
 * Defines a COM-exposed contract: one method takes a header and message, another returns a
 * boolean.
 */
using System;
using System.Data.SqlClient;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Timers;
using System.Windows.Forms;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.CNL.WOPorting;

/// <summary>
/// The fixed GUID gives COM clients a stable interface identity.
/// </summary>
[Guid("F8104E34-F357-455E-89CA-DDDA6A8006DD")]
[ComVisible(true)]
public interface IWOPorting
{
	void WOPortingTask(string header, string message);

	bool MigrationStatus();
}

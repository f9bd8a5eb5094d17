/*
 * Runs a single-instance process that loads a native library and checks that a start assembly is
 * already loaded. It then either launches the update manager executable or, when given the
 * expected argument, publishes a PushAppController over an IPC remoting channel. Two named mutexes
 * gate the run: one for this push app and one shared with the update manager, and the process
 * returns early if either already exists. In push mode the main thread waits on an event shared
 * with the controller and shuts the push UI down once a five-minute wait passes with no ping.
 * Main's finally block unregisters any channel held in the static field, whichever way the method
 * exits.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Torlalor.UpdateManager.Remoting;
using Torlalor.UpdateManager.Unmanaged;
using Torlalor.UpdateManager.Utilities;
using static LookupStrings.StringTable;

namespace Torlalor.UpdateManager.PushApp
{
	internal static class Program
	{
		/// <summary>
		/// Set by RegisterRemoting and cleared in Main's finally block; null means there is nothing
		/// to unregister.
		/// </summary>
		private static IpcChannel ipcChannel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[STAThread]
		private static void Main(string[] args)
		{
			try
			{
				bool createdNew = false;
				IntPtr libraryHandle = IntPtr.Zero;
				string startPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), GetString(1312));
				if (File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), GetString(1336))))
				{
					libraryHandle = DllImports.LoadLibrary(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), GetString(1336)));
				}
				// A zero handle means the library file was absent or did not load; control then
				// falls through to the log line and SystemException after this block.
				if (IntPtr.Zero != libraryHandle)
				{
					if (IsAssemblyLoaded(startPath))
					{
						DllImports.Start(startPath);
						Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(GetString(1412)) + startPath);
					}
					else
					{
						Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(GetString(1444)) + startPath);
						throw new SystemException();
					}
					// Guest accounts are logged and leave here, before either mutex is requested.
					if (new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Guest))
					{
						Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(GetString(1476)));
						return;
					}
					// When createdNew is false another process created the mutex first; returning
					// still disposes this handle through the using.
					using (new Mutex(initiallyOwned: true, UpdateManagerConstants.PushMutexName, out createdNew))
					{
						if (!createdNew)
						{
							return;
						}
						bool createdNew2 = false;
						// When createdNew2 is false another process created this name first, so
						// this run logs that and returns.
						using (new Mutex(initiallyOwned: true, UpdateManagerConstants.UpdateManagerMutexString, out createdNew2))
						{
							if (!createdNew2)
							{
								Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(GetString(1508)));
								return;
							}
							Logger.DefaultInstance.OpenLogger(GetString(1540));
							Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
							Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(GetString(1568)));
							Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(GetString(1600)) + Directory.GetCurrentDirectory());
							// Any argument list other than exactly the one constant starts the
							// update manager executable; the Process object is disposed at once
							// without waiting for it to exit.
							if (args.Length != 1 || args[0] != UpdateManagerConstants.PushAppArguments)
							{
								using (Process.Start(new ProcessStartInfo(UpdateManagerConstants.UpdateManagerFileName)))
								{
								}
							}
							else
							{
								Application.EnableVisualStyles();
								Application.SetCompatibleTextRenderingDefault(defaultValue: false);
								ManualResetEvent manualResetEvent = new ManualResetEvent(initialState: false);
								PushAppController pushAppController = new PushAppController(manualResetEvent);
								// If registration fails, the wait loop is skipped and Main goes
								// straight to the closing log.
								if (RegisterRemoting(pushAppController))
								{
									bool flag = false;
									while (!flag)
									{
										// Each pass continues only if PingReceived was set since
										// the previous check, and the flag is cleared for the next
										// pass; e.g. a ping at minute 3 keeps the loop alive, but
										// if no ping arrives by the next wake, the push UI is
										// exited.
										manualResetEvent.WaitOne(TimeSpan.FromMinutes(5.0), exitContext: false);
										if (pushAppController.PingReceived)
										{
											flag = false;
											pushAppController.PingReceived = false;
										}
										else
										{
											flag = true;
											pushAppController.ExitPushUI();
										}
									}
								}
							}
							Logger.DefaultInstance.TryLog(typeof(Program).ToString(), LogMessages.GetLogMessage(GetString(1632)));
							Logger.DefaultInstance.CloseLogger();
							return;
						}
					}
				}
				// Reached only when the library handle is zero, because every branch inside that
				// block returns or throws.
				Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(GetString(1664)) + startPath);
				throw new SystemException();
			}
			finally
			{
				// Runs even when SystemException is thrown above; a failure to unregister is
				// logged rather than rethrown.
				if (ipcChannel != null)
				{
					try
					{
						ChannelServices.UnregisterChannel(ipcChannel);
						ipcChannel = null;
					}
					catch (Exception ex)
					{
						Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(GetString(1696)) + ex);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool RegisterRemoting(PushAppController controller)
		{
			// Returns true only when both the channel registration and the marshaling of the
			// controller succeed.
			bool result = false;
			try
			{
				Hashtable hashtable = new Hashtable();
				hashtable[GetString(1728)] = RemotingConstants.PushUIAppChannelName;
				hashtable[GetString(1740)] = RemotingConstants.PushUIAppPortName;
				hashtable[GetString(1760)] = RemotingConstants.UseSecureChannels;
				hashtable[GetString(1776)] = RemotingConstants.ProtectionLevel;
				hashtable[GetString(1810)] = false;
				// The account comes from the well-known Authenticated Users SID, translated to its
				// local account name.
				NTAccount nTAccount = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null).Translate(typeof(NTAccount)) as NTAccount;
				hashtable[GetString(1852)] = nTAccount.Value;
				BinaryServerFormatterSinkProvider binaryServerFormatterSinkProvider = new BinaryServerFormatterSinkProvider();
				// Low is the stricter of the two binary formatter type filter levels.
				binaryServerFormatterSinkProvider.TypeFilterLevel = TypeFilterLevel.Low;
				ipcChannel = new IpcChannel(hashtable, null, binaryServerFormatterSinkProvider);
				ChannelServices.RegisterChannel(ipcChannel, ensureSecurity: false);
				result = true;
			}
			catch (Exception ex)
			{
				Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(GetString(1886)));
				Logger.DefaultInstance.TryLog(null, ex);
				result = false;
			}
			// Only RemotingException and SecurityException are caught during marshaling; other
			// exceptions propagate to Main.
			if (result)
			{
				try
				{
					RemotingServices.Marshal(controller, RemotingConstants.PushUIName);
				}
				catch (RemotingException ex2)
				{
					Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(GetString(1918)));
					Logger.DefaultInstance.TryLog(null, (Exception)ex2);
					result = false;
				}
				catch (SecurityException ex3)
				{
					Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(GetString(1950)));
					Logger.DefaultInstance.TryLog(null, (Exception)ex3);
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// Lowercases each loaded assembly's location and matches it when it contains the file name
		/// and either the settings folder name or the full path; if the path does not exist every
		/// iteration continues, so the result is false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsAssemblyLoaded(string path)
		{
			bool result = false;
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly assembly in assemblies)
			{
				string location = assembly.Location.ToLower().ToString();
				if (!File.Exists(path))
				{
					continue;
				}
				string fileName = Path.GetFileName(path);
				if (location.Contains(fileName.ToLower()) && (location.Contains(UpdateManagerConstants.SettingsFolder.ToLower()) || location.Contains(path.ToLower())))
				{
					result = true;
					break;
				}
			}
			return result;
		}
	}
}

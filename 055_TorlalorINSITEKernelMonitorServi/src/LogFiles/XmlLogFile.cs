using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45.LogFiles
{
	/// <summary>
	/// Document layout: session, then an empty header, then an open samples element. Samples,
	/// pauses, removals and events are all written inside samples until CloseLogfile closes it.
	/// </summary>
	internal partial class XmlLogfile : Logfile
	{
		/// <summary>
		/// Not synchronized. Only Save and SaveTo take objLock; the Add methods write without it.
		/// </summary>
		private XmlTextWriter logfile;

		private string filename;
		private object objLock = new object();

		private EventHandler lowDiskSpaceHandler;

		public override event EventHandler LowDiskSpace
		{
			add { lowDiskSpaceHandler += value; }
			remove { lowDiskSpaceHandler -= value; }
		}

		public XmlLogfile(string filename)
		{
			// XmlTextWriter with a file name creates the file or truncates an existing one. A null
			// encoding writes UTF-8 with no encoding attribute.
			this.logfile = new XmlTextWriter(filename, null);
			//pretty print the output file
			this.logfile.Formatting = Formatting.Indented;
			// use indentation of 2 characters
			this.logfile.Indentation = 2;

			this.logfile.WriteStartDocument();

			// The file name is kept without its folder and extension.
			SOURCEFILE_NAME = Path.GetFileNameWithoutExtension(filename);

			this.logfile.WriteStartElement(MONITOR_SESSION_NODE);
			this.logfile.WriteStartElement(HEADER_ELEMENT);
			this.logfile.WriteEndElement();
			// The samples element is left open on purpose, and CloseLogfile's second
			// WriteEndElement closes it.
			this.logfile.WriteStartElement(SAMPLES_ELEMENT);

			this.filename = filename;
		}

		/// <summary>
		/// Same layout as the constructor, but SOURCEFILE_NAME and filename are left unchanged.
		/// Reopening the same path overwrites everything saved before.
		/// </summary>
		private void OpenWriter(string filename)
		{
			this.logfile = new XmlTextWriter(filename, null);
			//pretty print the output file
			this.logfile.Formatting = Formatting.Indented;
			// use indentation of 2 characters
			this.logfile.Indentation = 2;

			this.logfile.WriteStartDocument();

			this.logfile.WriteStartElement(MONITOR_SESSION_NODE);
			this.logfile.WriteStartElement(HEADER_ELEMENT);
			this.logfile.WriteEndElement();
			this.logfile.WriteStartElement(SAMPLES_ELEMENT);
		}

		protected override void CleanUp()
		{
			if (this.logfile != null)
			{
				this.logfile.Flush();
				this.logfile.Close();
			}
		}

		public override void AddHeaderInfo(string itemName, string itemValue)
		{
			// The header element is closed when the file opens, so header items are comments
			// in the samples.
			logfile.WriteStartElement(COMMENTS_NODE);
			logfile.WriteAttributeString(NAME_ATTRIBUTE, itemName);
			logfile.WriteString(itemValue);
			logfile.WriteEndElement();
		}

		public override void AddECUInformation(IDictionary<int, int> ecuInfo)
		{
			// This writes the auto detect type first, then a manual element with one ECU entry per
			// pair. The value is written as the bus address attribute and the key as the text.
			logfile.WriteStartElement(EXTERNALECUINFO_NODE);
			logfile.WriteStartElement(DETECTTYPE_NODE);
			logfile.WriteString(DETECT_TYPE_AUTO);
			logfile.WriteEndElement();
			logfile.WriteStartElement(DETECT_TYPE_MANUAL);
			foreach (KeyValuePair<int, int> kvp in ecuInfo)
			{
				logfile.WriteStartElement(ECUID_ELEMENT);
				logfile.WriteAttributeString(ECUBUSADDRESS_ATTRIBUTE, kvp.Value.ToString());

				logfile.WriteString(kvp.Key.ToString());
				logfile.WriteEndElement();
			}
			logfile.WriteEndElement();
			logfile.WriteEndElement();
		}

		/// <summary>
		/// Add a new monitor sample to the log file.
		/// </summary>
		/// <param name="ecuId">The id of the ecu that the parameter is on.  Not used in mon file format</param>
		/// <param name="timestamp">The time of the sample</param>
		/// <param name="parameterId">The ID of the monitored parameter</param>
		/// <param name="value">The value of the monitored parameter</param>
		/// <param name="sourceAddress">The source address of the ECU that this value came from</param>
		public override void AddSample(int ecuId, int parameterId, object value, DateTime timestamp, int sourceAddress)
		{
			// A failed write is swallowed here so that sampling keeps going.
			try
			{
				logfile.WriteStartElement(SAMPLE_ELEMENT);
				logfile.WriteAttributeString(PARAMETERID_ATTRIBUTE, parameterId.ToString());
				logfile.WriteAttributeString(TIMESTAMP_ATTRIBUTE, Utilities.instance.GetTimestampString(timestamp));
				logfile.WriteAttributeString(SOURCEADDRESS_ATTRIBUTE, sourceAddress.ToString());

				if (value != null)
					logfile.WriteAttributeString(PARAMETERVALUE_ATTRIBUTE, value.ToString());
				logfile.WriteEndElement();

				// Save any unsaved data in the log file to disk
				// every time a 5 minutes or execution time
				// transpires. This is a stopgap solution to
				// save log files when a plot stops unexpectedly.
				// It was decided to use a timer as some of our
				// monitor group save a sample every seconds.
				// Calling logfile.Flush() could affect performance
				if (timerStopwatch.ElapsedMilliseconds > 300000)
				{
					// Flushing at most once every 300000 ms (5 minutes) limits disk writes while
					// still saving data if monitoring stops unexpectedly.
					this.logfile.Flush();

					timerStopwatch.Reset();
					timerStopwatch.Start();
				}
			}
			catch (Exception ex)
			{
				// check the remaining disk space after each write
				// using a timer every 15 minutes.
				// If there is less than 10MB of disk space left,
				// raise the low disk space event.
				if (timerStopwatch.ElapsedMilliseconds > 900000)
				{
					// Disk space is checked only after a write has failed, and at most once every
					// 900000 ms (15 minutes).
					foreach (DriveInfo drive in DriveInfo.GetDrives())
					{
						// The drive name is compared with the path root of SaveFilename, so a
						// relative path or a UNC path will not match any drive and no event is
						// raised.
						if (drive.IsReady && drive.Name == Path.GetPathRoot(SaveFilename))
						{
							// 10000000 bytes is about 10 MB.
							if (drive.AvailableFreeSpace < 10000000)
							{
								// Raise Low Disk Space warning event
								if ((lowDiskSpaceHandler != null))
								{
									//raise an event and pass the LowDiskSpace Event Args
									lowDiskSpaceHandler(this, new EventArgs());
								}
							}

							// Only the drive holding the log is checked.
							break;
						}
					}

					timerStopwatch.Reset();
					timerStopwatch.Start();
				}
			}
		}
	
		public override void AddLoggingResumedNotification(DateTime lastPausedTime, TimeSpan pauseDuration)
		{
			// Pause, removal and event records swallow write errors and do no disk-space check.
			try
			{
				logfile.WriteStartElement(PAUSE_ELEMENT);
				logfile.WriteAttributeString(TIMESTAMP_ATTRIBUTE, Utilities.instance.GetTimestampString(lastPausedTime));
				// Written with TimeSpan.ToString, for example 00:01:30 for 90 seconds.
				logfile.WriteAttributeString(DURATION_ATTRIBUTE, pauseDuration.ToString());

				logfile.WriteEndElement();
			}
			catch(Exception){}
		}

		/// <summary>
		/// This method adds records of parameters that are removed from a Monitor session
		/// </summary>
		/// <param name="timestamp">Point in time</param>
		/// <param name="parameterId">Id of the parameter we are removing from a monitor session</param>
		public override void AddParameterRemovedNotification(DateTime timestamp, int parameterId, int sourceAddress)
		{
			try
			{
				logfile.WriteStartElement(REMOVEDPARAMETER_ELEMENT);
				logfile.WriteAttributeString(PARAMETERID_ATTRIBUTE, Convert.ToString(parameterId));
				logfile.WriteAttributeString(SOURCEADDRESS_ATTRIBUTE, sourceAddress.ToString());
				logfile.WriteAttributeString(TIMESTAMP_ATTRIBUTE, Utilities.instance.GetTimestampString(timestamp));
				logfile.WriteEndElement();
			}
			catch (Exception){}
		}

		public override void AddEvent(int eventId, DateTime timestamp, string description)
		{
			try
			{
				logfile.WriteStartElement(EVENT_ELEMENT);
				logfile.WriteAttributeString(EVENTID_ATTRIBUTE, eventId.ToString());
				logfile.WriteAttributeString(EVENTTIMESTAMP_ATTRIBUTE, Utilities.instance.GetTimestampString(timestamp));
				logfile.WriteAttributeString(EVENTDESCRIPTION_ATTRIBUTE, description);
				logfile.WriteEndElement();
			}
			catch(Exception){}
		}

		/// <summary>
		/// Signal to the log file that we are finished collecting data and that the end tags
		/// should be written to the file and closed.
		/// </summary>
		public override void Save()
		{
			lock (objLock)
			{
				CloseLogfile();
			}
		}

		/// <summary>
		/// Save the log file to the specified file name and location.
		/// </summary>
		/// <param name="outputFileName">The name of the file to save to</param>
		public override void SaveTo(string outputFileName)
		{
			lock (objLock)
			{
				//Resume logging after logfile is saved.
				if (CloseLogfile())
				{
					try
					{
						// File.Copy throws if outputFileName already exists.
						if (File.Exists(filename)) File.Copy(filename, outputFileName);
					}
					finally
					{
						// Logging resumes into a fresh document at the same path, so samples written
						// before the save remain only in the copy.
						OpenWriter(filename);
					}
				}
			}
		}

		private bool CloseLogfile()
		{
			//Make sure that all necessary tags are closed
			logfile.WriteEndElement();
			// The two end elements close samples and then the session. Calling this twice on the
			// same writer throws, because the writer is already closed.
			logfile.WriteEndElement();
			logfile.WriteEndDocument();
			logfile.Flush();
			logfile.Close();

			return true;
		}
	}
}

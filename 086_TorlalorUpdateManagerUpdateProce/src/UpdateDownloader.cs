/*
 * Downloads every file of an update on a background thread, resuming partly downloaded files from
 * their current length on disk, and reports progress, transfer rate and the final result through
 * named events. StartDownload starts a thread running Download, which counts the bytes already on
 * disk, checks free space and creates directories. It then calls DownloadFiles, which calls
 * DownloadFile for each file; that in turn uses CheckExistingFileInfo, PerformDownload and
 * PerformDownloadLoop, and finally ValidateDownload turns hash checks into an error code. Pause
 * and Resume toggle _paused together with a ManualResetEvent that the download thread waits on
 * before each file and before each reconnect. Most failures end in a Downloaded event that carries
 * false and an error code, rather than an exception leaving the thread. Virtual factory methods
 * create the file, drive, directory, stream and network objects, so subclasses can replace them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;

using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.FCL_Wrappers;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.Utilities;

namespace Torlalor.UpdateManager.UpdateProcess
{
	/// <summary>
	/// Summary description for UpdateDownloader.
	/// </summary>
	internal class UpdateDownloader : EventPublisher<UpdateDownloader.EventName>, IUpdateDownloader
	{
		/// <summary>
		/// Keys under which the EventPublisher base stores subscribers; each public event below
		/// registers under one of them. NONE is not used by any event in this class.
		/// </summary>
		internal enum EventName
		{
			NONE,
			Downloading,
			DownloadProgressUpdated,
			DownloadRateUpdated,
			DownloadPaused,
			DownloadResumed,
			Downloaded,
			ErrorOccurred,
			DownloadSizeCalculated
		};
		/// <summary>
		/// Window size of the moving average in UpdateRate: the last 10 rate samples are averaged,
		/// so one slow sample shifts the reported rate by only a tenth of its difference.
		/// </summary>
		internal const int NumRatesToWeigh = 10;

		protected Update _update;
		/// <summary>
		/// Running byte total across all files of the update; ComputeBytesAlreadyDownloaded seeds
		/// it, PerformDownloadLoop adds each chunk, and UpdateProgress uses it as the numerator of
		/// the progress fraction.
		/// </summary>
		protected long _bytesDownloaded;
		protected Thread _downloadThread;
		/// <summary>
		/// True from StartDownload until Download returns or Cancel finishes; while it is set,
		/// StartDownload refuses to start a second thread.
		/// </summary>
		protected bool _downloading;
		protected bool _paused;
		protected bool _pausedBySystemStandby;
		protected bool _autoresume;
		/// <summary>
		/// Time of the last rate sample; when null, the next UpdateRate call only records a
		/// baseline and computes no rate.
		/// </summary>
		protected DateTime? _previousRateUpdateTime;
		/// <summary>
		/// Bytes written since the last rate sample; UpdateRate divides it by the elapsed time and
		/// then resets it to zero.
		/// </summary>
		protected long _bytesDownloadedSinceLastRateUpdate;
		/// <summary>
		/// Holds at most NumRatesToWeigh recent rates, in bytes per second, with the oldest first.
		/// </summary>
		protected Queue<double> _rates;
		// set when a file download has already reported a failed Downloaded event
		private bool _fileDownloadFailed;
		// do not fire update events and wait event handler until this is signaled.
		protected ManualResetEvent _pauseWaitEvent;

		#region public interface
		/// <summary>
		/// Starts idle and unpaused; no thread exists until StartDownload.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UpdateDownloader(Update update)
		{
			this._update = update;
			this._bytesDownloaded = 0;
			this._downloadThread = null;
			this._downloading = false;
			this._paused = false;
			this._pausedBySystemStandby = false;
			this._autoresume = false;
			this._previousRateUpdateTime = null;
			this._bytesDownloadedSinceLastRateUpdate = 0;
			this._rates = new Queue<double>(NumRatesToWeigh);
			// Created signaled, so the WaitOne calls on the download thread pass straight through
			// until Pause resets the event.
			this._pauseWaitEvent = new ManualResetEvent(true);
		}

		#region Properties

		public Update Update
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _update; }
		}
		#endregion

		#region Event Subscribers

		/// <summary>
		/// Each accessor passes the handler to the base class under its EventName key, so FireEvent
		/// with that key reaches it.
		/// </summary>
		public event EventHandler<UpdateEventArgs> Downloading
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add { AddEventSubscriber(EventName.Downloading, value); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove { RemoveEventSubscriber(EventName.Downloading, value); }
		}

		public event EventHandler<UpdateDownloadProgressUpdatedEventArgs> DownloadProgressUpdated
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add { AddEventSubscriber(EventName.DownloadProgressUpdated, value); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove { RemoveEventSubscriber(EventName.DownloadProgressUpdated, value); }
		}

		public event EventHandler<UpdateDownloadRateUpdatedEventArgs> DownloadRateUpdated
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add { AddEventSubscriber(EventName.DownloadRateUpdated, value); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove { RemoveEventSubscriber(EventName.DownloadRateUpdated, value); }
		}

		public event EventHandler<UpdateEventArgs> DownloadPaused
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add { AddEventSubscriber(EventName.DownloadPaused, value); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove { RemoveEventSubscriber(EventName.DownloadPaused, value); }
		}

		public event EventHandler<UpdateEventArgs> DownloadResumed
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add { AddEventSubscriber(EventName.DownloadResumed, value); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove { RemoveEventSubscriber(EventName.DownloadResumed, value); }
		}

		public event EventHandler<UpdateStatusEventArgs> Downloaded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add { AddEventSubscriber(EventName.Downloaded, value); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove { RemoveEventSubscriber(EventName.Downloaded, value); }
		}

		public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add { AddEventSubscriber(EventName.ErrorOccurred, value); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove { RemoveEventSubscriber(EventName.ErrorOccurred, value); }
		}

		public event EventHandler<DownloadSizeCalculatedEventArgs> DownloadSizeCalculated
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add { AddEventSubscriber(EventName.DownloadSizeCalculated, value); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove { RemoveEventSubscriber(EventName.DownloadSizeCalculated, value); }
		}

		#endregion
		#endregion

		/// <summary>
		/// Only sets up the thread and starts it; all work and all error reporting happen on that
		/// thread, so the caller learns the outcome only from Downloaded. The paused argument is
		/// applied inside Download after its pre-checks.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StartDownload(bool paused)
		{
			if (_downloading)
			{
				throw new InvalidOperationException("The file is already being downloaded.");
			}
			UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(3542) + _update.Name);
			// Set before the thread starts, so a second immediate call throws even before Download
			// begins running.
			_downloading = true;
			_downloadThread = new Thread(Download);
			_downloadThread.Name = "UpdateDownloader: " + _update.Name;
			// A background thread does not keep the process alive, and BelowNormal priority yields
			// the CPU to foreground work.
			_downloadThread.IsBackground = true;
			_downloadThread.Priority = ThreadPriority.BelowNormal;
			_downloadThread.Start(paused);
		}

		/// <summary>
		/// After the event is reset, the thread blocks at its next WaitOne, before the next file or
		/// the next reconnect. PerformDownloadLoop also checks _paused before every read and leaves
		/// the transfer. Resume then continues from the file's current length. Calling Pause twice
		/// throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Pause()
		{
			if (_paused)
			{
				throw new InvalidOperationException("The download is aleady paused.");
			}
			// The reset happens before the flag is set, so by the time the loop sees _paused and
			// returns, WaitOne already blocks.
			_pauseWaitEvent.Reset();
			_paused = true;
			FireEvent(EventName.DownloadPaused, new UpdateEventArgs(this._update));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Resume()
		{
			if (!_paused)
			{
				throw new InvalidOperationException("The download is not paused.");
			}
			// DownloadResumed is fired while the thread is still blocked; only the Set below
			// releases it.
			FireEvent(EventName.DownloadResumed, new UpdateEventArgs(this._update));
			_paused = false;
			// Releases the WaitOne in DownloadFiles or PerformDownload.
			_pauseWaitEvent.Set();
		}

		/// <summary>
		/// Aborts and joins the thread, then deletes every existing file of the update and the
		/// update's directory, unless that directory equals the shared download directory. A
		/// failure while deleting is logged and rethrown as ErrorException with code 2999;
		/// _downloading is cleared either way.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Cancel()
		{
			if (_downloadThread != null)
			{
				_downloadThread.Abort();
				// Join waits for the abort to unwind, including the using block that disposes the
				// destination stream, before the files are deleted.
				_downloadThread.Join();
			}

			try
			{
				// Delete the files on the disk
				foreach (FileInformation file in _update.Files)
				{
					IFileInfo fileInfo = GetFileInfo(Path.Combine(_update.LocalDirectory, file.FileName));
					if (fileInfo.Exists)
						DeleteFile(fileInfo.FullName);
				}

				IDirectoryInfo localDirectory = GetDirectoryInfo(_update.LocalDirectory);
				// Directory.Delete without the recursive flag needs an empty directory; the loop
				// above removes the update's files first, and any other leftover content makes it
				// throw into the catch below.
				if (!(Equals(localDirectory.FullName, UpdateManagerConstants.DownloadDirectory)) && localDirectory.Exists)
					DeleteDirectory(localDirectory.FullName);
			}
			catch (Exception ex)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(3720) + _update.Name);
				UpdateProcessManager.Logger.TryLog(this, ex);
				throw new ErrorException((DownloadManagerError)2999, ex);
			}
			finally
			{
				_downloading = false;
			}
		}

		/// <summary>
		/// These factories are the only places where real file, drive, directory, network and
		/// stream objects are created here; overriding them swaps all of that access at once.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual IFileInfo GetFileInfo(string filename)
		{
			return new FileInfoWrapper(filename);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual IDriveInfo GetDriveInfo(string path)
		{
			return new DriveInfoWrapper(path);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual IDirectoryInfo GetDirectoryInfo(string path)
		{
			return new DirectoryInfoWrapper(path);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual ICommunicationProvider GetCommunicationProvider()
		{
			return new CommunicationProvider();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual Stream GetFileStream(string filename, FileMode fileMode, FileAccess fileAccess, FileShare fileShare)
		{
			return new FileStream(filename, fileMode, fileAccess, fileShare);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void DeleteFile(string destinationFilename)
		{
			File.Delete(destinationFilename);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void DeleteDirectory(string directoryName)
		{
			Directory.Delete(directoryName);
		}

		/// <summary>
		/// Besides the base cleanup, aborts the download thread and drops the reference; unlike
		/// Cancel, it neither joins the thread nor deletes files.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Cleanup()
		{
			base.Cleanup();

			if (_downloadThread != null)
			{
				_downloadThread.Abort();
				_downloadThread = null;
			}
		}

		// thread entry point
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void Download(object args)
		{
			// The stages run in order: count the bytes on disk, check free space, create
			// directories, apply the initial pause, then download. A failed stage sets
			// networkFailure so that the later stages are skipped.
			bool paused = (bool)args;
			_downloading = true;
			FireEvent(EventName.Downloading, new UpdateEventArgs(this._update));

			// Despite its name, any failed stage sets this flag, including disk and permission
			// failures.
			bool networkFailure = false;
			// compute the bytes already downloaded, then start the download
			try
			{
				_bytesDownloaded = ComputeBytesAlreadyDownloaded(_update);
				// Reports the total already on disk as the first size increment;
				// PerformDownloadLoop later reports each chunk's count through the same event.
				FireEvent(EventName.DownloadSizeCalculated, new DownloadSizeCalculatedEventArgs(_bytesDownloaded, 0));
			}
			catch (SecurityException ex)
			{
				UpdateProcessManager.Logger.TryLog(this, ex);
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(3752));
				FireEvent(EventName.Downloaded, new UpdateStatusEventArgs(_update, false, 2999));
				networkFailure = true;
			}
			catch (UnauthorizedAccessException ex)
			{
				UpdateProcessManager.Logger.TryLog(this, ex);
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(3784));
				FireEvent(EventName.Downloaded, new UpdateStatusEventArgs(_update, false, 2004));
				networkFailure = true;
			}
			catch (IOException ex)
			{
				// For IOException and other exceptions the failure is only logged: no Downloaded
				// event is fired from these two branches.
				UpdateProcessManager.Logger.TryLog(this, ex);
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(3816));
				networkFailure = true;
			}
			catch (Exception ex)
			{
				UpdateProcessManager.Logger.TryLog(this, ex);
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(3816));
				networkFailure = true;
			}

			if (!networkFailure)
			{
				try
				{
					// Example: Size 100,000,000 and 40,000,000 already on disk means at least
					// 60,000,000 bytes must be free on the drive that holds
					// UpdateManagerConstants.DownloadDirectory, or code 2001 is reported.
					if (GetDriveInfo(UpdateManagerConstants.DownloadDirectory).AvailableFreeSpace < (_update.Size - _bytesDownloaded))
					{
						FireEvent(EventName.Downloaded, new UpdateStatusEventArgs(_update, false, 2001));
						networkFailure = true;
					}
				}
				catch (IOException ex)
				{
					UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(3848));
					UpdateProcessManager.Logger.TryLog(this, ex);
					FireEvent(EventName.Downloaded, new UpdateStatusEventArgs(_update, false, 2000));
					networkFailure = true;
				}
			}

			if (!networkFailure)
			{
				InitializeDownloadDirectories(_update);
				_paused = paused;

				// The initial pause is applied only here, so the checks above always run; if
				// paused, DownloadFiles blocks at its first WaitOne until Resume.
				if (paused)
					_pauseWaitEvent.Reset();
				else
					_pauseWaitEvent.Set();
				// Sets the baseline, so the first UpdateRate call computes a real rate instead of
				// only seeding the time.
				_previousRateUpdateTime = DateTime.Now;
				DownloadFiles();
			}

			// Reached on every normal return of the thread, whether it succeeded or failed.
			_downloading = false;
		}

		/// <summary>
		/// Downloads the files in order and waits at the pause event before each one. It stops at
		/// the first file whose DownloadFile has already fired a failed Downloaded. Once every file
		/// is done, it validates them and fires Downloaded with success or the chosen error code.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void DownloadFiles()
		{
			try
			{
				// Reset on each run, so a failure from an earlier run does not stop this one.
				_fileDownloadFailed = false;
				for (int i = 0;i < _update.Files.Count;i++)
				{
					_pauseWaitEvent.WaitOne();
					DownloadFile(_update.Files[i].Location, Path.Combine(_update.LocalDirectory, _update.Files[i].FileName),
						_update.Files[i].Size);
					// DownloadFile fires Downloaded itself on failure; returning here keeps
					// validation from firing a second one. An IOException in DownloadFile sets no
					// flag, so the loop goes on and validation reports that file.
					if (_fileDownloadFailed)
						return;
				}

				// Returns { 0 } when every file passes; otherwise it returns one code per file, in
				// the order of Files.
				int[] results = ValidateDownload(_update);

				// if all files succeed, return with no error
				if (results.Length == 1 && results[0] == 0)
				{
					FireEvent(EventName.Downloaded, new UpdateStatusEventArgs(_update, true, 0));
				}
				else
				{
					// make sure primary file failure is reported first
					int errorNum = results[_update.Files.IndexOf(_update.PrimaryFile)];
					if (errorNum == 0)
					{
						foreach (int result in results)
						{
							if (result != 0)
							{
								errorNum = result;
								break;
							}
						}
					}
					FireEvent(EventName.Downloaded, new UpdateStatusEventArgs(_update, false, errorNum));
				}
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch (Exception ex)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(3880) + _update.Name +
					@", exiting: ");
				UpdateProcessManager.Logger.TryLog(this, ex);
				int errorNumber;
				if (ex is ErrorException)
				{
					ErrorException errorException = ex as ErrorException;
					// Error number 3026 is reported as 2509 without an ErrorOccurred event; any
					// other ErrorException raises ErrorOccurred and keeps its own number, and any
					// other exception becomes 2999.
					if (errorException.ErrorNumber == 3026)
					{
						errorNumber = 2509;
					}
					else
					{
						FireEvent(EventName.ErrorOccurred, new ErrorOccurredEventArgs(errorException));
						errorNumber = errorException.ErrorNumber;
					}
				}
				else
				{
					errorNumber = 2999;
				}
				FireEvent(EventName.Downloaded, new UpdateStatusEventArgs(_update, false, errorNumber));
			}
		}

		/// <summary>
		/// Downloads a file from a URL to a location on disk. If the destination file already exists
		/// and is out of date, it is deleted and downloaded again.
		/// </summary>
		/// <param name="url">The URL of the file to be downloaded.</param>
		/// <param name="destinationFilename">The location to which the file should be written.</param>
		/// <param name="fileSize">The expected size of the file.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void DownloadFile(string url, string destinationFilename, long fileSize)
		{
			// check for invalid parameters
			if (url == null)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(3912));
				throw new ArgumentNullException("url");
			}
			if (destinationFilename == null)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(3954));
				throw new ArgumentNullException("destinationFilename");
			}
			// These checks sit outside the try below, so they escape to the catch in DownloadFiles
			// and are reported there as 2999; for example, a file listed with size 0 fails this
			// way.
			if (fileSize <= 0)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4028));
				throw new ArgumentOutOfRangeException("fileSize");
			}

			try
			{
				// check whether the file needs to be downloaded
				if (CheckExistingFileInfo(url, destinationFilename, fileSize))
				{
					// A stale local copy is deleted, and the total is recounted from disk so that
					// its bytes are not counted twice. Example: 70,000,000 bytes on disk, of which
					// 30,000,000 are the stale file, recounts to 40,000,000.
					DeleteFile(destinationFilename);
					_bytesDownloaded = ComputeBytesAlreadyDownloaded(_update);
				}
				// PerformDownload appends from the file's current length, so after the deletion
				// above it starts at offset zero.
				PerformDownload(url, destinationFilename, fileSize);
			}
			catch (IOException ex)
			{
				// Only logged: no flag is set and no event is fired, so DownloadFiles moves on to
				// the next file.
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4080) + _update.Name);
				UpdateProcessManager.Logger.TryLog(this, ex);
			}
			catch (Errors.WebErrorException ex)
			{
				// When the exception is also an ErrorException, its number is reported together
				// with an ErrorOccurred event; otherwise the generic 2999 is used.
				ErrorException e = ex as ErrorException;
				int errorNumber;
				if (e != null)
				{
					FireEvent(EventName.ErrorOccurred, new ErrorOccurredEventArgs(e));
					errorNumber = e.ErrorNumber;

				}
				else
				{
					errorNumber = 2999;
				}

				_fileDownloadFailed = true;
				FireEvent(EventName.Downloaded, new UpdateStatusEventArgs(_update, false, errorNumber));
			}
			catch (Exception ex)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4080) + _update.Name);
				UpdateProcessManager.Logger.TryLog(this, ex);
				int errorType = 3010; // FILE_GENERIC_FAILURE
				// Tells DownloadFiles to stop after this file, because the failed Downloaded has
				// already been fired here.
				_fileDownloadFailed = true;
				FireEvent(EventName.Downloaded, new UpdateStatusEventArgs(_update, false, errorType));
			}
		}

		/// <summary>
		/// Downloads a file from a URL to a location on disk.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void PerformDownload(string url, string destinationFilename, long fileSize)
		{
			// check for invalid parameters
			if (url == null)
				throw new ArgumentNullException("url");
			if (destinationFilename == null)
				throw new ArgumentNullException("destinationFilename");
			if (fileSize <= 0)
				throw new ArgumentOutOfRangeException("fileSize");


			Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(4112) + url + " to " +
				destinationFilename);

			// Each pass of the loop waits at the pause event, takes the start offset from the
			// local file's length, opens the source and appends to the destination. It repeats
			// while PerformDownloadLoop reports an incomplete read, which happens after a pause.
			// It ends once the read reaches the end of the source or the file already reaches
			// fileSize.
			ICommunicationProvider communicationProvider = GetCommunicationProvider();
			bool continueDownload = true;
			while (continueDownload)
			{
				// On a pass after a pause, this blocks until Resume sets the event.
				_pauseWaitEvent.WaitOne();
				// check the starting location
				long startLocation = GetStartLocation(destinationFilename);

				// download the file if needed
				if (startLocation < fileSize)
				{
					// Example: a 1,000,000-byte file with 250,000 bytes on disk asks the source
					// for data from offset 250,000 and appends it; with 1,000,000 or more bytes on
					// disk the else branch ends the loop without a request.
					IHttpWebResponse response = null;
					Stream sourceStream = null;

					try
					{
						// get response from server
						if (_update.IsOnNetworkDrive)
						{
							// For an update on a network drive, url is a file path that is opened
							// directly instead of being fetched over HTTP.
							sourceStream = GetFileStream(url, FileMode.Open, FileAccess.Read, FileShare.None);
						}
						else
						{
							// The start offset is passed to the provider, so the server is asked
							// only for the rest of the file.
							response = communicationProvider.GetWebResponse(url, (int)startLocation);
							sourceStream = response.GetResponseStream();
						}
						// Append mode puts the new bytes after those already on disk, and
						// FileShare.None keeps other writers out during the transfer.
						using (Stream destinationStream = GetFileStream(destinationFilename, FileMode.Append, FileAccess.Write, FileShare.None))
						{
							// perform the main transfer loop
							bool sourceReadComplete = PerformDownloadLoop(sourceStream, destinationStream);
							// if we have a read failure, we need to try to reconnect and continue
							continueDownload = !sourceReadComplete;
						}
					}
					catch
					{
						// The streams are closed and set to null, so the finally block does not
						// close them a second time.
						if (sourceStream != null)
						{
							sourceStream.Close();
							sourceStream = null;
						}
						if (response != null)
						{
							response.Close();
							response = null;
						}
						// A failure while paused counts as the pause cutting the transfer short:
						// the loop goes round and waits at the pause event. Any other failure goes
						// on to DownloadFile.
						if (_paused)
						{
							continue;
						}
						else
						{
							throw;
						}
					}
					finally
					{
						if (sourceStream != null)
						{
							sourceStream.Close();
						}
						if (response != null)
						{
							response.Close();
						}
					}
				}
				else // file already downloaded
				{
					// The file on disk already has at least the expected number of bytes.
					continueDownload = false;
				}

			}
		}

		/// <summary>
		/// Reads from sourceStream and writes to destinationStream, repeatedly updating the total downloaded bytes and rate
		/// and periodically updating the progress.
		/// </summary>
		/// <param name="sourceStream">The stream to read from</param>
		/// <param name="destinationStream">The stream to write to</param>
		/// <remarks>This represents the main transfer loop of PerformDownload. It is broken out here
		/// into a function so it can be better unit tested.</remarks> 
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual bool PerformDownloadLoop(Stream sourceStream, Stream destinationStream)
		{
			if (sourceStream == null)
				throw new ArgumentNullException("sourceStream");
			if (destinationStream == null)
				throw new ArgumentNullException("destinationStream");

			// Returns true only when Read returns 0, meaning the source is finished, and false
			// when _paused is seen before a read. An IOException or WebException from Read becomes
			// ErrorException 2003; other read errors and all write errors are rethrown.
			bool wasSourceReadComplete = false;
			// write to disk
			byte[] buffer = new byte[16384]; // 16K buffer
			// With MinValue, the first chunk always passes the 200 ms check in UpdateProgress, so
			// progress is reported at once.
			DateTime lastProgressUpdateTime = DateTime.MinValue;
			while (true)
			{
				// Checked only between reads, so a pause takes effect after the current Read
				// returns.
				if (_paused)
				{
					wasSourceReadComplete = false;
					break;
				}
				int count = 0;
				try
				{
					count = sourceStream.Read(buffer, 0, 16384);
				}
				catch (Exception ex)
				{
					if (ex is System.IO.IOException || ex is System.Net.WebException)
					{
						// we apparently failed to connect, retry?
						UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4220) + _update.Name);
						UpdateProcessManager.Logger.TryLog(this, ex);
						throw new ErrorException((DownloadManagerError)2003, ex);
					}
					throw;
				}
				// if 0 bytes read, we are done
				if (count == 0)
				{
					wasSourceReadComplete = true;
					break;
				}

				// compute the rate and update the progress
				try
				{
					// write the data to the disk
					destinationStream.Write(buffer, 0, count);

					// update running estimates
					_bytesDownloaded += count;
					_bytesDownloadedSinceLastRateUpdate += count;
					// This event carries the chunk's byte count, not the running total.
					FireEvent(EventName.DownloadSizeCalculated, new DownloadSizeCalculatedEventArgs(count, 0));
					// UpdateProgress returns a new time only when it reported, which limits
					// progress reports to one per 200 ms.
					lastProgressUpdateTime = UpdateProgress(lastProgressUpdateTime);
				}
				catch (Exception ex)
				{
					UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4252) + _update.Name);
					UpdateProcessManager.Logger.TryLog(this, ex);
					throw;
				}
			}
			return wasSourceReadComplete;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual long ComputeBytesAlreadyDownloaded(Update update)
		{
			if (update == null)
			{
				throw new ArgumentNullException("update");
			}

			// Sums the lengths of the update's files that exist. The path is built by joining
			// LocalDirectory and FileName directly, which assumes LocalDirectory ends with a
			// separator. On an exception, the failure is logged and the sum reached so far is
			// returned.
			UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4284) + _update.Name);

			long bytesDownloaded = 0;

			try
			{
				foreach (FileInformation file in update.Files)
				{
					IFileInfo fileInfo = GetFileInfo(update.LocalDirectory + file.FileName);
					if (fileInfo.Exists)
						bytesDownloaded += fileInfo.Length;
				}
			}
			catch (IOException ex)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4316) + _update.Name);
				UpdateProcessManager.Logger.TryLog(this, ex);
			}
			catch (Exception ex)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4316) + _update.Name);
				UpdateProcessManager.Logger.TryLog(this, ex);
			}

			return bytesDownloaded;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void InitializeDownloadDirectories(Update update)
		{
			if (update == null)
			{
				throw  new ArgumentNullException("update");
			}

			try
			{
				// Creates the parent directory of each file, which also covers files in
				// subfolders. An IOException becomes ErrorException 2004 without the inner
				// exception; other exceptions pass through unchanged.
				foreach (FileInformation file in update.Files)
				{
					IFileInfo fileInfo = GetFileInfo(update.LocalDirectory + file.FileName);
					IDirectoryInfo dirInfo = GetDirectoryInfo(fileInfo.DirectoryName);
					if (!dirInfo.Exists)
						dirInfo.Create();
				}
			}
			catch (IOException ex)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4348) + _update.Name);
				UpdateProcessManager.Logger.TryLog(this, ex);
				throw new ErrorException((DownloadManagerError)2004);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual DateTime UpdateProgress(DateTime lastUpdateTime)
		{
			// Example: 25,000,000 of 100,000,000 bytes gives a progress of 0.25. The rate is
			// sampled on the same 200 ms schedule even while paused; only the events are
			// suppressed.
			DateTime now = DateTime.Now;

			if (now >= lastUpdateTime + TimeSpan.FromMilliseconds(200))
			{
				if (!_paused)
				{
					FireEvent(EventName.DownloadProgressUpdated, new UpdateDownloadProgressUpdatedEventArgs(_update, ((float)_bytesDownloaded) / _update.Size));
				}
				UpdateRate();
				return now;
			}
			else
			{
				return lastUpdateTime;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void UpdateRate()
		{
			// With no previous sample, this call only sets the baseline and clears the byte
			// counter.
			if (_previousRateUpdateTime == null)
			{
				_previousRateUpdateTime = DateTime.Now;
				_bytesDownloadedSinceLastRateUpdate = 0;
				return;
			}

			DateTime now = DateTime.Now;
			DateTime prev = this._previousRateUpdateTime.Value;
			TimeSpan timeDiff = now - prev;
			// A gap over 2000 ms, as after a pause or a stall, discards the sample and restarts
			// timing, so a long wait does not enter a tiny rate into the average.
			if (timeDiff.TotalMilliseconds > 2000)
			{
				this._previousRateUpdateTime = now;
				_bytesDownloadedSinceLastRateUpdate = 0;		
				return;
			}

			// Example: 3,276,800 bytes over 0.4 seconds gives 8,192,000 bytes per second.
			double rate = ((double)this._bytesDownloadedSinceLastRateUpdate) / timeDiff.TotalSeconds;
			this._previousRateUpdateTime = now;
			this._bytesDownloadedSinceLastRateUpdate = 0;

			// add this value to the list and drop the oldest if necessary
			if (_rates.Count == NumRatesToWeigh)
			{
				_rates.Dequeue();
			}
			_rates.Enqueue(rate);

			// compute the average
			double sumRates = 0;
			foreach (double r in _rates)
			{
				sumRates += r;
			}
			// The average covers only the samples present, so the first value equals the first
			// sample alone.
			double averageRate = sumRates / _rates.Count;
			if (!_paused)
			{
				FireEvent(EventName.DownloadRateUpdated, new UpdateDownloadRateUpdatedEventArgs(_update, averageRate));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual long GetStartLocation(string destinationFilename)
		{
			if (destinationFilename == null)
			{
				throw new ArgumentNullException("destinationFilename");
			}

			// The local file's length is the resume offset; a missing file starts at 0.
			IFileInfo fileInfo = GetFileInfo(destinationFilename);
			if (fileInfo.Exists)
			{
				return fileInfo.Length;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// This checks whether a local file for the specified url exists and is out of date,
		/// meaning the remote file was modified after the local file was created or is smaller
		/// than the local file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual bool CheckExistingFileInfo(string url, string destinationFilename,
			long expectedSize)
		{
			if (url == null)
			{
				throw new ArgumentNullException("url");
			}
			if (destinationFilename == null)
			{
				throw new ArgumentNullException("destinationFilename");
			}

			// A missing local file returns false, since there is nothing to replace. Otherwise the
			// file is stale if the remote copy was modified at or after the local creation time,
			// or if the remote copy is smaller. Example: remote modified an hour before the local
			// file was created, remote 500 bytes, local 800 bytes, gives true.
			IFileInfo localFileInfo = GetFileInfo(destinationFilename);
			if (localFileInfo.Exists)
			{
				DateTime remoteLastModified;
				long remoteContentLength = 0;

				// get the file info for the remote file
				if (_update.IsOnNetworkDrive)
				{
					remoteLastModified = GetFileInfo(url).LastWriteTime;
					remoteContentLength = GetFileInfo(url).Length;
				}
				else
				{
					// This is a separate request without an offset, used only for the remote
					// metadata; the response is disposed before any comparison.
					using (IHttpWebResponse httpWebResponse = GetCommunicationProvider().GetWebResponse(url))
					{
						remoteLastModified = httpWebResponse.LastModified;
						remoteContentLength = httpWebResponse.ContentLength;
					}
				}

				if (remoteLastModified >= localFileInfo.CreationTime)
				{
					return true;
				}
				else
				{
					if (remoteContentLength < localFileInfo.Length)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Validate an update, using MD5 or SHA hash if present.
		/// </summary>
		/// <param name="update">The update to validate.</param>
		/// <returns>An array of error codes associated with each file. The elements of the array are in the
		/// same order as the update.Files collection. If all files validate successfully, it returns a
		/// single zero.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual int[] ValidateDownload(Update update)
		{
			if (update == null)
			{
				throw new ArgumentNullException("update");
			}

			UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4380) + update.Name);

			// Each file uses the strongest hash it has, SHA2 before SHA1 before MD5, and a file
			// with no hash gets 2500. Example: three files where only the second has the wrong
			// size give { 0, 2507, 0 }. An update with no files returns { 0 }.
			int[] results = new int[update.Files.Count];
			bool allFilesOK = true;
			for (int i = 0; i < update.Files.Count; i++)
			{
				// perform validation using the strongest hash specified for this file
				if (update.Files[i].SHA2Hash != null)
				{
					results[i] = ValidateFileSHA2(Path.Combine(update.LocalDirectory, update.Files[i].FileName),
												  update.Files[i].Size, update.Files[i].SHA2Hash);
				}
				else if (update.Files[i].SHA1Hash != null)
				{
					results[i] = ValidateFileSHA1(Path.Combine(update.LocalDirectory, update.Files[i].FileName),
												  update.Files[i].Size, update.Files[i].SHA1Hash);
				}
				else if (update.Files[i].MD5Hash != null)
				{
					results[i] = ValidateFile(Path.Combine(update.LocalDirectory, update.Files[i].FileName),
											  update.Files[i].Size, update.Files[i].MD5Hash);
				}
				else
				{
					// a file without any hash cannot be verified
					UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4630) +
						Path.Combine(update.LocalDirectory, update.Files[i].FileName));
					results[i] = 2500;
				}

				if (results[i] != 0) allFilesOK = false;
			}

			// if all files passed, return a single zero
			if (allFilesOK) return new int[] { 0 };
			else return results;
		}

		/// <summary>
		/// Validates that a file has been downloaded properly. This means it exists and has the
		/// specified size and the specified MD5 hash.
		/// </summary>
		/// <returns>0 for success, or an error code for failure.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual int ValidateFile(string filename, long expectedSize, string expectedMD5)
		{
			if (filename == null)
			{
				throw new ArgumentNullException("filename");
			}
			if (expectedMD5 == null)
			{
				throw new ArgumentNullException("expectedMD5");
			}
			if (expectedSize <= 0)
			{
				throw new ArgumentOutOfRangeException("expectedSize");
			}

			UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4534) + filename);

			// Checks run in a fixed order: a missing file returns 2511 and nothing is deleted; a
			// wrong length deletes the file and returns 2507; a hash mismatch deletes it and
			// returns 2500. Deleting the file means the next attempt downloads it from scratch.
			// The hashes are compared as plain strings, so the generator's output format must
			// match the stored value exactly.
			IFileInfo fileInfo = GetFileInfo(filename);
			if (!fileInfo.Exists)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4566) + filename);
				return 2511;
			}
			if (fileInfo.Length != expectedSize)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4598) + filename);
				DeleteFile(filename);
				return 2507;
			}
			if (MD5Generator.DefaultInstance.GenerateMD5Hash(filename) != expectedMD5)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4630) + filename);
				DeleteFile(filename);
				return 2500;
			}

			return 0;
		}
		/// <summary>
		/// Validates that a file has been downloaded properly. This means it exists and has the
		/// specified size and the specified SHA1 hash.
		/// </summary>
		/// <returns>0 for success, or an error code for failure.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual int ValidateFileSHA1(string filename, long expectedSize,
			string expectedSHA1)
		{
			if (filename == null)
			{
				throw new ArgumentNullException("filename");
			}
			if (expectedSHA1 == null)
			{
				throw new ArgumentNullException("expectedSHA1");
			}
			if (expectedSize <= 0)
			{
				throw new ArgumentOutOfRangeException("expectedSize");
			}

			UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4534) + filename);

			// Same steps and codes as ValidateFile, with the SHA1 hash.
			IFileInfo fileInfo = GetFileInfo(filename);
			if (!fileInfo.Exists)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4566) + filename);
				return 2511;
			}
			if (fileInfo.Length != expectedSize)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4598) + filename);
				DeleteFile(filename);
				return 2507;
			}
			if (SHA1Generator.DefaultInstance.GenerateSHA1Hash(filename) != expectedSHA1)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4630) + filename);
				DeleteFile(filename);
				return 2500;
			}

			return 0;
		}

		/// <summary>
		/// Validates that a file has been downloaded properly. This means it exists and has the
		/// specified size and the specified SHA2 hash.
		/// </summary>
		/// <returns>0 for success, or an error code for failure.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual int ValidateFileSHA2(string filename, long expectedSize,
			string expectedSHA2)
		{
			if (filename == null)
			{
				throw new ArgumentNullException("filename");
			}
			if (expectedSHA2 == null)
			{
				throw new ArgumentNullException("expectedSHA2");
			}
			if (expectedSize <= 0)
			{
				throw new ArgumentOutOfRangeException("expectedSize");
			}

			UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4534) + filename);

			// Same steps and codes as ValidateFile, with the SHA2 hash; only the log message on a
			// mismatch differs.
			IFileInfo fileInfo = GetFileInfo(filename);
			if (!fileInfo.Exists)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4566) + filename);
				return 2511;
			}
			if (fileInfo.Length != expectedSize)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4598) + filename);
				DeleteFile(filename);
				return 2507;
			}
			if (SHA2Generator.DefaultInstance.GenerateSHA2Hash(filename) != expectedSHA2)
			{
				UpdateProcessManager.Logger.TryLog(this, LogMessages.GetLogMessage(4718) + filename);
				DeleteFile(filename);
				return 2500;
			}

			return 0;
		}
	}
}

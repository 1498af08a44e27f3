/*
 * Receives ISCEvents callbacks for copy, format, restore and backup jobs and for device connect
 * and disconnect, and hands each one to a handler delegate held in a public field. Code in this
 * assembly builds the sink, and the constructor leaves every delegate null and the cookie at 0.
 * That code then assigns the delegates it wants. Each interface method checks its own field and
 * calls it with the same arguments. An event whose field is still null is ignored, so only the
 * events of interest need a handler.
 */
namespace ValteVan
{
	
	
	/// <summary>
	/// With ClassInterfaceType.None no class interface is generated, so COM clients reach this
	/// object only through the interfaces it implements, here ISCEvents.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class ISCEvents_SinkHelper : ISCEvents
	{
		
		/// <summary>
		/// Each of these fields serves one event and holds the handler its matching method calls,
		/// or null to drop that event. If a field holds a combined delegate, every handler in the
		/// list runs in order.
		/// </summary>
		public ISCEvents_DeviceCopyStorageFileCompleteEventHandler m_DeviceCopyStorageFileCompleteDelegate;
		
		public ISCEvents_DeviceCopyStorageFileExistingFileFoundEventHandler m_DeviceCopyStorageFileExistingFileFoundDelegate;
		
		public ISCEvents_DeviceCopyStorageFileErrorEventHandler m_DeviceCopyStorageFileErrorDelegate;
		
		public ISCEvents_DeviceCopyStorageFileProgressEventHandler m_DeviceCopyStorageFileProgressDelegate;
		
		public ISCEvents_DeviceFormatStorageDriveCompleteEventHandler m_DeviceFormatStorageDriveCompleteDelegate;
		
		public ISCEvents_DeviceFormatStorageDriveErrorEventHandler m_DeviceFormatStorageDriveErrorDelegate;
		
		public ISCEvents_DeviceFormatStorageDriveProgressEventHandler m_DeviceFormatStorageDriveProgressDelegate;
		
		public ISCEvents_DeviceRestoreStorageCompleteEventHandler m_DeviceRestoreStorageCompleteDelegate;
		
		public ISCEvents_DeviceRestoreStorageExistingFileFoundEventHandler m_DeviceRestoreStorageExistingFileFoundDelegate;
		
		public ISCEvents_DeviceRestoreStorageErrorEventHandler m_DeviceRestoreStorageErrorDelegate;
		
		public ISCEvents_DeviceRestoreStorageProgressEventHandler m_DeviceRestoreStorageProgressDelegate;
		
		public ISCEvents_DeviceBackupStorageCompleteEventHandler m_DeviceBackupStorageCompleteDelegate;
		
		public ISCEvents_DeviceBackupStorageErrorEventHandler m_DeviceBackupStorageErrorDelegate;
		
		public ISCEvents_DeviceBackupStorageProgressEventHandler m_DeviceBackupStorageProgressDelegate;
		
		public ISCEvents_DeviceDisconnectedEventHandler m_DeviceDisconnectedDelegate;
		
		public ISCEvents_DeviceConnectedEventHandler m_DeviceConnectedDelegate;
		
		/// <summary>
		/// The sink carries this integer for its owner; the constructor sets it to 0 and no method
		/// of this class reads or changes it.
		/// </summary>
		public int m_dwCookie;
		
		/// <summary>
		/// Forwards the finished copy's job id and destination job id unchanged; with no handler
		/// the call returns without doing anything.
		/// </summary>
		public void DeviceCopyStorageFileComplete(int nJobId, int nDestinationJobId)
		{
			if ((this.m_DeviceCopyStorageFileCompleteDelegate != null))
			{
				this.m_DeviceCopyStorageFileCompleteDelegate(nJobId, nDestinationJobId);
				return;
			}
		}
		
		/// <summary>
		/// The delegate type declares RetVal and Cancel as out, so a handler must assign both, and
		/// its values flow back to the caller through the ref parameters. If no handler is set,
		/// RetVal and Cancel keep whatever the caller passed in. With a combined delegate, the last
		/// handler's assignments are the ones the caller sees.
		/// </summary>
		public void DeviceCopyStorageFileExistingFileFound(int nJobId, string bstrDestinationObject, System.DateTime srcTime, int srcSize, System.DateTime dstTime, int dstSize, ref ScOverwrite RetVal, ref bool Cancel)
		{
			if ((this.m_DeviceCopyStorageFileExistingFileFoundDelegate != null))
			{
				this.m_DeviceCopyStorageFileExistingFileFoundDelegate(nJobId, bstrDestinationObject, srcTime, srcSize, dstTime, dstSize, out RetVal, out Cancel);
				return;
			}
		}
		
		/// <summary>
		/// Cancel reaches the handler as out, as in the existing-file event. canRetry is only
		/// passed along, and this class does not act on it.
		/// </summary>
		public void DeviceCopyStorageFileError(int nJobId, ScErrorDescription Error, int ErrorCode, bool canRetry, ref bool Cancel)
		{
			if ((this.m_DeviceCopyStorageFileErrorDelegate != null))
			{
				this.m_DeviceCopyStorageFileErrorDelegate(nJobId, Error, ErrorCode, canRetry, out Cancel);
				return;
			}
		}
		
		/// <summary>
		/// nProgress is forwarded exactly as received; no range check or scaling happens here.
		/// </summary>
		public void DeviceCopyStorageFileProgress(int nJobId, string bstrSource, string bstrDestinationObject, int nProgress, ref bool Cancel)
		{
			if ((this.m_DeviceCopyStorageFileProgressDelegate != null))
			{
				this.m_DeviceCopyStorageFileProgressDelegate(nJobId, bstrSource, bstrDestinationObject, nProgress, out Cancel);
				return;
			}
		}
		
		public void DeviceFormatStorageDriveComplete(int nJobId, int Result)
		{
			if ((this.m_DeviceFormatStorageDriveCompleteDelegate != null))
			{
				this.m_DeviceFormatStorageDriveCompleteDelegate(nJobId, Result);
				return;
			}
		}
		
		/// <summary>
		/// Format errors carry no Cancel flag, so this event only informs the handler and nothing
		/// flows back.
		/// </summary>
		public void DeviceFormatStorageDriveError(int nJobId, ScErrorDescription Error, int ErrorCode)
		{
			if ((this.m_DeviceFormatStorageDriveErrorDelegate != null))
			{
				this.m_DeviceFormatStorageDriveErrorDelegate(nJobId, Error, ErrorCode);
				return;
			}
		}
		
		public void DeviceFormatStorageDriveProgress(int nJobId, ScFormatStorageProgress status, string bstrStatusInfo, int nProgress)
		{
			if ((this.m_DeviceFormatStorageDriveProgressDelegate != null))
			{
				this.m_DeviceFormatStorageDriveProgressDelegate(nJobId, status, bstrStatusInfo, nProgress);
				return;
			}
		}
		
		public void DeviceRestoreStorageComplete(int nJobId, string bstrRestoredFile, int nRestoreStatus)
		{
			if ((this.m_DeviceRestoreStorageCompleteDelegate != null))
			{
				this.m_DeviceRestoreStorageCompleteDelegate(nJobId, bstrRestoredFile, nRestoreStatus);
				return;
			}
		}
		
		/// <summary>
		/// Uses the same out-for-ref forwarding as the copy existing-file event: a set handler
		/// decides RetVal and Cancel, and without one both stay as the caller sent them.
		/// </summary>
		public void DeviceRestoreStorageExistingFileFound(int nJobId, string bstrDestinationObject, System.DateTime srcTime, int srcSize, System.DateTime dstTime, int dstSize, ref ScOverwrite RetVal, ref bool Cancel)
		{
			if ((this.m_DeviceRestoreStorageExistingFileFoundDelegate != null))
			{
				this.m_DeviceRestoreStorageExistingFileFoundDelegate(nJobId, bstrDestinationObject, srcTime, srcSize, dstTime, dstSize, out RetVal, out Cancel);
				return;
			}
		}
		
		public void DeviceRestoreStorageError(int nJobId, ScErrorDescription Error, int ErrorCode, bool canRetry, ref bool Cancel)
		{
			if ((this.m_DeviceRestoreStorageErrorDelegate != null))
			{
				this.m_DeviceRestoreStorageErrorDelegate(nJobId, Error, ErrorCode, canRetry, out Cancel);
				return;
			}
		}
		
		/// <summary>
		/// The handler may set Cancel to answer a restore progress report; an absent handler leaves
		/// Cancel as the caller supplied it.
		/// </summary>
		public void DeviceRestoreStorageProgress(int nJobId, ScRestoreProgress restoreProgress, string bstrSource, int nProgress, ref bool Cancel)
		{
			if ((this.m_DeviceRestoreStorageProgressDelegate != null))
			{
				this.m_DeviceRestoreStorageProgressDelegate(nJobId, restoreProgress, bstrSource, nProgress, out Cancel);
				return;
			}
		}
		
		public void DeviceBackupStorageComplete(int nJobId, string bstrBackupFile, int nBackupStatus)
		{
			if ((this.m_DeviceBackupStorageCompleteDelegate != null))
			{
				this.m_DeviceBackupStorageCompleteDelegate(nJobId, bstrBackupFile, nBackupStatus);
				return;
			}
		}
		
		/// <summary>
		/// The handler may set Cancel for backup errors, as it may for copy and restore errors; an
		/// absent handler leaves Cancel unchanged.
		/// </summary>
		public void DeviceBackupStorageError(int nJobId, ScErrorDescription Error, int ErrorCode, bool canRetry, ref bool Cancel)
		{
			if ((this.m_DeviceBackupStorageErrorDelegate != null))
			{
				this.m_DeviceBackupStorageErrorDelegate(nJobId, Error, ErrorCode, canRetry, out Cancel);
				return;
			}
		}
		
		public void DeviceBackupStorageProgress(int nJobId, ScBackupProgress BackupProgress, string bstrSource, int nProgress, ref bool Cancel)
		{
			if ((this.m_DeviceBackupStorageProgressDelegate != null))
			{
				this.m_DeviceBackupStorageProgressDelegate(nJobId, BackupProgress, bstrSource, nProgress, out Cancel);
				return;
			}
		}
		
		/// <summary>
		/// bstrDeviceUId is passed along as is, with no check for null or empty values.
		/// </summary>
		public void DeviceDisconnected(string bstrDeviceUId)
		{
			if ((this.m_DeviceDisconnectedDelegate != null))
			{
				this.m_DeviceDisconnectedDelegate(bstrDeviceUId);
				return;
			}
		}
		
		/// <summary>
		/// The device object goes to the handler as received, and this class keeps no reference to
		/// it.
		/// </summary>
		public void DeviceConnected(ISCDevice device)
		{
			if ((this.m_DeviceConnectedDelegate != null))
			{
				this.m_DeviceConnectedDelegate(device);
				return;
			}
		}
		
		/// <summary>
		/// Because the constructor is internal, only code in this assembly can create a sink. The
		/// null and zero assignments match the defaults the runtime already gives fields, so a new
		/// sink ignores every event until its owner assigns delegates.
		/// </summary>
		internal ISCEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_DeviceCopyStorageFileCompleteDelegate = null;
			this.m_DeviceCopyStorageFileExistingFileFoundDelegate = null;
			this.m_DeviceCopyStorageFileErrorDelegate = null;
			this.m_DeviceCopyStorageFileProgressDelegate = null;
			this.m_DeviceFormatStorageDriveCompleteDelegate = null;
			this.m_DeviceFormatStorageDriveErrorDelegate = null;
			this.m_DeviceFormatStorageDriveProgressDelegate = null;
			this.m_DeviceRestoreStorageCompleteDelegate = null;
			this.m_DeviceRestoreStorageExistingFileFoundDelegate = null;
			this.m_DeviceRestoreStorageErrorDelegate = null;
			this.m_DeviceRestoreStorageProgressDelegate = null;
			this.m_DeviceBackupStorageCompleteDelegate = null;
			this.m_DeviceBackupStorageErrorDelegate = null;
			this.m_DeviceBackupStorageProgressDelegate = null;
			this.m_DeviceDisconnectedDelegate = null;
			this.m_DeviceConnectedDelegate = null;
		}
	}
}

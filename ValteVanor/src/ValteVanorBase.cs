using System;
using ValteVan;


namespace ValteVanor
{
	/// <summary>
	/// Wraps the two connectivity application objects; either may be null if the constructor's
	/// creation failed, so callers must check before use.
	/// </summary>
	public class ValteVanorBase
	{
		public event EventHandler DeviceListChanged;

		/// <summary>
		/// The current number of device connects to the PC
		/// </summary>
		public int ConnectedDevices
		{
			get
			{
				// Counts the shared static device table, which only changes when the device list
				// is rebuilt, not on each read.
				return(FendetiaDevice.Devices().Count);
			}
		}

		public FendetiaBALApplication BALApplication
		{
			get
			{
				return(m_oFendetiaBALApp);
			}
		}

		public FendetiaApplication Application
		{
			get
			{
				return(m_oFendetiaApp);
			}
		}

		private FendetiaBALApplication m_oFendetiaBALApp = null;	
		private FendetiaApplication	  m_oFendetiaApp	   = null;		
		private int m_iReqID = 0;
		private System.Threading.ManualResetEvent m_oWaitCopy = null;


		/// <summary>
		/// C'tor - initializes the phone applications.
		/// </summary>
		public ValteVanorBase()
		{
			// Any failure leaves the remaining fields null rather than throwing, so the object is
			// always constructible.
			try
			{
				m_oFendetiaBALApp = new FendetiaBALApplication();
				// Relays the device-list event so subscribers of this class see this object as the
				// sender.
				m_oFendetiaBALApp.DeviceListChanged += new EventHandler(m_oFendetiaBALApp_DeviceListChanged);
				m_oFendetiaApp = new FendetiaApplication();
			}
			catch (Exception)
			{
				// POSS is probably not installed
			}
		}

		private void m_oFendetiaBALApp_DeviceListChanged(object sender, EventArgs e)
		{
			if (DeviceListChanged != null)
				DeviceListChanged(this, new EventArgs());
		}

	

		/// <summary>
		/// ValteVan callback
		/// </summary>
		/// <param name="RequestId"></param>
		/// <param name="From"></param>
		/// <param name="To"></param>
		/// <param name="PercentComplete"></param>
		/// <param name="Cancel"></param>
		private void AppClass_DeviceCopyStorageFileProgress(int RequestId, string
			From, string To, int PercentComplete, out bool Cancel)
		{
			Cancel = false;
		}

		/// <summary>
		/// ValteVan callback
		/// </summary>
		/// <param name="RequestId"></param>
		/// <param name="CompletionCode"></param>
		private void AppClass_DeviceCopyStorageFileComplete(int RequestId, int
			CompletionCode)
		{
			// Only the request being waited on releases the wait; completions for other request
			// ids are ignored.
			if (m_iReqID == RequestId)
			{
				// On success the id becomes -1, on error 0, so the two outcomes stay
				// distinguishable after the wait returns.
				m_iReqID = -1;
				m_oWaitCopy.Set();
			}
		}

		/// <summary>
		/// ValteVan callback
		/// </summary>
		/// <param name="RequestId"></param>
		/// <param name="ErrorDescription"></param>
		/// <param name="ErrorCode"></param>
		/// <param name="CanContinue"></param>
		/// <param name="Continue"></param>

		private void AppClass_DeviceCopyStorageFileError(int RequestId, ScErrorDescription
			ErrorDescription, int ErrorCode, bool CanContinue, out bool Continue)
		{
			// Errors always stop the copy, whatever CanContinue says.
			Continue = false;
			if(m_iReqID == RequestId)
			{
				m_iReqID = 0;
				m_oWaitCopy.Set();
			}
		}

		/// <summary>
		/// Symbiab Connect callback
		/// </summary>
		/// <param name="RequestId"></param>
		/// <param name="FileName"></param>
		/// <param name="TargetFileDateTime"></param>
		/// <param name="TargetFileSizeBytes"></param>
		/// <param name="SourceFileDateTime"></param>
		/// <param name="SourceFileSizeBytes"></param>
		/// <param name="OverwriteFile"></param>
		/// <param name="Cancel"></param>
		private void AppClass_DeviceCopyStorageFileExistingFileFound(int RequestId,
			string FileName, DateTime TargetFileDateTime, int TargetFileSizeBytes,
			DateTime SourceFileDateTime, int SourceFileSizeBytes, out ScOverwrite
			OverwriteFile, out bool Cancel)
		{
			// Existing files on the target are never overwritten, and the copy itself is not
			// cancelled.
			OverwriteFile = ScOverwrite.scOverwriteNo;
			Cancel = false;
		}

		

	}
}

namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// ILogger interface
	/// </summary>
	public interface ILogger
	{
		/// <summary>
		/// Set or Get the Logfile
		/// </summary>
		string LogFile {get; set;}

		/// <summary>
		/// Enable or Disable logging
		/// </summary>
		bool LogEnabled {get; set;}

		/// <summary>
		/// Write a message to the logFile
		/// </summary>
		/// <param name="logEntry">The string to log</param>
		void WriteLog(string logEntry);

		/// <summary>
		/// Write a message to the logFile
		/// </summary>
		/// <param name="entryType">The LogCategory (Debug, Warning, Error, Fatal)</param>
		/// <param name="logEntry">The string to log</param>
		void WriteLog(LogCategory entryType, string logEntry);
	}
}

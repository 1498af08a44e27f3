namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// LogCategory enumeration
	/// </summary>
	public enum LogCategory
	{
		/// <summary>
		/// Warning
		/// </summary>
		Warning,
		/// <summary>
		/// Error
		/// </summary>
		Error,
		/// <summary>
		/// Fatal error
		/// </summary>
		FatalError,
		/// <summary>
		/// Debug, only use if you know what you're doing
		/// </summary>
		Debug
	}
}

namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// ISplashStatus interface
	/// </summary>
	public interface ISplashStatus
	{
		/// <summary>
		/// Set the status text in SplashScreen
		/// </summary>
		/// <param name="message">Status text</param>
		void SetStatus(string message);
	}
}

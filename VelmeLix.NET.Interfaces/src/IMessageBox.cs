namespace VelmeLix.NET.Interfaces
{
	/// <summary>
	/// Interface to System.Windows.MessageBox
	/// </summary>
	public interface IMessageBox
	{
		/// <summary>
		/// Displays a Message
		/// </summary>
		/// <param name="message">The message</param>
		/// <param name="icon">The icon for the message</param>
		void ShowMessageBox(string message, System.Windows.Forms.MessageBoxIcon icon);
	}
}

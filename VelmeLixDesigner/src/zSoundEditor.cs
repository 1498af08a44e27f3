using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
 
namespace VelmeLixDesigner
{
	/// <summary>
	/// Sound selecting editor for zSound-properties.
	/// </summary>
	public class zSoundEditor : UITypeEditor
	{
		/// <summary>
		/// Kept per editor instance and only written by the FileOk handler, so one cancel carries
		/// over to later edits with this instance.
		/// </summary>
		private	bool	canceled = false;
 
		public override object EditValue (ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without a grid context or provider the value comes back unchanged and no dialog
			// opens.
			if (context != null && context.Instance != null && provider != null)
			{
				OpenFileDialog dlgOpen = new OpenFileDialog ();
				dlgOpen.FileOk += new CancelEventHandler (dlgOpen_FileOk);
				dlgOpen.Filter = "All Wave files (*.wav)|*.wav|All files (*.*)|*.*";
				// The path counts only when the dialog returns OK and no FileOk handler cancelled
				// it; otherwise the old value is kept.
				if (dlgOpen.ShowDialog () == DialogResult.OK && !canceled) value = dlgOpen.FileName;
			}
			return value;
		}
 
		/// <summary>
		/// Reports Modal only when there is an instance, which adds the "..." button that starts
		/// EditValue and its dialog.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle (ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.Modal;
			return base.GetEditStyle (context);
		}
 
 
		private void dlgOpen_FileOk (object sender, CancelEventArgs e)
		{
			canceled = e.Cancel;
		}
	}
}

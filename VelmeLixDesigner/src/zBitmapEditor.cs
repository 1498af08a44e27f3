using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace VelmeLixDesigner
{
	/// <summary>
	/// A fileoepn dialog that is shown when the "..." button for
	/// choosing a bitmap is clicked. 
	/// </summary>
	internal class zBitmapEditor : UITypeEditor  
	{
		// Cancel file open dialog? (to know whether to clear the filename or not)
		private bool canceled=false;
		/// <summary>
		/// Path from the last accepted dialog.
		/// </summary>
		private string fileName = null;
		
		/// <summary>
		/// "Starter" method.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="provider">Provider.</param>
		/// <param name="value">Bitmap.</param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			// Without an instance or a service provider the incoming value is handed back
			// unchanged.
			if ((context != null && context.Instance != null) && provider != null) 
			{ 
				OpenFileDialog dlgOpen = new OpenFileDialog();
				// The flag is set only through FileOk.
				dlgOpen.FileOk += new CancelEventHandler(dlgOpen_FileOk);
				dlgOpen.Filter = "All Picture files (*.bmp, *.jpg, *.jpeg, *.gif, *.tif, *.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.tif;*.png|All files (*.*)|*.*";
				// A new zBitmap replaces the value only when the dialog returns OK and the flag
				// says it was not canceled; otherwise the old value is returned as is.
				if (dlgOpen.ShowDialog() == DialogResult.OK && !canceled)
				{ 
					fileName = dlgOpen.FileName;
					value = new zBitmap(fileName);
				}
			} 
			return value; 
		} 

		public override bool GetPaintValueSupported(ITypeDescriptorContext context) 
		{ 
			return true; 
		}
 
		/// <summary>
		/// Draws the bitmap.
		/// </summary>
		/// <param name="e">E.</param>
		public override void PaintValue(PaintValueEventArgs e) 
		{ 
			base.PaintValue (e);
			// No picture yet, or a file that failed to load and left Image null, gives a white
			// box instead of a picture.
			if (e.Value != null && ((zBitmap)e.Value).Image != null)
				e.Graphics.DrawImage(((zBitmap)e.Value).Image, e.Bounds);
			else
				e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
		} 
 
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{ 
			if ((context != null) && (context.Instance != null)) 
			{ 
				// Only properties edited on a real instance get the modal style, the "..." button
				// that opens the dialog; anything else uses the base style.
				return UITypeEditorEditStyle.Modal; 
			} 
			return base.GetEditStyle (context);
		}     

		private void dlgOpen_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			canceled = e.Cancel;
		}
	} 	
}

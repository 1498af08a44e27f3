using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;

namespace VelmeLixDesigner
{
	/// <summary>
	/// Used to make it possible to write the filename for the picture rather than
	/// just tell the bitmaps type, so that it becomes possible to show the filename.
	/// </summary>
	[Serializable]
	[DefaultProperty("Image")]
	public class zBitmap
	{
		/// <summary>
		/// Only FileName goes into XML; Image is excluded by XmlIgnore, so the picture is not
		/// restored from XML by itself.
		/// </summary>
		private string fileName = null;
		private Image bitmap = null;

		[XmlIgnore]
		public Image Image
		{
			get
			{
				return bitmap;
			}
			set
			{
				bitmap = value;
			}
		}

		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}

		/// <summary>
		/// For XmlSerializer, which needs a parameterless constructor: no file name, no picture.
		/// </summary>
		public zBitmap()
		{
		}

		/// <summary>
		/// Keeps the given name even when the file cannot be loaded, so the grid can still show it.
		/// </summary>
		public zBitmap(string filename)
		{
			fileName = filename;
			bitmap = null;
			// A null or empty name leaves Image null without touching the file system.
			if ((filename != null) && (filename != ""))
			{
				try
				{
					// Any load failure is swallowed and Image stays null.
					bitmap = Image.FromFile(filename);
				}
				catch(Exception)
				{}
			}
		}

		/// <summary>
		/// Returns the filename as a string representation.
		/// </summary>
		/// <returns>The filename</returns>
		public override string ToString()
		{
			// Can be null when no file name was given.
			return fileName;
		}
	}
}

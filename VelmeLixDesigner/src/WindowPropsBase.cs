/*
 * WindowPropsBase stores the size, location, background image and extra text lines of a window
 * design for a property grid. Top, Left, Width and Height are hidden aliases that edit one
 * component of the location or size fields in place. The virtual TranslatePropName maps a few
 * property names and returns null for every other name, and WindowProps overrides it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace VelmeLixDesigner
{
	public class WindowPropsBase
	{
		#region Variables

		private Size size;
		private Point location;
		private zBitmap backgroundImage;
		private string[] additionalInfo;
		
		#endregion Variables

		#region Properties
		
		[ Category("Layout" ),
		Description("Gets/sets the dimensions of the MainWindow.") ]
		public Size Size
		{
			set
			{
				this.size = value;
			}
			get
			{
				return this.size;
			}
		}

		[ Category("Layout" ),
		Description("Gets/sets the position of the MainWindow.") ]
		public Point Location
		{
			set
			{
				this.location = value;
			}
			get
			{
				return this.location;
			}
		}
		
		/// <summary>
		/// Writing location.Y on the field changes the stored Point directly. Example: Location
		/// (3,4) and Top = 9 give (3,9).
		/// </summary>
		[ Category("Layout" ),
		Browsable(false) ]
		public int Top
		{
			set
			{
				this.location.Y = value;
			}
			get
			{
				return this.location.Y;
			}
		}

		[ Category("Layout" ),
		Browsable(false) ]
		public int Left
		{
			set
			{
				this.location.X = value;
			}
			get
			{
				return this.location.X;
			}
		}
		[ Category("Layout" ),
		  Browsable(false) ]
		public int Width
		{
			set
			{
				this.size.Width = value;
			}
			get
			{
				return this.size.Width;
			}
		}

		[ Category("Layout" ),
		  Browsable(false) ]
		public int Height
		{
			set
			{
				this.size.Height = value;
			}
			get
			{
				return this.size.Height;
			}
		}
	
		[ Category("Appearance"),
		  Editor(typeof(zBitmapEditor), typeof(UITypeEditor)),
		  Description("Gets/sets the picture which will be used to draw the " +
					  "background of the MainWindow.") ]
		public zBitmap BackgroundImage
		{
			set
			{
				this.backgroundImage = value;
			}
			get
			{
				return this.backgroundImage;
			}
		}

		/// <summary>
		/// The array reference is stored and returned as is, so the caller and this object share
		/// one array.
		/// </summary>
		[ Category("Other"),
		  Description("Gets/sets additional info for this design.") ]
		public string[] AdditionalInfo
		{
			set
			{
				this.additionalInfo = value;
			}
			get
			{
				return this.additionalInfo;
			}
        }

		#endregion Properties
		#region Methods

		#region Public
		
		//-------------------------------------------------------------------------------
		public virtual string TranslatePropName(string pi_sPropName)
		{
			// Example: "BackgroundImage" gives "*BackgroundImage"; Top, Left and AdditionalInfo
			// give an empty string.
			switch(pi_sPropName)
			{
				case "Top":
				case "Left":
				case "AdditionalInfo":
					return "";
				case "BackgroundImage":
					return "*BackgroundImage";
			}

			// Any name not listed above, for example "Size" or "Location", yields null.
			return null;
		}

		#endregion Public
		#endregion Methods
	}
}

/*
 * WindowProps holds the editable settings of a window design for a property grid, adding to the
 * base size, location and background. Its extra settings cover the title font, colour and
 * position, four paddings, phonebook and button flags, and the SMS textbox colours and image. It
 * also holds the two battery-level images. The Category, Description, Browsable and Editor
 * attributes control how each property is grouped, labelled, hidden or edited in the grid.
 * TranslatePropName maps property names to other names and defers to WindowPropsBase for names it
 * does not list.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace VelmeLixDesigner
{
	public class WindowProps : WindowPropsBase
	{
		#region Variables

		/// <summary>
		/// The setter stores the Font reference as given, without copying it or disposing the
		/// previous one.
		/// </summary>
		private Font font;
		private Color fontColor;
		private int paddingTop;
		private int paddingLeft;
		private int paddingRight;
		private int paddingBottom;
		private string title;
		/// <summary>
		/// Backs three properties: TitleLocation as a whole Point, and TitleLeft and TitleTop as
		/// its X and Y.
		/// </summary>
		private Point titleLocation;
		private bool showNumberInButton;
		private bool resizePhonebook;
		private Color smsTextColor;
		private Color smsTextBackColor;
		private zBitmap batteryLowImage;
		private zBitmap batteryVeryLowImage;
		private zBitmap smsBackImg;

		#endregion Variables

		#region Properties

		[ Category("Appearance"),
		  Description("Gets/sets the font that will be used to draw the Title.") ]
		public Font Font
		{
			set
			{
				this.font = value;
			}
			get
			{
				return this.font;
			}
		}

		[ Category("Appearance"),
		  Description("Gets/sets the color that will be used to draw the Title.") ]
		public Color FontColor
		{
			set
			{
				this.fontColor = value;
			}
			get
			{
				return this.fontColor;
			}
		}

		/// <summary>
		/// The four paddings are independent ints with no range check, so negative or oversized
		/// values are stored as given.
		/// </summary>
		[ Category("Layout Padding"  ),
		  Description("Gets/sets the padding of the MainWindow.") ]
		public int PaddingTop
		{
			set
			{
				this.paddingTop = value;
			}
			get
			{
				return this.paddingTop;
			}
		}
 
		[ Category("Layout Padding"  ),
		  Description("Gets/sets the padding of the MainWindow.") ]
		public int PaddingLeft
		{
			set
			{
				this.paddingLeft = value;
			}
			get
			{
				return this.paddingLeft;
			}
		}

		[ Category("Layout Padding"  ),
		  Description("Gets/sets the padding of the MainWindow.") ]
		public int PaddingRight
		{
			set
			{
				this.paddingRight = value;
			}
			get
			{
				return this.paddingRight;
			}
		}

		[ Category("Layout Padding"  ),
		  Description("Gets/sets the padding of the MainWindow.") ] 
		public int PaddingBottom
		{
			set
			{
				this.paddingBottom = value;
			}
			get
			{
				return this.paddingBottom;
			}
		}

		/// <summary>
		/// Hidden from the grid by Browsable(false). Writing X in place works because titleLocation
		/// is a field; a struct returned by a property would be a copy. Example: TitleLocation
		/// (10,20) and TitleLeft = 5 give (5,20).
		/// </summary>
		[ Category("Appearance"),
		  Browsable(false) ]
		public int TitleLeft
		{
			set
			{
				this.titleLocation.X = value;
			}
			get
			{
				return this.titleLocation.X;
			}
		}

		[ Category("Appearance"),
		  Browsable(false) ]
		public int TitleTop
		{
			set
			{
				this.titleLocation.Y = value;
			}
			get
			{
				return this.titleLocation.Y;
			}
		}

		[ Category("Appearance"),
		  Description("Gets/sets the location of the Title.") ]
		public Point TitleLocation
		{
			set
			{
				this.titleLocation = value;
			}
			get
			{
				return this.titleLocation;
			}
		}

		/// <summary>
		/// Only a getter exists, so the property grid shows Title as read-only.
		/// </summary>
		[ Category("Other"),
		  Description("Get the the Title of the MainWindow.") ]
		public string Title
		{
			get
			{
				return this.title;
			}
		}

		[ Category("Other"),
		  Description("Gets/sets whether the phone number is to be shown as button caption or not.") ]
		public bool ShowNumberInButton
		{
			set
			{
				this.showNumberInButton = value;
			}
			get
			{
				return this.showNumberInButton;
			}
		}
		
		[ Category("Other"),
		  Description("Gets/sets whether the phonebook will be resized, when a Message " +
					  "or Detail panel will be opened.") ]
		public bool ResizePhonebook
		{
			set
			{
				this.resizePhonebook = value;
			}
			get
			{
				return this.resizePhonebook;
			}
		}

		[ Category("Appearance"),
		  Description("Gets/sets the forecolor that will be used to draw the SMS textbox.") ]
		public Color SMSTextColor
		{
			set
			{
				this.smsTextColor = value;
			}
			get
			{
				return this.smsTextColor;
			}
		}

		[ Category("Appearance"),
		  Description("Gets/sets the background color that will be used to draw the SMS textbox.") ]
		public Color SMSTextBackColor
		{
			set
			{
				this.smsTextBackColor = value;
			}
			get
			{
				return this.smsTextBackColor;
			}
		}

		/// <summary>
		/// The Editor attribute makes the property grid edit this value with zBitmapEditor as its
		/// UITypeEditor.
		/// </summary>
		[ Category("Appearance"),
		  Editor(typeof(zBitmapEditor), typeof(UITypeEditor)),
		  Description("Gets/sets the image for the background of received SMS.") ]
		public zBitmap SMSTextBackImage
		{
			set
			{
				this.smsBackImg = value;
			}
			get
			{
				return this.smsBackImg;
			}
		}

		[ Category("Appearance"),
		  Editor(typeof(zBitmapEditor), typeof(UITypeEditor)),
		  Description("Gets/sets the image for the low battery symbol.") ]
		public zBitmap BatteryLow
		{
			set
			{
				this.batteryLowImage = value;
			}
			get
			{
				return this.batteryLowImage;
			}
		}

		[ Category("Appearance"),
		  Editor(typeof(zBitmapEditor), typeof(UITypeEditor)),
		  Description("Gets/sets the image for the very low battery symbol.") ]
		public zBitmap BatteryVeryLow
		{
			set
			{
				this.batteryVeryLowImage = value;
			}
			get
			{
				return this.batteryVeryLowImage;
			}
		}
				
		#endregion Properties
		#region Methods

		#region Public

		//-------------------------------------------------------------------------------
		public override string TranslatePropName(string pi_sPropName)
		{
			// The match is exact and case-sensitive. Example traces: "Title" gives "Text" here,
			// "Top" falls to the base and gives "", and "Size" is listed in neither place, so it
			// gives null.
			switch(pi_sPropName)
			{
				case "TitleLeft":
					return "";
				case "TitleTop":
					return "";
				case "PaddingTop":
					return "";
				case "PaddingLeft":
					return "";
				case "PaddingRight":
					return "";
				case "PaddingBottom":
					return "";
				case "ShowNumberInButton":
					return "";
				case "ResizePhonebook":
					return "";
				case "SMSTextColor":
					return "";
				case "SMSTextBackColor":
					return "";
				case "SMSTextBackImage":
					return "";
				case "BatteryLow":
					return "";
				case "BatteryVeryLow":
					return "";
				// Title is the only name in this switch mapped to a different non-empty name.
				case "Title":
					return "Text";
			}
			// Names not listed here, such as BackgroundImage, Top, Left and AdditionalInfo, use
			// the base mapping.
			return base.TranslatePropName(pi_sPropName);
		}
	
		#endregion Public
		#endregion Methods
	};
}

/*
 * Holds the design-time settings of one button, each with a category and description so a property
 * grid can list and edit it, and with image and sound properties edited through custom
 * file-picking editors. The constructors set the starting look, and the plain properties only
 * store and return their fields. TranslatePropName maps a designer property name to the name used
 * for the control. It returns an empty string for designer-only properties and null for any name
 * it does not list. Clone gives a shallow copy, so reference-typed settings stay shared with the
 * original.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using zControls;

namespace VelmeLixDesigner
{
	/// <summary>
	/// This has all properties for the Button control.
	/// </summary>
	public class zButtonProps : zProps
	{
		#region Member Variables

		/// <summary>
		/// No default is set, so the identifier stays null until the designer assigns one.
		/// </summary>
		string id;
		Color focusColor;
		Color fillColor;
		Color fontColor;
		/// <summary>
		/// The Description gives a range of 0-255, but the setter stores any int unchanged; the
		/// same holds for focusTransparency.
		/// </summary>
		int transparency;
		int focusTransparency;
		Font font;
		string onClickSound;
		bool isCustomDrawn = false;
		/// <summary>
		/// Size and location are struct fields, so the Width, Height, Left and Top setters can
		/// change one member in place.
		/// </summary>
		Size size;
		Point location;
		ContentAlignment imageAlign;
		string caption;
		ContentAlignment captionAlign;
		/// <summary>
		/// Each picture is a zBitmap, so the grid shows its file name through ToString, while its
		/// Image is XmlIgnore and only FileName is serialized.
		/// </summary>
		zBitmap image;
		zBitmap normalImage;
		zBitmap focusedImage;
		zBitmap clickedImage;
		bool isVisible;
		int radius;
		int adjustX;
		int adjustY;
		int zOrder;
		string onClick;
		int tabIndex;
		string type;
		string tooltip;
		string code;
		bool canExport;
		

		/// <summary>
		/// Not set in the constructor, so a new button starts with the enum's zero value.
		/// </summary>
		zControls.CutOff cutOff;
		zControls.TextDrawingOption textDrawingOption;
		Color outlineColor;
		int outlineWidth;

		#endregion

		#region Constructors

		/// <summary>
		/// A new button looks like a zButton of the design container's size: visible, with the
		/// control's own colours, transparencies, radius and outline, and the default font.
		/// </summary>
		public zButtonProps()
		{
			// The only place besides the second constructor that writes type, since the Type
			// property has no setter.
			type = "Button";
			size = new Size(100, 50);
			isVisible = true;
			font = System.Windows.Forms.Control.DefaultFont;
			fillColor = Color.SteelBlue;
			focusColor = Color.Silver;
			fontColor = Color.White;
			// Both transparencies start at 200 on the Description's 0-255 scale.
			transparency = 200;
			focusTransparency = 200;
			radius = 8;
			imageAlign = ContentAlignment.MiddleCenter;
			captionAlign = ContentAlignment.MiddleCenter;
			canExport = true;
			// A new caption is drawn in Outline mode, using the outline colour and width set just
			// below.
			textDrawingOption = TextDrawingOption.Outline;
			outlineColor = Color.Gray;
			outlineWidth = 1;
		}

		/// <summary>
		/// Sets the kind of control (for example "Button"); null keeps "Button".
		/// </summary>
		public zButtonProps(string type) : this()
		{
			if (type != null)
				this.type = type;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Having only a getter, this shows as read-only in the property grid.
		/// </summary>
		[Category("Design"), Description("Gives you an information of what kind this control is. (Read only)")]
		public string Type
		{
			get
			{
				return type;
			}
		}

		[Category("Design"), Description("Get an unique identifier (name) for this control.")]
		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets the color that will be set, when this control gets focused.")]
		public Color FocusColor
		{
			get
			{
				return focusColor;
			}
			set
			{
				focusColor = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets the color that will be set, when this control is visible and it has no focus.")]
		public Color FillColor
		{
			get
			{
				return fillColor;
			}
			set
			{
				fillColor = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets the color that will be used to draw the Caption.")]
		public Color FontColor
		{
			get
			{
				return fontColor;
			}
			set
			{
				fontColor = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets the basic transparency (0-255) of this control.")]
		public int Transparency
		{
			get
			{ 
				return transparency;
			}
			set
			{ 
				transparency = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets the transparency (0-255) when this control gets focused.")]
		public int FocusTransparency
		{
			get
			{ 
				return focusTransparency;
			}
			set
			{ 
				focusTransparency = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets the font that will be used to draw the Caption.")]
		public Font Font
		{
			get
			{
				return font;
			}
			set
			{
				font = value;
			}
		}

		/// <summary>
		/// The zSoundEditor attribute gives this string property its own editor in the grid instead
		/// of plain text entry.
		/// </summary>
		[Category("Other"), Description("Gets/sets the sound to be played, when this button  is clicked."), Editor(typeof(VelmeLixDesigner.zSoundEditor), typeof(UITypeEditor))]
		public string OnClickSound
		{
			get
			{
				return onClickSound;
			}
			set
			{
				onClickSound = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets the tab index for this control.")]
		public int TabIndex
		{
			get
			{
				return tabIndex;
			}
			set
			{
				tabIndex = value;
			}
		}

		/// <summary>
		/// Gets/sets whether this "button" should be custom drawn or not.
		/// This is especially important when using Skins.
		/// </summary>
		[Category("Skining"), Description("Gets/sets the flag to control whether this button has its own skin (see also NormalImage, FocusedImage and ClickedImage).\nAs long as no image is given, this control will have no background.")]
		public bool CustomDrawn
		{
			get
			{
				return isCustomDrawn;
			}
			set
			{
				isCustomDrawn = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets the flag that controls the visibilty of the button.")]
		public bool Visible
		{
			get
			{
				return isVisible;
			}
			set
			{
				isVisible = value;
			}
		}

		[Category("Layout"), Description("Gets/sets the dimensions of this control.")]
		public Size Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}

		[Category("Layout"), Description("Gets/sets the position of this control.")]
		public Point Location
		{
			get
			{
				return location;
			}
			set
			{
				location = value;
			}
		}

		/// <summary>
		/// Hidden from the grid because Location already shows these values; Left and Top read and
		/// write the X and Y of the location field.
		/// </summary>
		[Category("Layout"), Browsable(false)]
		public int Top
		{
			get
			{
				return location.Y;
			}
			set
			{
				// This works only because location is a field; assigning through the Location
				// property would change a returned copy and not compile.
				location.Y = value;
			}
		}

		[Category("Layout"), Browsable(false)]
		public int Left
		{
			get
			{
				return location.X;
			}
			set
			{
				location.X = value;
			}
		}

		/// <summary>
		/// Width and Height are hidden views of the size field, so a change here shows up at once
		/// in Size.
		/// </summary>
		[Category("Layout"), Browsable(false)]
		public int Width
		{
			get
			{
				return size.Width;
			}
			set
			{
				// Changes the field's Width in place and leaves Height as it was.
				size.Width = value;
			}
		}

		[Category("Layout"), Browsable(false)]
		public int Height
		{
			get
			{
				return size.Height;
			}
			set
			{
				size.Height = value;
			}
		}     

		[Category("Appearance"), Description("Gets/sets the radius for drawing the corners of this control.")]
		public int Radius
		{
			get
			{
				return radius;
			}
			set
			{
				radius = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets the amount of adjusting the left position of Caption and Image (can be a negativ value as well).")]
		public int AdjustX
		{
			get
			{
				return adjustX;
			}
			set
			{
				adjustX = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets the amount of adjusting the top position of Caption and Image (can be a negativ value as well).")]
		public int AdjustY
		{
			get
			{
				return adjustY;
			}
			set
			{
				adjustY = value;
			}
		}

		/// <summary>
		/// zBitmapEditor opens a file dialog and, on OK, replaces this value with a new zBitmap
		/// loaded from the chosen file; on cancel the old value stays.
		/// </summary>
		[Category("Appearance"), Description("Gets/sets the picture which will be drawn on top of the control."), Editor(typeof(VelmeLixDesigner.zBitmapEditor), typeof(UITypeEditor))]
		public zBitmap Image
		{
			get
			{
				return image;
			}
			set
			{
				image = value;
			}
		}

		/// <summary>
		/// Normal, focused and clicked images are separate objects, so each state can use a
		/// different file or none.
		/// </summary>
		[Category("Skining"), Description("Gets/sets the picture which will be used to draw the button in normal state."), Editor(typeof(VelmeLixDesigner.zBitmapEditor), typeof(UITypeEditor))]
		public zBitmap NormalImage
		{
			get
			{
				return normalImage;
			}
			set
			{
				normalImage = value;
			}
		}

		[Category("Skining"), Description("Gets/sets the picture which will be used to draw the button in focused state."), Editor(typeof(VelmeLixDesigner.zBitmapEditor), typeof(UITypeEditor))]
		public zBitmap FocusedImage
		{
			get
			{
				return focusedImage;
			}
			set
			{
				focusedImage = value;
			}
		}

		[Category("Skining"), Description("Gets/sets the picture which will be used to draw the button in clicked state."), Editor(typeof(VelmeLixDesigner.zBitmapEditor), typeof(UITypeEditor))]
		public zBitmap ClickedImage
		{
			get
			{
				return clickedImage;
			}
			set
			{
				clickedImage = value;
			}
		}

		/// <summary>
		/// Gets/sets the alignment (positioning) for the Image.
		/// </summary>
		[Category("Appearance"), Description("Gets/sets the alignment (positioning) for the Image.")]
		public ContentAlignment ImageAlign
		{
			get
			{
				return imageAlign;
			}
			set
			{
				imageAlign = value;
			}
		}

		/// <summary>
		/// Gets/sets the alignment (positioning) for the Caption.
		/// </summary>
		[Category("Appearance"), Description("Gets/sets the alignment (positioning) for the Caption.")]
		public ContentAlignment CaptionAlign
		{
			get
			{
				return captionAlign;
			}
			set
			{
				captionAlign = value;
			}
		}

		/// <summary>
		/// sets/gets the text that is displayed when this control gets drawn.
		/// </summary>
		[Category("Appearance"), Description("Gets/sets the text displayed within this control.")]
		public string Caption
		{
			get
			{
				return caption;
			}
			set
			{
				caption = value;
			}
		}
		
		/// <summary>
		/// The Description names only 0 and 1, but any int is stored.
		/// </summary>
		[Category("Appearance"), Description("Gets/sets position of this control. 0 means in back, 1 means in the front.")]
		public int ZOrder
		{
			get
			{
				return zOrder;
			}
			set
			{
				zOrder = value;
			}
		}

		[Category("Programming"), Description("Gets/sets the action that will be evaluated on click.")]
		public string OnClick
		{
			get
			{
				return onClick;
			}
			set
			{
				onClick = value;
			}
		}

		[Category("Other"), Description("Gets/sets the tooltip for this control.")]
		public string Tooltip
		{
			get
			{
				return tooltip;
			}
			set
			{
				tooltip = value;
			}
		}

		[Category("Other"), Description("Gets/sets the code for this control.")]
		public string Code
		{
			get
			{
				return code;
			}
			set
			{
				code = value;
			}
		}

		/// <summary>
		/// Export starts as true in the constructor, so new buttons are exported unless this is
		/// turned off.
		/// </summary>
		[Category("Other"), Description("Gets/sets whether this control will be exported or not.")]
		public bool Export
		{
			get
			{
				return canExport;
			}
			set
			{
				canExport = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets on which side of the button to cut off the radius.")]
		public CutOff CutOff
		{
			get
			{
				return cutOff;
			}
			set
			{
				cutOff = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets the drawing option for the caption.")]
		public TextDrawingOption TextDrawingOption
		{
			get
			{
				return textDrawingOption;
			}
			set
			{
				textDrawingOption = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets the color of the outline.")]
		public Color OutlineColor
		{
			get
			{
				return outlineColor;
			}
			set
			{
				outlineColor = value;
			}
		}

		[Category("Appearance"), Description("Gets/sets the linewidth of the outline.")]
		public int OutlineWidth
		{
			get
			{
				return outlineWidth;
			}
			set
			{
				outlineWidth = value;
			}
		}

		#endregion

		#region Methods overwritten from zProps

		/// <summary>
		/// Works as a lookup table, for example "Caption" gives "Text", "AdjustX" gives
		/// "TextOffsetX", and "Id" gives an empty string.
		/// </summary>
		protected override string TranslatePropName(string propertyName)
		{
			switch(propertyName)
			{
				// Empty strings mark designer-only properties that have no counterpart on the
				// control.
				case "Id" : return "";
				case "Visible" : return "";
				case "ZOrder" : return "";
				case "FocusColor" : return "FocusFillColor";
				case "FontColor" : return "ForeColor";
				case "Caption" : return "Text";
				case "CaptionAlign" : return "TextAlign";
				// The image names carry a leading asterisk, unlike the other mapped names.
				case "NormalImage" : return "*ButtonImageNormal";
				case "FocusedImage" : return "*ButtonImageFocused";
				case "ClickedImage" : return "*ButtonImageClicked";
				case "Image" : return "*Image";
				case "AdjustX" : return "TextOffsetX";
				case "AdjustY" : return "TextOffsetY";
				// Maps coordinate names to the control's position names, so "X" gives "Left" and
				// "Y" gives "Top".
				case "X" : return "Left";
				case "Y" : return "Top";
				case "OnClickSound" : return "";
				case "OnClick" : return "";
				case "Action" : return "";
				case "Tooltip" : return "";
				case "Code" : return "";
				case "Export": return "";
				// CutOff is passed on under a different name, "ButtonCutOff".
				case "CutOff" : return "ButtonCutOff";
				// The control calls the drawing option TextDrawingMode; the outline names are the
				// same in both places, but they must still be listed, or the default branch would
				// return null for them.
				case "TextDrawingOption": return "TextDrawingMode";
				case "OutlineColor" : return "OutlineColor";
				case "OutlineWidth" : return "OutlineWidth";
			}

			// Reached by any unlisted name, so properties such as Size, Location, Font, FillColor
			// and Transparency all get null, not an empty string.
			return null;
		}

		#endregion

		#region Other Methods

		/// <summary>
		/// Returns a shallow copy of this object.
		/// </summary>
		/// <returns>A shallow copy of this object.</returns>
		protected override object Clone()
		{
			// Value fields such as colours, sizes and ints are copied, but the Font, the zBitmap
			// objects and the strings are shared. Editing a shared zBitmap's FileName through one
			// object therefore shows in both, while assigning a new zBitmap changes only one.
			return MemberwiseClone();
		}

		#endregion
	}
}

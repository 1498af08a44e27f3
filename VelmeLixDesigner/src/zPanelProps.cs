/*
 * Holds a panel's design-time settings as plain fields. Each field is exposed through a property
 * whose Category and Description attributes group and explain it in a property grid, and
 * zBitmapEditor picks the two images. Setters store values as given, with no range or null checks.
 * TranslatePropName turns a designer property name into the control's property name: some names
 * are renamed, several map to an empty string, and unlisted names give null. zListboxProps checks
 * its own names first and then defers here. Clone returns a shallow copy of whatever subclass it
 * is called on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
 
using zControls;
 
namespace VelmeLixDesigner
{
 
	/// <summary>
	/// Design time properties for zPanel.
	/// </summary>
	public class zPanelProps : zProps
	{
		// Private fields
		private	string				id;
		private Color				fillColor;
		private Color				fontColor;
		private int					transparency;
		private Font				font;
		private bool				isCustomDrawn;
		private Size				size;
		private Point				location;
		private zBitmap				image;
		private ContentAlignment	imageAlign;
		private	string				caption;
		private ContentAlignment	captionAlign;
		private	zBitmap				backgroundImage;
		private	bool				isVisible;
		private	int					radius;
		private	int					adjustX;
		private	int					adjustY;
		private	int					zOrder;
		private	int					tabIndex;
		private	string				type;
		private	string				tooltip;
		private	string				code;
		private	bool				canExport;
		/// <summary>
		/// The constructors never set cutOff, so it starts at the enum's zero value. Likewise
		/// location starts at (0, 0), zOrder, tabIndex and the adjustments start at zero, and id,
		/// caption, tooltip and code start at null.
		/// </summary>
		private	CutOff				cutOff;
		private	TextDrawingOption	textDrawingOption;
		private	Color				outlineColor;
		private int					outlineWidth;
 
 
		#region Constructors
 
		/// <summary>
		/// A new panel looks like a zPanel of the design container's size: visible, with the
		/// control's own colours, transparency, radius and outline, and the default font.
		/// </summary>
		public zPanelProps ()
		{
			type = "Panel";
			// A new control is 100 by 50 until Size, Width or Height changes it.
			size = new Size(100, 50);
			isVisible = true;
			// Control.DefaultFont is a shared instance, and Clone copies the reference. Every
			// object built this way therefore starts with, and its clones keep, the same Font
			// object.
			font = System.Windows.Forms.Control.DefaultFont;
			fillColor = Color.SteelBlue;
			fontColor = Color.White;
			transparency = 200;
			radius = 8;
			imageAlign = ContentAlignment.MiddleCenter;
			captionAlign = ContentAlignment.MiddleCenter;
			canExport = true;
			// The caption's Outline drawing option is paired with the gray outline of width 1 set
			// below.
			textDrawingOption = TextDrawingOption.Outline;
			outlineColor = Color.Gray;
			outlineWidth = 1;
		}
 
		/// <summary>
		/// Sets the kind of control ("Panel", "Label", "Image", "Slider"); null keeps "Panel".
		/// </summary>
		public zPanelProps (string type) : this()
		{
			if (type != null)
				this.type = type;
		}
 
		#endregion
 
		#region Properties
 
 
		[
		Category ("Design"),
		Description ("Gives you an information of what kind this control is. (Read only)")
		]
		public string Type
		{
			// This is read-only, so the type passed to the constructor is fixed for the object's
			// lifetime, and a property grid shows it greyed out.
			get { return type; }
		}
 
 
		[
		Category ("Design"),
		Description ("Get an unique identifier (name) for this control.")
		]
		public string Id
		{
			// Nothing checks that the id is unique or non-null, and it starts as null.
			get { return id; }
			set { id = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the color that will be set, when this control is visible and it has no focus.")
		]
		public Color FillColor
		{
			get { return fillColor; }
			set { fillColor = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the color that will be used to draw the Caption.")
		]
		public Color FontColor
		{
			get { return fontColor; }
			set { fontColor = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the basic transparency (0-255) of this control.")
		]
		public int Transparency
		{
			// There is no clamping, so values outside 0-255 are stored unchanged, as with Radius
			// and OutlineWidth.
			get { return transparency; }
			set { transparency = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets positoin of this control. 0 means in back, 1 means in the front.")
		]
		public int ZOrder
		{
			// The description names 0 and 1, but any int is accepted and stored.
			get { return zOrder; }
			set { zOrder = value; }
		}
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the font that will be used to draw the Caption.")
		]
		public Font Font
		{
			get { return font; }
			set { font = value; }
		}
 
		[
		Category ("Skining"),
		Description ("Gets/sets the flag to control whether this panel has its own skin (see also BackgoundImage).\n" +
		             "As long as no image is given, this control will have no background.")
		]
		public bool CustomDrawn
		{
			get { return isCustomDrawn; }
			set { isCustomDrawn = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the flag that controls the visibilty of the panel.")
		]
		public bool Visible
		{
			get { return isVisible; }
			set { isVisible = value; }
		}
 
		[
		Category ("Layout"),
		Description ("Gets/sets the dimensions of this control.")
		]
		public Size Size
		{
			get { return size; }
			set { size = value; }
		}
 
		[
		Category ("Layout"),
		Description ("Gets/sets the position of this control.")
		]
		public Point Location
		{
			get { return location; }
			set { location = value; }
		}
 
		[
		Category ("Layout"),
		Browsable (false)
		]
		public int Top
		{
			// location is a field, so assigning location.Y changes the stored Point in place; done
			// through the Location property, it would change only a copy of the struct.
			// Browsable(false) hides Top, Left, Width and Height from the grid, but code can still
			// use them.
			get { return location.Y; }
			set { location.Y = value; }
		}
 
		[
		Category ("Layout"),
		Browsable (false)
		]
		public int Left
		{
			get { return location.X; }
			set { location.X = value; }
		}
 
		[
		Category ("Layout"),
		Browsable (false)
		]
		public int Width
		{
			// This changes the size field in place the same way, so Width and Height always agree
			// with Size.
			get { return size.Width; }
			set { size.Width = value; }
		}
 
		[
		Category ("Layout"),
		Browsable (false)
		]
		public int Height
		{
			get { return size.Height; }
			set { size.Height = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the radius for drawing the corners of this control.")
		]
		public int Radius
		{
			get { return radius; }
			set { radius = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the amount of adjusting the left position of Caption and Image (can be a negativ value as well).")
		]
		public int AdjustX
		{
			get { return adjustX; }
			set { adjustX = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the amount of adjusting the top position of Caption and Image (can be a negativ value as well).")
		]
		public int AdjustY
		{
			get { return adjustY; }
			set { adjustY = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the picture which will be drawn onto the panel."),
		Editor (typeof (zBitmapEditor), typeof (UITypeEditor))
		]
		public zBitmap Image
		{
			get { return image; }
			set { image = value; }
		}
 
 
		[
		Category ("Skining"),
		Description ("Gets/sets the picture which will be used to draw the panels background."),
		Editor (typeof (zBitmapEditor), typeof (UITypeEditor))
		]
		public zBitmap BackgroundImage
		{
			get { return backgroundImage; }
			set { backgroundImage = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the alignment (positioning) for the Image.")
		]
		public ContentAlignment ImageAlign
		{
			get { return imageAlign; }
			set { imageAlign = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the alignment (positioning) for the Caption.")
		]
		public ContentAlignment CaptionAlign
		{
			get { return captionAlign; }
			set { captionAlign = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the text displayed within this control.")
		]
		public string Caption
		{
			get { return caption; }
			set { caption = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the tab index for this control.")
		]
		public int	TabIndex
		{
			get { return tabIndex; }
			set { tabIndex = value; }
		}
 
 
		[
		Category ("Other"),
		Description ("Gets/sets the tooltip for this control.")
		]
		public string Tooltip
		{
			get { return tooltip; }
			set { tooltip = value; }
		}
 
 
		[
		Category ("Other"),
		Description ("Gets/sets the code for this control.")
		]
		public string Code
		{
			get { return code; }
			set { code = value; }
		}
 
 
		[
		Category ("Other"),
		Description ("Gets/sets whether this control will be exported or not.")
		]
		public bool Export
		{
			// Export reads and writes canExport, which the constructor sets to true.
			get { return canExport; }
			set { canExport = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets on which side of the panel to cut off the radius.")
		]
		public CutOff CutOff
		{
			get	{ return cutOff; }
			set { cutOff = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the drawing option for the caption.")
		]
		public TextDrawingOption TextDrawingOption
		{
			get	{ return textDrawingOption; }
			set { textDrawingOption = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the color of the outline.")
		]
		public Color OutlineColor
		{
			get	{ return outlineColor; }
			set { outlineColor = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the linewidth of the outline.")
		]
		public int OutlineWidth
		{
			get	{ return outlineWidth; }
			set { outlineWidth = value; }
		}
 
 
		#endregion
 
 
		protected override string TranslatePropName (string propertyName)
		{
			switch (propertyName)
			{
				// For example, "Caption" returns "Text", "Id" returns an empty string, and
				// "Radius" has no case and returns null.
				case "Id":
					return "";
				case "Visible":
					return "";
				case "FontColor":
					return "ForeColor";
				case "Caption":
					return "Text";
				case "CaptionAlign":
					return "TextAlign";
				case "AdjustX":
					return "TextOffsetX";
				case "AdjustY":
					return "TextOffsetY";
				// Both image properties get a leading '*' in front of the control's name.
				case "BackgroundImage":
					return "*BackgndImage";
				case "Image":
					return "*Image";
				// X and Y are matched by name only; the position itself is exposed as Location,
				// Left and Top.
				case "X":
					return "Left";
				case "Y":
					return "Top";
				case "ZOrder":
					return "";
				case "Tooltip":
					return "";
				case "Code":
					return "";
				case "Export":
					return "";
				case "CutOff":
					return "PanelCutOff";
				// The control calls the drawing option TextDrawingMode; the other two keep their
				// name but still need a case, since unlisted names fall through to null.
				case "TextDrawingOption":
					return "TextDrawingMode";
				case "OutlineColor":
					return "OutlineColor";
				case "OutlineWidth":
					return "OutlineWidth";
			}
			// Unlisted names end here, including Size, Location, Font, FillColor, Transparency and
			// Radius.
			return null;
		}
 
		protected override object Clone ()
		{
			// MemberwiseClone copies every field, including a subclass's fields such as those of
			// zListboxProps. Reference fields like font, image and backgroundImage are shared with
			// the original, not duplicated.
			return this.MemberwiseClone();
		}
 
	}
 
}

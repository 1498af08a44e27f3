/*
 * Extends the panel's design-time settings with those of a list box: the selection bar's colour
 * and image, the scroll buttons, a click sound and two transparencies, each starting from its
 * field initializer. Both constructors build the panel part with the parameterless zPanelProps
 * constructor. Type hides the panel's Type. It reports "Listbox" or the constructor's argument,
 * while the panel's own type field keeps "Panel". TranslatePropName answers for the six list-box
 * names and passes every other name to the panel's version.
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
	/// Design time properties for zListbox.
	/// </summary>
	public class zListboxProps : zPanelProps
	{
		// Private fields
		private	Color		selectbarColor		= Color.FromName("Darkred");
		private	string		onClickSound		= "";
		private	zBitmap		selectbarImage		= null;
		private	bool		showScrollButtons	= true;
		private string		type				= "Listbox";
		/// <summary>
		/// Both transparencies start at 250 within the 0-255 range their descriptions give. Neither
		/// setter clamps, so a value outside that range is stored as given.
		/// </summary>
		private int			selectionTransparency	= 250;
		private int			fontTransparency	= 250;
 
 
		#region Properties
 
 
		[
		Category ("Design"),
		Description ("Gives you an information of what kind this control is. (Read only)")
		]
		public string Type
		{
			get { return type; }
		}
 
 
		[
		Category ("Other"),
		Description ("Gets/sets the sound to be played, when a button (prev/next page) is clicked."),
		Editor (typeof (zSoundEditor), typeof (UITypeEditor))
		]
		public string OnClickSound
		{
			get { return onClickSound; }
			set { onClickSound = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the color that will used to draw the selection bar.")
		]
		public Color SelectbarColor
		{
			get { return selectbarColor; }
			set { selectbarColor = value; }
		}
 
		[
		Category ("Appearance"),
		Description ("Gets/sets whether the scroll buttons will be drawn or not.")
		]
		public bool ShowScrollButtons
		{
			get { return showScrollButtons; }
			set { showScrollButtons = value; }
		}
 
 
		[
		Category ("Skining"),
		Description ("Gets/sets the picture that will be set as selection bar when this control is CustomDrawn."),
		Editor (typeof (zBitmapEditor), typeof (UITypeEditor))
		]
		public zBitmap SelectbarImage
		{
			get { return selectbarImage; }
			set { selectbarImage = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the transparency of the selected item (0-255).")
		]
		public int SelectionTransparency
		{
			get { return selectionTransparency; }
			set { selectionTransparency = value; }
		}
 
 
		[
		Category ("Appearance"),
		Description ("Gets/sets the transparency of the non-selected items (0-255).")
		]
		public int FontTransparency
		{
			get { return fontTransparency; }
			set { fontTransparency = value; }
		}
 
 
		#endregion Properties
 
 
		#region Constructors
 
 
		/// <summary>
		/// Basic constructor.
		/// </summary>
		public zListboxProps ()
		{
		}
 
		/// <summary>
		/// Constructor taking the type of the control.
		/// </summary>
		/// <param name="type">The type of you panel.</param>
		public zListboxProps (string type)
		{
			// A null argument keeps "Listbox". The panel part still reports "Panel", because the
			// base constructor used here takes no type.
			if (type != null)
				this.type = type;
		}
 
 
		#endregion Constructors
 
 
		protected override string TranslatePropName (string propertyName)
		{
			switch (propertyName)
			{
				// The click sound maps to an empty string, which callers can tell apart from the
				// null the panel returns for unknown names.
				case "OnClickSound":
					return "";
				case "SelectbarColor":
					return "SelectBarColor";
				// The selection bar image gets a leading '*', the same marking the panel gives its
				// Image and BackgroundImage names.
				case "SelectbarImage":
					return "*SelectbarImage";
				case "ShowScrollButtons":
					return "ScrollButtons";
				case "SelectionTransparency":
					return "SelectedFontTransparency";
				// This maps to the same name but still needs its case, because the panel's version
				// would return null for it.
				case "FontTransparency":
					return "FontTransparency";
			}
			// Panel names are handled here, for example "Caption" becomes "Text".
			return base.TranslatePropName (propertyName);
		}
	}
}

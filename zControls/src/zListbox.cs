using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace zControls
{
	/// <summary>
	/// On-screen control that can display a listbox with multiselection capability and checkmarks
	/// </summary>
	public partial class zListbox : zPanel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Timers for keyboard search, mouse quick search and repeated clicks on the scroll buttons.
		/// </summary>
		private System.Windows.Forms.Timer timerSearch;
		private System.Windows.Forms.Timer timerQuickSearch;
		private System.Windows.Forms.Timer timerRepeatClick;
		
		/// <summary>
		/// Internal variables
		/// </summary>
		private System.Drawing.Point drawingOffset = new System.Drawing.Point(4, 4);
		private int scrollButtonHeight = 30;
		private int scrollButtonHeightSave = 30;
		private System.Collections.ArrayList listItems;
		private System.Collections.ArrayList listItemsDesign;
		private int topmostIndex = -1;
		private int selectedIndex = 0;
		private int currentIndex;
		private int clickedIndex = -1;
		private int lineHeight;
		private int maxLineCount = -1;
		private int selectionBarTransparency = 100;
		private int selectionFontTransparency = 255;
		private System.Drawing.Color selectionBarColor = Color.DarkBlue;
		private string directSearch;
		private bool isMultiselect;
		private bool isFocusOnHover;
		private string soundBuffer;
		private object soundDevice;
		private Image selctionBarImage;
		private string currentIndexChar;
		private MouseEventArgs mouseEventArgs;
		private bool isDesignMode;
		private bool hasQuickSearchElapsed;
		private bool showScrollButtons = true;

		/// <summary>
		/// Gets or sets the color of the selection bar
		/// </summary>
		public Color SelectBarColor
		{
			get { return this.selectionBarColor;}
			set 
			{ 
				this.selectionBarColor = value;
				this.Invalidate();
			}
		}


		/// <summary>
		/// Gets or sets the transparency of the selection bar
		/// </summary>
		public int SelectBarTransparency
		{
			get { return this.selectionBarTransparency;}
			set 
			{
				if (value >= 0 && value <= 255)
				{
					this.selectionBarTransparency = value;
					
					// Change transparency of selected list item
					try
					{
						// Scales 0..255 onto the alpha element of the color matrix used for the
						// selection bar image. For example, 255 gives about 0.99 and 100 gives
						// about 0.39. The catch covers the case where the matrix cannot be
						// indexed.
						matrixItems[3][3] = selectionBarTransparency * 0.00388f;
					}
					catch (Exception){}
					this.Invalidate();
				}
			}
		}


		/// <summary>
		/// Gets or sets the transparency of the selected list item
		/// </summary>
		public int SelectedFontTransparency
		{
			get { return this.selectionFontTransparency;}
			set 
			{
				if (value >= 0 && value <= 255)
				{
					this.selectionFontTransparency = value;
					this.Invalidate();
				}
			}
		}


		/// <summary>
		/// Gets or sets the height of the scroll buttons.
		/// </summary>
		public int ScrollButtonHeight
		{
			get { return this.scrollButtonHeight;}
			set 
			{ 
				this.scrollButtonHeight = value;
				this.scrollButtonHeightSave = value;
				RecalcSize();
				Invalidate();
			}
		}


		/// <summary>
		/// Gets a collection of zListboxItem
		/// </summary>
		public ArrayList Items
		{
			get {return this.listItems;}
		}


		/// <summary>
		/// Gets or sets whether listbox responds to TAB key
		/// </summary>
		public new bool TabStop
		{
			get {return base.TabStop;}
			set {base.TabStop = value;}
		}


		/// <summary>
		/// Gets the height of the items.
		/// </summary>
		public int ItemHeight
		{
			get {return this.lineHeight;}
		}


		/// <summary>
		/// Gets or sets the zero-based index of the currently selected item.
		/// </summary>
		public int SelectedIndex
		{
			get {return this.selectedIndex;}
			set 
			{
				if (value >= 0 && value < listItems.Count)
				{
					SetSelectedIndex(value);
				}
			}
		}


		/// <summary>
		/// Gets the currently selected item in the listbox.
		/// </summary>
		public zListboxItem SelectedItem
		{
			get
			{
				if (selectedIndex == -1 || selectedIndex >= listItems.Count)
					return null;
				else
					return (zListboxItem)listItems[selectedIndex];
			}
		}


		/// <summary>
		/// Gets or sets the font of the text displayed by the control. 
		/// </summary>
		public new Font Font
		{
			get {return base.Font;}
			set 
			{	
				base.Font = value;
				RecalcSize();
				Invalidate();
			}
		}


		/// <summary>
		/// Gets or sets whether multiselection is possible.
		/// </summary>
		public bool Multiselect
		{
			get {return this.isMultiselect;}
			set {this.isMultiselect = value;}
		}


		/// <summary>
		/// For backward compatibility
		/// </summary>
		[System.Obsolete("Do not use. Only for backward compatibility reasons.")]
		public object SoundDevice
		{
			get {return this.soundDevice;}
			set {this.soundDevice = value;}
		}


		/// <summary>
		/// Gets or sets an image object to be used instead of the gradient selection bar (the bar will still be there).
		/// </summary>
		public System.Drawing.Image SelectbarImage
		{
			get { return this.selctionBarImage;}
			set 
			{
				selctionBarImage = value;
				this.Invalidate();
			}
		}


		/// <summary>
		/// Set/get the status indicating whether the control is used in design mode.
		/// </summary>
		public bool DesignMode
		{
			get { return this.isDesignMode;}
			set 
			{
				this.isDesignMode = value;
				this.Invalidate();
			}
		}


		/// <summary>
		/// Get a set whether the control is drawing the scroll buttons.
		/// </summary>
		public bool ScrollButtons
		{
			get { return this.showScrollButtons;}
			set 
			{
				if (!value)
				{
					this.scrollButtonHeightSave = scrollButtonHeight;
					this.scrollButtonHeight = 0;
				}
				else
				{
					this.scrollButtonHeight = this.scrollButtonHeightSave;
				}
				this.showScrollButtons = value;
				RecalcSize();
				Invalidate();
			}
		}


		/// <summary>
		/// Occurs whenever the selected index is set.
		/// </summary>
		public new event EventHandler SelectedIndexChanged;		
		
		/// <summary>
		/// Occurs whenever the checked value of an item changes.
		/// </summary>
		public event EventHandler CheckItemChanged;		
		
		/// <summary>
		/// Occurs when the control is double-clicked outside the scroll buttons.
		/// </summary>
		public new event EventHandler DoubleClick;

		/// <summary>
		/// Occurs when the control is redrawn. You can do your own drawing after the control finished it's own drawing.
		/// </summary>
		public new event PaintEventHandler Paint;

		/// <summary>
		/// Returns a zListbox with a 80x80 points size on position 0,0
		/// </summary>
		public zListbox() : this(new Rectangle(0, 0, 80, 80))
		{
		}

		/// <summary>
		/// Returns a zListbox on given location and size
		/// </summary>
		/// <param name="Left">Horizontal position of zListbox in control container</param>
		/// <param name="Top">Vertical position of zListbox in control container</param>
		/// <param name="Width">Horizontal size of zListbox</param>
		/// <param name="Height">Vertical size of zListbox</param>
		public zListbox(int Left, int Top, int Width, int Height) : this(new Rectangle(Left, Top, Width, Height))
		{
		}
		/// <summary>
		/// Returns a zListbox on given location and size
		/// </summary>
		/// <param name="Position">Position of zListbox in control container</param>
		/// <param name="Dimension">Size of zListbox</param>
		public zListbox(Point Position, Size Dimension) : this(new Rectangle(Position, Dimension))
		{
		}

		/// <summary>
		/// Move selection bar one page up.
		/// </summary>
		public void PageUp()
		{
			// A page is maxLineCount+1 rows, which matches the number of rows DoPaint draws.
			SetSelectedIndex(selectedIndex - maxLineCount - 1);
			PlaySound(soundBuffer);
		}

		/// <summary>
		/// Move selection bar one page down.
		/// </summary>
		public void PageDown()
		{
			SetSelectedIndex(selectedIndex + maxLineCount + 1);
			PlaySound(soundBuffer);
		}


		/// <summary>
		/// Initializes all internal variables.
		/// </summary>
		private void Init()
		{
			listItems = new ArrayList();
			
			// Create items for Design-mode only
			listItemsDesign = new ArrayList();
			listItemsDesign.Add(new zListboxItem("Alpha", 1));
			listItemsDesign.Add(new zListboxItem("Bravo", 2));
			listItemsDesign.Add(new zListboxItem("Charlie", 3));
			listItemsDesign.Add(new zListboxItem("Delta", 4));
			listItemsDesign.Add(new zListboxItem("Echo", 5));
			listItemsDesign.Add(new zListboxItem("Foxtrott", 6));
			listItemsDesign.Add(new zListboxItem("Golf", 7));
			listItemsDesign.Add(new zListboxItem("Hotel", 8));
		
			// Initialize timers
			timerSearch = new Timer();
			timerSearch.Enabled = false;
			timerSearch.Interval = 600;
			timerSearch.Tick += new EventHandler(timerSearch_Tick);
			timerQuickSearch = new Timer();
			timerQuickSearch.Enabled = false;
			timerQuickSearch.Interval = 600;
			timerQuickSearch.Tick += new EventHandler(timerQuickSearch_Tick);
			timerRepeatClick = new Timer();
			timerRepeatClick.Enabled = false;
			timerRepeatClick.Interval = 600;
			timerRepeatClick.Tick += new EventHandler(timerRepeatClick_Tick);

			// Initialize tabstops
			for (int i=0;i<tabStops.Length;i++)
			{
				tabStops[i] = i * 10;
			}
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Processes keystrokes for up/down-arrow keys.
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="keyData">Keystroke returned by the system. Should be up- or down-arrow</param>
		/// <returns>true if key was processed</returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData == Keys.Down || keyData == Keys.Up)
			{
				// Move selection up or down by one item
				if (keyData == Keys.Up)
				{
					SetSelectedIndex(selectedIndex - 1);
				}
				else
				{
					SetSelectedIndex(selectedIndex + 1);
				}
				return(true);
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		
		
		/// <summary>
		/// Processes MouseHover event
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover (e);
			if (isFocusOnHover)
			{
				InvokeGotFocus(this, e);
			}
		}

		
		/// <summary>
		/// Processes MouseWheel event
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			// Converts the raw wheel delta to notches. With the standard delta of 120, a forward
			// notch gives +1 and moves the selection up one item.
			int wheelNotch = e.Delta / SystemInformation.MouseWheelScrollDelta;			
			if (listItems.Count > 0 && Enabled)
			{
				SetSelectedIndex(selectedIndex - wheelNotch);
			}
		}

		
		/// <summary>
		/// Processes MouseDown event
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (listItems.Count > 0 && Enabled)
			{
				mouseEventArgs = e;
				if (e.Button == MouseButtons.Left)
				{
					// clickedIndex -2 and -3 mark the up and down scroll buttons as pressed.
					// DrawScrollButtons reads these markers, and OnDoubleClick uses them to keep
					// button clicks out of the DoubleClick event.
					if (e.Y <= drawingOffset.Y + scrollButtonHeight)
					{
						// For drawing the scroll-up button pressed
						clickedIndex = -2; 
						Invalidate();
					}
					if (e.Y >= Height - drawingOffset.Y - scrollButtonHeight)
					{
						// For drawing the scroll-down button pressed
						clickedIndex = -3; 
						Invalidate();
					}
					if (clickedIndex == -2 || clickedIndex == -3)
					{
						// Start timer for repeated clicks on buttons
						timerRepeatClick.Start();
					}
					else
					{
						hasQuickSearchElapsed = false;
						// Start timer for quick search
						timerQuickSearch.Start();
					}
				}
				// Any press clears the letter overlay, so a new drag has to wait for the quick
				// search timer before the overlay appears.
				currentIndexChar = null;
			}
			base.OnMouseDown(e);
		}
		

		/// <summary>
		/// Processes MouseUp event
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			timerQuickSearch.Stop();
			timerRepeatClick.Stop();

			if (listItems.Count > 0 && Enabled)
			{
				// A null currentIndexChar means the release was a normal click. A non-null value
				// means the user was dragging over the letter overlay, so the letter shown is used
				// as the search text instead.
				if (e.Button == MouseButtons.Left && currentIndexChar == null)
				{
					if (e.Y <= drawingOffset.Y + scrollButtonHeight && showScrollButtons)
					{
						SetSelectedIndex(selectedIndex - maxLineCount - 1);
						PlaySound(soundBuffer);
					}
					if (e.Y >= Height - drawingOffset.Y - scrollButtonHeight && showScrollButtons)
					{
						SetSelectedIndex(selectedIndex + maxLineCount + 1);
						PlaySound(soundBuffer);
					}
					if (e.Y >= drawingOffset.Y + scrollButtonHeight && e.Y <= Height - drawingOffset.Y - scrollButtonHeight)
					{
						// calculating the index of the selected item
						clickedIndex = (e.Y - drawingOffset.Y * 2 - scrollButtonHeight) / lineHeight;
						SetSelectedIndex(topmostIndex + clickedIndex);
					}
					else
					{
						clickedIndex = -1;
					}
					Focus();
				}
				
				// test for jumping via alphabetic magic
				if (e.Button == MouseButtons.Left && currentIndexChar != null)
				{
					directSearch = currentIndexChar;
					currentIndexChar = null;
					this.Invalidate();
					SearchEntry();
					directSearch = null;
				}
			}
			base.OnMouseUp (e);
		}
		
			
		/// <summary>
		/// Plays the sound file given by the buffer
		/// </summary>
		private static void PlaySound(String buffer)
		{
			// Win32 flags: play asynchronously, treat the buffer as a file name, and stay silent
			// instead of playing the default sound when the file is missing.
			const int SND_ASYNC = 0x0001;
			const int SND_NODEFAULT = 0x0002;
			const int SND_FILENAME = 0x00020000;

			// Play specified sound file, if any
			if (buffer != null)
			{
				User32.PlaySound(buffer, IntPtr.Zero, SND_ASYNC | SND_FILENAME | SND_NODEFAULT);
			}
		}


		/// <summary>
		/// Processes MouseMove event
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (listItems.Count > 0 && Enabled)
			{
				if (e.Button == MouseButtons.Left)
				{
				
					// test for alphabetic magic
					if (e.X >= this.Width / 2)
					{
						if (currentIndexChar != null)
						{
							// The control height is split into 36 bands, ten digits followed by 26
							// letters. With height 360, Y=150 falls in band 15, which is 'F'. A
							// control shorter than 36 pixels makes the divisor zero.
							SetCurrentIndexChar(e.Y / (this.Height / 36));
							if (currentIndexChar != null)
							{
								this.Invalidate();
							}
						}
					}
				
					else
					{

						// test for scrolling
						if (this.hasQuickSearchElapsed)
						{
							// Once the hold delay has passed, a vertical drag on the left half
							// maps Y proportionally onto the whole list. Math.Max keeps the
							// divisor at least 1 when the list has more items than the control has
							// pixels.
							SetSelectedIndex(e.Y / Math.Max(1, this.Height / listItems.Count));
						}
					}
				}
			}
			base.OnMouseMove (e);
		}


		/// <summary>
		/// Draw the big char in the middle of zListbox for direct access via alphabetic magic
		/// </summary>
		/// <param name="position">Index of entry in stringtable</param>
		private void SetCurrentIndexChar(int position)
		{
			// numeric part
			if (position >= 0 && position < 10)
			{
				// Codes 48 to 57 are the digits '0' to '9'. For positions 10 to 35, adding 55
				// gives 'A' to 'Z', so position 10 becomes 'A'. Any other position leaves the
				// previous character unchanged.
				currentIndexChar = new string(Convert.ToChar(48 + position), 1);
			}
			if (position >= 10 && position < 36)
			{
				currentIndexChar = new string(Convert.ToChar(55 + position), 1);
			}
		}

		
		/// <summary>
		/// Processes DoubleClick event
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnDoubleClick(EventArgs e)
		{
			// Only a double click on a list row toggles the check mark. Button clicks (-2 and -3)
			// and clicks outside the rows (-1) do not.
			if (clickedIndex >= 0 && Enabled)
			{
				CheckItem(selectedIndex);
			}
			base.OnDoubleClick(e);

			if (DoubleClick != null && clickedIndex != -2 && clickedIndex != -3)
			{
				DoubleClick(this, new EventArgs());
			}
		
			timerQuickSearch.Stop();
			currentIndexChar = null;

			this.Invalidate();
		}


		/// <summary>
		/// Checks the item with the given index.
		/// </summary>
		/// <param name="index">Index of item to be checked</param>
		public void CheckItem(int index)
		{
			if (index >= 0 && index < listItems.Count)
			{
				if (isMultiselect)
				{
					((zListboxItem)listItems[index]).Checked = !((zListboxItem)listItems[index]).Checked;
					Invalidate();
					if (CheckItemChanged != null)
					{
						CheckItemChanged(this, new EventArgs());
					}
				}
			}
		}

		
		/// <summary>
		/// Sets listbox' selectbar to given index
		/// </summary>
		/// <param name="newIndex">Index to move selectbar to</param>
		private void SetSelectedIndex(int newIndex)
		{
			if (listItems.Count > 0)
			{
				if (newIndex >= 0 && newIndex < listItems.Count)
				{
					selectedIndex = newIndex;
				}
				else
				{
					// An out-of-range target is clamped toward the direction of travel: below the
					// current index it goes to the first item, otherwise to the last. This is why
					// paging and the wheel stop at the ends instead of being ignored.
					if (newIndex < selectedIndex)
					{
						selectedIndex = 0;
					}
					else
					{
						selectedIndex = listItems.Count - 1;
					}
				}
				SetSelectBar();
				this.Invalidate();
				if (SelectedIndexChanged != null)
				{
					SelectedIndexChanged(this, new EventArgs());
				}
			}
		}


		/// <summary>
		/// Tests selectbar item for visibility an scrolls zListbox if needed
		/// </summary>
		private void SetSelectBar()
		{
			// Scrolls only as far as needed to keep the selection visible. Moving past the last
			// visible row makes the selection the bottom row, and moving above the top row makes
			// it the top row.
			if (selectedIndex > topmostIndex + maxLineCount)
			{
				topmostIndex = selectedIndex - maxLineCount;
				if (topmostIndex < 0)
				{
					topmostIndex = 0;
				}
				currentIndex = maxLineCount;
			}
			if (selectedIndex < topmostIndex && selectedIndex != -1)
			{
				topmostIndex = selectedIndex;
				currentIndex = 0;
			}
			// currentIndex is the selection's position relative to topmostIndex. It is recomputed
			// only while the previous value lies in the visible row range.
			if (currentIndex >= 0 && currentIndex <= maxLineCount)
			{
				currentIndex = selectedIndex - topmostIndex;
			}
		}

		
		/// <summary>
		/// Tests, wether the given item is checked
		/// </summary>
		/// <param name="index">Index of item to be tested</param>
		/// <returns>true, if the item is checked</returns>
		public bool IsChecked(int index)
		{
			ArrayList items = GetItems();
			// The index is not checked against negative values, so a caller has to pass 0 or more.
			return(items.Count > 0 && index < items.Count && ((zListboxItem)items[index]).Checked);
		}


		/// <summary>
		/// Returen items collection, either a default collection for design mode or the 
		/// actually listed items collection
		/// </summary>
		/// <returns>Collection of items</returns>
		private ArrayList GetItems()
		{
			// return collection of items for Design-mode
			if (isDesignMode)
			{
				this.topmostIndex = 0;
				this.selectedIndex = 1;

				return(listItemsDesign);
			}
			
			// return list of actually inserted items
			return (listItems);
		}
		
		
		/// <summary>
		/// Processes Resize event
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			RecalcSize();
		}


		/// <summary>
		/// Recalculate the height the list entries according to the height of the zListbox
		/// </summary>
		private void RecalcSize()
		{
			try
			{
				Graphics graphics = CreateGraphics();
				// The usable list height leaves room for three offsets and both scroll buttons.
				// With height 200, offset 4 and buttons of 30, this gives 200-12-60 = 128.
				int listHeight = Height - (drawingOffset.Y * 3 + scrollButtonHeight * 2);
				// Line height is the height of "Mg" (an ascender plus a descender) with 10 percent
				// added as spacing between lines.
				lineHeight = Convert.ToInt32(graphics.MeasureString("Mg", Font).Height * 1.1);
				maxLineCount = listHeight / lineHeight;
				if (maxLineCount > 1)
				{
					// maxLineCount is used as a zero-based last row, so the list draws
					// maxLineCount+1 rows. The count is lowered unless the leftover space is
					// within 2 pixels of a full line. For example, 128/20 = 6 with 8 left over, so
					// the count becomes 5 and six rows are drawn.
					if (listHeight % (lineHeight) < lineHeight - 2)
					{
						maxLineCount--;
					}
				}
			}
			catch (Exception){}
			SetSelectBar();
		}


		/// <summary>
		/// Processes keyboard input
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				// cursor up: select prev item
				case Keys.Up:
					SetSelectedIndex(selectedIndex - 1);
					e.Handled = true;
					break;
				
				// cursor down: select next item
				case Keys.Down:
					SetSelectedIndex(selectedIndex + 1);
					e.Handled = true;
					break;
				
				// page down
				case Keys.PageDown:
					PageDown();
					e.Handled = true;
					break;
				
				// page up
				case Keys.PageUp:
					PageUp();
					e.Handled = true;
					break;
				
				// home: first item
				case Keys.Home:
					SetSelectedIndex(0);
					e.Handled = true;
					break;
			
				// end: last item
				case Keys.End:
					SetSelectedIndex(listItems.Count - 1);
					e.Handled = true;
					break;
			
				// space: toggle check mark of selected item
				case Keys.Space:
					CheckItem(selectedIndex);
					e.Handled = true;
					break;
			}

			// key for quick search
			if (Char.IsLetterOrDigit((char)e.KeyData))
			{
				timerSearch.Stop();
				timerSearch.Start();
				directSearch += Convert.ToString((char)e.KeyData);
				e.Handled = true;
			}
			base.OnKeyDown (e);
		}


		/// <summary>
		/// Processes PaintBackground event
		/// </summary>
		/// <param name="pe">Event arguments</param>
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			base.OnPaintBackground (pe);
			DoPaintBackground(pe, new Point(0, 0), 0);
		}


		/// <summary>
		/// Does the background painting for this control. You can child controls when you want to override certain aspects of 
		/// of this control.
		/// </summary>
		/// <param name="pe">paint event argument</param>
		/// <param name="loc">where to draw this control</param>
		/// <param name="state">need not to be used by this control. This applies to child controls.</param>
		public override void DoPaintBackground(PaintEventArgs pe, Point loc, int state)
		{
			Rectangle clientRectangle = new Rectangle(loc, Size);
			SolidBrush textBrush;
			StringFormat sf= new StringFormat(StringFormatFlags.FitBlackBox);
			
			// draw background
			base.DoPaintBackground (pe, loc, state);

			// draw alphabetic marker in listbox
			if (currentIndexChar != null)
			{
				// The overlay letter is drawn at 75 percent of the smaller side of the control, so
				// it fits both landscape and portrait shapes.
				float fontSize = Size.Width < Size.Height ? Size.Width * 0.75F: Size.Height * 0.75F;
				Font fontBig = new Font(Font.Name, fontSize, FontStyle.Bold, GraphicsUnit.Pixel);
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
			
				pe.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit; 
				using (textBrush = new SolidBrush(Color.FromArgb(255, this.ForeColor)))
				{	
					zTools.DrawText(currentIndexChar, fontBig, 255, this.ForeColor, OutlineColor, OutlineWidth, textBrush, clientRectangle, pe.Graphics, this.TextDrawingMode, sf);
				}
			}
		}


		/// <summary>
		/// This function will trigger the control to draw itself again.
		/// </summary>
		/// <param name="pe">paint event arguemnt</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			DoPaint(pe, new Point(0, 0));
			if (Paint != null)
			{
				Paint(this, pe);
			}
		}


		/// <summary>
		/// Draw listbox items and scroll buttons
		/// </summary>
		/// <param name="pe">Paint event arguments</param>
		/// <param name="loc">Location</param>
		public override void DoPaint(PaintEventArgs pe, Point loc)
		{
			Point offset = drawingOffset;
			// The first row starts about 1.9 offsets plus one button height below the top, close
			// to the value that OnMouseUp's row calculation assumes.
			Rectangle entryRectangle = new Rectangle(new Point(offset.X, Convert.ToInt32(offset.Y * 1.9) + scrollButtonHeight),
												new Size(Size.Width - offset.X * 2, lineHeight)); 
			SolidBrush textBrush;
			StringFormat sf= new StringFormat(StringFormatFlags.LineLimit);   
			String entry = null;
			int lineCount = 0;
			ArrayList items;
			int displayTransparency = FontTransparency;
			GraphicsPath path = new GraphicsPath();
			
			// adjust drawing area by location
			entryRectangle.X += loc.X;
			entryRectangle.Y += loc.Y;

			// get actual items
			items = GetItems();
			
			// draw scroll buttons
			if (CustomDrawn == false && showScrollButtons)
			{
				DrawScrollButtons(pe, loc);
			}

			// draw items
			if (items.Count > 0)
			{
				zTools.TranslateContentAlignment(TextAlign, ref sf);
				sf.LineAlignment = StringAlignment.Center;
				// Drawing starts at topmostIndex and covers at most maxLineCount+1 rows.
				for (int i=topmostIndex;i<items.Count;i++)
				{
					if (lineCount > maxLineCount)
					{
						break;
					}
										
					// draw selection bar and item's tick marks
					if (((i  == selectedIndex && currentIndexChar == null)))
					{
						Rectangle barRectangle = new Rectangle(new Point(entryRectangle.X, entryRectangle.Y + 1), 
							new Size(entryRectangle.Width, entryRectangle.Height - 3));
						if (CustomDrawn == false || selctionBarImage == null)
						{
							DrawSelectionBar(barRectangle, pe);
						}
						else
						{
							if (selctionBarImage != null)
							{
								pe.Graphics.DrawImage(selctionBarImage, 
									barRectangle,
									0, 
									0, 
									selctionBarImage.Width, 
									selctionBarImage.Height, 
									GraphicsUnit.Pixel, 
									CreateImageAttributes());
							}
						}
					}
					
					// Rows are indented by 4 pixels, then by a further 12 pixels after the check
					// marker, so text stays clear of the marker.
					entryRectangle.X += 4;
					entryRectangle.Width -= 4;
					
					// set transparency of marker if selection bar is drawn otherwise use default
					int textTransparency = displayTransparency;
					if ((i  == selectedIndex) && currentIndexChar == null)
					{
						textTransparency = selectionFontTransparency;
					}
					
					if (IsChecked(i))
					{
						DrawMarker(entryRectangle, textTransparency, ForeColor, pe);
					}
					entryRectangle.X += 12;
					entryRectangle.Width -= 12;
					if (currentIndexChar != null)
					{
						// While the overlay is shown, row text is dimmed to alpha 75 so the big
						// letter stands out.
						textTransparency = 75;
					}
					
					// set and resize text string
					entry = ResizeItemText(entryRectangle, pe, ((zListboxItem)items[i]).Text);
					
					if (Enabled)
					{
						// A black drop shadow is drawn only for nearly opaque, non-black text in
						// DropShadow mode. The main text is then drawn 1 pixel up and left of the
						// shadow, and the shift is undone afterwards.
						if (currentIndexChar == null && ForeColor != Color.Black && displayTransparency >= 250 && this.TextDrawingMode == TextDrawingOption.DropShadow)
						{
							using (textBrush = new SolidBrush(Color.FromArgb(textTransparency, Color.Black)))
							{
								zTools.DrawText(entry, Font, textTransparency, ForeColor, OutlineColor, OutlineWidth, textBrush, entryRectangle, pe.Graphics, this.TextDrawingMode, sf);
							}
						}
						entryRectangle.X -= 1;
						entryRectangle.Y -= 1;
						using (textBrush = new SolidBrush(Color.FromArgb(textTransparency, ForeColor)))
						{
							zTools.DrawText(entry, Font, textTransparency, ForeColor, OutlineColor, OutlineWidth, textBrush, entryRectangle, pe.Graphics, this.TextDrawingMode, sf);
						}
						entryRectangle.X += 1;
						entryRectangle.Y += 1;
					}
					else
					{
						// disabled
						using (textBrush = new SolidBrush(Color.FromArgb(displayTransparency, Color.Gray)))
						{
							zTools.DrawText(entry, Font, displayTransparency, ForeColor, OutlineColor, OutlineWidth, textBrush, entryRectangle, pe.Graphics, this.TextDrawingMode, sf);
						}
					}

					// increment rectange for next entry
					entryRectangle.Y += lineHeight;
					// X and Width are reset here because the marker indent changed them for this
					// row.
					entryRectangle.X = offset.X + loc.X;
					entryRectangle.Width = Size.Width - offset.X * 2;
					lineCount++;
				}
			}
			path.Dispose();
		}


		/// <summary>
		/// Create an image attributes to drawing image selectbar
		/// </summary>
		/// <returns></returns>
		private ImageAttributes CreateImageAttributes()
		{
			ColorMatrix colorMatrix = new ColorMatrix(matrixItems);
			ImageAttributes imageAttributes = new ImageAttributes();
			imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
			return imageAttributes;
		}


		/// <summary>
		/// Draw the marker for a checked item
		/// </summary>
		/// <param name="clientRect">Rectangle to draw in</param>
		/// <param name="transparency">Transparency of marker</param>
		/// <param name="color">Color of marker</param>
		/// <param name="pe">Paint event arguments</param>
		private void DrawMarker(Rectangle clientRect, int transparency, Color color, PaintEventArgs pe)
		{
			SolidBrush markerBrush;

			// calculate size of marker
			int size = Convert.ToInt32(clientRect.Height / 4);
			if (size == 0)
			{
				size = 2;
			}
			pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			markerBrush = new SolidBrush(Color.FromArgb(transparency, color));
			pe.Graphics.FillEllipse(markerBrush, clientRect.X, clientRect.Y + ((clientRect.Height - size) / 2), size, size);
		}


		/// <summary>
		/// Resize entry, if it's too long
		/// </summary>
		/// <param name="clientRect">Rectangle to draw in</param>
		/// <param name="pe">Paint event arguments</param>
		/// <param name="entry">Entry to draw in rectange</param>
		/// <returns></returns>
		private string ResizeItemText(Rectangle clientRect, PaintEventArgs pe, string entry)
		{
			String longEntry;
			if (pe.Graphics.MeasureString(entry, Font).Width > clientRect.Width)
			{
				try
				{
					// Entries of 10 characters or fewer are returned uncut. Longer entries keep
					// their first 5 characters, then "...", and drop characters from the middle
					// two at a time until they fit. The catch ends trimming when Substring runs
					// out of characters.
					if (entry.Length > 10)
					{
						// Cut string and append "..." to indicate cut string
						longEntry = entry.Substring(0, 5) + "..." + entry.Substring(6);
						while(pe.Graphics.MeasureString(longEntry, Font).Width > clientRect.Width)
						{
							// Remove characters from center, because this is the 
							// least important part of the string
							longEntry = longEntry.Substring(0, 8) + longEntry.Substring(10);
						}
						entry = longEntry;
					}
				}
				catch(Exception){}
			}
			return entry;
		}


		/// <summary>
		/// Draw the scroll buttons
		/// </summary>
		/// <param name="pe">Paint event arguments</param>
		/// <param name="location">Location of zListbox</param>
		private void DrawScrollButtons(PaintEventArgs pe, Point location)
		{
			Rectangle upRectangle = new Rectangle(new Point(drawingOffset.X + location.X, drawingOffset.Y + location.Y), 
				new Size(Width - drawingOffset.X * 2, scrollButtonHeight));
			Rectangle downRectangle = new Rectangle(new Point(drawingOffset.X + location.X, location.Y + Height - drawingOffset.Y - scrollButtonHeight), 
				new Size(Width - drawingOffset.X * 2, scrollButtonHeight));
			StringFormat sf= new StringFormat(StringFormatFlags.LineLimit);
			Font scrollFont = new Font("Webdings", 20, FontStyle.Bold);
			GraphicsPath path = new GraphicsPath();
			int radius = Radius;
			// The corner radius is capped at half the button height so the rounded corners cannot
			// overlap.
			if (radius > upRectangle.Height / 2)
			{
				radius = upRectangle.Height / 2;
			}
	
			// draw scroll up button
			SolidBrush brush = new SolidBrush(Color.FromArgb(80, 
				clickedIndex == -2 ? ControlPaint.Light(FillColor) : ControlPaint.Dark(FillColor)));
			new RoundedRect(upRectangle, ref path, radius);
			pe.Graphics.FillPath(brush, path);
			pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			pe.Graphics.DrawPath(new Pen(Color.FromArgb(80, ControlPaint.Dark(FillColor)), 1F), path);  

			// draw scroll down button
			path = new GraphicsPath();
			brush = new SolidBrush(Color.FromArgb(80, 
				clickedIndex == -3 ? ControlPaint.Dark(FillColor) : ControlPaint.Light(FillColor)));
			new RoundedRect(downRectangle, ref path, Radius);
			pe.Graphics.FillPath(brush, path);
			pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			pe.Graphics.DrawPath(new Pen(Color.FromArgb(80, 
				ControlPaint.Dark(FillColor)), 1F), path);  

			// draw scroll button arrows
			path = new GraphicsPath();
			sf.SetTabStops(0, tabStops);
			brush = new SolidBrush(Color.FromArgb(FontTransparency, this.ForeColor));
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			// In the Webdings font, "5" and "6" are drawn as up and down arrows.
			pe.Graphics.DrawString("5", scrollFont, brush, upRectangle, sf);
			pe.Graphics.DrawString("6", scrollFont, brush, downRectangle, sf);
		}
		
		
		/// <summary>
		/// Draw the selection bar
		/// </summary>
		/// <param name="barRectangle">Rectange to draw the bar in</param>
		/// <param name="pe">Paint event arguments</param>
		private void DrawSelectionBar(Rectangle barRectangle, PaintEventArgs pe)
		{

			Color barColorDark = Color.FromArgb(selectionBarTransparency, ControlPaint.Dark(selectionBarColor));
			Color barColorLight = Color.FromArgb(selectionBarTransparency, ControlPaint.Light(selectionBarColor));
			
			LinearGradientBrush rectBrush;
			GraphicsPath path = new GraphicsPath();
			Rectangle clientRect;
			Pen pen;
			int radius = Radius;
			
			// draw rectangle
			rectBrush = new LinearGradientBrush(barRectangle, barColorDark, barColorLight, 270, false);
			new RoundedRect(barRectangle, ref path, radius);
			pe.Graphics.FillPath(rectBrush, path);
			pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			pen = new Pen(Color.FromArgb(200, ControlPaint.Dark(selectionBarColor)), 1F);
			pe.Graphics.DrawPath(pen, path);  
			
			// draw transparent upper part of rectangle
			clientRect = new Rectangle(barRectangle.Location, 
				new Size(barRectangle.Width, barRectangle.Height / 2));
			path = new GraphicsPath();
			new RoundedRect(clientRect, ref path, radius, CutOff.Bottom);
			pe.Graphics.FillPath(new LinearGradientBrush(
				clientRect, Color.FromArgb(10, Color.White), Color.FromArgb(100, Color.White), 270, false), path);

			// draw inner border of rectangle
			pen = new Pen(Color.FromArgb(60, Color.White), 2F);
			clientRect = new Rectangle(new Point(barRectangle.X + 1, barRectangle.Y + 1),
				new Size(barRectangle.Width - 2, barRectangle.Height - 2));
			path = new GraphicsPath();
			new RoundedRect(clientRect, ref path, radius, CutOff.None);
			pe.Graphics.DrawPath(pen, path);
		}


		/// <summary>
		/// Processes GotFocus event
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			// The stored transparency is restored when focus returns. OnLostFocus saves the
			// current value and dims the bar to 50.
			Focus();
			if (selectedIndex != -1)
			{
				selectionBarTransparency = originalTransparency;	
				this.Invalidate();
			}
			PlaySound(soundBufferClick);
		}


		/// <summary>
		/// Processes LostFocus event
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			// Saves the current transparency so that OnGotFocus can restore it after the bar is
			// dimmed.
			this.originalTransparency = this.selectionBarTransparency;
			this.selectionBarTransparency = 50;
			Invalidate();
		}


		/// <summary>
		/// Runs the keyboard search once the typing pause has elapsed
		/// </summary>
		private void timerSearch_Tick(object sender, EventArgs e)
		{
			timerSearch.Stop();
			SearchEntry();
			directSearch = null;
		}


		/// <summary>
		/// Stop timer for mouse search in alphabet magic
		/// </summary>
		private void timerQuickSearch_Tick(object sender, EventArgs e)
		{
			if (mouseEventArgs != null)
			{
				if (mouseEventArgs.X >= Width / 2)
				{
					SetCurrentIndexChar(mouseEventArgs.Y / (Height / 36));
					this.Invalidate();
				}
				// After the hold delay, a drag scrolls the list or shows the letter overlay,
				// depending on which half of the control was pressed.
				hasQuickSearchElapsed = true;
			}
			timerQuickSearch.Stop();
		}

		
		/// <summary>
		/// Repeats the click on a held scroll button
		/// </summary>
		private void timerRepeatClick_Tick(object sender, EventArgs e)
		{
			// Repeats the button action by replaying a release and a press with the first press's
			// arguments. The press restarts this timer, so the list keeps paging every 600 ms
			// while the button is held.
			timerRepeatClick.Stop();
			if (mouseEventArgs != null)
			{
				this.OnMouseUp(mouseEventArgs);
				this.OnMouseDown(mouseEventArgs);
			}
		}


		/// <summary>
		/// Search listbox for letter or number 
		/// </summary>
		private void SearchEntry()
		{
			if (listItems.Count > 0 && Enabled)
			{
				// The search wraps around starting after the current item and stops when it comes
				// back to it, so the current item itself is never matched, or after one pass when
				// the selection lies past the last item. Item text is upper-cased before
				// comparing, so the search text is expected in upper case.
				int myIndex = selectedIndex + 1;
				for (int searched = 0; searched < listItems.Count; searched++)
				{
					if (myIndex >= listItems.Count)
					{
						myIndex = 0;
					}
					if (myIndex == selectedIndex)
					{
						break;
					}
					if (((zListboxItem)listItems[myIndex]).Text.ToUpper().StartsWith(directSearch))
					{
						SetSelectedIndex(myIndex);
						break;
					}
					myIndex++;
				}
			}
		}


		/// <summary>
		///  Assign a different file to either the button click sound or the item select sound
		/// </summary>
		/// <param name="filename">filename of soundfile (*.wav)</param>
		/// <param name="soundType">sound to be replaced</param>
		/// <returns>true if file was assigned successfully</returns>
		public bool AssignSoundFile(string filename, SoundType soundType)
		{
			if (soundType == SoundType.SndOnClick)
			{
				this.soundBufferClick = filename;
			}
			else
			{
				this.soundBuffer = filename;
			}
			// Always returns true, because the file is only stored here and is not checked.
			return true;
		}
	}
}

/*
 * Implements a clickable button control on top of zControlBase: it paints a rounded gradient or
 * image background, draws its caption with a drop shadow, and reacts to mouse, keyboard and focus
 * changes. A click sets a countdown that a thread-pool timer lowers every 30 ms, and each step
 * discards the cached background and repaints. DoPaintBackground then picks a faded fill alpha
 * from a precomputed table until the count reaches zero. With RepeatOnClick, a mouse press starts
 * a second timer that keeps firing clicks until the button is released, a real click arrives or
 * the control is disposed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

namespace zControls
{
	public class zButton : zControlBase
	{

		/// <summary>
		/// Number of fade steps after a click; the table has one extra slot so the counter, 1 to 5,
		/// indexes it directly and slot 0 is left unused.
		/// </summary>
		private const int AnimationCount = 5;
		private byte [] animationTransparency = new byte[AnimationCount+1];
		private System.ComponentModel.Container components = null;
		private System.Threading.Timer timerAnimate=null;
		private System.Threading.Timer timerRepeatClick =null;
		private object soundDevice=null;
		private Color focusFillColor = Color.Silver;
		private Color disabledColor = Color.DarkGray;
		/// <summary>
		/// Slot 0 is the normal image, 1 the focused image and 2 the pressed image; they are drawn
		/// only when CustomDrawn is set.
		/// </summary>
		private Image [] buttonImages = new Image[3];
		/// <summary>
		/// Holds the press that started click repetition and doubles as the still-pressed flag
		/// checked by RepeatClick; KillRepeatTimer clears it.
		/// </summary>
		private MouseEventArgs mouseEventArgs = null;
		private int focusTransparency =200;
		private int disabledTransparency =50;
		/// <summary>
		/// Counts down from AnimationCount to 0 during the click fade; each click and each focus
		/// loss reset it to AnimationCount.
		/// </summary>
		private int animationCounter=0;
		private bool isMouseDown = false;
		private bool isAnimateOnClick = true;
		/// <summary>
		/// Set by a click and cleared on mouse down and on focus loss; the fade alpha applies only
		/// while it is true.
		/// </summary>
		private bool isClicked = false;
		/// <summary>
		/// Assigned nowhere else, so hovering always pulls focus to the button.
		/// </summary>
		private bool hasFocusOnHover = true;
		private bool isRepeat = false;

		public zButton() : this (new Rectangle(0,0,40, 20),"")
		{}

		public zButton(string caption) : this (new Rectangle(0,0,40, 20),caption)
		{}

		public zButton(int left, int top, int width, int height, string caption) : this (new Rectangle(left, top, width, height), caption)
		{}

		public zButton(Point position, Size dimension, string caption) : this (new Rectangle(position, dimension), caption)
		{}

		public zButton(Rectangle rectangle, string caption)
		{
			InitializeComponent();

			Location = rectangle.Location;
			Size = rectangle.Size;
			Text = caption;

			// Fills the fade table from the base transparency as it is at construction, 200, so
			// later Transparency changes do not rebuild it. The amount works out to (int)(PI * n *
			// 10), so n = 1..5 gives 31, 62, 94, 125, 157 and alphas 169, 138, 106, 75, 43:
			// counter 5 maps to the faintest fill and counter 1 to the strongest.
			for (  int n=AnimationCount; n>0; n--)
			{
				int amount = (( (int)(Math.PI*AnimationCount*n/AnimationCount*10)));
				animationTransparency[n] = System.Convert.ToByte(transparency - amount);
			}
		}

		public int FocusTransparency
		{
			get {return focusTransparency;}
			set 
			{
				// Values outside 0 to 255 are ignored silently, keeping the previous value and
				// skipping the repaint.
				if (value>=0 && value<=255)
				{
					focusTransparency = value; 
					Invalidate();
				}
			}
		}

		public int DisabledTransparency
		{
			get {return disabledTransparency;}
			set 
			{
				if (value>=0 && value<=255)
				{
					disabledTransparency = value; 
					Invalidate();
				}
			}
		}

		public Color DisabledColor
		{
			get {return disabledColor;}
			set {disabledColor = value; Invalidate();}
		}

		public Color FocusFillColor
		{
			get {return focusFillColor;}
			set {focusFillColor = value; Invalidate();}
		}

		public bool AnimateOnClick
		{
			get {return isAnimateOnClick;}
			set {isAnimateOnClick = value; }
		}

		[Obsolete("Do not use.")]
		public object SoundDevice
		{
			get {return soundDevice;}
			set { soundDevice = value;}
		}

		public Image ButtonImageNormal
		{
			get {return buttonImages[0];}
			set { buttonImages[0] = value; Invalidate();}
		}

		public Image ButtonImageFocused
		{
			get {return buttonImages[1];}
			set { buttonImages[1] = value; Invalidate();}
		}

		public Image ButtonImageClicked
		{
			get {return buttonImages[2];}
			set { buttonImages[2] = value; Invalidate();}
		}

		/// <summary>
		/// Read on each mouse down, so a change affects only the next press.
		/// </summary>
		public bool RepeatOnClick
		{
			get {return isRepeat;}
			set {isRepeat = value;}
		}

		public CutOff ButtonCutOff
		{
			get {return cutOff;}
			set {cutOff = value; Invalidate();}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// Also releases the repeat timer and clears the stored press along with the other
				// components.
				KillRepeatTimer();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			BackColor = Color.Transparent;
			ForeColor = Color.White;
			TabStop = true;
			TextAlign = ContentAlignment.MiddleCenter;

		}
		#endregion

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// With buffering on, the base background and this control's fill are rendered once
			// into a bitmap the size of the control and copied on every later paint. Any setter or
			// state change that calls DisposeBackgoundBuffer forces the bitmap to be rebuilt on
			// the next paint.
			if (useBackgroundBuffer) 

			{
				if (backgroundBufferImage==null)
				{
					backgroundBufferImage = new Bitmap(Size.Width, Size.Height);

					PaintEventArgs bufferPaintArgs = new PaintEventArgs(Graphics.FromImage(backgroundBufferImage), pe.ClipRectangle);
					base.OnPaintBackground(bufferPaintArgs);
					DoPaintBackground(bufferPaintArgs, new Point(0, 0), 0);
				}

				if (backgroundBufferImage!=null) pe.Graphics.DrawImageUnscaled(backgroundBufferImage, 0, 0);
				return;
			}

			base.OnPaintBackground(pe);
			DoPaintBackground(pe, new Point(0,0),0);
		}

		/// <summary>
		/// State 0 derives the look from the live Focused, Enabled and mouse-down flags. State 1
		/// forces the normal fill and image, and state 2 forces the focus fill with the pressed
		/// image, both regardless of Enabled. On-screen painting always passes state 0 at the
		/// origin.
		/// </summary>
		public void DoPaintBackground(PaintEventArgs pe, Point loc, int state)

		{
			int fillTransparency = transparency;
			int focusFillTransparency = focusTransparency;
			int disabledTransp = disabledTransparency;

			// During a click fade the alpha of the colour actually shown comes from the table at
			// the current counter: the focus fill's when focused with a focus colour, the normal
			// fill's otherwise. At counter 0 the configured alpha is kept.
			if (isAnimateOnClick && Enabled && isClicked)
			{
				if (animationCounter>0)
				{
					if (focusFillColor != Color.Empty && Focused) 
					{
						focusFillTransparency = 
							( focusTransparency / AnimationCount)*(AnimationCount - animationCounter);
						focusFillTransparency = animationTransparency[animationCounter];
					}
					else
					{
						fillTransparency =
							( transparency / AnimationCount)*(AnimationCount - animationCounter);
						fillTransparency = animationTransparency[animationCounter];
					}
				}
				else // back to full transparency at the end of the animation
				{
					if(focusFillColor != Color.Empty && Focused) 
					{
						focusFillTransparency = focusTransparency;
					}
					else
					{
						fillTransparency = transparency;
					}
				}
			}

			// Defaults are the normal fill colours; the state branches below may replace them.
			Color gradientColorDark = System.Drawing.Color.FromArgb(fillTransparency, ControlPaint.Dark(fillColor));
			Color gradientColorLight =  System.Drawing.Color.FromArgb(fillTransparency, ControlPaint.Light(fillColor));
			Color fillingColor = fillColor;
			Rectangle rect = new Rectangle(loc, Size);
			Image stateImage=null;

			if (state==0)
			{
				stateImage = buttonImages[0];

				// Focused and enabled switches to the focus colour when one is set, and to the
				// focused image either way.
				if (Focused && Enabled )
				{
					if(focusFillColor != Color.Empty)
					{
						gradientColorDark = 
							System.Drawing.Color.FromArgb(focusFillTransparency, ControlPaint.Dark(focusFillColor));
						gradientColorLight = System.Drawing.Color.FromArgb(focusFillTransparency, ControlPaint.Light(focusFillColor));
						fillingColor = focusFillColor;
					}

					stateImage = buttonImages[1];
				}

				// Disabled is checked after focus, so its colour overrides any focus colour.
				if (!Enabled)
				{
					gradientColorDark = System.Drawing.Color.FromArgb(disabledTransp, ControlPaint.Dark(disabledColor));
					gradientColorLight = System.Drawing.Color.FromArgb(disabledTransp, ControlPaint.Light(disabledColor));
					fillingColor = disabledColor;
				}

				if (!Focused && !Enabled) stateImage = buttonImages[0];


				// The pressed image wins only while the button is focused, enabled and the mouse
				// is down.
				if (Focused && Enabled && isMouseDown)	stateImage = buttonImages[2];

			}
			else if (state==1)
			{
				gradientColorDark = 
					System.Drawing.Color.FromArgb(fillTransparency, ControlPaint.Dark(fillColor));
				gradientColorLight = System.Drawing.Color.FromArgb(fillTransparency, ControlPaint.Light(fillColor));
				fillingColor = fillColor;
				stateImage = buttonImages[0];
			}
			else if (state==2)
			{
				gradientColorDark = 
					System.Drawing.Color.FromArgb(focusFillTransparency, ControlPaint.Dark(focusFillColor));
				gradientColorLight = System.Drawing.Color.FromArgb(focusFillTransparency, ControlPaint.Light(focusFillColor));
				fillingColor = focusFillColor;
				stateImage = buttonImages[2];
			}


			// A focused button with no focus colour gets a diagonal gradient on a lightened base,
			// and every other case a vertical gradient on a darkened base. With custom drawing the
			// state image is drawn through the base class colour matrix instead of a gradient.
			if (!CustomDrawn)
			{
				if (focusFillColor==Color.Empty && Focused)
				{
					zTools.DrawBackground(rect, pe.Graphics, ControlPaint.Light(fillingColor), focusFillTransparency, 
						radius, cutOff, BackgroundColorMode.GradientDiagonal, gradientColorDark, gradientColorLight);
				}
				else
				{
					zTools.DrawBackground(rect, pe.Graphics, ControlPaint.Dark(fillingColor), fillTransparency, 
						radius, cutOff, BackgroundColorMode.GradientVertical, gradientColorDark, gradientColorLight);
				}
			}
			else
			{
				zTools.DrawCustomBackground(rect, pe.Graphics, stateImage, matrixItems);
			}

		}

		/// <summary>
		/// Base OnPaint is not called, so Label's own text drawing and the inherited Paint event do
		/// not run; after DoPaint, this class's own Paint event is raised for extra drawing.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			DoPaint(pe, new Point(0,0));

			if (Paint!=null) 
				Paint(this, pe);
		}

		public void DoPaint(PaintEventArgs pe, Point loc)

		{

			Rectangle rect = new Rectangle(loc, Size);
			// The text area starts 8 pixels in from the left plus the X offset and loses 8 pixels
			// of width; alignment comes from TextAlign.
			StringFormat sf = new StringFormat(StringFormatFlags.FitBlackBox);
			zTools.TranslateContentAlignment(TextAlign, ref sf);

			// Set the text position
			rect.X +=8+textOffsetX;
			rect.Y +=textOffsetY;
			rect.Width -=8;

			// If button is not animated, move slightly as indicator of depression
			if (isMouseDown && !isAnimateOnClick)
			{
				rect.X += 1;
				rect.Y += 1;
			}

			// Draw icon if has any
			if (Image!=null)
				DrawImage(pe.Graphics, Image, rect, ImageAlign);


			pe.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

			// Draw normal text
			if (base.Enabled)
			{
				// For any fore colour but black, the text is drawn first in black at the unshifted
				// spot and then in the fore colour one pixel up and left, so the black copy shows
				// as a shadow to the lower right.
				if (ForeColor!=Color.Black)
				{
					using (SolidBrush brush = new SolidBrush(Color.FromArgb(fontTransparency , Color.Black)))
					{
						zTools.DrawText(Text, Font, fontTransparency, ForeColor, OutlineColor, OutlineWidth,
							brush, rect, pe.Graphics, TextDrawingMode, sf);
					}
				}

				// Draw main text, offset by one pixel
				rect.X -=1;
				rect.Y -=1;

				using (SolidBrush brush = new SolidBrush(Color.FromArgb(fontTransparency , ForeColor)))
				{
					zTools.DrawText(Text, Font, fontTransparency, ForeColor, OutlineColor, 
						OutlineWidth, brush, rect, pe.Graphics,
						textDrawingMode, sf);
				}
			}
			else // is disabled
			{

				// Disabled text gets a single pass with a grey brush and no shadow.
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(fontTransparency , Color.Gray)))
				{
					zTools.DrawText(Text, Font, fontTransparency, 
						ForeColor, OutlineColor, OutlineWidth, brush, rect, pe.Graphics, textDrawingMode, sf);
				}
			}
		}


		/// <summary>
		/// Runs on a thread-pool thread every 30 ms. Each tick with the counter above zero lowers
		/// it, drops the cached background and requests a repaint; the first tick that finds zero
		/// disposes the timer. From a fresh count of 5 that is five repaints, with the timer ending
		/// on the sixth tick, about 180 ms after the click.
		/// </summary>
		private void Animate(object state)
		{
			if (animationCounter>0)
			{
				// Animation counter works in reverse
				animationCounter-=1;

				if (!DesignMode)
				{
					DisposeBackgoundBuffer();
					Invalidate();
				}
			}
			else
			{
				if (timerAnimate != null)
				{
					timerAnimate.Dispose();
					timerAnimate = null;
				}
			}
		}

		private void KillRepeatTimer()
		{
			// Clearing the stored press first makes a RepeatClick already queued on the UI thread
			// do nothing.
			mouseEventArgs = null;

			if (timerRepeatClick!=null)
			{
				timerRepeatClick.Dispose();
				timerRepeatClick = null;
			}

		}

		/// <summary>
		/// Fires a click with a null argument so OnClick keeps this timer alive, then re-arms it
		/// for 300 ms; the first repeat comes 1200 ms after the press. The timer's thread hands
		/// the call to the UI thread, where a release cannot interleave with it.
		/// </summary>
		private void RepeatClick(object state)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new TimerCallback(RepeatClick), state);
				return;
			}

			if (mouseEventArgs != null)
			{
				OnClick(null);

				if (timerRepeatClick !=null)
					timerRepeatClick.Change (300, Timeout.Infinite);
			}
		}

		protected override void OnMouseHover(EventArgs e)
		{
			if (!DesignMode)
			{
				base.OnMouseHover (e);
				// InvokeGotFocus runs this control's OnGotFocus, which calls Focus(), so hovering
				// moves the real input focus here.
				if (hasFocusOnHover) this.InvokeGotFocus(this, e);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Releasing the mouse always ends click repetition, in design mode too.
			KillRepeatTimer();
			base.OnMouseUp (e);

			if (!DesignMode)
			{
				isMouseDown = false;
				Invalidate();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);

			if (!DesignMode)
			{
				isMouseDown = true;
				// Clearing isClicked stops the fade look while the button is held.
				isClicked = false;

				InvokeGotFocus(this, e);
				Invalidate();

				if (isRepeat)
				{
					mouseEventArgs = e;

					timerRepeatClick = 
						new System.Threading.Timer( new TimerCallback (RepeatClick), null, 1200, Timeout.Infinite);
				}
			}
		}

		protected override void OnClick(EventArgs e)
		{
			if (!DesignMode)
			{
				// Only real clicks stop the repeat timer; repeated clicks pass null, and the Click
				// handlers get EventArgs.Empty for them.
				if (e!=null) KillRepeatTimer();

				// Every click, real or repeated, restarts the fade at the full count.
				isClicked = true;


				animationCounter=AnimationCount; 

				if (isAnimateOnClick )
				{
					// While a fade timer still exists, a click only restarts the count and
					// returns, so neither the sound nor the Click event fires for it. Without
					// animation the buffer is dropped and the control repainted at once.
					if (timerAnimate == null)
						timerAnimate = new System.Threading.Timer( new TimerCallback(Animate), null, 30, 30);
					else
						return;
				}
				else
				{
					DisposeBackgoundBuffer();
					Invalidate();
				}

				PlaySound(soundBufferClick);

				base.OnClick (e != null ? e : EventArgs.Empty);
			}
		}

		protected override void OnKeyUp ( KeyEventArgs e)
		{
			if (!DesignMode)
			{
				// Space or Enter on key release raises a click through InvokeOnClick with the key
				// event as a non-null argument, which also stops repetition.
				if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Enter)
				{
					InvokeOnClick (this, e);
					e.Handled = true;
				}

				base.OnKeyUp (e);
			}
		}


		protected override void OnGotFocus(EventArgs e)
		{

			// The cached background is discarded only when the focused look differs from the
			// normal one in fill colour or transparency.
			if (FillColor!=FocusFillColor || (this.Transparency != this.FocusTransparency))
			{
				DisposeBackgoundBuffer();
			}

			base.OnGotFocus (e);
			// Calling Focus() after the base handler turns focus raised through InvokeGotFocus, as
			// on hover or mouse down, into real input focus.
			Focus();

			if (!DesignMode)
			{
				Invalidate();
				PlaySound(soundBufferFocus);
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			if (FillColor!=FocusFillColor || (this.Transparency != this.FocusTransparency))
			{
				DisposeBackgoundBuffer();
			}

			base.OnLostFocus (e);

			if (!DesignMode)
			{
				// Resetting the count and isClicked makes the next paint use the configured alpha
				// instead of a fade frame.
				animationCounter=AnimationCount; 
				isClicked = false;
				Invalidate();
			}
		}

		/// <summary>
		/// Declared without new or override, it hides Control.Paint; handlers added through a
		/// zButton reference attach here and run at the end of OnPaint.
		/// </summary>
		public event PaintEventHandler Paint;
	}
}

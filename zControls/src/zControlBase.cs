/*
 * Supplies the appearance state and shared helpers for the z controls, built on Label: fill colour
 * and alpha, corner radius and cut-off, text outline and offsets, custom-drawing inputs,
 * fade-on-visibility settings and sound files. Most setters store the value and call Invalidate.
 * Those that affect the background also call DisposeBackgoundBuffer, so a derived control caching
 * its background rebuilds it on the next paint. The new Size, Location, Width, Height and Visible
 * properties hide the Label ones instead of overriding them, so their buffer and fade handling
 * applies only through a zControlBase or derived reference.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace zControls
{
	 public class zControlBase : Label
	 {
	  /// <summary>
	  /// Working alpha used for painting; SetVisibility lowers it for a fade, while
	  /// originalTransparency keeps the value last set through Transparency.
	  /// </summary>
	  protected int transparency = 200;
			protected int originalTransparency = 200;
			protected int fontTransparency = 250;
			protected int originalFontTransparency=250;
			protected Color	 fillColor= Color.SteelBlue;
			protected int radius = 8;
			protected int textOffsetX = 0;
	  protected int textOffsetY = 0;
			protected TextDrawingOption textDrawingMode = TextDrawingOption.Outline;
			protected Color outlineColor = Color.Gray;
			protected int outlineWidth = 1;
			protected bool isCustomDrawn = false;
			protected bool useBackgroundBuffer = false;
			protected Image backgroundImage = null;
			protected Image backgroundBufferImage = null;
			protected CutOff cutOff = CutOff.None;
			/// <summary>
			/// Only entry [3][3] changes: Transparency scales it as value * 0.00388, so 200 gives
			/// 0.776 and 255 about 0.99. zButton hands the array to its custom background drawing.
			/// </summary>
			protected float[][] matrixItems = 
							new float [][]
							{
								new float[]{1, 0, 0, 0, 0},
								new float[]{0, 1, 0, 0, 0},
								new float[]{0, 0, 1, 0, 0},
								new float[]{0, 0, 0, .8f, 0},
								new float[]{0, 0, 0, 0, 1}
							};

			/// <summary>
			/// TabStops returns this array itself, so callers change entries in place; it starts as
			/// 16 zeros.
			/// </summary>
			protected float[] tabStops = new float[16];
			protected bool hasFade = false;
			protected bool isFadeingIn = true;
			protected int fadeStep = 15;
			protected System.Windows.Forms.Timer timerFade = null;
			protected string soundBufferClick = null;
			protected string soundBufferFocus=null;

			public int OutlineWidth
			{
				get {return outlineWidth;}
				set { outlineWidth = value; Invalidate(); }
			}

			public Color OutlineColor
			{
				get {return outlineColor;}
				set { outlineColor = value; Invalidate(); }
			}

			public TextDrawingOption TextDrawingMode
			{
				get {return textDrawingMode;}
				set { textDrawingMode = value; Invalidate();}
			}

			public int Transparency
			{
				get {return transparency;}
				set 
				{
					// Values outside 0 to 255 are ignored, with no repaint and no change to the
					// matrix.
					if (value>=0 && value<=255)
					{
						transparency = value; 
						originalTransparency = value;
						
						try
						{
							matrixItems[3][3] = transparency*0.00388f;
						}
						catch (Exception )
						{}

					DisposeBackgoundBuffer();
					Invalidate();
					}
				}
			}

			public int FontTransparency
			{
			 get {return fontTransparency;}
			 set 
			 {
			  if (value>=0 && value<=255)
			  {
			   fontTransparency = value; 
			   originalFontTransparency = value;
						
			   Invalidate();
			  }
			 }
			}

			public Color FillColor
			{
				get {return fillColor;}
				set {fillColor = value; DisposeBackgoundBuffer(); Invalidate();}
			}

			public int Radius
			{
				get {return radius;}
				set { radius = value; DisposeBackgoundBuffer(); Invalidate(); }
			}
			public int TextOffsetX
			{
				get {return textOffsetX;}
				set {textOffsetX = value; Invalidate();}
			}
			public int TextOffsetY
			{
				get {return textOffsetY;}
				set {textOffsetY = value; Invalidate();}
			}

			public float[] TabStops
			{
				get {return tabStops;}
			}

			public bool CustomDrawn
			{
				get { return isCustomDrawn;}
				set { isCustomDrawn = value; DisposeBackgoundBuffer(); Invalidate();}
			}

			public Image BackgndImage
			{
				get {return backgroundImage;}
				set { backgroundImage = value; DisposeBackgoundBuffer(); Invalidate();}
			}

   public new bool Visible
   {
    get {return base.Visible;}
    set { SetVisibility(value);}
   }


   public new Size Size 
   {
    get {return base.Size;}
    set	{DisposeBackgoundBuffer(); base.Size = value; Invalidate();}
				}
				
    public new Point Location 
    {
     get {return base.Location;}
     set	{DisposeBackgoundBuffer(); base.Location = value; Invalidate();}
				}
				
    public new int Width 
    {
     get {return base.Width;}
     set	{DisposeBackgoundBuffer(); base.Width = value; Invalidate();}
				}

    public new int Height 
    {
     get {return base.Height;}
     set	{DisposeBackgoundBuffer(); base.Height = value; Invalidate();}
				}

			 public bool UseBackgroundBuffer
			 {
				 get {return useBackgroundBuffer;}
				 set {useBackgroundBuffer = value;}
			 }

			/// <summary>
			/// Does nothing when no buffer exists; afterwards the next buffered paint creates a new
			/// bitmap. zButton also calls it from its fade timer thread, and the image is locked
			/// while it is disposed.
			/// </summary>
			protected void DisposeBackgoundBuffer()
			{
				if (backgroundBufferImage!=null)
				{
					lock(backgroundBufferImage)
					{
						backgroundBufferImage.Dispose();
						backgroundBufferImage = null;
					}
				}
			}

			protected void SetVisibility(bool state)
			{
			 // With fading on, showing makes the control visible at once with alpha 5 and marks
			 // the fade as inbound, while hiding only marks it outbound and leaves it visible.
			 // Both then start timerFade, which must already exist. Without fading the value goes
			 // straight to Label.
			 if (hasFade)
			 {
			  if (state)
			  {
			   base.Visible = true;
			   isFadeingIn = true;
			   transparency = 5;
			  }
			  else
			  {
			   isFadeingIn = false;
			  }

			  timerFade.Start();
			 }
			 else
			  base.Visible = state;
			}

			/// <summary>
			/// A null buffer means no sound file was assigned, so nothing plays; the asynchronous
			/// flag lets the call return without waiting for playback.
			/// </summary>
			protected static void PlaySound ( string buffer)
			{
				// SND_FILENAME | SND_NODEFAULT | SND_ASYNC
				if (buffer!=null)
					User32.PlaySound(buffer, IntPtr.Zero, 0x20003);
			}

			/// <summary>
			/// Stores the path only if the file exists at call time and returns whether it did; a
			/// missing file leaves any earlier assignment in place. Every sound type other than
			/// SndOnFocus sets the click sound.
			/// </summary>
			public bool AssignSoundFile(string filename, SoundType soundType )
			{
				bool returned = false;
				if (soundType == SoundType.SndOnFocus)
				{
					if (System.IO.File.Exists(filename))
					{
						soundBufferFocus = filename;
						returned = true;
					}
				}
				else
				{
					if (System.IO.File.Exists(filename))
					{
						soundBufferClick = filename;
						returned = true;
					}
				}
				return returned;
			}
	 }
}

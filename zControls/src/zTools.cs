/*
 * Shared helpers for the zControls controls. The enums choose a border style, a sound trigger, a
 * text effect, a gradient direction, and which sides RoundedRect should treat as cut off. zTools
 * maps a ContentAlignment onto a StringFormat and reads typed values from XML nodes into caller
 * variables. It also copies a window's pixels through User32/GDI32 handles into an Image, draws
 * plain or outlined text, and paints rounded gradient backgrounds with a white gloss. Three
 * DrawBackground overloads fill in the missing dark and light colours, a border width of 1, or the
 * vertical gradient, then call the ten-argument version.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
namespace zControls
{
	public enum BorderStyleEnum
	{
		None = 0,
		Single = 1,
		Filled = 2
	}
	
	public enum SoundType
	{
		SndOnFocus,
		SndOnClick
	}
	
	public enum TextDrawingOption
	{
		None,
		Outline,
		DropShadow
    }

    /// <summary>
    /// Direction of the background gradient: from the dark colour at the bottom up to the light
    /// one, or from the bottom right corner to the top left.
    /// </summary>
    public enum BackgroundColorMode
    {
        GradientVertical,
        GradientDiagonal
    }

    /// <summary>
    /// Each member is a distinct bit, so values can be OR-combined: Top | Left is 0x5, and
    /// DrawBackground adds Bottom to the caller's flags this way.
    /// </summary>
    [Flags]
    public enum CutOff
    {
        None = 0x0, Top = 0x1, Bottom = 0x2, Left = 0x4, Right = 0x8
    }

    public class zTools
	{
		/// <summary>
		/// Alignment is the horizontal axis and LineAlignment the vertical one; Near means left or
		/// top and Far means right or bottom. An alignment value that matches no case leaves
		/// stringFormat unchanged.
		/// </summary>
		public static void TranslateContentAlignment(ContentAlignment alignment, ref StringFormat stringFormat)
		{

			switch (alignment) {
				case ContentAlignment.BottomCenter:
					stringFormat.Alignment = StringAlignment.Center;
					stringFormat.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.MiddleCenter:
					stringFormat.Alignment = StringAlignment.Center;
					stringFormat.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.TopCenter:
					stringFormat.Alignment = StringAlignment.Center;
					stringFormat.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.BottomLeft:
					stringFormat.Alignment = StringAlignment.Near;
					stringFormat.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.MiddleLeft:
					stringFormat.Alignment = StringAlignment.Near;
					stringFormat.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.TopLeft:
					stringFormat.Alignment = StringAlignment.Near;
					stringFormat.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.BottomRight:
					stringFormat.Alignment = StringAlignment.Far;
					stringFormat.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.MiddleRight:
					stringFormat.Alignment = StringAlignment.Far;
					stringFormat.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.TopRight:
					stringFormat.Alignment = StringAlignment.Far;
					stringFormat.LineAlignment = StringAlignment.Near;
					break;
			}
		}
		
		/// <summary>
		/// Char-plus-string concatenation yields a string, so a null text gives just the two quote
		/// marks.
		/// </summary>
		public static string Quote(string text)
		{
			return '\"' + text + '\"';
		}
		#region "ApplySetting overloads"
		/// <summary>
		/// Every overload below overwrites the variable only when the node exists and has non-empty
		/// text, so a missing setting keeps the caller's default. The node is returned as passed.
		/// Text that does not convert throws FormatException or OverflowException out of the call.
		/// </summary>
		public XmlNode ApplySetting(XmlNode node, ref bool property)
		{
			if (node != null && node.InnerText != "") {
				// Only text that reads as true or false converts; anything else, such as "1",
				// throws FormatException.
				property = Convert.ToBoolean(node.InnerText.ToLower());
			}
			return node;
		}
		
		public XmlNode ApplySetting(XmlNode node, ref byte property)
		{
			if (node != null && node.InnerText != "") {
				// Values outside 0 to 255, for example "300", throw OverflowException.
				property = Convert.ToByte(node.InnerText);
			}
			return node;
		}
		
		public XmlNode ApplySetting(XmlNode node, ref char property)
		{
			if (node != null && node.InnerText != "") {
				// The text must be exactly one character; "ab" throws FormatException.
				property = Convert.ToChar(node.InnerText);
			}
			return node;
		}
		
		public XmlNode ApplySetting(XmlNode node, ref DateTime property)
		{
			if (node != null && node.InnerText != "") {
				// Parsing follows the current culture's date format.
				property = Convert.ToDateTime(node.InnerText);
			}
			return node;
		}
		
		public XmlNode ApplySetting(XmlNode node, ref short property)
		{
			if (node != null && node.InnerText != "") {
				property = Convert.ToInt16(node.InnerText);
			}
			return node;
		}
		
		public XmlNode ApplySetting(XmlNode node, ref int property)
		{
			if (node != null && node.InnerText != "") {
				property = Convert.ToInt32(node.InnerText);
			}
			return node;
		}
		
		public XmlNode ApplySetting(XmlNode node, ref long property)
		{
			if (node != null && node.InnerText != "") {
				property = Convert.ToInt64(node.InnerText);
			}
			return node;
		}
		
		public XmlNode ApplySetting(XmlNode node, ref sbyte property)
		{
			if (node != null && node.InnerText != "") {
				property = Convert.ToSByte(node.InnerText);
			}
			return node;
		}
		
		public XmlNode ApplySetting(XmlNode node, ref float property)
		{
			if (node != null && node.InnerText != "") {
				// Parsing follows the current culture, so "1.5" can fail where the decimal
				// separator is a comma.
				property = Convert.ToSingle(node.InnerText);
			}
			return node;
		}
		
		public XmlNode ApplySetting(XmlNode node, ref string property)
		{
			if (node != null && node.InnerText != "") {
				// The text is stored unchanged, including any surrounding whitespace.
				property = Convert.ToString(node.InnerText);
			}
			return node;
		}
		
		public XmlNode ApplySetting(XmlNode node, ref ushort property)
		{
			if (node != null && node.InnerText != "") {
				property = Convert.ToUInt16(node.InnerText);
			}
			return node;
		}
		
		public XmlNode ApplySetting(XmlNode node, ref uint property)
		{
			if (node != null && node.InnerText != "") {
				property = Convert.ToUInt32(node.InnerText);
			}
			return node;
		}
		
		public XmlNode ApplySetting(XmlNode node, ref ulong property)
		{
			if (node != null && node.InnerText != "") {
				property = Convert.ToUInt64(node.InnerText);
			}
			return node;
		}
		#endregion 

		public static Image MakeScreenshot(IntPtr handle)
		{
			return MakeScreenshot(handle, 0, 0);
		}
		
		/// <summary>
		/// The window DC covers the whole window, including its frame. Size comes from the screen
		/// rectangle; for example, left 100 and right 400 give a width of 300. The pixels are
		/// blitted into a compatible bitmap selected into a memory DC, copying from the window
		/// starting at sourceX, sourceY.
		/// </summary>
		public static Image MakeScreenshot(IntPtr handle, int sourceX, int sourceY)
		{
			IntPtr hdcSrc = User32.GetWindowDC(handle);
			User32.RECT windowRect = new User32.RECT();
			User32.GetWindowRect(handle, ref windowRect);
			int width = windowRect.right - windowRect.left;
			int height = windowRect.bottom - windowRect.top;
			IntPtr hdcDest = GDI32.CreateCompatibleDC(hdcSrc);
			IntPtr hBitmap = GDI32.CreateCompatibleBitmap(hdcSrc, width, height);
			IntPtr hOld = GDI32.SelectObject(hdcDest, hBitmap);
			GDI32.BitBlt(hdcDest, 0, 0, width, height, hdcSrc, sourceX, sourceY, (int)GDI32.TernaryRasterOperations.SRCCOPY);
			// The previous object is selected back before DeleteDC so the bitmap is no longer held
			// by the memory DC.
			GDI32.SelectObject(hdcDest, hOld);
			GDI32.DeleteDC(hdcDest);
			User32.ReleaseDC(handle, hdcSrc);
			
            // Image.FromHbitmap builds a GDI+ image from the handle, after which the GDI bitmap is
            // deleted.
            Image img = Image.FromHbitmap(hBitmap);
			GDI32.DeleteObject(hBitmap);
			return img;
		}
		
		public static void SaveScreenshot(IntPtr handle, string filename, ImageFormat imageFormat)
		{
			// Capture starts at the window's own origin, since the two-argument overload passes
			// offsets 0, 0.
			Image img = zTools.MakeScreenshot(handle);
			img.Save(filename, imageFormat);
		}
		/// <summary>
		/// Only Outline takes the path branch; None and DropShadow both fall through to a plain
		/// DrawString with the given brush. Both antialiasing settings stay on the Graphics after
		/// the call. fontTransparency is used as an alpha value, so it must be 0 to 255 or
		/// Color.FromArgb throws.
		/// </summary>
		public static void DrawText(string itemText, System.Drawing.Font font, int fontTransparency, System.Drawing.Color fontColor, System.Drawing.Color fontOutlineColor, int fontOutlineWidth, System.Drawing.SolidBrush brush, System.Drawing.Rectangle clientRect, System.Drawing.Graphics graphics, TextDrawingOption textDrawingMode, System.Drawing.StringFormat textFormat)
		{
			if ((itemText == string.Empty || itemText == null))
				return;
			using (GraphicsPath gp = new GraphicsPath()) {
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
				if (textDrawingMode == TextDrawingOption.Outline) {
					// The path needs a size in device units rather than points, so
					// GetFontEmSizeAdjust converts it.
					gp.AddString(itemText, font.FontFamily, (int)font.Style, GetFontEmSizeAdjust(font, graphics), clientRect, textFormat);
					using (SolidBrush sb = new SolidBrush(Color.FromArgb(fontTransparency, fontOutlineColor))) {
						using (Pen pen = new Pen(sb, fontOutlineWidth))
							graphics.DrawPath(pen, gp);
					}
					// The fill is drawn after the stroke, so it covers the inner half of the
					// outline pen and only the outer part shows.
					graphics.FillPath(brush, gp);
				} else {
					graphics.DrawString(itemText, font, brush, clientRect, textFormat);
				}
			}
		}
		public static float GetFontEmSizeAdjust(System.Drawing.Font font, System.Drawing.Graphics graphics)
		{
			// Points are 1/72 inch, so 12 pt at 96 dpi gives 12 * 96 / 72 = 16. DpiY is a float,
			// so the division does not truncate.
			return (float)(font.SizeInPoints * (graphics.DpiY / 72));
		}
		public static void DrawBackground(System.Drawing.Rectangle clientRect, System.Drawing.Graphics graphics, System.Drawing.Color color, int transparency, int radius, CutOff cutOff, int borderWidth)
		{
			// Both gradient ends take the transparency as their alpha.
			System.Drawing.Color colorDark = Color.FromArgb(transparency, ControlPaint.Dark(color));
			System.Drawing.Color colorLight = Color.FromArgb(transparency, ControlPaint.Light(color));
			DrawBackground(clientRect, graphics, color, transparency, radius, cutOff, borderWidth, colorDark, colorLight);
		}
		public static void DrawBackground(System.Drawing.Rectangle clientRect, System.Drawing.Graphics graphics, System.Drawing.Color color, int transparency, int radius, CutOff cutOff, BackgroundColorMode colorMode, Color colorDark, Color colorLight)
		{
			DrawBackground(clientRect, graphics, color, transparency, radius, cutOff, 1, colorDark, colorLight, colorMode);
		}
		public static void DrawBackground(System.Drawing.Rectangle clientRect, System.Drawing.Graphics graphics, System.Drawing.Color color, int transparency, int radius, CutOff cutOff, int borderWidth, Color colorDark, Color colorLight)
		{
			DrawBackground(clientRect, graphics, color, transparency, radius, cutOff, borderWidth, colorDark, colorLight, BackgroundColorMode.GradientVertical);
		}
		public static void DrawBackground(System.Drawing.Rectangle clientRect, System.Drawing.Graphics graphics, System.Drawing.Color color, int transparency, int radius, CutOff cutOff, int borderWidth, Color colorDark, Color colorLight, BackgroundColorMode colorMode)
		{
            GraphicsPath path = new GraphicsPath();
			System.Drawing.Point Location = clientRect.Location;
			// The RoundedRect constructor builds the outline into path from radius and cutOff; the
			// same path is filled and stroked below.
			RoundedRect roundedRect = new RoundedRect(clientRect, ref path, radius, cutOff);
            System.Drawing.Rectangle highlightRect;
			if (color != Color.Transparent) {
				// The fill is skipped for Color.Transparent, leaving only the border.
				using (LinearGradientBrush lineGradientBrush = new LinearGradientBrush(clientRect, colorDark, colorLight, colorMode == BackgroundColorMode.GradientDiagonal ? 225f : 270f, false))
					graphics.FillPath(lineGradientBrush, path);
			}
			// The border is drawn even for a transparent colour. This smoothing mode remains set
			// on the Graphics after return.
			graphics.SmoothingMode = SmoothingMode.HighQuality;
			using (Pen pen1 = new Pen(Color.FromArgb(transparency, ControlPaint.Dark(color)), borderWidth))
				graphics.DrawPath(pen1, path);
			if (color != Color.Transparent) {
				path.Reset();
				using (LinearGradientBrush lineGradientBrush = new LinearGradientBrush(clientRect, colorDark, colorLight, 270f, false)) {
					// Integer division gives the top half, so a height of 31 yields 15.
					highlightRect = new Rectangle(Location, new Size(clientRect.Width, clientRect.Height / 2));
					// Adding Bottom to the caller's flags passes Bottom to RoundedRect for this
					// top-half path as well.
					roundedRect = new RoundedRect(highlightRect, ref path, radius, CutOff.Bottom | cutOff);
					// White goes from alpha 10 at the bottom of the top half to alpha 100 at its
					// top.
					using (LinearGradientBrush glossBrush = new LinearGradientBrush(highlightRect, Color.FromArgb(10, Color.White), Color.FromArgb(100, Color.White), 270f, false))
						graphics.FillPath(glossBrush, path);
                    using (Pen pen = new Pen(Color.FromArgb(60, Color.White), 2))
					{
						// DrawArc angles run clockwise from the x-axis, so starting at 225° and
						// sweeping 90° traces the top quarter of the inset ellipse.
						if (roundedRect.IsRound) {
							// The arc rectangle is inset 2 pixels on each side of the client rectangle.
							graphics.DrawArc(pen, new Rectangle(Location.X + 2, Location.Y + 2, clientRect.Width - 4, clientRect.Height - 4), 225f, 90f);
						} else {
							// For square shapes, the highlight instead outlines the whole
							// rectangle inset by 1 pixel, using the caller's cutOff flags.
							path.Reset();
                            highlightRect = new Rectangle(new Point(Location.X + 1, Location.Y + 1), new Size(clientRect.Width - 2, clientRect.Height - 2));
							roundedRect = new RoundedRect(highlightRect, ref path, radius, cutOff);
							graphics.DrawPath(pen, path);
					    }
					}
				}
			}
		}
		
		/// <summary>
		/// Draws the whole image scaled into clientRect with a ColorMatrix applied to its colours.
		/// matrixItems must form a matrix ColorMatrix accepts. Any exception from building the
		/// matrix or drawing is caught and ignored, so the call then draws nothing further. A null
		/// image draws nothing.
		/// </summary>
		public static void DrawCustomBackground(Rectangle clientRect, Graphics graphics, Image backgroundImage, float[][] matrixItems)
		{
			if (backgroundImage == null)
				return;
			try {
				ColorMatrix optionsItemsMatrix = new ColorMatrix(matrixItems);
				ImageAttributes optionsItemsImageAttributes = new ImageAttributes();
				
				optionsItemsImageAttributes.SetColorMatrix(optionsItemsMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
				
				if (backgroundImage != null) 
					graphics.DrawImage(backgroundImage, clientRect, 0, 0, backgroundImage.Width, backgroundImage.Height, GraphicsUnit.Pixel, optionsItemsImageAttributes);
				optionsItemsMatrix = null;
				optionsItemsImageAttributes.Dispose();
			} catch (Exception) {
				
			}
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace zControls
{
	/// <summary>
	/// Translucent rounded panel, or a custom-drawn background image, with an image and a caption;
	/// holds child controls. Base of zListbox.
	/// </summary>
	public class zPanel : zControlBase
	{
		private System.ComponentModel.Container components = null;

		public zPanel() : this (new Rectangle(0, 0, 80, 80), "")
		{}

		public zPanel(int left, int top, int width, int height, string caption) : this (new Rectangle(left, top, width, height), caption)
		{}

		public zPanel(Rectangle rectangle, string caption)
		{
			InitializeComponent();

			Location = rectangle.Location;
			Size = rectangle.Size;
			Text = caption;
		}

		public CutOff PanelCutOff
		{
			get {return cutOff;}
			set {cutOff = value; Invalidate();}
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			BackColor = Color.Transparent;
			ForeColor = Color.White;
			TextAlign = ContentAlignment.MiddleCenter;
		}

		/// <summary>
		/// Draws the rounded gradient of FillColor, or the background image when custom drawn;
		/// state is used by derived controls only.
		/// </summary>
		public virtual void DoPaintBackground(PaintEventArgs pe, Point loc, int state)
		{
			Rectangle rect = new Rectangle(loc, Size);

			if (!CustomDrawn)
			{
				Color fillColorDark = Color.FromArgb(transparency, ControlPaint.Dark(fillColor));
				Color fillColorLight = Color.FromArgb(transparency, ControlPaint.Light(fillColor));
				zTools.DrawBackground(rect, pe.Graphics, ControlPaint.Dark(fillColor), transparency,
					radius, cutOff, BackgroundColorMode.GradientVertical, fillColorDark, fillColorLight);
			}
			else
			{
				zTools.DrawCustomBackground(rect, pe.Graphics, backgroundImage, matrixItems);
			}
		}

		/// <summary>
		/// The background is drawn here rather than in OnPaintBackground, which zListbox overrides
		/// to draw its own.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			DoPaintBackground(pe, new Point(0, 0), 0);
			DoPaint(pe, new Point(0, 0));

			if (Paint != null)
				Paint(this, pe);
		}

		/// <summary>
		/// Draws the image and the caption, with a black shadow under text that is not black.
		/// </summary>
		public virtual void DoPaint(PaintEventArgs pe, Point loc)
		{
			Rectangle rect = new Rectangle(loc.X + 8 + textOffsetX, loc.Y + textOffsetY, Width - 8, Height);
			StringFormat sf = new StringFormat(StringFormatFlags.FitBlackBox);
			zTools.TranslateContentAlignment(TextAlign, ref sf);

			if (Image != null)
				DrawImage(pe.Graphics, Image, rect, ImageAlign);

			if (Enabled && ForeColor != Color.Black)
			{
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(fontTransparency, Color.Black)))
					zTools.DrawText(Text, Font, fontTransparency, ForeColor, OutlineColor, OutlineWidth,
						brush, rect, pe.Graphics, textDrawingMode, sf);
			}

			rect.Offset(-1, -1);

			using (SolidBrush brush = new SolidBrush(Color.FromArgb(fontTransparency, Enabled ? ForeColor : Color.Gray)))
				zTools.DrawText(Text, Font, fontTransparency, ForeColor, OutlineColor, OutlineWidth,
					brush, rect, pe.Graphics, textDrawingMode, sf);
		}

		public event PaintEventHandler Paint;
	}
}

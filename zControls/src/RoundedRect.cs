/*
 * Builds a closed GraphicsPath outline for a rectangle whose corners are rounded by a radius, and
 * CutOff flags can leave chosen sides square. It then wraps the finished path in a Region. All the
 * work happens in the constructor: it appends to the caller's path, closes the figure and creates
 * the Region exposed by Rgn, while IsRound reports whether the outline became a full circle.
 * Shapes that are not a plain rectangle, circle or capsule are traced clockwise by side helpers,
 * each adding the arcs and straight edges of one side so the segments join into one figure.
 */
#region Using directives

using System.Drawing;
using System.Drawing.Drawing2D;

#endregion

namespace zControls
{
	public class RoundedRect
	{
		public  Region Rgn
		{
			get {return region;}
		}
		public  bool IsRound
		{
			get {return isRound;}
		}

		/// <summary>
		/// Shorthand for the full constructor with no side cut off, which is the only way a circle
		/// or capsule outline can result.
		/// </summary>
		public RoundedRect(Rectangle baseRect, ref GraphicsPath graphicsPath, int radius)
			: this (baseRect, ref graphicsPath, radius, CutOff.None)
		{}


		// This class builds the path of a rounded rectangle or a complete ellipse.
		// Note that the width and height of the rect are decreased by 1 pixel.

		private Region region = null;
		/// <summary>
		/// Set only when the single 360-degree arc is used; it stays false for every other shape.
		/// </summary>
		private bool isRound = false;

		// a complete circle/ellipse is only made when there is no cutOff
		public RoundedRect(Rectangle baseRect, ref GraphicsPath graphicsPath, int radius, CutOff cutOff)
		{
			// Shrinking width and height by one makes an edge drawn at X + Width land on the last
			// pixel column of the original rectangle instead of one past it.
			int diameter = radius*2;
			baseRect.Width-=1;
			baseRect.Height-=1;

			// A zero or negative radius gives a plain rectangle, whatever the cut-off flags say.
			if ( radius <= 0)
			{
				graphicsPath.AddRectangle (baseRect);
			}
			// make it round
			else if ( (baseRect.Width==baseRect.Height) && (diameter-1==baseRect.Height) &&
				cutOff == CutOff.None)
			{
				// Reached for a square whose shrunk side equals the diameter minus one with
				// nothing cut off; for example a 16 x 16 rectangle with radius 8 becomes 15 x 15,
				// diameter 16 minus one is 15, so one ellipse arc is drawn.
				graphicsPath.AddArc(baseRect, 0, 360);
				isRound = true;
			}
				// make it a rounded rectangle/ellipse
			else if ( (diameter-1==baseRect.Height) && (cutOff == CutOff.None))
			{
				// Capsule case: the height matches the diameter minus one but the width does not,
				// so two straight edges join two half-circle arcs. With a 60 x 16 rectangle and
				// radius 8 the shrunk width is 59, the top edge runs from X+16 to X+43, the right
				// arc starts at 270 degrees and sweeps 180, and the left arc sweeps from 90 back
				// to the top.
				graphicsPath.AddLine(baseRect.X+diameter, baseRect.Y, 
					baseRect.X+(baseRect.Width)-diameter, baseRect.Y);
				graphicsPath.AddArc(baseRect.X+(baseRect.Width)-diameter, baseRect.Y, diameter, diameter, 270, 180);
				graphicsPath.AddLine(baseRect.X+(baseRect.Width)-diameter, baseRect.Y+baseRect.Height,
					baseRect.X+diameter, baseRect.Y+baseRect.Height);
				graphicsPath.AddArc(baseRect.X, baseRect.Y, diameter, diameter, 90, 180);
			}
			else
			{
				// GraphicsPath joins each new segment to the end of the previous one, so the sides
				// must be added in this clockwise order; another order would add crossing
				// connector lines.
				DrawUpperPath(baseRect, graphicsPath, radius, cutOff);
				DrawRightPath(baseRect, graphicsPath, radius, cutOff);
				DrawLowerPath(baseRect, graphicsPath, radius, cutOff);
				DrawLeftPath(baseRect, graphicsPath, radius, cutOff);
			}
			// Closing links the last point back to the first, and the Region is built from the
			// whole path, including any figures the caller had already added to it.
			graphicsPath.CloseFigure();
			region = new Region (graphicsPath);
		}

		// Draws the line at the left hand of the rounded rect.
		private void DrawLeftPath(Rectangle baseRect, GraphicsPath graphicsPath, int radius, CutOff cutOff)
		{
			int currentYForTop = baseRect.Y + radius;
			int currentYForBottom = currentYForTop - (baseRect.Y + baseRect.Height) - (radius*2);

			// When this computed value is not positive the edge is skipped and the flag checks
			// below are not reached.
			if (currentYForBottom <= 0) 
				return;

			// A cut left side runs the edge from the very top to the very bottom, since neither
			// left corner is rounded; a cut top then pins the upper end to the rectangle top.
			if ((cutOff & CutOff.Left) == CutOff.Left)
			{
				currentYForTop = baseRect.Y;
				currentYForBottom = baseRect.Y + baseRect.Height;
			}

			if ((cutOff & CutOff.Bottom) == CutOff.Bottom)
				currentYForBottom += radius;

			if ((cutOff & CutOff.Top) == CutOff.Top)
				currentYForTop = baseRect.Y;

			graphicsPath.AddLine(baseRect.X, currentYForTop, baseRect.X, currentYForBottom);
		}

		// Draws the line at the right hand of the rounded rect.
		private void DrawRightPath(Rectangle baseRect, GraphicsPath graphicsPath, int radius, CutOff cutOff)
		{
			int currentYForTop = baseRect.Y + radius;
			int currentYForBottom = currentYForTop - (baseRect.Y + baseRect.Height) - (radius*2);

			// Same early exit as the left edge: a value of zero or less adds no line.
			if (currentYForBottom <= 0) 
				return;

			if ((cutOff & CutOff.Right) == CutOff.Right)
			{
				currentYForTop = baseRect.Y;
				currentYForBottom = baseRect.Y + baseRect.Height;
			}

			if ((cutOff & CutOff.Bottom) == CutOff.Bottom)
				currentYForBottom += radius;

			if ((cutOff & CutOff.Top) == CutOff.Top)
				currentYForTop = baseRect.Y;

			graphicsPath.AddLine(baseRect.X + baseRect.Width, currentYForTop, baseRect.X + baseRect.Width, currentYForBottom);
		}

		// Draw the part of upper rounded rectangles
		private void DrawUpperPath(Rectangle baseRect, GraphicsPath graphicsPath, int radius, CutOff cutOff)
		{
			// With the top side intact, the upper edge is bracketed by the top-left arc (180 to
			// 270 degrees) and the top-right arc (270 to 360), and a cut left or right side
			// replaces that arc by stretching the straight edge to the corner. With the top cut
			// off, one straight line spans the full width.
			if ((cutOff & CutOff.Top) != CutOff.Top)
			{
				int currentXForLeft = baseRect.X + radius;
				int currentXForRight = baseRect.X + baseRect.Width - radius;

				if ((cutOff & CutOff.Left) != CutOff.Left)
					graphicsPath.AddArc(baseRect.X, baseRect.Y, radius*2, radius*2, 180, 90);

				if ((cutOff & CutOff.Left) == CutOff.Left)
					currentXForLeft =  baseRect.X;

				if ((cutOff & CutOff.Right) == CutOff.Right)
					currentXForRight = baseRect.X + baseRect.Width;

				graphicsPath.AddLine (currentXForLeft, baseRect.Y, currentXForRight, baseRect.Y);

				if ((cutOff & CutOff.Right) != CutOff.Right)
					graphicsPath.AddArc(baseRect.X + baseRect.Width - radius*2, baseRect.Y, radius*2, radius*2,
						270, 90);
			}
			else
				graphicsPath.AddLine(baseRect.X, baseRect.Y, baseRect.X+baseRect.Width, baseRect.Y);
		}

		// Draw the part of lower rounded rectangles
		private void DrawLowerPath(Rectangle baseRect, GraphicsPath graphicsPath, int radius, CutOff cutOff)
		{
			// Mirror of the upper edge but traced right to left to keep the clockwise order:
			// bottom-right arc from 0 to 90 degrees, the bottom line, then the bottom-left arc
			// from 90 to 180, with cut sides again trading an arc for a square corner.
			if ((cutOff & CutOff.Bottom) != CutOff.Bottom)
			{
				int currentXForLeft = baseRect.X + radius;
				int currentXForRight = baseRect.X + baseRect.Width - radius;

				if ((cutOff & CutOff.Right) != CutOff.Right)
					graphicsPath.AddArc(baseRect.X + baseRect.Width-radius*2, baseRect.Y + baseRect.Height-radius*2, radius*2, radius*2, 0, 90);

				if ((cutOff & CutOff.Left) == CutOff.Left)		
					currentXForLeft =  baseRect.X;

				if ((cutOff & CutOff.Right) == CutOff.Right)	
					currentXForRight = baseRect.X + baseRect.Width;

				graphicsPath.AddLine (currentXForRight, baseRect.Y + baseRect.Height, currentXForLeft, baseRect.Y + baseRect.Height);

				if ((cutOff & CutOff.Left) != CutOff.Left)
					graphicsPath.AddArc(baseRect.X, baseRect.Y + baseRect.Height-radius*2, radius*2, radius*2, 90, 90);
			}
			else
				graphicsPath.AddLine(baseRect.X+baseRect.Width, baseRect.Y+baseRect.Height, baseRect.X, baseRect.Y+baseRect.Height);
		}
	}

}

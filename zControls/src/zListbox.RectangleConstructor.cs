using System.Drawing;

namespace zControls
{
	public partial class zListbox
	{
		/// <summary>
		/// Returns a zListbox on the given rectangle; the other constructors chain here.
		/// </summary>
		/// <param name="rectangle">Position and size of zListbox in control container</param>
		public zListbox(Rectangle rectangle) : base(rectangle, "")
		{
			InitializeComponent();
			Init();
			// The list shows from its first item; DoPaint and the row clicks count from here.
			topmostIndex = 0;
			RecalcSize();
		}
	}
}

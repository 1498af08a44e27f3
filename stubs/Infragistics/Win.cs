// Stand-in for the commercial Infragistics.Win library (no package is served): the appearance
// class and the enums that the skin designer uses, nothing more.
namespace Infragistics.Win
{
	/// <summary>Look of a tool; Image is an index into the manager's ImageListSmall, or an Image.</summary>
	public class Appearance
	{
		public object Image { get; set; }
	}

	public enum UIElementButtonStyle { Default, Flat }

	public enum TextPlacement { PlatformDefault }

	public enum DefaultableBoolean { Default, True, False }
}

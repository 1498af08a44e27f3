/*
 * LabelProps is a Windows Forms Label with a public TranslatePropName that returns null for every
 * name and a Clone that makes a memberwise copy.
 */
using System.Drawing.Design;
using System.Windows.Forms;

namespace VelmeLixDesigner
{
	public class LabelProps : System.Windows.Forms.Label
	{
		#region Constructores and Destructors

		//-------------------------------------------------------------------------------
		public LabelProps() : base()
		{
			
		}

		#endregion Constructores and Destructors

		#region Methods

		//-------------------------------------------------------------------------------
		public string TranslatePropName(string propertyName)
		{
			return null;
		}
 
		//-------------------------------------------------------------------------------
		public object Clone()
		{
			// MemberwiseClone copies field values only, so the copy shares every reference-type
			// field with this Label.
			return this.MemberwiseClone();
		}

		#endregion Methods

	}
}

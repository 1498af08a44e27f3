/*
 * zProps requires subclasses to supply a protected clone and a property-name translation.
 * ImageProps meets both: Clone gives a shallow memberwise copy, and TranslatePropName returns null
 * for every name.
 */
namespace VelmeLixDesigner
{
	public abstract class zProps
	{
		protected abstract object Clone();

		protected abstract string TranslatePropName(string propertyName);
	}

	public class ImageProps : zProps
	{
		#region Methods

		#region Protected

		//-------------------------------------------------------------------------------
		protected override string TranslatePropName(string propertyName)
		{
			return null;
		}

		//-------------------------------------------------------------------------------
		protected override object Clone()
		{
			return this.MemberwiseClone();
		}

		#endregion Protected
		#endregion Methods

	}
}

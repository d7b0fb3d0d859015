using System;
using System.ComponentModel;

namespace MouseWheelInput
{
  /// <summary>
  /// Implements the class for the PropertyGrid for displaying the <code>AppPathSetting</code> class.
  /// </summary>
	public class AppControlPropertiesConverter : System.ComponentModel.TypeConverter
	{
		public AppControlPropertiesConverter()
		{
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] filter)
		{
			// Lists the AppPathSetting's own properties so the grid can expand it in place.
			return TypeDescriptor.GetProperties(value, filter);
		}

		/// <summary>
		/// Tells the grid that this value has expandable sub-properties.
		/// </summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}

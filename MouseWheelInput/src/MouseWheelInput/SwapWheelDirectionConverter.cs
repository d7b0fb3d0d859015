/*
 * Type converter that lets a property grid expand a value. It reports properties as supported and
 * returns the value's own properties, filtered by the given attributes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace MouseWheelInput
{
	public class SwapWheelDirectionConverter : TypeConverter
	{
		public SwapWheelDirectionConverter() : base() {}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] filter) 
		{
			return TypeDescriptor.GetProperties(value, filter);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}
	}
}

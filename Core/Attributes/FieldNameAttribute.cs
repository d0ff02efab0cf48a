/*
 * Tags one field or property with a single string name, which the enums use as their text keys.
 */
using System;

namespace Core.Attributes
{
	[AttributeUsage(AttributeTargets.Field
              | AttributeTargets.Property
              , AllowMultiple = false)]
	public class FieldNameAttribute:Attribute
	{
		public string Name { get; }
		public FieldNameAttribute(string name)
		{
			Name = name;
		}
	}
}

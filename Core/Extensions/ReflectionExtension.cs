using System;
using System.Reflection;
using Core.Attributes;

namespace Core.Extensions
{
	public static class ReflectionExtension
	{
		public static T GetAttribute<T>(this Type type) where T : Attribute
		{
			return type.GetTypeInfo().GetCustomAttribute<T>();
		}

		/// <summary>
		/// 列挙値の[FieldName]の名前 (無ければ列挙名)
		/// </summary>
		public static string GetName(this Enum value)
		{
			var field = value.GetType().GetTypeInfo().GetDeclaredField(value.ToString());
			return field?.GetCustomAttribute<FieldNameAttribute>()?.Name ?? value.ToString();
		}
	}
}

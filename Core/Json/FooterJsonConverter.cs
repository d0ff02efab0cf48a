using System;
using System.Linq;
using Core.EnumClass;
using Core.Extensions;
using Newtonsoft.Json;

namespace Core.Json
{
	/// <summary>
	/// フッターのコマンド文字列 ([FieldName]) をFooterButtonActionTypeに変換する
	/// </summary>
	public class FooterJsonConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(FooterButtonActionType);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			var command = Convert.ToString(reader.Value);
			return Enum.GetValues(typeof(FooterButtonActionType))
				.Cast<FooterButtonActionType>()
				.FirstOrDefault(type => type.GetName() == command);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}

		public override bool CanWrite
		{
			get { return false; }
		}
	}
}

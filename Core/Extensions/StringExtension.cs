using System.Text;
using Newtonsoft.Json;

namespace Core.Extensions
{
	public static class StringExtension
	{
		public static bool IsNullOrWhiteSpace(this string value)
		{
			return string.IsNullOrWhiteSpace(value);
		}

		/// <summary>
		/// JSONをデシリアライズする。解析できない場合は新しいインスタンスを返す
		/// </summary>
		public static T PermitDeserializeFailure<T>(this string json) where T : new()
		{
			try
			{
				var result = JsonConvert.DeserializeObject<T>(json);
				return result != null ? result : new T();
			}
			catch (JsonException)
			{
				return new T();
			}
		}

		public static byte[] GetBytesFromUTF8(this string value)
		{
			return Encoding.UTF8.GetBytes(value);
		}
	}
}

using System.Collections;
using System.Collections.Generic;

namespace Core.Net
{
	/// <summary>
	/// リクエストパラメータ (GETはクエリ、POSTはフォームとして送信する)
	/// </summary>
	public class RequestParameters : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

		public RequestParameters Add(string key, string value)
		{
			parameters.Add(new KeyValuePair<string, string>(key, value ?? string.Empty));
			return this;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return parameters.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}

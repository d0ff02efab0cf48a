namespace Core.Net
{
	/// <summary>
	/// コンテンツサーバ向けのHTTPクライアント
	/// </summary>
	public class HttpClientProvider : HttpClientWrapper<HttpClientProvider>
	{
		public HttpClientProvider(IHttpCondition condition)
			: base(condition)
		{
		}
	}
}

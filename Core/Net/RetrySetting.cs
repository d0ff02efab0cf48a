namespace Core.Net
{
	/// <summary>
	/// 送信失敗時のリトライ設定
	/// </summary>
	public class RetrySetting
	{
		public int MaxRetryCount { get; }

		public RetrySetting(int maxRetryCount)
		{
			MaxRetryCount = maxRetryCount;
		}
	}
}

namespace Domain.Config.Ad
{
	/// <summary>
	/// 広告コンフィグ
	/// </summary>
	public static class AdConfig
	{
		/// <summary>
		/// チュートリアルクリアURLのパス
		/// </summary>
		public static readonly string TutorialClearUrlPath = "tutorial/bonus";
	}
}

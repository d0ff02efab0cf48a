using System.Collections.Generic;
using Domain.BL.Ad;

namespace Domain.Config.Ad {
	/// <summary>
	/// adjustトークンコンフィグ
	/// </summary>
	public abstract class AdjustTokenConfig : IAdjustTokenConfig {

		/// <summary>
		/// 遷移パラメータのvidキー
		/// </summary>
		/// <value>遷移パラメータのvidキー</value>
		public string ParameterVidKey { get; } = "VID";

		/// <summary>
		/// 遷移パラメータのプラットフォームIDキー
		/// </summary>
		/// <value>遷移パラメータのプラットフォームIDキー</value>
		public string ParameterPlatformIdKey { get; } = "platform_id";

		/// <summary>
		/// 遷移パラメータのコンテンツIDキー
		/// </summary>
		/// <value>遷移パラメータのコンテンツIDキー</value>
        public string ParameterContentsIdKey { get; } = "contents_id";

		/// <summary>
		/// 遷移パラメータのソーシャルIDキー
		/// </summary>
		/// <value>遷移パラメータのソーシャルIDキー</value>
		public string ParameterSnsIdKey { get; } = "sns_id";

		/// <summary>
		/// 遷移パラメータのセッションIDキー
		/// </summary>
		/// <value>遷移パラメータのセッションIDキー</value>
		public string ParameterTokenKey { get; } = "token";

		/// <summary>
		/// アプリトークン
		/// </summary>
		/// <value>アプリトークン</value>
		public string AppToken { get; } = "YOUR_ADJUST_APP_TOKEN";

		/// <summary>
		/// インストールトークン
		/// </summary>
		/// <value>The token.</value>
		public abstract string InstallToken{ get; }

		/// <summary>
		/// チュートリアル完了トークン
		/// </summary>
		/// <value>The token.</value>
		public abstract string TutorialClearToken{ get; }

		/// <summary>
		/// 起床トークン
		/// </summary>
		/// <value>トークン</value>
		public abstract string WakeUpToken{ get; }

		/// <summary>
		/// 購入トークン
		/// </summary>
		/// <value>トークン</value>
		public abstract string PurchaseToken{ get; }

		/// <summary>
		/// 全プロダクトに関わるトークン情報
		/// </summary>
		/// <value>The product token dictionary.</value>
		public abstract IDictionary<string, AdProductInfo> ProductTokenDictionary{ get; }
	}
}

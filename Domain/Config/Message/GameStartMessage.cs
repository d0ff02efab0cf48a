using System;
using Domain.BL.Recovery;

namespace Domain.Config.Message
{
	/// <summary>
	/// ユーザ確認メッセージ
	/// </summary>
	public class GameStartMessage : IConfirmMessage
	{
		/// <summary>
		/// タイトル
		/// </summary>
		/// <value>The title.</value>
		public string Title
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// メッセージ
		/// </summary>
		/// <value>The message.</value>
		public string Message
		{
			get
			{
				// Built on each read, so it shows the current GameRegistry.RecoveryData.SnsId; the
				// four NewLine arguments fill placeholders 0 to 3 and the ID fills 4.
				return string.Format ("アプリの再インストールもしくは通信エラー等の影響により、アプリのデータが初期化されました。{0}データを復旧してプレイを継続する場合はデータ復旧ボタンを押してください。{1}{2}【注意】\n初めからスタートした場合、プレイ履歴、残ダイヤ等全て削除されます。{3}(ID:{4})", 
					System.Environment.NewLine, System.Environment.NewLine, System.Environment.NewLine, System.Environment.NewLine, GameRegistry.RecoveryData.SnsId);
			}
		}

		/// <summary>
		/// 承諾ボタンのテキスト
		/// </summary>
		/// <value>The accept.</value>
		public string Accept
		{
			get { return "データ復旧"; }
		}

		/// <summary>
		/// キャンセルボタンのテキスト
		/// </summary>
		/// <value>The cancel.</value>
		public string Cancel
		{
			get { return "初めからスタート"; }
		}
	}
}

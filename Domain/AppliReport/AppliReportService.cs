using System;
using System.Collections.Generic;

namespace Domain.AppliReport
{
	/// <summary>
	/// アプリレポートサービス
	/// </summary>
	public static class AppliReportService
	{
		/// <summary>
		/// アプリレポートが初期化されているか
		/// </summary>
		/// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
		public static bool IsValid
		{
			// Both methods below return silently while this is false, so nothing is sent before
			// Insights is initialized.
			get { return Xamarin.Insights.IsInitialized; }
		}

		/// <summary>
		/// アプリレポートユーザ登録
		/// </summary>
		public static void RegisterIdentify()
		{
			if (!IsValid)
			{
				return;
			}

			Xamarin.Insights.Identify(GameRegistry.Player.SnsId, 
				new Dictionary<string, string> { { "VID", Resolver.Device.VID } });
		}

		/// <summary>
		/// エラー検知時の通知
		/// </summary>
		/// <param name="ex">Ex.</param>
		public static void NotifyError(Exception ex)
		{
			if (!IsValid)
			{
				return;
			}

			// Errors are always reported as warnings, never at a higher severity.
			Xamarin.Insights.Report(ex, Xamarin.Insights.Severity.Warning);
		}
	}
}

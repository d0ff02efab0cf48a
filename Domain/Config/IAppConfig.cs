using ExecutionEnvironmentEnum = Domain.Config.ExecutionEnvironment.Environment;
using System;

namespace Domain.Config
{
    /// <summary>
    /// App.configの情報の取得
    /// </summary>
    public interface IAppConfig
    {
        /// <summary>
        /// 実行環境プロパティにAppConfigに設定してある情報にて初期化
        /// </summary>
        /// <param name="environment">実行環境</param>
        void InitializeEnvironment(ExecutionEnvironmentEnum environment);

        /// <summary>
        /// コンテンツのベースウィドス取得(ピクセル)
        /// </summary>
        int ContentsViewBaseWidthPixel { get; }

        /// <summary>
        /// コンテンツのベースハイトス取得(ピクセル)
        /// </summary>
        int ContentsViewBaseHeightPixel { get; }

        /// <summary>
        /// アプリケーションIDの取得
        /// </summary>
        string AppId { get; }

        /// <summary>
        /// コンテンツURLの取得
        /// </summary>
        Uri ContentsUrl { get; }

        /// <summary>
        /// JsApi Requestと引数がついているのかの判断のためのチェック
        /// </summary>
        /// <param name="defaultUrl">チェック判定元のURL</param>
        /// <returns>TOPに飛ばすURL</returns>
        Uri ResolveTopUrl(Uri defaultUrl);

        /// <summary>
        /// Url
        /// </summary>
        Uri ResourceDownloadUrl { get; }

        //計測の操作
        bool EnableAdvertisingMeasurement { get; }

        /// <summary>
        /// Base URI for Torritia; the request path is kept separately in TorritiaWebRequestPath.
        /// </summary>
        Uri TorritiaUrl { get; }

        /// <summary>
        /// Per-OS platform identifier string, kept apart from the store name below.
        /// </summary>
        string OsPlatFormIdentifer { get; }

        string TorritiaWebRequestPath { get; }

        string OsPlatFormStore { get; }

        /// <summary>
        /// There are separate platform IDs for Japanese and English; callers choose which one
        /// applies.
        /// </summary>
        string PlatFormIdJa { get; }

        string PlatFormIdEn { get; }

        /// <summary>
        /// API key for Xamarin Insights, set for each OS.
        /// </summary>
        string OsXamarinInsightsAPIKey { get; }
    }
}

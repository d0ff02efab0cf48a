/*
 * Shared IAppConfig implementation. Its app-id and URL members delegate to an EnvironmentResolver,
 * and its platform-specific strings stay abstract for subclasses. InitializeEnvironment must run
 * before AppId, ContentsUrl, ResourceDownloadUrl, TorritiaUrl or ResolveTopUrl is read, because
 * the resolver field is null until then and those members dereference it.
 */
using System;
using Domain.Config.ExecutionEnvironment;

namespace Domain.Config
{
    public abstract class AppConfigBase<T> : IAppConfig where T : class, IAppConfig, new()
    {
        /// <summary>
        /// サーバータイプ別コンフィグ
        /// </summary>
        private EnvironmentResolver environmentResolver;

        /// <summary>
        /// The static field belongs to each closed AppConfigBase&lt;T&gt;, so every T gets its own
        /// single Instance, built through T's parameterless constructor.
        /// </summary>
        public static readonly IAppConfig Instance = new T();

        public void InitializeEnvironment(ExecutionEnvironment.Environment environment)
        {
            // Calling this again replaces the resolver, and later reads then follow the new
            // environment.
            this.environmentResolver = new EnvironmentResolver(environment);
        }

        //-- IAppConfig impl:

        #region IAppConfig impl

        public string AppId
        {
            get { return this.environmentResolver.AppId; }
        }

        public Uri ContentsUrl
        {
            get { return this.environmentResolver.ContentsUrl; }
        }

        public Uri ResourceDownloadUrl
        {
            get { return this.environmentResolver.ResourceDownloadUrl; }
        }

        public Uri ResolveTopUrl(Uri defaultUrl)
        {
            return this.environmentResolver.ResolveTopUrl(defaultUrl);
        }

        public abstract string OsPlatFormIdentifer { get; }

        public abstract string TorritiaWebRequestPath
        {
            get;
        }

        public abstract string OsPlatFormStore
        {
            get;
        }

        /// <summary>
        /// Fixed contents-view base size of 320 by 488 pixels, the same in every environment.
        /// </summary>
        public int ContentsViewBaseWidthPixel
        {
            get;
        } = 320;

        public int ContentsViewBaseHeightPixel
        {
            get;
        } = 488;

        public abstract string PlatFormIdJa
        {
            get;
        }

        public abstract string PlatFormIdEn
        {
            get;
        }

        public abstract string OsXamarinInsightsAPIKey
        {
            get;
        }

        public bool EnableAdvertisingMeasurement
        {
            get { return true; }
        }

        public Uri TorritiaUrl
        {
            get { return this.environmentResolver.TorritiaUrl; }
        }

        #endregion
    }
}

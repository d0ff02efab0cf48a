/*
 * Picks the app id and server base URLs for one execution environment, fixed at construction by
 * one of three builder methods. Local starts from the test values and overrides only the contents
 * and resource URLs. Test, and any enum value not listed, use the test settings.
 */
using System;

namespace Domain.Config.ExecutionEnvironment
{
	/// <summary>
	/// 実行環境別の接続先
	/// </summary>
	internal class EnvironmentResolver
	{
		private readonly Environment environment;

		private const string ContentsKey = "2ldk";

		private const string PfKey = "pf.portal";

		public string AppId { get; private set; }

		public Uri ContentsUrl { get; private set; }

		public Uri TorritiaUrl { get; private set; }

		public Uri ResourceDownloadUrl { get; private set; }

		public EnvironmentResolver(Environment environment)
		{
			this.environment = environment;
			// Unlisted values fall through to default and get the test settings, so each path sets
			// all four properties.
			switch (environment)
			{
				case Environment.Local:
					BuildForLocal();
					return;
				case Environment.Production:
					BuildForProduction();
					return;
				case Environment.Test:
				default:
					BuildForTest();
					return;
			}
		}

		private void BuildForProduction()
		{
			AppId = "YOUR_PRODUCTION_APP_ID";
			ContentsUrl = new Uri(string.Format("https://{0}.contents.example/", ContentsKey));
			TorritiaUrl = new Uri(string.Format("https://{0}.example/", PfKey));
			ResourceDownloadUrl = new Uri(string.Format("https://{0}.img.contents.example/", ContentsKey));
		}

		private void BuildForTest()
		{
			AppId = "YOUR_TEST_APP_ID";
			TorritiaUrl = new Uri(string.Format("http://{0}.test.example/", PfKey));
			ContentsUrl = new Uri(string.Format("http://{0}.contents-test.example/", ContentsKey));
			ResourceDownloadUrl = ContentsUrl;
		}

		private void BuildForLocal()
		{
			BuildForTest();
			ContentsUrl = new Uri(string.Format("http://{0}.contents-local.example/", ContentsKey));
			ResourceDownloadUrl = ContentsUrl;
		}

		/// <summary>
		/// Only Local ignores the supplied top URL and returns the local contents URL; other
		/// environments return topUrl unchanged.
		/// </summary>
		public Uri ResolveTopUrl(Uri topUrl)
		{
			if (environment == Environment.Local)
			{
				return ContentsUrl;
			}
			return topUrl;
		}
	}
}

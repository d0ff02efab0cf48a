/*
 * Computes web view, footer and top-background sizes once, in the static constructor, from the
 * screen size and the configured content size. By default the web view and background span the
 * full width at X 0. Screens whose height/width ratio is below 1.5 get a smaller footer, and the
 * web view and background are narrowed and centered.
 */
namespace Domain.BL.Layout
{
	public static class LayoutResolver
	{
		public static int WebViewXConstraint { get; private set; } = 0;
		public static double WebViewWidth  { get; private set; } = Resolver.Device.ScreenWidth;

		public static int NonmemberTopXConstraint { get; private set; } = 0;
		public static double NonmemberTopWidth { get; private set; } = Resolver.Device.ScreenWidth;

		/// <summary> 画面が正常比率より大きいとき、この比率で画面を縮小する </summary>
		private static double NeedResolveRate = 1.5;

		private const double FooterImageHeight = 198;
		public const double FooterImageWidth = 960;

		private const double NonmemberTopImageHeight = 1280;
		private const double NonmemberTopImageWidth = 720;

		/// <summary> ディバイスの比率 </summary>
		public static double DeviceAspect { get; }

		/// <summary> コンテンツの比率 </summary>
		private static double ContentsAspect { get; }

		/// <summary> 特殊レイアウト処理を変更すべきか </summary>
		public static bool NeedResolve => DeviceAspect < NeedResolveRate;

		/// <summary> footerの高さ </summary>
		public static int FooterHeight { get; }

		static LayoutResolver()
		{
			// 0.20625 is 198/960, the footer image's height-to-width ratio, so a 1000-wide screen
			// gets a 206-pixel footer.
			FooterHeight = (int)(Resolver.Device.ScreenWidth * 0.20625);
			DeviceAspect = (double)Resolver.Device.ScreenHeight / (double)Resolver.Device.ScreenWidth;
			ContentsAspect = (double)Resolver.AppConfig.ContentsViewBaseHeightPixel / (double)Resolver.AppConfig.ContentsViewBaseWidthPixel;

			// For example, on 1000×1300 the aspect is 1.3, so the footer is
			// (int)(1000×1.3/1.5×198/960)=178, the background is 1300/1280×720=731.25 wide and its
			// X is (int)((1000−731.25)/2)=134.
			if (NeedResolve)
			{
				//比率基礎計算
				FooterHeight = (int)((Resolver.Device.ScreenWidth * (DeviceAspect / NeedResolveRate)) * FooterImageHeight / FooterImageWidth);

				// webView
				WebViewWidth = ((Resolver.Device.ScreenHeight - FooterHeight) / ContentsAspect);
				// Half of the unused width centers the web view; the int cast truncates.
				WebViewXConstraint = (int)((Resolver.Device.ScreenWidth - WebViewWidth) / 2);

				//上部背景
				NonmemberTopWidth = (Resolver.Device.ScreenHeight / NonmemberTopImageHeight) * NonmemberTopImageWidth;
				NonmemberTopXConstraint = (int)((Resolver.Device.ScreenWidth - NonmemberTopWidth) / 2);
			}

		}
	}
}

/*
 * Extends Image with two ways to set Source: a local file name resolved through ResourceLoader, or
 * a remote URI wrapped in a cached UriImageSource. Each constructor chains to the parameterless
 * one and then applies one of them.
 */
namespace Xf.Controls
{
    using Xamarin.Forms;
    using Xf.Resources;

    /// <summary>
    /// リソースローダ対応の画像
    /// </summary>
    public class ResourceLoadableImage : Image
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <remarks>
        /// XAML経由の生成があるためデフォルトコンストラクタが必要。
        /// </remarks>
        public ResourceLoadableImage()
            : base()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="file">ローカル画像ファイル名</param>
        public ResourceLoadableImage(string file)
            : this()
        {
            this.SetSourceFromFile( file );
        }

        /// <summary>
        /// ローカル画像ファイルを設定する。
        /// </summary>
        /// <param name="file">ローカル画像ファイル名</param>
        public void SetSourceFromFile(string file)
        {
            // Replaces any previous source, so the same instance can be switched between files, as
            // ImageSwitchButton does.
            this.Source = ResourceLoader.Image( file );
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="uri">画像URL</param>
        public ResourceLoadableImage( System.Uri uri )
            : this()
        {
            this.SetSourceFromUrl( uri );
        }

        /// <summary>
        /// 画像URLを設定する。
        /// </summary>
        /// <param name="uri">画像URL</param>
        public void SetSourceFromUrl(System.Uri uri)
        {
            // Downloaded images are cached and reused for seven days; the TimeSpan arguments are
            // days, hours, minutes and seconds.
            this.Source = new UriImageSource()
            {
                Uri = uri,
                CachingEnabled = true,
                CacheValidity = new System.TimeSpan( 7, 0, 0, 0 )
            };
        }
        #endregion
    }
}

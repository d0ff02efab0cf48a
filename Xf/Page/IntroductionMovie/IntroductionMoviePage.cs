using Domain.BL.Sound;
using Xamarin.Forms;
using Xf.Page.Movie;
using Xf.Page.NonmemberTop;

namespace Xf.Page.IntroductionMovie
{
    /// <summary>
    /// オープニング動画を再生し、非会員トップへ遷移するページ.
    /// </summary>
    internal class IntroductionMoviePage : PageBase
    {
        private readonly RelativeLayout mainLayout = new RelativeLayout { BackgroundColor = Color.Black };
        private readonly MoviePlayer moviePlayer;

        public IntroductionMoviePage()
        {
            moviePlayer = new MoviePlayer(MovieType.Opening, mainLayout);
            moviePlayer.OnFinished += (s, e) => NavigatePage(new NonmemberTopPage());

            Content = mainLayout;
        }

        /// <summary>
        /// 表示時にオープニング動画を再生する.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            moviePlayer.Play();
        }
    }
}

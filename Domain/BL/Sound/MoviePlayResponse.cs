using Domain.BL.JsApi;

namespace Domain.BL.Sound
{
	/// <summary>
	/// JsApiResponse plus the movie type being played.
	/// </summary>
	public class MoviePlayResponse : JsApiResponse
	{
		public MovieType Type { get; set; }
	}
}

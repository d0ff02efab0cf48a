/*
 * Enumerates link actions, numbered from 1, each paired through FieldName with its text key, such
 * as app_start.
 */
using Core.Attributes;

namespace Core.EnumClass
{
	public enum LinkApiType
	{
		[FieldName("app_start")]
		AppliStart = 1,
		[FieldName("urlscheme")]
		UrlScheme = 2,
		[FieldName("save_image")]
		SavaImage = 3,
		[FieldName("url")]
		BrowserStart = 4,
		[FieldName("play_movie")]
		PlayMovie = 5
	}
}

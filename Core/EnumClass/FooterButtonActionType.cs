/*
 * Lists footer button actions, numbered from 1, each tagged through FieldName with its lowercase
 * text key.
 */
using Core.Attributes;

namespace Core.EnumClass
{
	public enum FooterButtonActionType
	{
		[FieldName("reload")]
		Reload = 1,
		[FieldName("back")]
		Back = 2,
		[FieldName("weblink")]
		UrlLink = 3,
		[FieldName("support")]
		NavigateSupport = 4,
		[FieldName("callback")]
		CallbackJS = 5,
	}
}

/*
 * Holds the URLs used by the charge code. The response URL joins the configured base with a
 * relative path, the request string is the prefix ChargeUrlHandler matches, and a set holds the
 * retry URLs.
 */
using System;
using System.Collections.Generic;
using Core.Extensions;

namespace Domain.BL.Charge
{
	public static class ChargeConfig{
		public static readonly Uri ChargeResponseUrl = new Uri (Resolver.AppConfig.TorritiaUrl, "charge/chargeResponse");
		public const string RequestUrlString = "http://torritia/chargeRequest";
		public const string ResponseErrorUrlString = "http://torritia/charge/chargeResponseError";
		public const string CompleteUrlString = "http://torritia/chargeCompNotify";
		public static readonly HashSet<Uri> RetryUrlStringList = new HashSet<Uri> {
            new Uri(Resolver.AppConfig.ContentsUrl, "mypage/top"),
            GameRegistry.Setting.TopUrl,
        };
	}
}

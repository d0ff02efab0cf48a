/*
 * URLs for data transfer: the start page carrying app_id, and the response URL that
 * TransferUrlHandler watches for.
 */
using System;

namespace Domain.BL.Transfer
{
    public static class TransferConfig
    {
        public static readonly Uri TopUrl = new Uri(Resolver.AppConfig.TorritiaUrl, $"{Resolver.AppConfig.TorritiaWebRequestPath}/transferStartRequest?app_id={Resolver.AppConfig.AppId}");
        public static readonly Uri ResponseUrl = new Uri("http://torritia/transferStartResponse");
    }
}

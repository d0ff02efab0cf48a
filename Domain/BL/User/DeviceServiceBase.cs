/*
 * Base class for platform device services. Subclasses supply the device facts. This class adds
 * defaults for IDFV, which is empty, and for InitialScale, and turns the SIM operator code into a
 * carrier name exposed as TelephoneService.
 */
namespace Domain.BL.User
{
    using Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class DeviceServiceBase : IDeviceService
    {
        /// <summary>
        /// Maps each carrier name to its SIM operator codes; au has two codes.
        /// </summary>
        private Dictionary<string, HashSet<string>> CarrierSimList =
            new Dictionary<string, HashSet<string>>()
            {
                { "docomo",  new HashSet<string>() {"44010"} },
                { "softbank",  new HashSet<string>() {"44020"} },
                { "au",  new HashSet<string>() {"44050", "44070"} },
                { "Y!mobile",  new HashSet<string>() {"44000"} },
            };

        /// <summary>
        /// キャリアのsim番号
        /// </summary>
        protected abstract string SimOperator { get; }
        /// <summary>
        /// OSバージョン
        /// </summary>
        public abstract string OSVersion { get; }
        /// <summary>
        /// ロケール
        /// </summary>
        public abstract string Locale { get; }
        /// <summary>
        /// 国コード
        /// </summary>
        public abstract string CountryCode { get; }
        /// <summary>
        /// デバイス名
        /// </summary>
        public abstract string Name { get; }
        public abstract string VID { get; }
        /// <summary>
        /// za用のIDFV 
        /// </summary>
        public virtual string IDFV
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// za用のデバイスID 
        /// </summary>
        public abstract string IdentifierKey { get; }
        /// <summary>
        /// コンテンツビューの初期縮尺率
        /// </summary>
        public virtual double InitialScale
        {
            get
            {
                // Screen width relative to the configured base width, as a percentage. The cast
                // keeps the division fractional, e.g. 1080 over a base of 720 gives 150.
                return ((double)ScreenWidth / Resolver.AppConfig.ContentsViewBaseWidthPixel * 100);
            }
        }
        /// <summary>
        /// スクリーンの幅
        /// </summary>
        public abstract int ScreenWidth { get; }
        /// <summary>
        /// スクリーンの高さ
        /// </summary>
        public abstract int ScreenHeight { get; }

        /// <summary>
        /// デフォルトのユーザエージェント
        /// </summary>
        public abstract string DefaultUserAgent { get; }

        /// <summary>
        /// iPDFで操作する設定
        /// サイレント or Volume
        /// </summary>
        public abstract bool IsSilent { get; }

        /// <summary>
        /// iHeadsetPlugで操作する設定
        /// サイレント or Volume
        /// </summary>
        public abstract bool IsHeadsetPlug { get;  set; }

        public abstract double WebViewDownSize { get; }

        public abstract double MovieUpSize { get; }

        public string TelephoneService
        {
            get
            {
                // A null or empty SIM operator yields unknown rather than an empty entry.
                if (string.IsNullOrEmpty(SimOperator))
                {
                    return "unknown";
                }
                // The first carrier whose code set contains the operator wins, e.g. 44070 gives
                // au. With no match, FirstOrDefault returns a default pair whose Key is null, so
                // the raw code is returned instead.
                return CarrierSimList.FirstOrDefault(
                    (x) => 
                    {
                        return x.Value.Contains(SimOperator);
                    }).Key ?? SimOperator;
            }
        }
    }
}

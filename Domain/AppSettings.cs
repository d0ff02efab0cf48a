/*
 * Compile-time constants that identify this app: the cookie name for the login session, an ad
 * cookie endpoint, a URL scheme, display titles, store and bundle identifiers, and the contents
 * id.
 */
using Domain.Config;

namespace Domain
{
    public static class AppSettings
    {
        /// <summary>
        /// GameHttpCondition uses this as the name of the cookie that carries the stored login id.
        /// </summary>
        public const string TorritiaLoginKey = "JSG_LOGIN_SESSION";
        public const string VolAdUrlString = "http://adv.ad-cookie.example/app/getCookie.php";

        public const string AndroidScheme = "torritia2ldk";

        public const string AppFullTitle = "上司と秘密の2LDK★Love Happening";
        public const string AppShortTitle = "上司と2LDK";

        public const string ProductId = "com.example.j.2ldk";
        /// <summary>
        /// Sent as a callback parameter on every event built by CreateEvent.
        /// </summary>
        public const string ContentsId = "173";

        public const string AppleID = "APPLE_APP_ID";
        public const string BundleVersion = "1.1";
        public const string BundleId = "com.example.j.2ldk";
    }
}

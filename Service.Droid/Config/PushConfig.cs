/*
 * Holds the push constant SenderId, set to a broadcast intent action.
 */
namespace Service.Droid.Config
{
    static class PushConfig
    {
        public const string SenderId = "com.google.android.c2dm.intent.RECEIVE";
    }
}

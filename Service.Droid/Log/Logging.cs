using Domain.BL.Log;

namespace Service.Droid.Log
{
    /// <summary>
    /// ログ (logcat) 出力
    /// </summary>
    public class Logging : ILogging
    {
        public void Debug(string tag, string message) => Android.Util.Log.Debug(tag, message);

        public void Info(string tag, string message) => Android.Util.Log.Info(tag, message);

        public void Warn(string tag, string message) => Android.Util.Log.Warn(tag, message);

        public void Error(string tag, string message) => Android.Util.Log.Error(tag, message);
    }
}

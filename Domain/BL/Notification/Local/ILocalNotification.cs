using System;

namespace Domain.BL.Notification.Local
{
    /// <summary>
    /// ローカル通知を行うクラス
    /// </summary>
    public interface ILocalNotification
    {
        /// <summary>
        /// ローカル通知を行う
        /// </summary>
        /// <param name="title">通知タイトル</param>
        /// <param name="body">通知本文</param>
        /// <param name="id">通知ID</param>
        void Show(string title, string body, int id = 0);

        /// <summary>
        /// 指定した時間にローカル通知を行う
        /// </summary>
        /// <param name="title">通知タイトル</param>
        /// <param name="body">通知本文</param>
        /// <param name="id">通知ID</param>
        /// <param name="notifyTime">通知時間</param>
        void Show(string title, string body, int id, DateTime notifyTime);

        /// <summary>
        /// 通知してあるものをキャンセルする
        /// </summary>
        /// <param name="id">通知ID</param>
        void Cancel(int id);
    }
}

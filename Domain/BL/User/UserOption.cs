using System;
using Domain.BL.Preference;
using Domain.Config.Message;

namespace Domain.BL.User
{
	/// <summary>
	/// ユーザ設定
	/// </summary>
	[Preference("UserOption")]
	public class UserOption : IPreference<UserOption>
	{
		/// <summary>
		/// BGM再生可能イベント
		/// </summary>
		public event EventHandler<bool> OnChangedBgmPermit;

		/// <summary>
		/// BGM再生の有無
		/// </summary>
		private bool isPermitSound = true;

		/// <summary>
		/// BGM再生可否
		/// </summary>
		/// <value><c>true</c> if this instance is permit sound; otherwise, <c>false</c>.</value>
		public bool IsPermitSound
		{
			get { return isPermitSound; }
			// The field is written before the event fires, so handlers see the new value; it fires
			// even when the value is unchanged.
			set
			{ 
				// フィールドの更新
				isPermitSound = value;

				// 実際の処理
				OnChangedBgmPermit?.Invoke(this, value);
			}
		}

		public event EventHandler<ChangeVolumeEventArgs> OnChangedBgmVolume;
		public event EventHandler<ChangeVolumeEventArgs> OnChangedSeVolume;

		/// <summary>
		/// BGMの音量
		/// </summary>
		private float bgmVolume = 1.0f;

		/// <summary>
		/// BGMの音量
		/// </summary>
		/// <value>The bgm volume.</value>
		public float BgmVolume
		{
			get { return bgmVolume; }
			// No range check: any float, including values outside 0 to 1, is stored and passed to
			// OnChangedBgmVolume.
			set
			{
				bgmVolume = value;
				OnChangedBgmVolume?.Invoke(this, new ChangeVolumeEventArgs(bgmVolume));
			}
		}

		/// <summary>
		/// SEの音量
		/// </summary>
		private float seVolume = 1.0f;

		/// <summary>
		/// SEの音量
		/// </summary>
		/// <value>The se volume.</value>
		public float SeVolume
		{
			get { return seVolume; }
			// Same as BgmVolume: stored unchecked and raised on every assignment, equal or not.
			set
			{
				seVolume = value;
				OnChangedSeVolume?.Invoke(this, new ChangeVolumeEventArgs(seVolume));
			}
		}

		/// <summary>
		/// 通知設定の有無
		/// </summary>
		private bool isPermitNotification = true;

		/// <summary>
		/// Gets or sets キャッシュ削除日時
		/// </summary>
		/// <value>The delete cache date time.</value>
		public DateTime DeleteCacheDateTime { get; set; } = DateTime.Now;

		/// <summary>
		/// 通知許可（利用する／しない）
		/// 変更時に通知処理を走らせる
		/// </summary>
		/// <value>The permit notification.</value>
		public bool IsPermitNotification
		{
			get
			{
				return isPermitNotification;
			}
			set
			{
				isPermitNotification = value;
				// Only disabling has a side effect; re-enabling does not bring back deleted
				// notifications.
				if (!value)
				{
					// ユーザ通知を全て削除
					Resolver.NotificationField.DeleteAll();
				}
			}
		}

        /// <summary>
        /// ムービー再生状態であるか
        /// </summary>
        /// <value><c>true</c> if is movie play; otherwise, <c>false</c>.</value>
        public bool IsMoviePlay { get; set; }
    }

    /// <summary>
    /// 音量変更イベント引数
    /// </summary>
	public class ChangeVolumeEventArgs : EventArgs
	{
		/// <summary>
		/// Read-only; holds the volume as it was when the event was raised.
		/// </summary>
		public float Volume { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Domain.BL.User.ChangeVolumeEventArgs"/> class.
        /// </summary>
        /// <param name="volume">Volume.音量値</param>
        public ChangeVolumeEventArgs(float volume)
		{
			Volume = volume;
		}
	}
}

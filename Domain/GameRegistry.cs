/*
 * Process-wide holder for the player, game setting, user options, recovery data, version updater,
 * popup list and cached notification preferences, reached through static properties over one
 * private singleton. LoadPreferenceAsync fills the player, setting and options from PreferenceIO,
 * Refresh resets them, and SavePlayDataAsync writes play data back. User options are saved
 * whenever Resolver raises Sleep.
 */
using System;
using System.Threading.Tasks;
using Domain.BL.Game;
using Domain.BL.AppliVersion;
using Domain.BL.Notice;
using Domain.BL.Notification.Remote;
using Domain.BL.Preference;
using Domain.BL.Member;
using Domain.BL.User;
using Domain.BL.Recovery;

namespace Domain
{
	public class GameRegistry
	{
		public static readonly GameRegistry Instance = new GameRegistry();

		private GameSetting setting;

		private VersionUpdater versionUpdater;
		private PopupList popupList;
		private NotificationPreferences notificationPreferences;
		private User player = new User();

		private UserOption userOption = new UserOption();
		private RecoveryData recoveryData = new RecoveryData();

		private GameRegistry()
		{
			// The constructor runs only for the singleton, so this handler is subscribed once.
			Resolver.Sleep += (s, e) => SaveUserOption();
		}

		public async static Task LoadPreferenceAsync()
		{
			Instance.player = await PreferenceIO.Instance.ResolveOrNewIfNotExist<User> ();

			// Unlike the other two loads, this one has no create-if-missing fallback, so Setting
			// may stay null until SavePlayDataAsync runs.
			Instance.setting = await PreferenceIO.Instance.ResolveAsync<GameSetting>();

			Instance.userOption = await PreferenceIO.Instance.ResolveOrNewIfNotExist<UserOption>();
		}

		public static void Refresh()
		{
			Instance.player = new User ();

			// Setting and notification preferences go back to null, so the next
			// GetNotificationPreferencesAsync reloads from storage. Recovery data, version updater
			// and popup list are left as they are.
			Instance.setting = null;

			Instance.userOption = new UserOption();

			Instance.notificationPreferences = null;
		}

		public static GameSetting Setting
		{
			get { return Instance.setting; }
		}

		public static User Player
		{
			get { return Instance.player; }
		}

		public static UserOption UserOption
		{
			get { return Instance.userOption; }
		}

		public async static Task SavePlayDataAsync(IPlayData playData)
		{
			// A non-empty SnsId marks the player as an active member; an empty one leaves member
			// status unchanged.
			Player.SnsId = playData.SnsId;
			if (Player.SnsId != String.Empty)
			{
				Instance.player.SetMemberStatus (MemberStatus.CreateActive ());
			}

			// Replaces the whole setting. new Uri throws if TopUrl is not an absolute URI, and it
			// does so before anything is saved.
			Instance.setting = new GameSetting
			{
				TopUrl = new Uri (playData.TopUrl),
				TorritiaLoginId = playData.LoginId
			};

			// Setting and player are saved concurrently, and this completes when both saves
			// finish.
			await Task.WhenAll (Setting.SaveAsync (), Player.SaveAsync ());
		}

		/// <summary>
		/// Instance method with async void so it can serve as the Sleep handler; callers cannot
		/// await the save.
		/// </summary>
		public async void SaveUserOption()
		{
			await UserOption.SaveAsync ();
		}

		public static VersionUpdater VersionUpdater
		{
			get { return Instance.versionUpdater; }
			set { Instance.versionUpdater = value; }
		}

		public static RecoveryData RecoveryData
		{
			get { return Instance.recoveryData; }
			set { Instance.recoveryData = value; }
		}

		public static PopupList PopupList
		{
			get { return Instance.popupList; }
			set { Instance.popupList = value; }
		}

		/// <summary>
		/// 通知設定を取得する
		/// </summary>
		/// <returns>The notification preferences async.</returns>
		public async static Task<NotificationPreferences> GetNotificationPreferencesAsync()
		{
			if (Instance.notificationPreferences == null)
			{
				// Loaded only on the first call after startup or Refresh; later calls return the
				// cached object.
				Instance.notificationPreferences = await PreferenceIO.Instance.ResolveAsync<NotificationPreferences>();

				// 通知設定がない場合は作る
				if (Instance.notificationPreferences == null)
				{
					Instance.notificationPreferences = new NotificationPreferences ();
				}
			}

			return Instance.notificationPreferences;
		}

		public async static Task SaveNotificationPreferencesAsync(NotificationPreferences preferences)
		{
			await preferences.SaveAsync ();
			Instance.notificationPreferences = preferences;
		}
	}
}

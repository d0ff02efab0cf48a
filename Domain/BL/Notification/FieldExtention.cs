/*
 * Passes a message to the field's AlertNotification callback and then clears the pushed
 * notification list. It returns early without doing either when the message is blank,
 * notifications are switched off or the app is not active.
 */
using Core.Extensions;

namespace Domain.BL.Notification
{
	public static class NotificationFieldExtension
	{
		public static void OnAlertNotification(this INotificationField instanse, string message)
		{
			if (message.IsNullOrWhiteSpace())
			{
				return;
			}

			// 通知オフならスキップ
			if (!GameRegistry.UserOption.IsPermitNotification)
			{
				return;
			}

			if (!Resolver.AppliInfo.IsActive)
			{
				return;
			}

			if (instanse.AlertNotification != null)
			{
				instanse.AlertNotification(message);
			}

			// 通知一覧を削除する
			instanse.DeletionPushNotificationField();
		}
	}
}

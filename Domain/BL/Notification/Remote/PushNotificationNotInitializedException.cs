/*
 * Plain Exception subclass with a parameterless constructor and a message-only one; it adds no
 * fields.
 */
using System;

namespace Domain.BL.Notification.Remote
{
	internal class PushNotificationNotInitializedException : Exception
	{
		public PushNotificationNotInitializedException()
		{
		}

		public PushNotificationNotInitializedException(string message) : base(message)
		{
		}
	}
}

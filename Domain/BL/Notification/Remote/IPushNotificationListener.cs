/*
 * Receives remote push events and decides whether a notification should be shown. Messages arrive
 * as a string-keyed parameter dictionary, and registration arrives with its token. Unregistration
 * and errors are reported through their own callbacks. PushNotificationKey gathers the string
 * constants used in these payloads.
 */
using System;
using System.Collections.Generic;

namespace Domain.BL.Notification.Remote
{
    public interface IPushNotificationListener
    {
        void OnMessage(IDictionary<string, object> Parameters);

        void OnRegistered(string Token);

        void OnUnregistered();

        void OnError(string message);

        bool ShouldShowNotification();
    }

	/// <summary>
	/// Shared constants let code that writes notification dictionaries and code that reads them
	/// spell each entry identically.
	/// </summary>
	public static class PushNotificationKey
    {
        public const string Type = "type";
        public const string Error = "error";
        public const string Title = "title";
        public const string Text = "text";
        public const string Subtitle = "subtitle";
        public const string Message = "message";
        public const string Silent = "silent";
        public const string Token = "token";
        public const string AppVersion = "appVersion";
        public const string BackOffMilliseconds = "backoff_ms";
        /// <summary>
        /// Unlike the lowercase and camelCase names around it, this constant is uppercase with
        /// underscores.
        /// </summary>
        public const string ErrorServiceNotAvailable = "SERVICE_NOT_AVAILABLE";
        public const string Tag = "tag";
        public const string Id = "id";
        public const string RegistrationComplete = "registrationComplete";
    }
}

/*
 * Deletes notification entries and holds an assignable string Action for alerts.
 */
using System;

namespace Domain.BL.Notification
{
    public interface INotificationField
    {
        void DeletionPushNotificationField();
        void DeleteAll();
        Action<string> AlertNotification { get; set; }
    }
}

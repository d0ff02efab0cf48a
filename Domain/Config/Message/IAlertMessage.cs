/*
 * Text for a one-button alert: a title, a message and the accept label.
 */
namespace Domain.Config.Message
{
    public interface IAlertMessage
    {
        string Title { get; }

        string Message { get; }

        string Accept { get; }
    }
}

/*
 * Text for a two-button confirmation: a title, a message, and cancel and accept labels.
 */
namespace Domain.Config.Message
{
    public interface IConfirmMessage
    {
        string Title { get; }

        string Message { get; }

        string Cancel { get; }

        string Accept { get; }
    }
}

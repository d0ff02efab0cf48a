// Stand-in for Acr.UserDialogs: each dialog is printed as one line and stays open until it is answered with a
// button's text or number (UserDialogs.Answer); dialogs opened meanwhile wait their turn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public enum MaskType { None, Clear, Black, Gradient }

    public interface IUserDialogs
    {
        Task AlertAsync(string message, string title = null, string okText = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
        Task<string> ActionSheetAsync(string title, string cancel, string destructive, params string[] buttons);
        void ShowLoading(string title = null, MaskType? maskType = null);
        void HideLoading();
    }

    public static class UserDialogs
    {
        static readonly Queue<Dialog> dialogs = new Queue<Dialog>();

        public static IUserDialogs Instance { get; private set; }

        /// <summary>Dialogs show in the activity given here; those of an earlier activity went with its window.</summary>
        public static void Init(Android.App.Activity activity)
        {
            Instance = new Dialogs();
            lock (dialogs) dialogs.Clear();
        }

        /// <summary>The dialog on screen, as printed; null when none is open.</summary>
        public static string Open
        {
            get { lock (dialogs) return dialogs.Count > 0 ? dialogs.Peek().Text : null; }
        }

        /// <summary>Answers the dialog on screen with a button's text or number; false when no dialog is open.</summary>
        public static bool Answer(string answer)
        {
            Dialog dialog;
            lock (dialogs)
            {
                if (dialogs.Count == 0) return false;
                dialog = dialogs.Peek();
                var index = Array.FindIndex(dialog.Buttons, b => b == answer.Trim());
                if (index < 0 && int.TryParse(answer, out var number) && number >= 1 && number <= dialog.Buttons.Length) index = number - 1;
                if (index < 0)
                {
                    Console.WriteLine($"[dialog] answer with one of: {dialog.Choices}");
                    return true;
                }
                dialogs.Dequeue();
                dialog.Answer = dialog.Buttons[index];
                if (dialogs.Count > 0) Console.WriteLine(dialogs.Peek().Text);
            }
            dialog.Done.SetResult(dialog.Answer);
            return true;
        }

        static Task<string> Show(string title, string message, params string[] buttons)
        {
            var dialog = new Dialog(title, message, buttons);
            lock (dialogs)
            {
                dialogs.Enqueue(dialog);
                if (dialogs.Count == 1) Console.WriteLine(dialog.Text);
            }
            return dialog.Done.Task;
        }

        sealed class Dialog
        {
            public Dialog(string title, string message, string[] buttons)
            {
                Buttons = buttons;
                var heading = string.IsNullOrEmpty(title) ? string.Empty : title + ": ";
                Text = $"[dialog] {heading}{message?.Replace("\r", "").Replace("\n", " / ")}  {Choices}";
            }

            public string[] Buttons { get; }
            public string Text { get; }
            public string Answer { get; set; }
            public string Choices => string.Join(" ", Buttons.Select((b, i) => $"[{i + 1}:{b}]"));
            public TaskCompletionSource<string> Done { get; } = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        }

        sealed class Dialogs : IUserDialogs
        {
            public Task AlertAsync(string message, string title = null, string okText = null)
                => Show(title, message, okText ?? "OK");

            public async Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
                => await Show(title, message, okText ?? "OK", cancelText ?? "Cancel") == (okText ?? "OK");

            public Task<string> ActionSheetAsync(string title, string cancel, string destructive, params string[] buttons)
                => Show(title, null, buttons.Concat(new[] { destructive, cancel }).Where(b => b != null).ToArray());

            public void ShowLoading(string title = null, MaskType? maskType = null)
                => Console.WriteLine($"[loading] {title}");

            public void HideLoading()
                => Console.WriteLine("[loading] done");
        }
    }
}

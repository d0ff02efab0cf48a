// Stand-in for Xamarin.Forms: gestures and commands.
using System;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public interface IGestureRecognizer
    {
    }

    public class TapGestureRecognizer : Element, IGestureRecognizer
    {
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
        public event EventHandler Tapped;

        /// <summary>The platform's tap on the view that holds this recognizer.</summary>
        internal void SendTapped(View sender)
        {
            if (Command != null && Command.CanExecute(CommandParameter)) Command.Execute(CommandParameter);
            Tapped?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class Command : ICommand
    {
        readonly Action<object> execute;

        public Command(Action execute) : this(_ => execute())
        {
        }

        public Command(Action<object> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute(parameter);
    }
}

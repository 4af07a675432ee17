// Stand-in for the TouchEffect plug-in (not served here): a view that raises Completed when touched, the touch being the text device's tap.
using Xamarin.Forms;
using TouchEffect.EventArgs;

namespace TouchEffect
{
    public delegate void TouchCompletedHandler(VisualElement sender, TouchCompletedEventArgs args);

    public class TouchView : ContentView
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(System.Windows.Input.ICommand), typeof(TouchView), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(TouchView), null);

        public System.Windows.Input.ICommand Command { get => (System.Windows.Input.ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        public event TouchCompletedHandler Completed;

        internal override bool OnDeviceTap()
        {
            base.OnDeviceTap();
            // Each device tap raises Completed, then runs Command; the plug-in does so on a real
            // touch's release, which here is never cancelled or ended outside the view.
            Completed?.Invoke(this, new TouchCompletedEventArgs(CommandParameter));
            if (Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
            return true;
        }
    }
}

namespace TouchEffect.EventArgs
{
    public class TouchCompletedEventArgs : System.EventArgs
    {
        public TouchCompletedEventArgs(object parameter)
        {
            Parameter = parameter;
        }

        public object Parameter { get; }

        /// <summary>A device tap ends inside the view.</summary>
        public TouchStatus TouchStatus => TouchStatus.ClickedInside;
    }

    public enum TouchStatus
    {
        ClickedInside
    }
}

// Stand-in for the TouchEffect plug-in (not served here): a view that raises Completed when touched, the touch being the text device's tap.
using Xamarin.Forms;
using TouchEffect.EventArgs;

namespace TouchEffect
{
    public delegate void TouchCompletedHandler(VisualElement sender, TouchCompletedEventArgs args);

    public class TouchView : ContentView
    {
        public event TouchCompletedHandler Completed;

        internal override bool OnDeviceTap()
        {
            base.OnDeviceTap();
            Completed?.Invoke(this, new TouchCompletedEventArgs(null));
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
    }
}

// Stand-in for MR.Gestures (not served here): the layout that raises Rotated; the text device's "rotate" command
// stands for the two-finger gesture.
using System;

namespace MR.Gestures
{
    public class RotateEventArgs : EventArgs
    {
        public double Angle { get; set; }
    }

    public class RelativeLayout : Xamarin.Forms.RelativeLayout
    {
        public event EventHandler<RotateEventArgs> Rotated;

        public void SendRotated(double angle) => Rotated?.Invoke(this, new RotateEventArgs { Angle = angle });
    }
}

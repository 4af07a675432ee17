// Stand-in for Xamarin.Forms (not served here): animations and formatted text, as the game table's controls use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
    public class Animation
    {
        internal readonly Action<double> Callback;
        internal readonly double End;

        public Animation(Action<double> callback, double start = 0, double end = 1, Easing easing = null, Action finished = null)
        {
            Callback = callback;
            End = end;
        }
    }

    /// <summary>An animation ends at its target at once, on the main loop, as Forms runs it.</summary>
    public static class AnimationObjectExtensions
    {
        public static void Animate(this VisualElement self, string name, Animation animation, uint rate = 16, uint length = 250, Easing easing = null, Action<double, bool> finished = null, Func<bool> repeat = null)
        {
            Action run = () =>
            {
                animation.Callback(animation.End);
                finished?.Invoke(animation.End, false);
            };
            if (Device.MainLoop.IsMainThread)
                run();
            else
                Device.BeginInvokeOnMainThread(run);
        }
    }

    public class Span
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; }
    }

    public class FormattedString
    {
        public IList<Span> Spans { get; } = new List<Span>();

        public override string ToString() => string.Concat(Spans.Select(s => s.Text));
    }
}

// Stand-in for Xamarin.Forms (not served here): what the lobby's pages use: formatted text, animations (they end at
// their target at once), pinch arguments and the compressed-layout attached property, headless.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Xamarin.Forms
{
    public class Span : BindableObject
    {
        public static readonly BindableProperty TextProperty = Bp.Create<Span, string>("Text");
        public static readonly BindableProperty TextColorProperty = Bp.Create<Span, Color>("TextColor");
        public static readonly BindableProperty FontSizeProperty = Bp.Create<Span, double>("FontSize", 14d);
        public static readonly BindableProperty FontAttributesProperty = Bp.Create<Span, FontAttributes>("FontAttributes");

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty); set => SetValue(FontAttributesProperty, value); }
        public string FontFamily { get; set; }
    }

    /// <summary>Spans bound with their label's context; the device shows them joined as the label's text.</summary>
    [ContentProperty("Spans")]
    public class FormattedString
    {
        public IList<Span> Spans { get; } = new ObservableCollection<Span>();

        internal void AttachTo(Label label)
        {
            foreach (var span in Spans)
                span.PropertyChanged += (s, e) => label.Text = ToString();
            label.BindingContextChanged += (s, e) => Spans.ToList().ForEach(span => span.BindingContext = label.BindingContext);
            Spans.ToList().ForEach(span => span.BindingContext = label.BindingContext);
            label.Text = ToString();
        }

        public override string ToString() => string.Concat(Spans.Select(s => s.Text));
    }

    /// <summary>An animation: it ends at its target value at once.</summary>
    public class Animation
    {
        readonly Action<double> callback;
        readonly double end;

        public Animation()
        {
        }

        /// <summary>
        /// Start, easing and finished are dropped, so only the callback runs, once, with end,
        /// whereas Xamarin.Forms steps the callback from start to end and then calls finished.
        /// </summary>
        public Animation(Action<double> callback, double start = 0, double end = 1, Easing easing = null, Action finished = null)
        {
            this.callback = callback;
            this.end = end;
        }

        internal void Finish() => callback?.Invoke(end);
    }

    public enum GestureStatus
    {
        Started,
        Running,
        Completed,
        Canceled
    }

    public class PinchGestureUpdatedEventArgs : EventArgs
    {
        public GestureStatus Status { get; set; }
        public double Scale { get; set; } = 1;
    }

    public static class CompressedLayout
    {
        public static readonly BindableProperty IsHeadlessProperty = BindableProperty.CreateAttached("IsHeadless", typeof(bool), typeof(CompressedLayout), false);
    }
}

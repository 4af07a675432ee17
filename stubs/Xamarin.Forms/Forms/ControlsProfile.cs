// Stand-in for Xamarin.Forms (not served here): sliders, code-loaded data templates and RelativeLayout's constrained adds, headless.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Xamarin.Forms
{
    public enum ScrollToPosition
    {
        MakeVisible,
        Start,
        Center,
        End
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(double oldValue, double newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public double OldValue { get; }
        public double NewValue { get; }
    }

    /// <summary>Value stays within Minimum..Maximum; a change raises ValueChanged. The text device shows and types the value as Text.</summary>
    public class Slider : View
    {
        public static readonly BindableProperty MinimumProperty = Bp.Create<Slider, double>("Minimum");
        public static readonly BindableProperty MaximumProperty = Bp.Create<Slider, double>("Maximum", 1d);
        public static readonly BindableProperty ValueProperty = Bp.Create<Slider, double>("Value", 0d, (b, o, n) => ((Slider)b).ValueChanged?.Invoke(b, new ValueChangedEventArgs((double)o, (double)n)), BindingMode.TwoWay);

        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, Math.Min(Maximum, Math.Max(Minimum, value))); }

        public string Text
        {
            get => Value.ToString(CultureInfo.InvariantCulture);
            set => Value = double.Parse(value, CultureInfo.InvariantCulture);
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged;
    }

    public static class RelativeLayoutChildren
    {
        /// <summary>RelativeLayout's Children.Add with constraints: the constraints are kept on the view.</summary>
        public static void Add(this IList<View> children, View view, Constraint xConstraint = null, Constraint yConstraint = null, Constraint widthConstraint = null, Constraint heightConstraint = null)
        {
            view.SetValue(RelativeLayout.XConstraintProperty, xConstraint);
            view.SetValue(RelativeLayout.YConstraintProperty, yConstraint);
            view.SetValue(RelativeLayout.WidthConstraintProperty, widthConstraint);
            view.SetValue(RelativeLayout.HeightConstraintProperty, heightConstraint);
            children.Add(view);
        }
    }
}

namespace Xamarin.Forms.Internals
{
    /// <summary>What code built from XAML sets on a DataTemplate: the function that makes its content.</summary>
    public interface IDataTemplate
    {
        Func<object> LoadTemplate { get; set; }
    }
}

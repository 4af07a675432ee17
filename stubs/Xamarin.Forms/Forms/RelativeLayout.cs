// Stand-in for Xamarin.Forms (not served here): RelativeLayout and its constraints, kept as values (no layout pass).
using System;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms
{
    public enum ConstraintType
    {
        RelativeToParent,
        RelativeToView,
        Constant
    }

    public sealed class Constraint
    {
        internal Func<RelativeLayout, double> Measure;

        public static Constraint Constant(double size) => new Constraint { Measure = p => size };
        public static Constraint RelativeToParent(Func<RelativeLayout, double> measure) => new Constraint { Measure = measure };
    }

    public sealed class ConstraintExpression : IMarkupExtension
    {
        public ConstraintType Type { get; set; }
        public string ElementName { get; set; }
        public string Property { get; set; }
        public double Factor { get; set; } = 1;
        public double Constant { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Type == ConstraintType.Constant)
                return Constraint.Constant(Constant);
            // ElementName is ignored: a RelativeToView constraint is measured against the parent
            // here. Xamarin.Forms measures the named view instead.
            return Constraint.RelativeToParent(p => (Property == "Height" ? p.Height : p.Width) * Factor + Constant);
        }
    }

    public class RelativeLayout : Layout<View>
    {
        public static readonly BindableProperty XConstraintProperty = BindableProperty.CreateAttached("XConstraint", typeof(Constraint), typeof(RelativeLayout), null);
        public static readonly BindableProperty YConstraintProperty = BindableProperty.CreateAttached("YConstraint", typeof(Constraint), typeof(RelativeLayout), null);
        public static readonly BindableProperty WidthConstraintProperty = BindableProperty.CreateAttached("WidthConstraint", typeof(Constraint), typeof(RelativeLayout), null);
        public static readonly BindableProperty HeightConstraintProperty = BindableProperty.CreateAttached("HeightConstraint", typeof(Constraint), typeof(RelativeLayout), null);

        public static void SetWidthConstraint(BindableObject bindable, Constraint value) => bindable.SetValue(WidthConstraintProperty, value);
        public static void SetHeightConstraint(BindableObject bindable, Constraint value) => bindable.SetValue(HeightConstraintProperty, value);
    }
}

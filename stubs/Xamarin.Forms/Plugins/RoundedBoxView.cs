// Stand-in for the RoundedBoxView plug-in (not served here): a BoxView with corner radius and border, headless.
using Xamarin.Forms;

namespace RoundedBoxView.Forms.Plugin.Abstractions
{
    /// <summary>
    /// No renderer reads these properties here; they only hold values.
    /// </summary>
    public class RoundedBoxView : BoxView
    {
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create("CornerRadius", typeof(double), typeof(RoundedBoxView), 0d);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor", typeof(Color), typeof(RoundedBoxView), Color.Default);
        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create("BorderThickness", typeof(int), typeof(RoundedBoxView), 0);

        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public int BorderThickness { get => (int)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
    }
}

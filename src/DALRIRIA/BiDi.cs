/*
 * Attached Width, Height and Margin for views: Width and Height pass straight into WidthRequest
 * and HeightRequest, and Margin swaps its left and right sides when the app reads right-to-left.
 */
using Xamarin.Forms;

namespace DalriRia
{
    /// <summary>
    /// Sizes and margins that follow the reading direction: a margin is mirrored right-to-left
    /// </summary>
    public static class BiDi
    {
        public static readonly BindableProperty WidthProperty = BindableProperty.CreateAttached("Width", typeof(double), typeof(BiDi), -1d,
            propertyChanged: (bindable, oldValue, newValue) => ((VisualElement)bindable).WidthRequest = (double)newValue);

        public static readonly BindableProperty HeightProperty = BindableProperty.CreateAttached("Height", typeof(double), typeof(BiDi), -1d,
            propertyChanged: (bindable, oldValue, newValue) => ((VisualElement)bindable).HeightRequest = (double)newValue);

        public static readonly BindableProperty MarginProperty = BindableProperty.CreateAttached("Margin", typeof(Thickness), typeof(BiDi), default(Thickness),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // The direction is read only when the value changes, so a later language switch
                // leaves margins already set as they were. In Hebrew, Thickness(10, 0, 20, 0)
                // becomes (20, 0, 10, 0).
                var margin = (Thickness)newValue;
                ((View)bindable).Margin = Localization.Current.FlowDirection == FlowDirection.RightToLeft ? new Thickness(margin.Right, margin.Top, margin.Left, margin.Bottom) : margin;
            });
    }
}

/*
 * A touchable view that lays a centred label over an image and takes its touch handling from
 * TouchView. Each bindable property's change handler copies the new value into the inner Image or
 * Label, or into the view's Scale. Bindings therefore reach the children without the children
 * being bound themselves.
 */
using TouchEffect;
using Xamarin.Forms;

namespace DalriRia.Views.ActionButton
{
    /// <summary>An image button with a label on it; raises Completed (from TouchView) when touched.</summary>
    public class SubmitImage : TouchView
    {
        public static readonly BindableProperty RegularSourceProperty = BindableProperty.Create("RegularSource", typeof(ImageSource), typeof(SubmitImage), null, propertyChanged: (b, o, n) => ((SubmitImage)b).image.Source = (ImageSource)n);
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create("LabelText", typeof(string), typeof(SubmitImage), null, propertyChanged: (b, o, n) => ((SubmitImage)b).label.Text = (string)n);
        public static readonly BindableProperty LabelFontSizeProperty = BindableProperty.Create("LabelFontSize", typeof(double), typeof(SubmitImage), 14d, propertyChanged: (b, o, n) => ((SubmitImage)b).label.FontSize = (double)n);
        /// <summary>
        /// RegularScale scales the whole control, image and label together.
        /// </summary>
        public static readonly BindableProperty RegularScaleProperty = BindableProperty.Create("RegularScale", typeof(double), typeof(SubmitImage), 1d, propertyChanged: (b, o, n) => ((SubmitImage)b).Scale = (double)n);
        /// <summary>
        /// PressedScale has no change handler; it is only stored here.
        /// </summary>
        public static readonly BindableProperty PressedScaleProperty = BindableProperty.Create("PressedScale", typeof(double), typeof(SubmitImage), 1d);
        readonly Image image = new Image();
        readonly Label label = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };

        public SubmitImage()
        {
            // Both children share the grid's single cell, and the label is added last so it draws
            // on top of the image.
            Content = new Grid { Children = { image, label } };
        }

        public ImageSource RegularSource { get => (ImageSource)GetValue(RegularSourceProperty); set => SetValue(RegularSourceProperty, value); }
        public string LabelText { get => (string)GetValue(LabelTextProperty); set => SetValue(LabelTextProperty, value); }
        public double LabelFontSize { get => (double)GetValue(LabelFontSizeProperty); set => SetValue(LabelFontSizeProperty, value); }
        public double RegularScale { get => (double)GetValue(RegularScaleProperty); set => SetValue(RegularScaleProperty, value); }
        public double PressedScale { get => (double)GetValue(PressedScaleProperty); set => SetValue(PressedScaleProperty, value); }
    }
}

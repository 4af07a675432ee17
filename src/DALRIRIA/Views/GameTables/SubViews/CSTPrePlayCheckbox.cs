/*
 * A tappable pre-play option: an image with a centred label over it, redrawn by Refresh whenever
 * the selection, amount, text or either image source changes. A tap does not change IsSelected
 * itself. It only raises OnRadioCheckedChanged with ButtonType and ButtonValue, so the listener
 * must set the new state.
 */
using System.Globalization;
using Xamarin.Forms;

namespace DalriRia.Views.GameTables.SubViews
{
    /// <summary>
    /// A pre-play toggle: ImageSource1 when selected, else ImageSource2, with its text (and the amount for Call); a tap raises OnRadioCheckedChanged
    /// </summary>
    public class CSTPrePlayCheckbox : Grid
    {
        /// <summary>
        /// Both bindable properties call Refresh on change, so updates through bindings redraw the
        /// same way the plain setters do.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create("IsSelected", typeof(bool), typeof(CSTPrePlayCheckbox), false, propertyChanged: (b, o, n) => ((CSTPrePlayCheckbox)b).Refresh());
        public static readonly BindableProperty ButtonValueProperty = BindableProperty.Create("ButtonValue", typeof(double), typeof(CSTPrePlayCheckbox), 0d, propertyChanged: (b, o, n) => ((CSTPrePlayCheckbox)b).Refresh());

        readonly Image image = new Image { Aspect = Aspect.Fill };
        readonly Label label = new Label { TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
        string buttonText, imageSource1, imageSource2;

        public event Templates.ButtonClickDelegate OnRadioCheckedChanged;

        public CSTPrePlayCheckbox()
        {
            Children.Add(image);
            Children.Add(label);
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => OnRadioCheckedChanged?.Invoke(ButtonType, ButtonValue);
            GestureRecognizers.Add(tap);
        }

        public string ButtonType { get; set; }

        public string ActionRadioButtons { get; set; }

        public string ButtonText { get { return buttonText; } set { buttonText = value; Refresh(); } }

        public string ImageSource1 { get { return imageSource1; } set { imageSource1 = value; Refresh(); } }

        public string ImageSource2 { get { return imageSource2; } set { imageSource2 = value; Refresh(); } }

        public double ChkTextFontSize { get { return label.FontSize; } set { label.FontSize = value; } }

        public bool IsSelected { get { return (bool)GetValue(IsSelectedProperty); } set { SetValue(IsSelectedProperty, value); } }

        public double ButtonValue { get { return (double)GetValue(ButtonValueProperty); } set { SetValue(ButtonValueProperty, value); } }

        void Refresh()
        {
            image.Source = IsSelected ? imageSource1 : imageSource2;
            // The amount is appended only when it is above zero, with digit grouping, at most two
            // decimals and the invariant culture: "Call" with 1234.567 shows "Call 1,234.57",
            // while with 0 it shows just "Call".
            label.Text = ButtonValue > 0 ? buttonText + " " + ButtonValue.ToString("#,0.##", CultureInfo.InvariantCulture) : buttonText;
        }
    }
}

/*
 * Stacks a label over a stretched image in one grid cell and reports each tap through an event
 * that carries ButtonType and a value of 0.
 */
using Xamarin.Forms;

namespace DalriRia.Templates
{
    public delegate void ButtonClickDelegate(string ActionType, double ActionValue);

    /// <summary>
    /// An image button with its text; a tap raises OnButtonClickClicked with its ButtonType
    /// </summary>
    public class CSTCustomButton : Grid
    {
        /// <summary>
        /// The image is added first, so it sits beneath the label, which is added later into the
        /// same cell.
        /// </summary>
        readonly Image image = new Image { Aspect = Aspect.Fill };
        readonly Label label = new Label { TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };

        public event ButtonClickDelegate OnButtonClickClicked;

        public CSTCustomButton()
        {
            Children.Add(image);
            Children.Add(label);
            var tap = new TapGestureRecognizer();
            // The handler is null-checked, so a tap with no subscriber does nothing. ActionValue
            // is always 0 from this button.
            tap.Tapped += (sender, e) => OnButtonClickClicked?.Invoke(ButtonType, 0);
            GestureRecognizers.Add(tap);
        }

        public string ImageSource
        {
            get { return image.Source?.ToString(); }
            set { image.Source = value; }
        }

        public string ButtonText
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        public string ButtonType { get; set; }
    }
}

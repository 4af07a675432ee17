/*
 * A tappable check box built on a grid, with two images stacked in a narrow first column and a
 * label in the second. IsChecked holds the state, and its change callback shows one image and
 * hides the other by switching opacity. A tap toggles IsChecked and then raises OnCheckedChanged
 * with CheckID and the new state. The label's text, colour and size and the image sources are
 * bindable properties that the child views bind to on the control itself. The image size
 * properties reach both images through change callbacks.
 */
using System;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using Xamarin.Forms;
using Microsoft.Win32.SafeHandles;
using DalriRia.UtilityClasses;

namespace DalriRia.Views.GameTables.SubViews
{
    public class CSTCheckBox : Grid, IDisposable
    {
        //  Properties
        private Image Checked;
        private Image UnChecked;
        private Label ChkLable;

        /// <summary>
        /// The callback runs only when the value changes. The default false matches the starting
        /// opacities set in AddControl, where the unchecked image is visible, so nothing needs to
        /// run at start.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty =
      BindableProperty.Create("IsChecked", typeof(bool), typeof(CSTCheckBox),
                              default(bool), BindingMode.TwoWay, propertyChanged: OnPropertyChanged);

        /// <summary>
        /// The checked and unchecked images bind their Source to these strings, which default to
        /// bundled file names and can be replaced.
        /// </summary>
        public static readonly BindableProperty ChackedImageSourceProperty =
            BindableProperty.Create("ChackedImageSource", typeof(string), typeof(CSTCheckBox),
                                    "Check2.png", BindingMode.TwoWay);

        public static readonly BindableProperty UnCheckedImageSourceProperty =
            BindableProperty.Create("UnCheckedImageSource", typeof(string), typeof(CSTCheckBox),
                                    "Check1.png", BindingMode.TwoWay);

        public static readonly BindableProperty CheckTextProperty =
            BindableProperty.Create("CheckText", typeof(string), typeof(CSTCheckBox),
                                    "", BindingMode.TwoWay);

        public static readonly BindableProperty CheckTextColorProperty =
            BindableProperty.Create("CheckTextColor", typeof(string), typeof(CSTCheckBox),
                                    "#f5f5f5", BindingMode.TwoWay);

        /// <summary>
        /// Defaults to App.DefaultFontSize14, the same value AddControl gives the label before the
        /// binding takes over.
        /// </summary>
        public static readonly BindableProperty CheckFontSizeProperty =
            BindableProperty.Create("CheckFontSize", typeof(double), typeof(CSTCheckBox),
                                    App.DefaultFontSize14, BindingMode.TwoWay);

        /// <summary>
        /// Has no visual effect; it is only passed back as the first argument of OnCheckedChanged,
        /// so one handler can tell several boxes apart.
        /// </summary>
        public static readonly BindableProperty CheckIDProperty =
            BindableProperty.Create("CheckID", typeof(string), typeof(CSTCheckBox),
                                    "", BindingMode.TwoWay);

        /// <summary>
        /// Registered under "CheckImageHeight" to match the CLR property. The 40 default equals the
        /// size AddControl already requests, so the images are resized only when a different value
        /// is set.
        /// </summary>
        public static readonly BindableProperty CheckImgHeightProperty =
            BindableProperty.Create("CheckImageHeight", typeof(double), typeof(CSTCheckBox),
                                    40d, BindingMode.TwoWay,propertyChanged: OnCheckImageHeightPropertyChanged);

        public static readonly BindableProperty CheckImgWidthProperty =
           BindableProperty.Create("CheckImageWidth", typeof(double), typeof(CSTCheckBox),
                                   40d, BindingMode.TwoWay, propertyChanged: OnCheckImgWidthPropertyPropertyChanged);


        public CSTCheckBox()
        {
			// Any failure here is logged through ModCommon.TraceLog instead of propagating, so the
			// caller still gets a control even if setup stopped partway.
			try
            {
                BindingContext = this;
                AddControl();
                RowSpacing = 0;
                ColumnSpacing = 0;
                Padding = 0;
                this.HorizontalOptions = LayoutOptions.StartAndExpand;
                this.VerticalOptions = LayoutOptions.FillAndExpand;

                // The recogniser is attached to the grid rather than to an image.
                OnCheckboxCheckRecognizer.Tapped += (sender, e) =>
                {
                    OnCheboxCheck();
                };
                GestureRecognizers.Add(OnCheckboxCheckRecognizer);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTCheckBox "+ex.Message);
            }
        }

        public void AddControl()
        {
			try
            {
                // One star row fills the height; column 0 is a fixed 25 units for the images and
                // column 1 takes the rest for the label.
                RowDefinitions.Insert(0, new RowDefinition() { Height = new GridLength(100, GridUnitType.Star) });
                ColumnDefinitions.Insert(0, new ColumnDefinition() { Width = new GridLength(25) });
                ColumnDefinitions.Insert(1, new ColumnDefinition() { Width = new GridLength(100, GridUnitType.Star) });


                // Starts at opacity 0 because IsChecked starts false. Both images share cell (0,0)
                // and only opacity decides which one is seen. The 40 pixels go through the same
                // conversion the size callbacks use.
                Checked = new Image()
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    Opacity = 0,
                    WidthRequest = App.ConvertHeightPixelsToDp(40),
                    HeightRequest = App.ConvertHeightPixelsToDp(40)
                };
                Checked.SetBinding(Image.SourceProperty, new Binding("ChackedImageSource"));
                SetRow(Checked, 0);
                SetColumn(Checked, 0);
                Children.Add(Checked);

                UnChecked = new Image()
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    Opacity = 1,
                    WidthRequest = App.ConvertHeightPixelsToDp(40),
                    HeightRequest = App.ConvertHeightPixelsToDp(40)
                };
                UnChecked.SetBinding(Image.SourceProperty, new Binding("UnCheckedImageSource"));
                SetRow(UnChecked, 0);
                SetColumn(UnChecked, 0);
                Children.Add(UnChecked);

                ChkLable = new Label()
                {
                    TextColor = Color.White,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Start,                 
                    FontSize = App.DefaultFontSize14,
                };
                // Text, colour and size follow the control's own properties, resolved against the
                // BindingContext set in the constructor.
                ChkLable.SetBinding(Label.TextProperty, new Binding("CheckText"));
                ChkLable.SetBinding(Label.TextColorProperty, new Binding("CheckTextColor"));
                ChkLable.SetBinding(Label.FontSizeProperty, new Binding("CheckFontSize"));
                
                SetRow(ChkLable, 0);
                SetColumn(ChkLable, 1);
                Children.Add(ChkLable);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTCheckBox AddControl" + ex.Message);
            }
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public string ChackedImageSource
        {
            get { return (string)GetValue(ChackedImageSourceProperty); }
            set { SetValue(ChackedImageSourceProperty, value); }
        }

        public string UnCheckedImageSource
        {
            get { return (string)GetValue(UnCheckedImageSourceProperty); }
            set { SetValue(UnCheckedImageSourceProperty, value); }
        }

        static void OnPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
			try
            {
                // True shows the checked image and hides the unchecked one, and false does the
                // reverse, so exactly one image is opaque after each change.
                if (Convert.ToBoolean(newValue))
                {
                    ((CSTCheckBox)bindable).UnChecked.Opacity = 0;
                    ((CSTCheckBox)bindable).Checked.Opacity = 1;
                }
                else
                {
                    ((CSTCheckBox)bindable).UnChecked.Opacity = 1;
                    ((CSTCheckBox)bindable).Checked.Opacity = 0;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTCheckBox OnPropertyChanged" + ex.Message);
            }
        }

        public string CheckText
        {
            get { return (string)GetValue(CheckTextProperty); }
            set { SetValue(CheckTextProperty, value); }
        }

        public string CheckTextColor
        {
            get { return (string)GetValue(CheckTextColorProperty); }
            set { SetValue(CheckTextColorProperty, value); }
        }

        public double CheckFontSize
        {
            get { return (double)GetValue(CheckFontSizeProperty); }
            set { SetValue(CheckFontSizeProperty, value); }
        }

        public string CheckID
        {
            get { return (string)GetValue(CheckIDProperty); }
            set { SetValue(CheckIDProperty, value); }
        }


        public double CheckImageHeight
        {
            get { return (double)GetValue(CheckImgHeightProperty); }
            set { SetValue(CheckImgHeightProperty, value); }
        }

        static void OnCheckImageHeightPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is CSTCheckBox && newValue is double)
            {
                // The value is narrowed to float for App.ConvertHeightPixelsToDp, and the result
                // goes to both images so they stay the same size; for example, setting 60 gives
                // each image the converted value of 60 pixels.
                double imgHeight = (double)newValue;
                ((CSTCheckBox)bindable).UnChecked.HeightRequest = App.ConvertHeightPixelsToDp((float)imgHeight);
                ((CSTCheckBox)bindable).Checked.HeightRequest = App.ConvertHeightPixelsToDp((float)imgHeight);
            }        
        }


        public double CheckImageWidth
        {
            get { return (double)GetValue(CheckImgWidthProperty); }
            set { SetValue(CheckImgWidthProperty, value); }
        }

        static void OnCheckImgWidthPropertyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is CSTCheckBox && newValue is double)
            {
                // Uses the same conversion as the height callback, so equal width and height
                // values give equal requests.
                double imgWidht = (double)newValue;
                ((CSTCheckBox)bindable).UnChecked.WidthRequest  = App.ConvertHeightPixelsToDp((float)imgWidht);
                ((CSTCheckBox)bindable).Checked.WidthRequest = App.ConvertHeightPixelsToDp((float)imgWidht);
            }

        }

            //  Methods
        #region -- Private Helpers --

        // on IsChecked changed
        private Action<string, bool> onCheckedChanged;
        TapGestureRecognizer OnCheckboxCheckRecognizer = new TapGestureRecognizer();

        /// <summary>
        /// Handlers are kept in the private onCheckedChanged delegate; with none subscribed, a tap
        /// still toggles the box but notifies no one.
        /// </summary>
        public event Action<string, bool> OnCheckedChanged
        {
            add { onCheckedChanged += value; }
            remove { onCheckedChanged -= value; }
        }



        private void OnCheboxCheck()
        {
            // IsChecked is flipped first, so the opacity callback has already run and handlers
            // receive the new value; for example, tapping an unchecked box sets it true and calls
            // handlers with (CheckID, true). Setting IsChecked directly in code does not raise the
            // event; only a tap does.
            IsChecked = !(IsChecked);
            onCheckedChanged?.Invoke(CheckID, IsChecked);
        }

        #endregion


        private SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);

        private bool disposed;
      
        public void Dispose()
        {
			
		}

        protected virtual void Dispose(bool disposing)
        {
			
        }
    }
}

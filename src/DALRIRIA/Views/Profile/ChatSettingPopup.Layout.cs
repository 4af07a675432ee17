/*
 * Builds the chat-settings popup in code: a dimmed backdrop, a centered panel with header, a
 * scrollable options grid and a footer with two buttons. Color boxes, the font-size text and the
 * emoticon checkbox bind to paths on the page's BindingContext, while taps on boxes, icons and the
 * footer go to handlers defined on the class. The four picker slides are added to the options grid
 * after the rows they cover, so they draw on top, and a tap anywhere on that grid calls
 * HideAllSlides. The constructor runs InitializeComponent first and then replaces its
 * FlowDirection and Animation.
 */
using System;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using DalriRia.LanguageHelpers;
using DalriRia.UtilityClasses;
using DalriRia.Views.ActionButton;
using DalriRia.Views.GameTables.SubViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Profile
{
    public partial class ChatSettingPopup : PopupPage
    {
        Label lblchatheader;
        Image ImgClosePopup;
        Label lblDealerchat;
        RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView DealerChatPicker;
        Label lblPlayerchat;
        RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView PlayerChatPicker;
        Label lblWinText;
        RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView WinningTextPicker;
        Label lblfontsize;
        RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView FontSizePicker;
        CSTCheckBox ChkDisableEmo;
        Menu.DealerColorPicker ColorPickerSlide1;
        Menu.PlayerColorPicker ColorPickerSlide2;
        Menu.WinningTextColorPicker ColorPickerSlide3;
        Menu.FontSizeSlide FontSizeSLide;
        Image ImgFooterBG;
        SubmitImage LblBack;
        SubmitImage lblSaveButton;

        public ChatSettingPopup()
        {
            // Set before the layout is built so the binding paths below resolve against this
            // context.
            BindingContext = vm;
            InitializeComponent();
            // Runs after InitializeComponent, so this FlowDirection and the slide-in animation
            // below override the centered 200 ms animation and App.FlowDirection set there.
            FlowDirection = Localization.Current.FlowDirection;
            this.Animation = new ScaleAnimation
            {
                PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Right,
                PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Left,
                ScaleIn = 1,
                ScaleOut = 1,
                DurationIn = 300,
                DurationOut = 300,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true
            };

        }

        /// <summary>
        /// Alpha 153 of 255 gives the backdrop about 60 percent opacity; the outer grid's 3/94/3
        /// columns and 20/60/20 rows place the panel at 94 percent width and 60 percent height.
        /// </summary>
        void InitializeComponent()
        {
            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;
            BackgroundColor = Color.FromRgba(7, 8, 10, 153);
            FlowDirection = App.FlowDirection;
            Animation = new ScaleAnimation
            {
                PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Center,
                PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Center,
                ScaleIn = 1,
                ScaleOut = 1,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true
            };

            var mainLayout = new RelativeLayout();

            var outerGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(94, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(20, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(60, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(20, GridUnitType.Star) }
                }
            };

            var popupGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = AnimationCLS.PopupHederHeight },
                    new RowDefinition { Height = new GridLength(25, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(25, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(25, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(25, GridUnitType.Star) },
                    new RowDefinition { Height = AnimationCLS.PopupHederHeight }
                }
            };

            var backgroundImage = new Image { Aspect = Aspect.Fill };
            backgroundImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            AddToGrid(popupGrid, backgroundImage, 0, 0, 6, 4);

            var headerImage = new Image { Aspect = Aspect.Fill };
            headerImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            AddToGrid(popupGrid, headerImage, 0, 0, 1, 4);

            lblchatheader = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Text = Translate("lblchatheader"),
                FontSize = App.DefaultFontSize20
            };
            lblchatheader.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            AddToGrid(popupGrid, lblchatheader, 0, 0, 1, 4);

            ImgClosePopup = new Image
            {
                WidthRequest = AnimationCLS.PopupClosebtnWidth,
                HeightRequest = AnimationCLS.PopupClosebtnHeight,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            AddTapHandler(ImgClosePopup, OnBtnClosePopup);
            AddToGrid(popupGrid, ImgClosePopup, 0, 1, 1, 3);

            var optionsGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = 30 },
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = 30 },
                    new RowDefinition { Height = 30 },
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = 30 }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(10, GridUnitType.Star) }
                }
            };
            AddTapHandler(optionsGrid, HideAllSlides);

            var resetIcon = new Image
            {
                Source = "IconReset",
                WidthRequest = AnimationCLS.CommonIconWidth,
                HeightRequest = AnimationCLS.CommonIconHeight,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            AddTapHandler(resetIcon, ResetSetting);
            AddToGrid(optionsGrid, resetIcon, 0, 1, 1, 2);

            lblDealerchat = CreateOptionLabel("lblDealerchat");
            AddToGrid(optionsGrid, lblDealerchat, 1, 0);
            DealerChatPicker = CreateColorBox("SelectedDealerColor", OnDealerChatPicker);
            AddToGrid(optionsGrid, DealerChatPicker, 1, 1, 1, 2);
            AddToGrid(optionsGrid, CreateMoreIcon(OnDealerChatPicker), 1, 2);

            lblPlayerchat = CreateOptionLabel("lblPlayerchat");
            AddToGrid(optionsGrid, lblPlayerchat, 2, 0);
            PlayerChatPicker = CreateColorBox("SelectedPlayerColor", OnPlayerChatPicker);
            AddToGrid(optionsGrid, PlayerChatPicker, 2, 1, 1, 2);
            AddToGrid(optionsGrid, CreateMoreIcon(OnPlayerChatPicker), 2, 2);

            lblWinText = CreateOptionLabel("lblWinText");
            AddToGrid(optionsGrid, lblWinText, 3, 0);
            WinningTextPicker = CreateColorBox("SelectedWinningTextColor", OnWinningTextPicker);
            AddToGrid(optionsGrid, WinningTextPicker, 3, 1, 1, 2);
            AddToGrid(optionsGrid, CreateMoreIcon(OnWinningTextPicker), 3, 2);

            lblfontsize = CreateOptionLabel("lblfontsize");
            AddToGrid(optionsGrid, lblfontsize, 4, 0);
            FontSizePicker = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView
            {
                CornerRadius = 1,
                BackgroundColor = Color.White,
                Margin = new Thickness(0, 10, 0, 10)
            };
            AddTapHandler(FontSizePicker, OnFontSizePicker);
            AddToGrid(optionsGrid, FontSizePicker, 4, 1, 1, 2);

            var fontSizeText = new Label
            {
                FontSize = 15,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 15, 0)
            };
            fontSizeText.SetBinding(Label.TextProperty, "ChatFontSizeText");
            AddTapHandler(fontSizeText, OnFontSizePicker);
            AddToGrid(optionsGrid, fontSizeText, 4, 1);
            AddToGrid(optionsGrid, CreateMoreIcon(OnFontSizePicker), 4, 2);

            ChkDisableEmo = new CSTCheckBox
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                CheckText = Translate("lblDisableEmo"),
                CheckImageHeight = 50,
                CheckImageWidth = 50
            };
            ChkDisableEmo.SetValue(CSTCheckBox.CheckIDProperty, "DisableEmo");
            ChkDisableEmo.SetValue(CSTCheckBox.UnCheckedImageSourceProperty, "CheckBox1.png");
            ChkDisableEmo.SetValue(CSTCheckBox.ChackedImageSourceProperty, "CheckBox2.png");
            ChkDisableEmo.SetValue(CSTCheckBox.CheckTextColorProperty, "#b0b0b0");
            ChkDisableEmo.SetValue(CSTCheckBox.CheckFontSizeProperty, App.DefaultFontSize13);
            ChkDisableEmo.OnCheckedChanged += OnDisableEmo;
            AddToGrid(optionsGrid, ChkDisableEmo, 5, 0, 1, 3);

            ColorPickerSlide1 = new Menu.DealerColorPicker();
            AddSlide(optionsGrid, ColorPickerSlide1, 2, 4, 170);

            ColorPickerSlide2 = new Menu.PlayerColorPicker();
            AddSlide(optionsGrid, ColorPickerSlide2, 3, 5, 170);

            ColorPickerSlide3 = new Menu.WinningTextColorPicker();
            AddSlide(optionsGrid, ColorPickerSlide3, 4, 5, 170);

            FontSizeSLide = new Menu.FontSizeSlide();
            FontSizeSLide.FontSizeCommand += FontSizeCommand;
            AddSlide(optionsGrid, FontSizeSLide, 5, 4, 90);

            var scrollView = new ScrollView
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 10, 0),
                Content = optionsGrid
            };
            AddToGrid(popupGrid, scrollView, 1, 0, 4, 4);

            ImgFooterBG = new Image
            {
                Aspect = Aspect.Fill,
                Margin = new Thickness(1)
            };
            ImgFooterBG.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupFooter));
            AddToGrid(popupGrid, ImgFooterBG, 5, 0, 1, 4);

            LblBack = CreateFooterButton("LblBack");
            LblBack.Completed += CancelHandle_TouchCompleted;
            AddToGrid(popupGrid, LblBack, 5, 1);

            lblSaveButton = CreateFooterButton("lblSaveButton");
            lblSaveButton.Completed += Handle_TouchCompleted;
            AddToGrid(popupGrid, lblSaveButton, 5, 2);

            AddToGrid(outerGrid, popupGrid, 1, 1);

            mainLayout.Children.Add(outerGrid,
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height));

            Content = mainLayout;
        }

        /// <summary>
        /// Returns the localized text for a resource key.
        /// </summary>
        static string Translate(string key)
        {
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        /// <summary>
        /// Spans default to 1, so a call with only row and column fills a single cell.
        /// </summary>
        static void AddToGrid(Grid grid, View view, int row, int column, int rowSpan = 1, int columnSpan = 1)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            Grid.SetRowSpan(view, rowSpan);
            Grid.SetColumnSpan(view, columnSpan);
            grid.Children.Add(view);
        }

        static void AddTapHandler(View view, EventHandler handler)
        {
            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += handler;
            view.GestureRecognizers.Add(tapGesture);
        }

        /// <summary>
        /// Slides are 150 wide and top-aligned in columns 1–2; for example the dealer slide starts
        /// at row 2 and spans rows 2 to 5.
        /// </summary>
        static void AddSlide(Grid grid, View slide, int row, int rowSpan, double height)
        {
            slide.WidthRequest = 150;
            slide.HeightRequest = height;
            slide.HorizontalOptions = LayoutOptions.Start;
            slide.VerticalOptions = LayoutOptions.Start;
            AddToGrid(grid, slide, row, 1, rowSpan, 2);
        }

        static Label CreateOptionLabel(string key)
        {
            var label = new Label
            {
                Text = Translate(key),
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            label.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            return label;
        }

        /// <summary>
        /// colorPath is a binding path on the BindingContext, so the box's background follows that
        /// color property.
        /// </summary>
        static RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView CreateColorBox(string colorPath, EventHandler tapped)
        {
            var colorBox = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView
            {
                CornerRadius = 1,
                Margin = new Thickness(0, 10, 0, 10)
            };
            colorBox.SetBinding(VisualElement.BackgroundColorProperty, colorPath);
            AddTapHandler(colorBox, tapped);
            return colorBox;
        }

        static Image CreateMoreIcon(EventHandler tapped)
        {
            var moreIcon = new Image
            {
                Source = "iconmore",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 25,
                HeightRequest = 25,
                HorizontalOptions = LayoutOptions.End
            };
            AddTapHandler(moreIcon, tapped);
            return moreIcon;
        }

        /// <summary>
        /// Scales the button to 0.9 while pressed and back to 1 otherwise.
        /// </summary>
        static SubmitImage CreateFooterButton(string key)
        {
            var button = new SubmitImage
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = AnimationCLS.BtnBlankWidth,
                HeightRequest = AnimationCLS.BtnBlankHeight,
                LabelText = Translate(key)
            };
            button.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            button.SetValue(SubmitImage.LabelFontSizeProperty, "15");
            button.SetValue(SubmitImage.RegularScaleProperty, 1d);
            button.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            return button;
        }
    }
}

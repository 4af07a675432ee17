/*
 * Builds a modal settings popup in code: a centred card with a header, a scrolling body of toggle
 * rows and a footer with back and save buttons, with taps wired to the class's handlers.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DalriRia.LanguageHelpers;
using DalriRia.Views.ActionButton;

namespace DalriRia.Views.Profile
{
    public partial class GeneralSettingPopupPage : PopupPage
    {
        private Label lblGnrlSettHeader, lbllogout, lblExit, lblPopuppg, lblEnblspsrlnk, lblBlkInvite;
        /// <summary>
        /// Each toggle is a pair of images stacked in one cell, the first opaque and the second
        /// transparent, with both images and the row's label sending taps to the same handler.
        /// </summary>
        private Image ImgClosePopup, ExitBtn, ExitBtn1, DisableBtn, DisableBtn1, EnableSponsorBtn, EnableSponsorBtn1, BinvitationBtn, BinvitationBtn1, ImgFooterBG;
        private SubmitImage LblBack, lblSaveButton;

        /// <summary>
        /// The star grid of 3/94/3 columns and 20/60/20 rows places the card in the middle 94% of
        /// the width and 60% of the height.
        /// </summary>
        private void InitializeComponent()
        {
            this.CloseWhenBackgroundIsClicked = false;
            this.HasKeyboardOffset = false;
            this.BackgroundColor = Color.FromRgba(7, 8, 10, 153);
            this.FlowDirection = App.FlowDirection;
            Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1,
                ScaleOut = 1,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true
            };

            RelativeLayout RootLayout = new RelativeLayout();

            Grid MainLayout = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            MainLayout.SetValue(RelativeLayout.HeightConstraintProperty, Constraint.RelativeToParent((parent) => { return parent.Height; }));
            MainLayout.SetValue(RelativeLayout.WidthConstraintProperty, Constraint.RelativeToParent((parent) => { return parent.Width; }));
            MainLayout.ColumnDefinitions.Add(new ColumnDefinition {Width = new  GridLength(3, GridUnitType.Star) });
            MainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(94, GridUnitType.Star) });
            MainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

            MainLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Star) });
            MainLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60, GridUnitType.Star) });
            MainLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Star) });

            Grid popupGrid = new Grid();
            popupGrid.SetValue(Grid.RowProperty, 1);
            popupGrid.SetValue(Grid.ColumnProperty, 1);
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });

            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(AnimationCLS.PopupHederHeight) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(AnimationCLS.PopupHederHeight) });


            //BackImg
            Image BackgroudnImage = new Image
            {
                Aspect = Aspect.Fill
            };

            BackgroudnImage.SetValue(Grid.RowProperty, 0);
            BackgroudnImage.SetValue(Grid.RowSpanProperty, 3);
            BackgroudnImage.SetValue(Grid.ColumnProperty, 0);
            BackgroudnImage.SetValue(Grid.ColumnSpanProperty, 4);
            BackgroudnImage.SetBinding(Image.SourceProperty, new Binding(Binding.SelfPath, source: AnimationCLS.Icon_PopupBackground));

            popupGrid.Children.Add(BackgroudnImage);

            Image HeaderImage = new Image
            {
                Aspect = Aspect.Fill
            };

            HeaderImage.SetValue(Grid.RowProperty, 0);
            HeaderImage.SetValue(Grid.ColumnProperty, 0);
            HeaderImage.SetValue(Grid.ColumnSpanProperty, 4);
            HeaderImage.SetBinding(Image.SourceProperty, new Binding(Binding.SelfPath, source: AnimationCLS.Icon_PopupHeader));

            popupGrid.Children.Add(HeaderImage);

            lblGnrlSettHeader = new Label();
            lblGnrlSettHeader.SetValue(Grid.RowProperty, 0);
            lblGnrlSettHeader.SetValue(Grid.ColumnProperty, 0);
            lblGnrlSettHeader.SetValue(Grid.ColumnSpanProperty, 4);
            lblGnrlSettHeader.SetDynamicResource(Label.StyleProperty, "CommonLabelColor");
            lblGnrlSettHeader.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lblGnrlSettHeader.VerticalOptions = LayoutOptions.Center;
            lblGnrlSettHeader.Text = (string)new TranslateExtension { Text = "lblGnrlSettHeader" }.ProvideValue(null);
            lblGnrlSettHeader.FontSize = App.DefaultFontSize20;

            popupGrid.Children.Add(lblGnrlSettHeader);

            ImgClosePopup = new Image();
            ImgClosePopup.SetValue(Grid.RowProperty, 0);
            ImgClosePopup.SetValue(Grid.ColumnProperty, 1);
            ImgClosePopup.SetValue(Grid.ColumnSpanProperty, 3);
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(Binding.SelfPath, source: AnimationCLS.Icon_PopupPageClose));
            ImgClosePopup.SetValue(WidthRequestProperty, AnimationCLS.PopupClosebtnWidth);
            ImgClosePopup.SetValue(HeightRequestProperty, AnimationCLS.PopupClosebtnHeight);
            ImgClosePopup.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
            ImgClosePopup.SetValue(View.VerticalOptionsProperty, LayoutOptions.StartAndExpand);
            ImgClosePopup.SetValue(BiDi.MarginProperty, new Thickness(5, 5, 5, 9));

            var ClosePopUpTap = new TapGestureRecognizer();
            ClosePopUpTap.Tapped += OnBtnClosePopup;
            ImgClosePopup.GestureRecognizers.Add(ClosePopUpTap);

            popupGrid.Children.Add(ImgClosePopup);

            #region "Main Layout"

            var ScrollMain = new ScrollView
            {
                BackgroundColor = Color.Transparent
            };
            ScrollMain.SetValue(Grid.RowProperty, 1);
            ScrollMain.SetValue(Grid.ColumnProperty, 0);
            ScrollMain.SetValue(Grid.ColumnSpanProperty, 4);
            ScrollMain.SetValue(BiDi.MarginProperty, new Thickness(10, 0, 10, 4));

            Grid GrMainLayout = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0
            };


            GrMainLayout.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.CommonIconHeight });
            GrMainLayout.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.RowHeight200PX });
            GrMainLayout.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.PopupHederHeight });
            GrMainLayout.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.RowHeight200PX });
            GrMainLayout.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.RowHeight200PX });

            GrMainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100, GridUnitType.Star) });

            #region "Reset Footer"

            Image ResetButton = new Image();
            ResetButton.SetValue(Grid.RowProperty, 0);
            ResetButton.SetValue(Grid.ColumnProperty, 0);
            ResetButton.SetValue(Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("IconReset"));
            ResetButton.SetValue(WidthRequestProperty, AnimationCLS.CommonIconWidth);
            ResetButton.SetValue(HeightRequestProperty, AnimationCLS.CommonIconHeight);
            ResetButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
            ResetButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
            var ResetImgTap = new TapGestureRecognizer();
            ResetImgTap.Tapped += OnResetButton;
            ResetButton.GestureRecognizers.Add(ResetImgTap);
            GrMainLayout.Children.Add(ResetButton);

            #endregion

            #region "Logout"

            Grid GrLogout = new Grid { RowSpacing= 0, ColumnSpacing=0, Padding = new Thickness(0) };

            GrLogout.SetValue(Grid.RowProperty, 1);
            GrLogout.SetValue(Grid.ColumnProperty, 0);

            GrLogout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40, GridUnitType.Star) });
            GrLogout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60, GridUnitType.Star) });

            GrLogout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12, GridUnitType.Star) });
            GrLogout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(88, GridUnitType.Star) });

            RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView GrLogoutview = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BorderColor = Color.FromRgb(87, 87, 87),
                BorderThickness = 1,
                BackgroundColor = Color.Transparent,
                CornerRadius = 3,
            };
            GrLogoutview.SetValue(Grid.RowProperty, 0);
            GrLogoutview.SetValue(Grid.RowSpanProperty, 2);
            GrLogoutview.SetValue(Grid.ColumnProperty, 0);
            GrLogoutview.SetValue(Grid.ColumnSpanProperty, 2);
            GrLogout.Children.Add(GrLogoutview);

            lbllogout = new Label()
            {
                Text = (string)new TranslateExtension { Text = "lbllogout" }.ProvideValue(null),
                FontSize = App.DefaultFontSize15,
            };
            lbllogout.SetValue(Grid.RowProperty, 0);
            lbllogout.SetValue(Grid.ColumnProperty, 0);
            lbllogout.SetValue(Grid.ColumnSpanProperty, 2);
            lbllogout.SetDynamicResource(Label.StyleProperty, "CommonLabelColor");
            lbllogout.VerticalOptions = LayoutOptions.Start;
            lbllogout.HorizontalOptions = LayoutOptions.Start;
            lbllogout.SetValue(BiDi.MarginProperty, new Thickness(5, 5, 0, 0));

            GrLogout.Children.Add(lbllogout);

            ExitBtn = new Image
            {
                Source = "CheckBox1",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Opacity = 1,
                HeightRequest = AnimationCLS.CommonIconHeight,
                WidthRequest = AnimationCLS.CommonIconWidth
            };
            ExitBtn.SetValue(Grid.RowProperty, 1);
            ExitBtn.SetValue(Grid.ColumnProperty, 0);
            ExitBtn.SetValue(BiDi.MarginProperty, new Thickness(10, 0, -10, 0));
            var ExitBtnTaptapped = new TapGestureRecognizer();
            ExitBtnTaptapped.Tapped += OnExitBtnClick;
            ExitBtn.GestureRecognizers.Add(ExitBtnTaptapped);
            GrLogout.Children.Add(ExitBtn);

            ExitBtn1 = new Image
            {
                Source = "CheckBox2",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Opacity = 0,
                HeightRequest = AnimationCLS.CommonIconHeight,
                WidthRequest = AnimationCLS.CommonIconWidth
            };
            ExitBtn1.SetValue(Grid.RowProperty, 1);
            ExitBtn1.SetValue(Grid.ColumnProperty, 0);
            ExitBtn1.SetValue(BiDi.MarginProperty, new Thickness(10, 0, -10, 0));
            var ExitBtn1Taptapped = new TapGestureRecognizer();
            ExitBtn1Taptapped.Tapped += OnExitBtnClick;
            ExitBtn1.GestureRecognizers.Add(ExitBtn1Taptapped);
            GrLogout.Children.Add(ExitBtn1);

            lblExit = new Label()
            {
                Text = (string)new TranslateExtension { Text = "lbllogoutconsider" }.ProvideValue(null),
                FontSize = App.DefaultFontSize14,
            };
            lblExit.SetValue(Grid.RowProperty, 1);
            lblExit.SetValue(Grid.ColumnProperty, 1);

            lblExit.SetDynamicResource(Label.StyleProperty, "CommonLabelColor");
            lblExit.VerticalOptions = LayoutOptions.Center;
            lblExit.HorizontalOptions = LayoutOptions.Start;
            var lblexitTap = new TapGestureRecognizer();
            lblexitTap.Tapped += OnExitBtnClick;
            lblExit.GestureRecognizers.Add(lblexitTap);
            GrLogout.Children.Add(lblExit);

            GrMainLayout.Children.Add(GrLogout);

            #endregion

            #region "PopUp Permission Grd"
            Grid GrPermission = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0)
            };
            GrPermission.SetValue(Grid.RowProperty, 3);
            GrPermission.SetValue(Grid.RowSpanProperty, 2);
            GrPermission.SetValue(Grid.ColumnProperty, 0);

            GrPermission.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12, GridUnitType.Star) });
            GrPermission.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(88, GridUnitType.Star) });

            GrPermission.RowDefinitions.Add(new RowDefinition { Height = new GridLength(33.33, GridUnitType.Star) });
            GrPermission.RowDefinitions.Add(new RowDefinition { Height = new GridLength(33.33, GridUnitType.Star) });
            GrPermission.RowDefinitions.Add(new RowDefinition { Height = new GridLength(33.33, GridUnitType.Star) });

            RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView GrPerview = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView
            {
                CornerRadius = 3,
                BackgroundColor = Color.Transparent,
                BorderColor = Color.FromRgb(87, 87, 87),
                BorderThickness = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            GrPerview.SetValue(Grid.RowProperty, 0);
            GrPerview.SetValue(Grid.RowSpanProperty, 3);
            GrPerview.SetValue(Grid.ColumnProperty, 0);
            GrPerview.SetValue(Grid.ColumnSpanProperty, 2);
            GrPermission.Children.Add(GrPerview);

            #region "Pop Up messages On Off"

            DisableBtn = new Image
            {
                Source = "CheckBox1",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Opacity = 1,
                HeightRequest = AnimationCLS.CommonIconHeight,
                WidthRequest = AnimationCLS.CommonIconWidth
            };
            DisableBtn.SetValue(Grid.RowProperty, 0);
            DisableBtn.SetValue(Grid.ColumnProperty, 0);
            DisableBtn.SetValue(BiDi.MarginProperty, new Thickness(10, 0, -10, 0));
            var DisableBtnTapped = new TapGestureRecognizer();
            DisableBtnTapped.Tapped += OnDisableBtnClick;
            DisableBtn.GestureRecognizers.Add(DisableBtnTapped);

            GrPermission.Children.Add(DisableBtn);

            DisableBtn1 = new Image
            {
                Source = "CheckBox2",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Opacity = 0,
                HeightRequest = AnimationCLS.CommonIconHeight,
                WidthRequest = AnimationCLS.CommonIconWidth
            };
            DisableBtn1.SetValue(Grid.RowProperty, 0);
            DisableBtn1.SetValue(Grid.ColumnProperty, 0);
            DisableBtn1.SetValue(BiDi.MarginProperty, new Thickness(10, 0, -10, 0));
            var DisableBtn1Taptapped = new TapGestureRecognizer();
            DisableBtn1Taptapped.Tapped += OnDisableBtnClick;
            DisableBtn1.GestureRecognizers.Add(DisableBtn1Taptapped);
            GrPermission.Children.Add(DisableBtn1);

            lblPopuppg = new Label()
            {
                Text = (string)new TranslateExtension { Text = "lblPopuppg" }.ProvideValue(null),
                FontSize = App.DefaultFontSize14,
            };
            lblPopuppg.SetValue(Grid.RowProperty, 0);
            lblPopuppg.SetValue(Grid.ColumnProperty, 1);
            lblPopuppg.SetDynamicResource(Label.StyleProperty, "CommonLabelColor");
            lblPopuppg.VerticalOptions = LayoutOptions.Center;
            lblPopuppg.HorizontalOptions = LayoutOptions.Start;
            var PopUpLable = new TapGestureRecognizer();
            PopUpLable.Tapped += OnDisableBtnClick;
            lblPopuppg.GestureRecognizers.Add(PopUpLable);

            GrPermission.Children.Add(lblPopuppg);
            #endregion

            #region "Become Sponsor On Off"

            EnableSponsorBtn = new Image
            {
                Source = "CheckBox1",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Opacity = 1,
                HeightRequest = AnimationCLS.CommonIconHeight,
                WidthRequest = AnimationCLS.CommonIconWidth
            };
            EnableSponsorBtn.SetValue(Grid.RowProperty, 1);
            EnableSponsorBtn.SetValue(Grid.ColumnProperty, 0);
            EnableSponsorBtn.SetValue(BiDi.MarginProperty, new Thickness(10, 0, -10, 0));
            var EnableSponsorBtnTapped = new TapGestureRecognizer();
            EnableSponsorBtnTapped.Tapped += OnEnableSponsorBtnClick;
            EnableSponsorBtn.GestureRecognizers.Add(EnableSponsorBtnTapped);

            GrPermission.Children.Add(EnableSponsorBtn);

            EnableSponsorBtn1 = new Image
            {
                Source = "CheckBox2",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Opacity = 0,
                HeightRequest = AnimationCLS.CommonIconHeight,
                WidthRequest = AnimationCLS.CommonIconWidth
            };
            EnableSponsorBtn1.SetValue(Grid.RowProperty, 1);
            EnableSponsorBtn1.SetValue(Grid.ColumnProperty, 0);
            EnableSponsorBtn1.SetValue(BiDi.MarginProperty, new Thickness(10, 0, -10, 0));
            var EnableSponsorBtn1Tapped = new TapGestureRecognizer();
            EnableSponsorBtn1Tapped.Tapped += OnEnableSponsorBtnClick;
            EnableSponsorBtn1.GestureRecognizers.Add(EnableSponsorBtn1Tapped);
            GrPermission.Children.Add(EnableSponsorBtn1);

            lblEnblspsrlnk = new Label()
            {
                Text = (string)new TranslateExtension { Text = "lblEnblspsrlnk" }.ProvideValue(null),
                FontSize = App.DefaultFontSize14,
            };
            lblEnblspsrlnk.SetValue(Grid.RowProperty, 1);
            lblEnblspsrlnk.SetValue(Grid.ColumnProperty, 1);
            lblEnblspsrlnk.SetDynamicResource(Label.StyleProperty, "CommonLabelColor");
            lblEnblspsrlnk.VerticalOptions = LayoutOptions.Center;
            lblEnblspsrlnk.HorizontalOptions = LayoutOptions.Start;
            var EnableSponsorlblTapped = new TapGestureRecognizer();
            EnableSponsorlblTapped.Tapped += OnEnableSponsorBtnClick;
            lblEnblspsrlnk.GestureRecognizers.Add(EnableSponsorlblTapped);
            GrPermission.Children.Add(lblEnblspsrlnk);

            #endregion

            #region "Black Invite on OFF"

            BinvitationBtn = new Image
            {
                Source = "CheckBox1",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Opacity = 1,
                HeightRequest = AnimationCLS.CommonIconHeight,
                WidthRequest = AnimationCLS.CommonIconWidth
            };
            BinvitationBtn.SetValue(Grid.RowProperty, 2);
            BinvitationBtn.SetValue(Grid.ColumnProperty, 0);
            BinvitationBtn.SetValue(BiDi.MarginProperty, new Thickness(10, 0, -10, 0));
            var BinvitationBtnTapped = new TapGestureRecognizer();
            BinvitationBtnTapped.Tapped += OnBinvitationBtnClick;
            BinvitationBtn.GestureRecognizers.Add(BinvitationBtnTapped);
            GrPermission.Children.Add(BinvitationBtn);

            BinvitationBtn1 = new Image
            {
                Source = "CheckBox2",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Opacity = 0,
                HeightRequest = AnimationCLS.CommonIconHeight,
                WidthRequest = AnimationCLS.CommonIconWidth
            };
            BinvitationBtn1.SetValue(Grid.RowProperty, 2);
            BinvitationBtn1.SetValue(Grid.ColumnProperty, 0);
            BinvitationBtn1.SetValue(BiDi.MarginProperty, new Thickness(10, 0, -10, 0));
            var BinvitationBtn1Tapped = new TapGestureRecognizer();
            BinvitationBtn1Tapped.Tapped += OnBinvitationBtnClick;
            BinvitationBtn1.GestureRecognizers.Add(BinvitationBtn1Tapped);
            GrPermission.Children.Add(BinvitationBtn1);

            lblBlkInvite = new Label()
            {
                Text = (string)new TranslateExtension { Text = "lblBlkInvite" }.ProvideValue(null),
                FontSize = App.DefaultFontSize14,
            };
            lblBlkInvite.SetValue(Grid.RowProperty, 2);
            lblBlkInvite.SetValue(Grid.ColumnProperty, 1);
            lblBlkInvite.SetDynamicResource(Label.StyleProperty, "CommonLabelColor");
            lblBlkInvite.VerticalOptions = LayoutOptions.Center;
            lblBlkInvite.HorizontalOptions = LayoutOptions.Start;
            var BinvitationlblTapped = new TapGestureRecognizer();
            BinvitationlblTapped.Tapped += OnBinvitationBtnClick;
            lblBlkInvite.GestureRecognizers.Add(BinvitationlblTapped);
            GrPermission.Children.Add(lblBlkInvite);
            #endregion

            GrMainLayout.Children.Add(GrPermission);
            #endregion

            ScrollMain.Content = GrMainLayout;
            popupGrid.Children.Add(ScrollMain);

            #endregion

            ImgFooterBG = new Image
            {
                Aspect = Aspect.Fill
            };
            ImgFooterBG.SetValue(Grid.RowProperty, 2);
            ImgFooterBG.SetValue(Grid.ColumnProperty, 0);
            ImgFooterBG.SetValue(Grid.ColumnSpanProperty, 4);
            ImgFooterBG.SetBinding(Image.SourceProperty, new Binding(Binding.SelfPath, source: AnimationCLS.Icon_PopupFooter));
            ImgFooterBG.SetValue(BiDi.MarginProperty, new Thickness(1));
            popupGrid.Children.Add(ImgFooterBG);

            LblBack = new SubmitImage();
            LblBack.SetValue(Grid.RowProperty, 2); 
            LblBack.SetValue(Grid.ColumnProperty, 1);
            LblBack.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            LblBack.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            LblBack.SetValue(SubmitImage.RegularSourceProperty, new ImageSourceConverter().ConvertFromInvariantString("BtnBlank"));
            LblBack.SetValue(WidthRequestProperty, AnimationCLS.BtnBlankWidth);
            LblBack.SetValue(HeightRequestProperty, AnimationCLS.BtnBlankHeight);
            LblBack.SetValue(SubmitImage.LabelFontSizeProperty, "15");
            LblBack.LabelText = (string)new TranslateExtension { Text = "LblBack" }.ProvideValue(null);
            LblBack.SetValue(SubmitImage.RegularScaleProperty, 1.0);
            LblBack.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            LblBack.Completed += CancelHandle_TouchCompleted;
            popupGrid.Children.Add(LblBack);

            lblSaveButton = new SubmitImage();
            lblSaveButton.SetValue(Grid.RowProperty, 2);
            lblSaveButton.SetValue(Grid.ColumnProperty, 2);
            lblSaveButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            lblSaveButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            lblSaveButton.SetValue(SubmitImage.RegularSourceProperty, new ImageSourceConverter().ConvertFromInvariantString("BtnBlank"));
            lblSaveButton.SetValue(WidthRequestProperty, AnimationCLS.BtnBlankWidth);
            lblSaveButton.SetValue(HeightRequestProperty, AnimationCLS.BtnBlankHeight);
            lblSaveButton.SetValue(SubmitImage.LabelFontSizeProperty, "15");
            lblSaveButton.LabelText = (string)new TranslateExtension { Text = "lblSaveButton" }.ProvideValue(null);
            lblSaveButton.SetValue(SubmitImage.RegularScaleProperty, 1.0);
            lblSaveButton.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            lblSaveButton.Completed += Handle_TouchCompleted;
            popupGrid.Children.Add(lblSaveButton);

            MainLayout.Children.Add(popupGrid);

            RootLayout.Children.Add(MainLayout);

            Content = RootLayout;
        }
    }
}

/*
 * Builds the theme popup's view tree in code, centring it in the middle 94% by 84% of the screen.
 * Under a header, three two-column lists (table, face card, back card) each get a reset icon, with
 * back and save buttons in the footer.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using DLToolkit.Forms.Controls;
using DalriRia.LanguageHelpers;
using DalriRia.UtilityClasses;
using DalriRia.Views.ActionButton;


namespace DalriRia.Views.Profile
{
    public partial class ThemeSettingPopupPage : PopupPage
    {
        private Label lblThemeSettHdr;
        private Image ImgClosePopup;
        private Label lbltable;
        private FlowListView TableItemList;
        private Label lblFacecard;
        private FlowListView FaceCardItemList;
        private Label lblBackcard;
        private FlowListView BackCardItemList;
        private Image ImgFooterBG;
        private SubmitImage LblBack;
        private SubmitImage lblSaveButton;

        private static string Translate(string key)
        {
            // Resolves a localization key by calling TranslateExtension directly, with no service
            // provider.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        private void InitializeComponent()
        {
            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;
            BackgroundColor = Color.FromHex("#9907080A");
            FlowDirection = App.FlowDirection;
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

            var pageScroll = new ScrollView();
            var mainLayout = new RelativeLayout();
            var outerGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            var popupGrid = new Grid();
            var contentScroll = new ScrollView();
            var contentGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };

            RelativeLayout.SetHeightConstraint(outerGrid, Constraint.RelativeToParent(parent => parent.Height));
            RelativeLayout.SetWidthConstraint(outerGrid, Constraint.RelativeToParent(parent => parent.Width));
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(94, GridUnitType.Star) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(84, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });

            Grid.SetRow(popupGrid, 1);
            Grid.SetColumn(popupGrid, 1);
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.PopupHederHeight });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.PopupHederHeight });

            var popupBackground = new Image { Aspect = Aspect.Fill };
            Grid.SetRow(popupBackground, 0);
            Grid.SetRowSpan(popupBackground, 3);
            Grid.SetColumn(popupBackground, 0);
            Grid.SetColumnSpan(popupBackground, 4);
            popupBackground.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            popupGrid.Children.Add(popupBackground);

            var popupHeader = new Image { Aspect = Aspect.Fill };
            Grid.SetRow(popupHeader, 0);
            Grid.SetColumn(popupHeader, 0);
            Grid.SetColumnSpan(popupHeader, 4);
            popupHeader.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            popupGrid.Children.Add(popupHeader);

            lblThemeSettHdr = new Label();
            Grid.SetRow(lblThemeSettHdr, 0);
            Grid.SetColumn(lblThemeSettHdr, 0);
            Grid.SetColumnSpan(lblThemeSettHdr, 4);
            lblThemeSettHdr.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            lblThemeSettHdr.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lblThemeSettHdr.VerticalOptions = LayoutOptions.Center;
            lblThemeSettHdr.Text = Translate("lblThemeSettHdr");
            lblThemeSettHdr.FontSize = App.DefaultFontSize20;
            popupGrid.Children.Add(lblThemeSettHdr);

            ImgClosePopup = new Image();
            Grid.SetRow(ImgClosePopup, 0);
            Grid.SetColumn(ImgClosePopup, 1);
            Grid.SetColumnSpan(ImgClosePopup, 3);
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            ImgClosePopup.WidthRequest = AnimationCLS.PopupClosebtnWidth;
            ImgClosePopup.HeightRequest = AnimationCLS.PopupClosebtnHeight;
            ImgClosePopup.HorizontalOptions = LayoutOptions.End;
            ImgClosePopup.VerticalOptions = LayoutOptions.StartAndExpand;
            ImgClosePopup.SetValue(BiDi.MarginProperty, new Thickness(5, 5, 5, 9));
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += OnBtnClosePopup;
            ImgClosePopup.GestureRecognizers.Add(closeTap);
            popupGrid.Children.Add(ImgClosePopup);

            Grid.SetRow(contentScroll, 1);
            Grid.SetColumn(contentScroll, 1);
            Grid.SetColumnSpan(contentScroll, 2);
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TheameHeaderRowHeight });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TheameHeaderRowHeight });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TheameTableSECRowHeight });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TheameHeaderRowHeight });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TheameFacecardSECRowHeight });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TheameHeaderRowHeight });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TheameBackcardSECRowHeight });

            var resetAll = new Image
            {
                Source = "IconResetAll",
                WidthRequest = AnimationCLS.CommonIconWidth,
                HeightRequest = AnimationCLS.CommonIconHeight,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetRow(resetAll, 0);
            Grid.SetColumn(resetAll, 0);
            Grid.SetColumnSpan(resetAll, 2);
            var resetAllTap = new TapGestureRecognizer();
            resetAllTap.Tapped += OnResetTapClick;
            resetAll.GestureRecognizers.Add(resetAllTap);
            contentGrid.Children.Add(resetAll);

            // Table section
            var tableHeaderBackground = new Image { Source = "label_bg", VerticalOptions = LayoutOptions.Start, Aspect = Aspect.Fill };
            Grid.SetRow(tableHeaderBackground, 1);
            Grid.SetColumn(tableHeaderBackground, 0);
            Grid.SetColumnSpan(tableHeaderBackground, 2);
            contentGrid.Children.Add(tableHeaderBackground);

            lbltable = new Label
            {
                Text = Translate("lbltable"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = App.DefaultFontSize14,
                TextColor = Color.White
            };
            Grid.SetRow(lbltable, 1);
            Grid.SetColumn(lbltable, 0);
            Grid.SetColumnSpan(lbltable, 2);
            lbltable.SetValue(BiDi.MarginProperty, new Thickness(10, 0, 0, 0));
            contentGrid.Children.Add(lbltable);

            var tableReset = new Image
            {
                Source = "IconReset",
                WidthRequest = AnimationCLS.CommonIconWidth,
                HeightRequest = AnimationCLS.CommonIconHeight,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(tableReset, 1);
            Grid.SetColumn(tableReset, 0);
            var tableResetTap = new TapGestureRecognizer();
            tableResetTap.Tapped += OnTableResetClick;
            tableReset.GestureRecognizers.Add(tableResetTap);
            contentGrid.Children.Add(tableReset);

            TableItemList = new FlowListView();
            Grid.SetRow(TableItemList, 2);
            Grid.SetColumn(TableItemList, 0);
            Grid.SetColumnSpan(TableItemList, 2);
            TableItemList.FlowItemTapped += ItemTapped;
            TableItemList.BackgroundColor = Color.Transparent;
            TableItemList.SeparatorVisibility = SeparatorVisibility.Default;
            TableItemList.HasUnevenRows = true;
            TableItemList.FlowColumnCount = 2;
            TableItemList.VerticalOptions = LayoutOptions.FillAndExpand;
            TableItemList.HorizontalOptions = LayoutOptions.FillAndExpand;
            var tableItemTemplate = new DataTemplate();
            ((IDataTemplate)tableItemTemplate).LoadTemplate = new TableItemTemplate
            {
                parentValues = new object[] { tableItemTemplate, TableItemList, contentGrid, contentScroll, popupGrid, outerGrid, mainLayout, pageScroll, this },
                root = this
            }.LoadDataTemplate;
            TableItemList.FlowColumnTemplate = tableItemTemplate;
            contentGrid.Children.Add(TableItemList);

            // Face card section
            var faceCardHeaderBackground = new Image { Source = "label_bg", Aspect = Aspect.Fill };
            Grid.SetRow(faceCardHeaderBackground, 3);
            Grid.SetColumn(faceCardHeaderBackground, 0);
            Grid.SetColumnSpan(faceCardHeaderBackground, 2);
            contentGrid.Children.Add(faceCardHeaderBackground);

            lblFacecard = new Label
            {
                Text = Translate("lblFacecard"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = App.DefaultFontSize14,
                TextColor = Color.White
            };
            Grid.SetRow(lblFacecard, 3);
            Grid.SetColumn(lblFacecard, 0);
            Grid.SetColumnSpan(lblFacecard, 2);
            lblFacecard.SetValue(BiDi.MarginProperty, new Thickness(10, 0, 0, 0));
            contentGrid.Children.Add(lblFacecard);

            var faceCardReset = new Image
            {
                Source = "IconReset",
                WidthRequest = AnimationCLS.CommonIconWidth,
                HeightRequest = AnimationCLS.CommonIconHeight,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(faceCardReset, 3);
            Grid.SetColumn(faceCardReset, 0);
            faceCardReset.SetValue(BiDi.MarginProperty, new Thickness(18, 0, -18, 0));
            var faceCardResetTap = new TapGestureRecognizer();
            faceCardResetTap.Tapped += OnFaceCardResetClick;
            faceCardReset.GestureRecognizers.Add(faceCardResetTap);
            contentGrid.Children.Add(faceCardReset);

            FaceCardItemList = new FlowListView();
            Grid.SetRow(FaceCardItemList, 4);
            Grid.SetColumn(FaceCardItemList, 0);
            Grid.SetColumnSpan(FaceCardItemList, 2);
            FaceCardItemList.FlowItemTapped += FaceCardTapped;
            FaceCardItemList.BackgroundColor = Color.Transparent;
            FaceCardItemList.SeparatorVisibility = SeparatorVisibility.Default;
            FaceCardItemList.HasUnevenRows = true;
            FaceCardItemList.FlowColumnCount = 2;
            FaceCardItemList.VerticalOptions = LayoutOptions.Start;
            var faceCardItemTemplate = new DataTemplate();
            ((IDataTemplate)faceCardItemTemplate).LoadTemplate = new FaceCardItemTemplate
            {
                parentValues = new object[] { faceCardItemTemplate, FaceCardItemList, contentGrid, contentScroll, popupGrid, outerGrid, mainLayout, pageScroll, this },
                root = this
            }.LoadDataTemplate;
            FaceCardItemList.FlowColumnTemplate = faceCardItemTemplate;
            contentGrid.Children.Add(FaceCardItemList);

            // Back card section
            var backCardHeaderBackground = new Image { Source = "label_bg", Aspect = Aspect.Fill };
            Grid.SetRow(backCardHeaderBackground, 5);
            Grid.SetColumn(backCardHeaderBackground, 0);
            Grid.SetColumnSpan(backCardHeaderBackground, 2);
            contentGrid.Children.Add(backCardHeaderBackground);

            lblBackcard = new Label
            {
                Text = Translate("lblBackcard"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = App.DefaultFontSize14,
                TextColor = Color.White
            };
            Grid.SetRow(lblBackcard, 5);
            Grid.SetColumn(lblBackcard, 0);
            Grid.SetColumnSpan(lblBackcard, 2);
            lblBackcard.SetValue(BiDi.MarginProperty, new Thickness(10, 0, 0, 0));
            contentGrid.Children.Add(lblBackcard);

            var backCardReset = new Image
            {
                Source = "IconReset",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = AnimationCLS.CommonIconWidth,
                HeightRequest = AnimationCLS.CommonIconHeight
            };
            Grid.SetRow(backCardReset, 5);
            Grid.SetColumn(backCardReset, 0);
            backCardReset.SetValue(BiDi.MarginProperty, new Thickness(18, 0, -18, 0));
            var backCardResetTap = new TapGestureRecognizer();
            backCardResetTap.Tapped += OnBackCardResetClick;
            backCardReset.GestureRecognizers.Add(backCardResetTap);
            contentGrid.Children.Add(backCardReset);

            BackCardItemList = new FlowListView();
            Grid.SetRow(BackCardItemList, 6);
            Grid.SetColumn(BackCardItemList, 0);
            Grid.SetColumnSpan(BackCardItemList, 2);
            BackCardItemList.FlowItemTapped += BackCardTapped;
            BackCardItemList.BackgroundColor = Color.Transparent;
            BackCardItemList.SeparatorVisibility = SeparatorVisibility.Default;
            BackCardItemList.HasUnevenRows = true;
            BackCardItemList.FlowColumnCount = 2;
            BackCardItemList.VerticalOptions = LayoutOptions.Start;
            var backCardItemTemplate = new DataTemplate();
            ((IDataTemplate)backCardItemTemplate).LoadTemplate = new BackCardItemTemplate
            {
                parentValues = new object[] { backCardItemTemplate, BackCardItemList, contentGrid, contentScroll, popupGrid, outerGrid, mainLayout, pageScroll, this },
                root = this
            }.LoadDataTemplate;
            BackCardItemList.FlowColumnTemplate = backCardItemTemplate;
            contentGrid.Children.Add(BackCardItemList);

            contentScroll.Content = contentGrid;
            popupGrid.Children.Add(contentScroll);

            ImgFooterBG = new Image { Aspect = Aspect.Fill };
            Grid.SetRow(ImgFooterBG, 2);
            Grid.SetColumn(ImgFooterBG, 0);
            Grid.SetColumnSpan(ImgFooterBG, 4);
            ImgFooterBG.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupFooter));
            ImgFooterBG.SetValue(BiDi.MarginProperty, new Thickness(1));
            popupGrid.Children.Add(ImgFooterBG);

            LblBack = new SubmitImage
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = AnimationCLS.BtnBlankWidth,
                HeightRequest = AnimationCLS.BtnBlankHeight
            };
            Grid.SetRow(LblBack, 2);
            Grid.SetColumn(LblBack, 1);
            LblBack.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            LblBack.SetValue(SubmitImage.LabelFontSizeProperty, "15");
            LblBack.LabelText = Translate("LblBack");
            LblBack.SetValue(SubmitImage.RegularScaleProperty, 1d);
            LblBack.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            LblBack.Completed += CancelHandle_TouchCompleted;
            popupGrid.Children.Add(LblBack);

            lblSaveButton = new SubmitImage
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = AnimationCLS.BtnBlankWidth,
                HeightRequest = AnimationCLS.BtnBlankHeight
            };
            Grid.SetRow(lblSaveButton, 2);
            Grid.SetColumn(lblSaveButton, 2);
            lblSaveButton.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            lblSaveButton.SetValue(SubmitImage.LabelFontSizeProperty, "15");
            lblSaveButton.LabelText = Translate("lblSaveButton");
            lblSaveButton.SetValue(SubmitImage.RegularScaleProperty, 1d);
            lblSaveButton.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            lblSaveButton.Completed += Handle_TouchCompleted;
            popupGrid.Children.Add(lblSaveButton);

            outerGrid.Children.Add(popupGrid);
            mainLayout.Children.Add(outerGrid);
            pageScroll.Content = mainLayout;
            Content = pageScroll;
        }
    }
}

/*
 * Builds the tourney lobby in code: a tab bar, list and two-column views sharing refresh bindings,
 * and hidden overlays.
 */
using System;
using DLToolkit.Forms.Controls;
using DalriRia.LanguageHelpers;
using DalriRia.NativeControls;
using DalriRia.UtilityClasses;
using DalriRia.Views.IPhone;
using DalriRia.Views.Menu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Lobby
{
    public partial class NewTourneyLobby : ContentPage, IDisposable
    {
        /// <summary>
        /// Content is assigned only at the end, after every child has been added to MainGrid.
        /// </summary>
        private void InitializeComponent()
        {
            ContentPageLobby = this;

            Resources = new ResourceDictionary
            {
                { "TourneyNameColor", new GameLobbyColorConverter() },
                { "AssignStarImage", new VIPStarImgConverter() },
                { "AssignRImage", new ConvertTourmentRImage() },
                { "UTCTimeConverter", new UTCDateTimeToDeviceDateTimeConverterClubMTT() },
                { "AssignLate", new ConvertTourmentLateImage() },
                { "DSFValueConvert", new DSFValueConverter() },
                { "SetTourneyHeaderImage", new TourneyListHeaderImageFromURL() },
                { "InverseBoolConverter", new TournamentsStatusConverterTournament() },
                { "HebrewTextConverter", new HebrewTextConverter() },
                { "StartTimeVisibility", new StartTimeVisibility() }
            };

            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            BackgroundColor = Color.FromHex("#0F0F0F");
            ControlTemplate = (ControlTemplate)Application.Current.Resources["NavigationBarTemplate"];

            var mainLayout = new MR.Gestures.RelativeLayout();
            mainLayout.Rotated += Cell_Rotated;

            MainGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            RelativeLayout.SetHeightConstraint(MainGrid, Constraint.RelativeToParent(parent => parent.Height));
            RelativeLayout.SetWidthConstraint(MainGrid, Constraint.RelativeToParent(parent => parent.Width));

            var backgroundTap = new TapGestureRecognizer();
            backgroundTap.Tapped += OnImageBGTap;
            MainGrid.GestureRecognizers.Add(backgroundTap);

            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5.156, GridUnitType.Star) });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(75.4575, GridUnitType.Star) });

            var backgroundImage = new Image { Source = "TourneyLobbyBG.png", Aspect = Aspect.Fill };
            Grid.SetRow(backgroundImage, 0);
            Grid.SetRowSpan(backgroundImage, 4);
            Grid.SetColumn(backgroundImage, 0);
            Grid.SetColumnSpan(backgroundImage, 3);
            RelativeLayout.SetWidthConstraint(backgroundImage, Constraint.RelativeToParent(parent => parent.Width));
            RelativeLayout.SetHeightConstraint(backgroundImage, Constraint.RelativeToParent(parent => parent.Height));
            MainGrid.Children.Add(backgroundImage);

            var menuGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(menuGrid, 1);
            Grid.SetColumn(menuGrid, 0);
            Grid.SetColumnSpan(menuGrid, 3);
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.94, GridUnitType.Star) });
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16.67, GridUnitType.Star) });
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16.67, GridUnitType.Star) });
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16.67, GridUnitType.Star) });
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(42.1, GridUnitType.Star) });
            menuGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.94, GridUnitType.Star) });

            GameMenuBG = new Image
            {
                Source = "Menubarbg",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.Fill
            };
            Grid.SetColumn(GameMenuBG, 0);
            Grid.SetColumnSpan(GameMenuBG, 8);
            menuGrid.Children.Add(GameMenuBG);

            Image CreateGameButton(string source, double opacity, int column, EventHandler tapped)
            {
                var button = new Image
                {
                    Source = source,
                    Opacity = opacity,
                    WidthRequest = AnimationCLS.GLobbyImgBtnsWidth,
                    HeightRequest = AnimationCLS.GLobbyImgBtnsHeight,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(button, 0);
                Grid.SetColumn(button, column);
                var tap = new TapGestureRecognizer();
                tap.Tapped += tapped;
                button.GestureRecognizers.Add(tap);
                menuGrid.Children.Add(button);
                return button;
            }

            BtnAllGames = CreateGameButton("GameLobbyBtnAllOff", 0, 1, OnAllTab_Tapped);
            BtnAllGames_Over = CreateGameButton("GameLobbyBtnAllOn", 1, 1, OnAllTab_Tapped);
            BtnTexas = CreateGameButton("GameLobbyBtnNLHOff", 1, 3, OnBtnTexasTab_Tapped);
            BtnTexas_Over = CreateGameButton("GameLobbyBtnNLHOn", 0, 3, OnBtnTexasTab_Tapped);
            BtnOmaha = CreateGameButton("GameLobbyBtnPLOOff", 1, 5, OnBtnOmahaTab_Tapped);
            BtnOmaha_Over = CreateGameButton("GameLobbyBtnPLOOn", 0, 5, OnBtnOmahaTab_Tapped);

            BtnFilter = new Image
            {
                Source = "GameLobbyBtnFilter",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.Fill
            };
            Grid.SetRow(BtnFilter, 0);
            Grid.SetColumn(BtnFilter, 6);
            var sizeConverter = (IValueConverter)Resources["DSFValueConvert"];
            BtnFilter.SetBinding(VisualElement.WidthRequestProperty,
                new Binding(".", converter: sizeConverter, converterParameter: "W", source: AnimationCLS.GLobbyFilterImgHW));
            BtnFilter.SetBinding(VisualElement.HeightRequestProperty,
                new Binding(".", converter: sizeConverter, converterParameter: "H", source: AnimationCLS.GLobbyFilterImgHW));
            var filterTap = new TapGestureRecognizer();
            filterTap.Tapped += OnBtnTourneyFilter_Tapped;
            BtnFilter.GestureRecognizers.Add(filterTap);
            menuGrid.Children.Add(BtnFilter);

            MainGrid.Children.Add(menuGrid);

            TourneyList1 = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
            {
                BackgroundColor = Color.Transparent,
                IsVisible = true,
                IsPullToRefreshEnabled = true,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.Transparent,
                HasUnevenRows = true,
                Margin = new Thickness(2, 10, 2, 0)
            };
            Grid.SetRow(TourneyList1, 2);
            Grid.SetColumn(TourneyList1, 0);
            Grid.SetColumnSpan(TourneyList1, 3);
            TourneyList1.SetBinding(ListView.ItemsSourceProperty, "Items");
            TourneyList1.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            TourneyList1.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");
            TourneyList1.ItemTapped += Handle_ItemTapped;
            var listTemplateLoader = new TourneyListItemTemplate { root = this };
            var listTemplate = new DataTemplate(listTemplateLoader.LoadDataTemplate);
            listTemplateLoader.parentValues = new object[] { listTemplate, TourneyList1, MainGrid, mainLayout, this };
            TourneyList1.ItemTemplate = listTemplate;
            MainGrid.Children.Add(TourneyList1);

            TourneyList2 = new FlowListView
            {
                BackgroundColor = Color.Transparent,
                IsVisible = false,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                FlowColumnCount = 2,
                IsPullToRefreshEnabled = true
            };
            Grid.SetRow(TourneyList2, 2);
            Grid.SetColumn(TourneyList2, 0);
            Grid.SetColumnSpan(TourneyList2, 3);
            TourneyList2.FlowItemTapped += Handle_ItemTapped;
            TourneyList2.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            TourneyList2.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");
            var gridTemplateLoader = new TourneyGridItemTemplate { root = this };
            var gridTemplate = new DataTemplate(gridTemplateLoader.LoadDataTemplate);
            gridTemplateLoader.parentValues = new object[] { gridTemplate, TourneyList2, MainGrid, mainLayout, this };
            TourneyList2.FlowColumnTemplate = gridTemplate;
            MainGrid.Children.Add(TourneyList2);

            ActPageLoder = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Color = Color.White
            };
            Grid.SetRow(ActPageLoder, 0);
            Grid.SetRowSpan(ActPageLoder, 3);
            Grid.SetColumn(ActPageLoder, 0);
            Grid.SetColumnSpan(ActPageLoder, 3);
            ActPageLoder.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            ActPageLoder.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            MainGrid.Children.Add(ActPageLoder);

            FrameTourn = new BoxView
            {
                IsVisible = false,
                BackgroundColor = Color.FromHex("#9907080A")
            };
            Grid.SetRow(FrameTourn, 0);
            Grid.SetColumn(FrameTourn, 0);
            Grid.SetColumnSpan(FrameTourn, 3);
            Grid.SetRowSpan(FrameTourn, 4);
            MainGrid.Children.Add(FrameTourn);

            ImgNoDataFound = new Image
            {
                Source = "NoDataFound",
                IsVisible = false,
                WidthRequest = 336,
                HeightRequest = 110,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(ImgNoDataFound, 2);
            Grid.SetColumn(ImgNoDataFound, 0);
            Grid.SetColumnSpan(ImgNoDataFound, 3);
            ImgNoDataFound.Triggers.Add(new DataTrigger(typeof(Image))
            {
                Binding = new Binding(".", source: SettingsImplementationChanges.Lang),
                Value = "en",
                Setters = { new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("NoDataFound.png") } }
            });
            ImgNoDataFound.Triggers.Add(new DataTrigger(typeof(Image))
            {
                Binding = new Binding(".", source: SettingsImplementationChanges.Lang),
                Value = "he",
                Setters = { new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("NoDataFound_he.png") } }
            });
            MainGrid.Children.Add(ImgNoDataFound);

            TourneyFilterOption = new TourneyFilters
            {
                HeightRequest = 700,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                IsVisible = false
            };
            Grid.SetRow(TourneyFilterOption, 2);
            Grid.SetColumn(TourneyFilterOption, 1);
            Grid.SetColumnSpan(TourneyFilterOption, 2);
            TourneyFilterOption.ItemClicked_Reset += ItemClicked_Reset;
            TourneyFilterOption.SetValue(BiDi.MarginProperty, new Thickness(0, -20, 0, 20));
            MainGrid.Children.Add(TourneyFilterOption);

            MenuOption = new MenuOption
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                IsVisible = false
            };
            Grid.SetRow(MenuOption, 0);
            Grid.SetRowSpan(MenuOption, 3);
            Grid.SetColumn(MenuOption, 0);
            Grid.SetColumnSpan(MenuOption, 2);
            MenuOption.SetValue(BiDi.MarginProperty, new Thickness(0, 0, 0, 50));
            MenuOption.OnMenuClicked += MenuOption_OnMenuClicked;
            MainGrid.Children.Add(MenuOption);

            IPhoneMenuOption = new IPhoneMenuOption
            {
                HeightRequest = 100,
                WidthRequest = 650,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                IsVisible = false
            };
            Grid.SetRow(IPhoneMenuOption, 0);
            Grid.SetRowSpan(IPhoneMenuOption, 3);
            Grid.SetColumn(IPhoneMenuOption, 0);
            Grid.SetColumnSpan(IPhoneMenuOption, 2);
            IPhoneMenuOption.OnMenuClicked += MenuOption_OnMenuClicked;
            MainGrid.Children.Add(IPhoneMenuOption);

            lblGeastureLable = new NativeLabel
            {
                Text = (string)new TranslateExtension { Text = "lblDragDownViewChang" }.ProvideValue(null),
                TextColor = Color.White,
                FontSize = 15,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(lblGeastureLable, 2);
            Grid.SetColumn(lblGeastureLable, 0);
            Grid.SetColumnSpan(lblGeastureLable, 3);
            lblGeastureLable.SetValue(BiDi.MarginProperty, new Thickness(0, -200, 0, 0));
            lblGeastureLable.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleGestureAnimation");
            MainGrid.Children.Add(lblGeastureLable);

            IconSwipeDownGesture = new Image
            {
                Source = "Navigator_DragDown.png",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(IconSwipeDownGesture, 2);
            Grid.SetColumn(IconSwipeDownGesture, 0);
            Grid.SetColumnSpan(IconSwipeDownGesture, 3);
            IconSwipeDownGesture.SetValue(BiDi.WidthProperty, 120d);
            IconSwipeDownGesture.SetValue(BiDi.HeightProperty, 120d);
            IconSwipeDownGesture.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleGestureAnimation");
            MainGrid.Children.Add(IconSwipeDownGesture);

            mainLayout.Children.Add(MainGrid);
            Content = mainLayout;
        }
    }
}

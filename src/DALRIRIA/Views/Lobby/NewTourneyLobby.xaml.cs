/*
 * Shows a tournament lobby page bound to a TourneyLobbyViewModel, and reloads its list when the
 * page appears, when a game-type tab is tapped, and when the filter panel closes. Tab images and
 * their "_Over" partners cross-fade by opacity. The FrameTourn overlay is shown along with the
 * side menu or the filter panel. Tapping an item opens that tournament's details as a modal page
 * unless one is already on top. LoadTourneyTemplate builds each tournament card in code, binding
 * its parts to item properties through converters found in page or application resources.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Rg.Plugins.Popup.Services;
using DLToolkit.Forms.Controls;
using DalriRia.UtilityClasses;
using DalriRia.Views.Menu;
using DalriRia.NativeControls;
using Newtonsoft.Json;
using Xamarin.Essentials;
using DalriRia.Views.IPhone;
using RoundedBoxView.Forms.Plugin.Abstractions;
using Xamarin.Forms;
#region Purpose :This file is used to binding TourneyLobby Data 
#endregion
namespace DalriRia.Views.Lobby
{
    public partial class NewTourneyLobby : ContentPage, IDisposable
    {
        /// <summary>
        /// Created at field initialisation, so it already exists when the constructor assigns it as
        /// the binding context.
        /// </summary>
        ViewModels.Lobby.TourneyLobbyViewModel vm = new ViewModels.Lobby.TourneyLobbyViewModel();
        ContentPage ContentPageLobby;
        Grid MainGrid;
        Image GameMenuBG, BtnAllGames, BtnAllGames_Over, BtnTexas, BtnTexas_Over, BtnOmaha, BtnOmaha_Over, BtnFilter, ImgNoDataFound, IconSwipeDownGesture;
        ListView TourneyList1;
        FlowListView TourneyList2;
        ActivityIndicator ActPageLoder;
        /// <summary>
        /// Overlay shown together with the menu or the filter panel;
        /// MenuOption_OnMenuClicked(false) hides it again.
        /// </summary>
        BoxView FrameTourn;
        TourneyFilters TourneyFilterOption;
        MenuOption MenuOption;
        IPhoneMenuOption IPhoneMenuOption;
        NativeLabel lblGeastureLable;
        /// <summary>
        /// Set by Dispose(bool); nothing else here changes it.
        /// </summary>
        bool disposed;

        public NewTourneyLobby()
        {
            // Assigned before InitializeComponent so bindings created while the page loads resolve
            // against vm straight away.
            BindingContext = vm;
            InitializeComponent();
            // The flow view shares vm.Items, so switching between the two list views never needs a
            // reload.
            TourneyList2.FlowItemsSource = vm.Items;
            MainGrid.StyleId = nameof(MainGrid);
            BtnAllGames.StyleId = nameof(BtnAllGames);
            BtnTexas.StyleId = nameof(BtnTexas);
            BtnOmaha.StyleId = nameof(BtnOmaha);
            BtnFilter.StyleId = nameof(BtnFilter);
            // Passes the negation of "either menu visible", so each message toggles the menu:
            // closed opens it, open closes it along with the overlay.
            MessagingCenter.Subscribe<App>(Application.Current, "SetMenuOptionTabActive", (sender) => MenuOption_OnMenuClicked(!(MenuOption.IsVisible || IPhoneMenuOption.IsVisible)));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Menu and overlay are closed on every appearance before the list is refreshed.
            MenuOption_OnMenuClicked(false);
            LoadTourneyList();
        }

        /// <summary>
        /// async void, so no caller can await or catch; errors are trapped here and IsBusy is
        /// cleared on both paths so the page's busy state does not stay on. On failure
        /// ImgNoDataFound keeps whatever visibility it had before.
        /// </summary>
        public async void LoadTourneyList()
        {
            try
            {
                vm.IsBusy = true;
                await vm.GetTourneyList();
                // The empty-state image is shown only after a successful load with zero items.
                ImgNoDataFound.IsVisible = vm.Items.Count == 0;
                vm.IsBusy = false;
            }
            catch (Exception ex)
            {
                vm.IsBusy = false;
                ModCommon.TraceLog("Error TourneyLobby-LoadTourneyList " + ex.Message);
            }
        }

        /// <summary>
        /// Cross-fades the three tab images and their "_Over" partners. For example, tapping Texas
        /// gives BtnTexas opacity 0 and the other two 1, then each "_Over" image gets 1 minus its
        /// partner's opacity, so only BtnTexas_Over is shown. The game-type code is then stored and
        /// the list reloaded.
        /// </summary>
        private void SetGameTypeTab(string gameType, Image selected)
        {
            foreach (var tab in new[] { BtnAllGames, BtnTexas, BtnOmaha })
            {
                tab.Opacity = tab == selected ? 0 : 1;
            }
            BtnAllGames_Over.Opacity = 1 - BtnAllGames.Opacity;
            BtnTexas_Over.Opacity = 1 - BtnTexas.Opacity;
            BtnOmaha_Over.Opacity = 1 - BtnOmaha.Opacity;
            vm.GameType = gameType;
            LoadTourneyList();
        }

        void OnAllTab_Tapped(object sender, EventArgs e)
        {
            // These codes are passed unchanged to vm.GameType, which the reload uses.
            SetGameTypeTab("AT", BtnAllGames);
        }

        void OnBtnTexasTab_Tapped(object sender, EventArgs e)
        {
            SetGameTypeTab("TX", BtnTexas);
        }

        void OnBtnOmahaTab_Tapped(object sender, EventArgs e)
        {
            SetGameTypeTab("OH", BtnOmaha);
        }

        void OnBtnTourneyFilter_Tapped(object sender, EventArgs e)
        {
            // The filter is not applied here; it takes effect when the panel is closed by
            // OnImageBGTap or ItemClicked_Reset.
            TourneyFilterOption.IsVisible = true;
            FrameTourn.IsVisible = true;
        }

        void OnImageBGTap(object sender, EventArgs e)
        {
            // Closing the menu this way also hides FrameTourn, so one background tap clears both
            // the menu and the overlay.
            MenuOption_OnMenuClicked(false);
            // Reloads only if the filter panel was open, so a plain background tap does not
            // trigger a fetch.
            if (TourneyFilterOption.IsVisible)
            {
                TourneyFilterOption.IsVisible = false;
                vm.TourneyTypes = TourneyFilterOption.TourneyTypes;
                LoadTourneyList();
            }
        }

        /// <summary>
        /// Closes the filter panel and overlay, copies the chosen tourney types into the view model
        /// and reloads. The toast appears right after the load starts, not after it finishes,
        /// because LoadTourneyList is not awaited.
        /// </summary>
        void ItemClicked_Reset(object sender, EventArgs e)
        {
            TourneyFilterOption.IsVisible = false;
            FrameTourn.IsVisible = false;
            vm.TourneyTypes = TourneyFilterOption.TourneyTypes;
            LoadTourneyList();
            CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgGameSettingSetSucc").ToString());
        }

        void Cell_Rotated(object sender, MR.Gestures.RotateEventArgs e)
        {
            TourneyList1.IsVisible = !TourneyList1.IsVisible;
            // Set from the new value of TourneyList1, so exactly one of the two list views is
            // visible after each rotation.
            TourneyList2.IsVisible = !TourneyList1.IsVisible;
        }

        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Skips the push when a TournamentGameDetails page is already on top of the modal
                // stack, for example after a quick double tap. The Count == 0 test comes first so
                // Last() is never called on an empty stack.
                if (e.Item is Models.TourneyLobbyList tourney && (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(GlobalTournaments.TournamentGameDetails)))
                {
                    await Navigation.PushModalAsync(new GlobalTournaments.TournamentGameDetails(tourney.TourID, true, tourney.Password));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TourneyLobby-Handle_ItemTapped " + ex.Message);
            }
        }

        /// <summary>
        /// IsPlayMoneyUser decides which menu control is shown or hidden; the other one is left as
        /// it is. FrameTourn always follows IsClick.
        /// </summary>
        void MenuOption_OnMenuClicked(bool IsClick)
        {
            if (ModCommon.IsPlayMoneyUser)
            {
                IPhoneMenuOption.IsVisible = IsClick;
            }
            else
            {
                MenuOption.IsVisible = IsClick;
            }
            FrameTourn.IsVisible = IsClick;
        }

        private sealed partial class TourneyListItemTemplate
        {
            internal NewTourneyLobby root;
            internal object[] parentValues;
        }

        /// <summary>
        /// Keeps a reference to the page so LoadDataTemplate can build a new card from
        /// LoadTourneyTemplate each time it is called.
        /// </summary>
        private sealed class TourneyGridItemTemplate
        {
            internal NewTourneyLobby root;
            internal object[] parentValues;

            internal object LoadDataTemplate() => root.LoadTourneyTemplate();
        }

        /// <summary>
        /// Calls the public Dispose, which also suppresses finalization.
        /// </summary>
        ~NewTourneyLobby()
        {
            Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the flag; no resources are released here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            disposed = true;
        }

        /// <summary>
        /// Looks in the page's resources first and falls back to the application resources. The
        /// fallback indexer throws if the key is missing, and the cast throws if the resource is
        /// not an IValueConverter.
        /// </summary>
        private IValueConverter FindConverter(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (IValueConverter)value;
            return (IValueConverter)Application.Current.Resources[key];
        }

        /// <summary>
        /// Sets the size through the BiDi attached properties instead of WidthRequest or
        /// HeightRequest.
        /// </summary>
        private static void SetBiDiSize(BindableObject view, double width, double height)
        {
            view.SetValue(BiDi.WidthProperty, width);
            view.SetValue(BiDi.HeightProperty, height);
        }

        /// <summary>
        /// Adds a 36x36 icon whose visibility is bound to visiblePath on the item. When no
        /// converter is given, that property must already be a bool.
        /// </summary>
        private static void AddBadge(StackLayout stack, ImageSource source, string visiblePath, IValueConverter converter = null)
        {
            var badge = new Image
            {
                Source = source,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            badge.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath, converter: converter));
            SetBiDiSize(badge, 36d, 36d);
            stack.Children.Add(badge);
        }

        /// <summary>
        /// Builds one card with seven rows and four columns: 3-unit gutters on the outside and two
        /// equal star columns inside. Row 0 is top spacing and stays empty, and all content sits in
        /// rows 1 to 6 of the two middle columns.
        /// </summary>
        private View LoadTourneyTemplate()
        {
            var grid = new Grid
            {
                Padding = new Thickness(0d),
                RowSpacing = 1d,
                ColumnSpacing = 0d
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TTblTopSpace });
            grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TTblImageRow });
            grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TTblNameRow });
            grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TTblCommonRow });
            grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TTblCommonRow });
            grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TTblViewStatusRow });
            grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.TTblCommonRow });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3) });

            var background = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView
            {
                BackgroundColor = Color.FromHex("#131313"),
                CornerRadius = 0d,
                BorderColor = Color.FromHex("#181617"),
                BorderThickness = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The dark background spans rows 1 to 6 and both middle columns, so it sits behind
            // every other element of the card.
            Grid.SetRow(background, 1);
            Grid.SetRowSpan(background, 6);
            Grid.SetColumn(background, 1);
            Grid.SetColumnSpan(background, 2);
            grid.Children.Add(background);

            var headerImage = new Image
            {
                Aspect = Aspect.Fill,
                HeightRequest = 75d,
                WidthRequest = 245d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The header URL goes through the SetTourneyHeaderImage converter before it becomes
            // the image source.
            headerImage.SetBinding(Image.SourceProperty, new Binding("HeaderImageURL", converter: FindConverter("SetTourneyHeaderImage")));
            Grid.SetRow(headerImage, 1);
            Grid.SetColumn(headerImage, 1);
            Grid.SetColumnSpan(headerImage, 2);
            grid.Children.Add(headerImage);

            var nameLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = App.DefaultFontSize25
            };
            nameLabel.SetBinding(Label.TextColorProperty, new Binding("ColorCode", converter: FindConverter("TourneyNameColor")));
            nameLabel.SetBinding(Label.TextProperty, new Binding("TourName"));
            nameLabel.SetValue(BiDi.MarginProperty, new Thickness(10d, 0d, 0d, 0d));
            Grid.SetRow(nameLabel, 2);
            Grid.SetColumn(nameLabel, 1);
            Grid.SetColumnSpan(nameLabel, 2);
            grid.Children.Add(nameLabel);

            var clockImage = new Image
            {
                Source = AnimationCLS.Image_Clock,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            // The clock icon and the start-time label share the same IsSTT binding and converter,
            // so they appear and disappear together.
            clockImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT", converter: FindConverter("StartTimeVisibility")));
            SetBiDiSize(clockImage, 36d, 36d);
            // The 9-unit left margin moves the icon right, and the -9 right margin offsets that
            // shift.
            clockImage.SetValue(BiDi.MarginProperty, new Thickness(9d, 0d, -9d, 0d));
            Grid.SetRow(clockImage, 3);
            Grid.SetColumn(clockImage, 1);
            grid.Children.Add(clockImage);

            var startTimeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                FontSize = App.DefaultFontSize12
            };
            // A 50-unit left margin puts the text past the icon: 9 margin plus 36 width is 45,
            // leaving a 5-unit gap.
            startTimeLabel.SetValue(BiDi.MarginProperty, new Thickness(50d, 0d, 0d, 0d));
            startTimeLabel.SetBinding(Label.TextProperty, new Binding("StartAndTime", converter: FindConverter("UTCTimeConverter")));
            startTimeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT", converter: FindConverter("StartTimeVisibility")));
            Grid.SetRow(startTimeLabel, 3);
            Grid.SetColumn(startTimeLabel, 1);
            Grid.SetColumnSpan(startTimeLabel, 2);
            grid.Children.Add(startTimeLabel);

            var playersImage = new Image
            {
                Source = AnimationCLS.Image_User1,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            SetBiDiSize(playersImage, 36d, 36d);
            playersImage.SetValue(BiDi.MarginProperty, new Thickness(9d, 0d, -9d, 0d));
            Grid.SetRow(playersImage, 4);
            Grid.SetColumn(playersImage, 1);
            grid.Children.Add(playersImage);

            var playersLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                FontSize = App.DefaultFontSize12
            };
            playersLabel.SetBinding(Label.TextProperty, new Binding("Players"));
            // Uses the same 50-unit indent as the start time, so the player count lines up with it
            // beside the players icon.
            playersLabel.SetValue(BiDi.MarginProperty, new Thickness(50d, 2d, 0d, 0d));
            Grid.SetRow(playersLabel, 4);
            Grid.SetColumn(playersLabel, 1);
            grid.Children.Add(playersLabel);

            var badges = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 3d,
                HorizontalOptions = LayoutOptions.Start
            };
            badges.SetValue(BiDi.MarginProperty, new Thickness(9d, 0d, 0d, 4d));
            Grid.SetRow(badges, 5);
            Grid.SetColumn(badges, 1);

            var sngImage = new Image
            {
                Source = AnimationCLS.Image_SNG,
                VerticalOptions = LayoutOptions.Center
            };
            SetBiDiSize(sngImage, 130d, 43d);
            // Bound to IsSTT directly, unlike the clock row, which passes IsSTT through
            // StartTimeVisibility.
            sngImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT"));
            badges.Children.Add(sngImage);

            var gameTypeImage = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            gameTypeImage.SetBinding(Image.SourceProperty, new Binding("ShowGameType"));
            // The SNG and game-type badges are 130x43, larger than the 36x36 icons that AddBadge
            // adds after them.
            SetBiDiSize(gameTypeImage, 130d, 43d);
            badges.Children.Add(gameTypeImage);

            // ReBuys and AddOns go through the AssignRImage converter to decide visibility; the
            // badges that follow bind their properties directly.
            AddBadge(badges, AnimationCLS.Image_TourneyR, "ReBuys", FindConverter("AssignRImage"));
            AddBadge(badges, AnimationCLS.Image_TourneyA, "AddOns", FindConverter("AssignRImage"));
            AddBadge(badges, AnimationCLS.Image_Fast, "IsFast");
            AddBadge(badges, AnimationCLS.Image_Turbo, "IsTourbo");
            AddBadge(badges, AnimationCLS.Image_Private, "IsPassword");
            AddBadge(badges, AnimationCLS.Image_Reentry, "IsReEntry");
            AddBadge(badges, AnimationCLS.Image_LateReg, "IsLateReg");
            AddBadge(badges, AnimationCLS.Image_Bounty, "IsBounty");
            AddBadge(badges, AnimationCLS.Image_DoubleUp, "IsDoubleUp");
            grid.Children.Add(badges);

            var statusLabel = new Label
            {
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                FontSize = App.DefaultFontSize14
            };
            // The status text passes through HebrewTextConverter. The -7 top and 7 bottom margins
            // move the label up 7 units within row 6.
            statusLabel.SetBinding(Label.TextProperty, new Binding("Status", converter: FindConverter("HebrewTextConverter")));
            statusLabel.SetValue(BiDi.MarginProperty, new Thickness(9d, -7d, 0d, 7d));
            Grid.SetRow(statusLabel, 6);
            Grid.SetColumn(statusLabel, 1);
            Grid.SetColumnSpan(statusLabel, 2);
            grid.Children.Add(statusLabel);

            // Each call returns a new grid with its own children, so cards never share view
            // instances.
            return grid;
        }
	}
}

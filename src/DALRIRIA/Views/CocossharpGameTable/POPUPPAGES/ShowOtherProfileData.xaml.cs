/*
 * Shows another seated player's profile in a popup: avatar, name, a free-text note with one of six
 * colour tags, career statistics, a mute checkbox, a report button and an emoji grid. The
 * constructor builds the view tree in code and then binds it to a view model made from the given
 * GameUser. OnAppearing loads the profile and then syncs the tick marks to the loaded note colour.
 * Colour taps and the close button save the note through the view model. Muting and emoji taps
 * reach the table through PopupCommand with the player's id, and an emoji tap also closes the
 * popup.
 */
using DLToolkit.Forms.Controls;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using DalriRia.BLL;
using DalriRia.LanguageHelpers;
using DalriRia.NativeControls;
using DalriRia.Services;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels;
using DalriRia.Views.GameTables.SubViews;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;


namespace DalriRia.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowOtherProfileData : Rg.Plugins.Popup.Pages.PopupPage, IDisposable
    {
        private Image ImgClosePopup;
        private Image BG_PlayerAvatar;
        private Image ImgPlayerAvatar;
        private NativeEntry ColorNote;
        private Image Tick1;
        private Image Tick2;
        private Image Tick3;
        private Image Tick4;
        private Image Tick5;
        private Image Tick6;
        private CSTCheckBox chkMutePlayer;
        private FlowListView EmojiItemList;
        private readonly ShowOtherProfileDataViewModel vm;

        /// <summary>
        /// Commands for the table: "SENDEMOJI" (player id, emoji), "MUTEPLAYER" (player id, "1" or "0")
        /// </summary>
        public event PopupCommandDelegate PopupCommand;

        /// <summary>
        /// The profile of the player seated at the seat tapped
        /// </summary>
        public ShowOtherProfileData(GameUser objGameUser)
        {
            // Must run first, because it creates every control field used below.
            InitializeComponent();
            ImgClosePopup.StyleId = nameof(ImgClosePopup);
            ColorNote.StyleId = nameof(ColorNote);
            Tick1.StyleId = nameof(Tick1);
            Tick2.StyleId = nameof(Tick2);
            Tick3.StyleId = nameof(Tick3);
            Tick4.StyleId = nameof(Tick4);
            Tick5.StyleId = nameof(Tick5);
            Tick6.StyleId = nameof(Tick6);
            // The binding context is set after the tree exists, so every binding made in
            // InitializeComponent resolves against this view model.
            BindingContext = vm = new ShowOtherProfileDataViewModel(objGameUser);
            chkMutePlayer.IsChecked = objGameUser.IsMuted;
            EmojiItemList.FlowItemsSource = vm.EmojiList;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The ticks are refreshed only after loading finishes, so they show the stored
            // NoteColor rather than the initial one.
            await vm.LoadProfile();
            ShowNoteColor();
        }

        private void ShowNoteColor()
        {
            var ticks = new[] { Tick1, Tick2, Tick3, Tick4, Tick5, Tick6 };
            for (int i = 0; i < ticks.Length; i++)
            {
                // Colour numbers are 1-based. NoteColor 3 shows Tick3 (index 2) and hides the
                // rest, and 0 or any value outside 1–6 hides all six.
                ticks[i].Opacity = vm.NoteColor == i + 1 ? 1 : 0;
            }
        }

        private async Task SetNoteColor(int color)
        {
            vm.NoteColor = color;
            // The tick moves before the save is awaited, so the choice shows at once.
            ShowNoteColor();
            await vm.SaveNote();
        }

        private async void FirstTap(object sender, EventArgs e) => await SetNoteColor(1);
        private async void SecondTap(object sender, EventArgs e) => await SetNoteColor(2);
        private async void ThirdTap(object sender, EventArgs e) => await SetNoteColor(3);
        private async void FourthTap(object sender, EventArgs e) => await SetNoteColor(4);
        private async void FifthTap(object sender, EventArgs e) => await SetNoteColor(5);
        private async void SixthTap(object sender, EventArgs e) => await SetNoteColor(6);

        /// <summary>
        /// Closing keeps the note written
        /// </summary>
        private async void OnBtnClosePopup(object sender, EventArgs e)
        {
            try
            {
                // The note is saved before the page is removed. If SaveNote throws, the popup
                // stays open and the error is only logged.
                await vm.SaveNote();
                await PopupNavigation.Instance.RemovePageAsync(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData-OnBtnClosePopup " + ex.Message);
            }
        }

        private void CSTCheckBox_OnCheckedChanged(string CheckID, bool IsChecked)
        {
            if (CheckID == "MutePlayer")
            {
                // The mute flag is written onto the shared GameUser and also sent to the table as
                // "1" or "0".
                vm.objGameUser.IsMuted = IsChecked;
                PopupCommand?.Invoke("MUTEPLAYER", vm.lblUserId.ToString(), IsChecked ? "1" : "0");
            }
        }

        private async void OnReportAbuse(object sender, EventArgs e)
        {
            CustomToast.ShortMessage(await vm.ReportPlayer() ? "Player reported" : "Could not report the player");
        }

        private async void Handle_EmojiItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Each tapped item is cast to string and sent as the emoji. The popup then closes
            // without saving the note.
            PopupCommand?.Invoke("SENDEMOJI", vm.lblUserId.ToString(), (string)e.Item);
            await PopupNavigation.Instance.RemovePageAsync(this);
        }

        public void Dispose()
        {
            BindingContext = null;
        }

        /// <summary>
        /// An emoji of the grid
        /// </summary>
        private sealed class EmojiItemTemplateLoader
        {
            internal object[] parentValues;
            internal ShowOtherProfileData root;

            internal object LoadDataTemplate()
            {
                var emoji = new Label { FontSize = 24, HorizontalTextAlignment = TextAlignment.Center };
                // Path "." binds the item itself, so each emoji string becomes the label text.
                emoji.SetBinding(Label.TextProperty, ".");
                return emoji;
            }
        }

        /// <summary>
        /// Builds the page in code. A 5/90/5 by 10/80/10 star grid centres the content grid. Each
        /// tick sits in the same cell as its colour box and has the same tap handler, so tapping
        /// either one selects that colour. Statistics share row 6, and the emoji list has four
        /// columns.
        /// </summary>
        private void InitializeComponent()
        {
            GridLength Star(double value) => new GridLength(value, GridUnitType.Star);

            void Place(View view, int row, int column, int rowSpan = 1, int columnSpan = 1)
            {
                Grid.SetRow(view, row);
                Grid.SetColumn(view, column);
                Grid.SetRowSpan(view, rowSpan);
                Grid.SetColumnSpan(view, columnSpan);
            }

            void AddTap(View view, EventHandler tapped)
            {
                var tap = new TapGestureRecognizer();
                tap.Tapped += tapped;
                view.GestureRecognizers.Add(tap);
            }

            string Translate(string key) =>
                (string)new TranslateExtension { Text = key }.ProvideValue(null);

            var profileImageConverter = new ProfileImageFromURL();
            Resources = new ResourceDictionary();
            Resources.Add("SetProfileImage", profileImageConverter);

            HasKeyboardOffset = false;
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromRgba(7, 8, 10, 153);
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

            var scrollView = new ScrollView();
            var relativeLayout = new RelativeLayout();

            var outerGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            RelativeLayout.SetHeightConstraint(outerGrid, Constraint.RelativeToParent(parent => parent.Height));
            RelativeLayout.SetWidthConstraint(outerGrid, Constraint.RelativeToParent(parent => parent.Width));
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(5) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(90) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(5) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = Star(10) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = Star(80) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = Star(10) });

            var contentGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = new Thickness(0)
            };
            Grid.SetRow(contentGrid, 1);
            Grid.SetColumn(contentGrid, 1);
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(2) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(32) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(32) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(32) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(2) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(AnimationCLS.PopupHederHeight) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Star(2) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Star(12) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Star(6) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Star(8) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Star(10) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Star(11) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Star(9) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Star(10) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Star(30) });

            var popupBackground = new Image { Aspect = Aspect.Fill };
            Place(popupBackground, 0, 0, 10, 5);
            popupBackground.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            contentGrid.Children.Add(popupBackground);

            var popupHeader = new Image { Aspect = Aspect.Fill };
            Place(popupHeader, 0, 0, columnSpan: 5);
            popupHeader.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            contentGrid.Children.Add(popupHeader);

            var titleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromRgb(185, 185, 185),
                Text = "Profile",
                FontSize = 20
            };
            Place(titleLabel, 0, 1, columnSpan: 3);
            contentGrid.Children.Add(titleLabel);

            ImgClosePopup = new Image
            {
                WidthRequest = AnimationCLS.PopupClosebtnWidth,
                HeightRequest = AnimationCLS.PopupClosebtnHeight,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            Place(ImgClosePopup, 0, 3, columnSpan: 2);
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            AddTap(ImgClosePopup, OnBtnClosePopup);
            contentGrid.Children.Add(ImgClosePopup);

            BG_PlayerAvatar = new Image
            {
                Source = "AvatarBlack",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Place(BG_PlayerAvatar, 1, 1, 2, 3);
            contentGrid.Children.Add(BG_PlayerAvatar);

            ImgPlayerAvatar = new Image
            {
                Margin = new Thickness(0, 0, 0, -1),
                HeightRequest = 60,
                WidthRequest = 60,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            ImgPlayerAvatar.SetBinding(Image.SourceProperty, new Binding("PlayerImageURL", converter: profileImageConverter));
            Place(ImgPlayerAvatar, 1, 1, 2, 3);
            contentGrid.Children.Add(ImgPlayerAvatar);

            var userNameLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 16,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            Place(userNameLabel, 3, 1, columnSpan: 3);
            userNameLabel.SetBinding(Label.TextProperty, "lblUserName");
            contentGrid.Children.Add(userNameLabel);

            var userIdLabel = new Label
            {
                Opacity = 0,
                TextColor = Color.White,
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(-15, 15, 0, -10)
            };
            Place(userIdLabel, 2, 2, columnSpan: 3);
            userIdLabel.SetBinding(Label.TextProperty, new Binding("lblUserId", stringFormat: "User ID : {0}"));
            contentGrid.Children.Add(userIdLabel);

            ColorNote = new NativeEntry();
            Place(ColorNote, 4, 1, columnSpan: 3);
            ColorNote.SetBinding(Entry.TextProperty, "TagText");
            ColorNote.Placeholder = Translate("lblTagText");
            ColorNote.HorizontalOptions = LayoutOptions.FillAndExpand;
            ColorNote.SetDynamicResource(VisualElement.StyleProperty, "CommonEntryPlaceholder");
            ColorNote.FontSize = 14;
            ColorNote.TextColor = Color.FromRgb(173, 175, 174);
            ColorNote.IsPlayerEntry = true;
            ColorNote.VerticalOptions = LayoutOptions.FillAndExpand;
            contentGrid.Children.Add(ColorNote);

            var noteColorGrid = new Grid
            {
                BackgroundColor = Color.Transparent,
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Place(noteColorGrid, 5, 1, columnSpan: 3);
            noteColorGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(1) });
            for (int column = 0; column < 6; column++)
            {
                noteColorGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(16.33) });
            }
            noteColorGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(1) });
            noteColorGrid.RowDefinitions.Add(new RowDefinition { Height = Star(100) });

            Image AddNoteColor(int column, string colorPath, EventHandler tapped)
            {
                var colorBox = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView
                {
                    HeightRequest = 35,
                    WidthRequest = 35,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                Grid.SetRow(colorBox, 0);
                Grid.SetColumn(colorBox, column);
                colorBox.SetBinding(VisualElement.BackgroundColorProperty, colorPath);
                colorBox.SetValue(RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView.CornerRadiusProperty, 2d);
                AddTap(colorBox, tapped);
                noteColorGrid.Children.Add(colorBox);

                var tick = new Image
                {
                    WidthRequest = 20,
                    HeightRequest = 20,
                    Source = "IconTick3",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Opacity = 0
                };
                Grid.SetRow(tick, 0);
                Grid.SetColumn(tick, column);
                AddTap(tick, tapped);
                noteColorGrid.Children.Add(tick);
                return tick;
            }

            Tick1 = AddNoteColor(1, "FNoteColor", FirstTap);
            Tick2 = AddNoteColor(2, "SNoteColor", SecondTap);
            Tick3 = AddNoteColor(3, "TNoteColor", ThirdTap);
            Tick4 = AddNoteColor(4, "FourNoteColor", FourthTap);
            Tick5 = AddNoteColor(5, "FifthNoteColor", FifthTap);
            Tick6 = AddNoteColor(6, "SixNoteColor", SixthTap);
            contentGrid.Children.Add(noteColorGrid);

            var topLine = new Image
            {
                Source = "line",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            Place(topLine, 6, 0, columnSpan: 5);
            contentGrid.Children.Add(topLine);

            void AddStatistic(int column, string valuePath, string valueFormat, string caption, bool withDivider)
            {
                var valueLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 0, 0, 10)
                };
                Place(valueLabel, 6, column);
                valueLabel.SetBinding(Label.TextProperty, new Binding(valuePath, stringFormat: valueFormat));
                contentGrid.Children.Add(valueLabel);

                var captionLabel = new Label
                {
                    Text = caption,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.End,
                    Margin = new Thickness(0, 0, 0, 5)
                };
                Place(captionLabel, 6, column);
                contentGrid.Children.Add(captionLabel);

                if (withDivider)
                {
                    var divider = new Image
                    {
                        Source = "ImageDivider",
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };
                    Place(divider, 6, column);
                    contentGrid.Children.Add(divider);
                }
            }

            AddStatistic(1, "Career_VIPI", "{0} %", "VPIP", true);
            AddStatistic(2, "Career_TotalHands", null, "Hands", true);
            AddStatistic(3, "Career_TotalGames", null, "Games", false);

            var bottomLine = new Image
            {
                Source = "line",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            Place(bottomLine, 6, 0, columnSpan: 5);
            contentGrid.Children.Add(bottomLine);

            chkMutePlayer = new CSTCheckBox();
            Place(chkMutePlayer, 7, 1, columnSpan: 2);
            chkMutePlayer.SetValue(CSTCheckBox.CheckIDProperty, "MutePlayer");
            chkMutePlayer.OnCheckedChanged += CSTCheckBox_OnCheckedChanged;
            chkMutePlayer.CheckText = Translate("lblMutePlayer");
            chkMutePlayer.VerticalOptions = LayoutOptions.Start;
            chkMutePlayer.HorizontalOptions = LayoutOptions.Start;
            contentGrid.Children.Add(chkMutePlayer);

            var reportPlayer = new Image
            {
                Source = "btnreportplayer",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            Place(reportPlayer, 7, 3);
            AddTap(reportPlayer, OnReportAbuse);
            contentGrid.Children.Add(reportPlayer);

            EmojiItemList = new FlowListView
            {
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(0, 10, 0, 10),
                SeparatorVisibility = SeparatorVisibility.Default,
                HorizontalOptions = LayoutOptions.Center,
                HasUnevenRows = true
            };
            Place(EmojiItemList, 8, 1, 2, 3);
            EmojiItemList.SetValue(FlowListView.FlowColumnCountProperty, 4);
            EmojiItemList.FlowItemTapped += Handle_EmojiItemTapped;

            var emojiTemplate = new DataTemplate();
            var emojiTemplateLoader = new EmojiItemTemplateLoader
            {
                parentValues = new object[] { emojiTemplate, EmojiItemList, contentGrid, outerGrid, relativeLayout, scrollView, this },
                root = this
            };
            ((IDataTemplate)emojiTemplate).LoadTemplate = emojiTemplateLoader.LoadDataTemplate;
            EmojiItemList.SetValue(FlowListView.FlowColumnTemplateProperty, emojiTemplate);
            contentGrid.Children.Add(EmojiItemList);

            outerGrid.Children.Add(contentGrid);
            relativeLayout.Children.Add(outerGrid);
            scrollView.Content = relativeLayout;
            Content = scrollView;
        }
    }
}

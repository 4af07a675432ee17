/*
 * Builds, in code, the visual cell for one row of the lobby's table list. The cell is a
 * RippleViewCell wrapping a two-row, five-column grid whose children bind to properties of the
 * row's binding context: table name and flag icons, game type, blinds, min/max and seat count. The
 * nested template keeps the owning page so it can look converters up in the page's resources first
 * and the application's resources second. Each call to LoadDataTemplate builds a fresh cell tree,
 * so rows never share view instances.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using DalriRia.Models;
using System.Collections.ObjectModel;
using DalriRia.UtilityClasses;
using DalriRia.NativeControls;

namespace DalriRia.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewGameLobby : ContentPage, IDisposable
    {
        /// <summary>
        /// A per-page collection; ObservableCollection raises change notifications, so views bound
        /// to it update as items are added or removed.
        /// </summary>
        public ObservableCollection<LobbyList> LobbyListView = new ObservableCollection<LobbyList>();

        /// <summary>
        /// Being static, this collection and the next are shared by every NewGameLobby instance
        /// rather than owned by one page.
        /// </summary>
        public static ObservableCollection<LobbyList> LobbyListView2 = new ObservableCollection<LobbyList>();
        public static ObservableCollection<LobbyList> LobbyListView3 = new ObservableCollection<LobbyList>();

        /// <summary>
        /// Holds no row state beyond the page reference, so one instance can build any number of
        /// cells.
        /// </summary>
        private sealed class LobbyRowTemplate
        {
            /// <summary>
            /// Parsed once and reused by every generated row instead of per cell.
            /// </summary>
            private static readonly Color WaitingPlayersColor = Color.FromHex("#9DB7D7");

            private readonly NewGameLobby page;

            internal LobbyRowTemplate(NewGameLobby page)
            {
                this.page = page;
            }

            /// <summary>
            /// Page resources win over application resources when both define the key. Null comes
            /// back when neither has it, and a null cast to IValueConverter leaves the binding
            /// without a converter rather than throwing.
            /// </summary>
            private object FindResource(string key)
            {
                object value;
                if (page != null && page.Resources != null && page.Resources.TryGetValue(key, out value))
                    return value;
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                return null;
            }

            /// <summary>
            /// Every flag icon is a fixed 36 by 36 image showing the given shared source. Binding
            /// with path "." and an explicit source displays that source object itself, not a
            /// property of the row.
            /// </summary>
            private static Image CreateFlagIcon(ImageSource source, string visiblePath)
            {
                var icon = new Image
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                icon.SetBinding(Image.SourceProperty, new Binding(".", source: source));
                icon.SetValue(BiDi.HeightProperty, 36d);
                icon.SetValue(BiDi.WidthProperty, 36d);
                // With no path the icon keeps the default IsVisible of true, so the waiting icon
                // is shown on every row.
                if (visiblePath != null)
                    icon.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath));
                return icon;
            }

            /// <summary>
            /// Returns a new RippleViewCell whose grid is fully built. Its bindings carry no source
            /// of their own, apart from the fixed images, so they resolve against whatever binding
            /// context the list gives the cell.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new RippleViewCell();

                var grid = new Grid
                {
                    RowSpacing = 1,
                    ColumnSpacing = 0,
                    BackgroundColor = Color.Transparent
                };
                grid.SetValue(BiDi.MarginProperty, new Thickness(2, 4, 2, 4));
                // Star widths are proportional: the five weights total 37+14+27+20+18 = 116, so
                // the name column gets 37/116, about 32%, and the seat column 18/116, about 16%,
                // of the row width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(37, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(14, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(27, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18, GridUnitType.Star) });

                var firstRow = new RowDefinition();
                // Each row's height comes from the item through the DSFValueConvert resource with
                // parameter "H", so rows can differ in height per item.
                firstRow.SetBinding(RowDefinition.HeightProperty, new Binding("GLListR1Height", converter: (IValueConverter)FindResource("DSFValueConvert"), converterParameter: "H"));
                grid.RowDefinitions.Add(firstRow);

                var secondRow = new RowDefinition();
                secondRow.SetBinding(RowDefinition.HeightProperty, new Binding("GLListR2Height", converter: (IValueConverter)FindResource("DSFValueConvert"), converterParameter: "H"));
                grid.RowDefinitions.Add(secondRow);

                // Added first and spanning both rows and all five columns, so the later children
                // are drawn over it as the row background.
                var background = new Image
                {
                    Aspect = Aspect.Fill,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(background, 0);
                Grid.SetRow(background, 0);
                background.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.newrowbg));
                Grid.SetRowSpan(background, 2);
                Grid.SetColumnSpan(background, 5);
                grid.Children.Add(background);

                var tableName = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = App.DefaultFontSize14,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(tableName, 0);
                Grid.SetColumn(tableName, 0);
                tableName.SetBinding(Label.TextProperty, new Binding("TableName"));
                // The text colour is derived from the item's ColorCode through the TableNameColor
                // converter, not set directly.
                tableName.SetBinding(Label.TextColorProperty, new Binding("ColorCode", converter: (IValueConverter)FindResource("TableNameColor")));
                tableName.SetValue(BiDi.MarginProperty, new Thickness(20, 10, 0, 0));
                grid.Children.Add(tableName);

                var gameTypeIcon = new Image
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(gameTypeIcon, 0);
                Grid.SetRowSpan(gameTypeIcon, 2);
                Grid.SetColumn(gameTypeIcon, 1);
                // Spans both rows of the narrow 14-star column. The icon comes from GameID through
                // a converter, and its 130-wide request may be wider than that column's share.
                gameTypeIcon.SetBinding(Image.SourceProperty, new Binding("GameID", converter: (IValueConverter)FindResource("GameIDToGameTypeIconConverter")));
                gameTypeIcon.SetValue(BiDi.WidthProperty, 130d);
                gameTypeIcon.SetValue(BiDi.HeightProperty, 43d);
                grid.Children.Add(gameTypeIcon);

                // Shares the second row of column 0 beneath the table name. MatchParent lets the
                // icon order follow the page's flow direction, so a right-to-left layout mirrors
                // it.
                var flags = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 5,
                    FlowDirection = FlowDirection.MatchParent
                };
                Grid.SetRow(flags, 1);
                Grid.SetColumn(flags, 0);
                // The negative top margin pulls the flag strip up toward the table name.
                flags.SetValue(BiDi.MarginProperty, new Thickness(20, -5, 0, 5));
                flags.Children.Add(CreateFlagIcon(AnimationCLS.Image_Badbeat, "IsBadBeatJackpot"));
                flags.Children.Add(CreateFlagIcon(AnimationCLS.Image_Private, "IsPassword"));
                flags.Children.Add(CreateFlagIcon(AnimationCLS.Image_Anonymous, "IsAnonymous"));
                flags.Children.Add(CreateFlagIcon(AnimationCLS.Image_Runittwice, "IsRITTable"));
                flags.Children.Add(CreateFlagIcon(AnimationCLS.Image_Fast, "IsFast"));
                flags.Children.Add(CreateFlagIcon(AnimationCLS.Image_Turbo, "IsTourbo"));
                // The order of children here is the on-screen order. The waiting icon comes right
                // before the WaitingPlrs count so the two read as a pair, and the bomb pot icon is
                // added after them.
                flags.Children.Add(CreateFlagIcon(AnimationCLS.Image_Waiting, null));

                var waitingPlayers = new Label
                {
                    TextColor = WaitingPlayersColor,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = App.DefaultFontSize13
                };
                waitingPlayers.SetBinding(Label.TextProperty, new Binding("WaitingPlrs"));
                flags.Children.Add(waitingPlayers);

                flags.Children.Add(CreateFlagIcon(AnimationCLS.Image_BombPot, "IsBombPot"));
                grid.Children.Add(flags);

                // Only one label is added to this grid, so its second, star-width column stays
                // empty.
                var blindsGrid = new Grid
                {
                    ColumnSpacing = 5,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(blindsGrid, 0);
                Grid.SetRowSpan(blindsGrid, 2);
                Grid.SetColumn(blindsGrid, 2);
                blindsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                blindsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var blindsSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontSize = App.DefaultFontSize13,
                    TextColor = Color.White,
                    FontAttributes = FontAttributes.None
                };
                // Blinds passes through BigNumberToKMBConverter, and the F2 string format is then
                // applied to the converter's output.
                blindsSpan.SetBinding(Span.TextProperty, new Binding("Blinds", converter: (IValueConverter)FindResource("BigNumberToKMBConverter"), stringFormat: "{0:F2}"));
                var blindsText = new FormattedString();
                blindsText.Spans.Add(blindsSpan);
                blindsGrid.Children.Add(new Label { FormattedText = blindsText });
                grid.Children.Add(blindsGrid);

                var minMaxGrid = new Grid
                {
                    ColumnSpacing = 5,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(minMaxGrid, 0);
                Grid.SetRowSpan(minMaxGrid, 2);
                Grid.SetColumn(minMaxGrid, 3);

                var minMaxSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontAttributes = FontAttributes.None,
                    FontSize = App.DefaultFontSize13,
                    TextColor = Color.White
                };
                // Unlike blinds, MinMax is shown through the same converter with no string format.
                minMaxSpan.SetBinding(Span.TextProperty, new Binding("MinMax", converter: (IValueConverter)FindResource("BigNumberToKMBConverter")));
                var minMaxText = new FormattedString();
                minMaxText.Spans.Add(minMaxSpan);
                minMaxGrid.Children.Add(new Label { FormattedText = minMaxText });
                grid.Children.Add(minMaxGrid);

                // The bar's maximum and progress bind to Maxplayers and AvlPlayers, so its fill
                // reflects the ratio of those two item values.
                var seatsProgress = new NativeProgressbar();
                Grid.SetRow(seatsProgress, 0);
                Grid.SetRowSpan(seatsProgress, 2);
                Grid.SetColumn(seatsProgress, 4);
                seatsProgress.SetBinding(NativeProgressbar.MaxValueProperty, new Binding("Maxplayers"));
                seatsProgress.SetBinding(NativeProgressbar.ProgressValueProperty, new Binding("AvlPlayers"));
                grid.Children.Add(seatsProgress);

                // Placed in the same cell as the progress bar and added after it, so the
                // TotalPlayers text is drawn on top of the bar.
                var playersLabel = new Label();
                Grid.SetRow(playersLabel, 0);
                Grid.SetRowSpan(playersLabel, 2);
                Grid.SetColumn(playersLabel, 4);
                // A dynamic resource reference, so the label picks up the style if
                // LobbyTableStatuslabelStyle is replaced later.
                playersLabel.SetDynamicResource(VisualElement.StyleProperty, "LobbyTableStatuslabelStyle");

                var playersSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontSize = App.DefaultFontSize12,
                    FontAttributes = FontAttributes.Bold
                };
                playersSpan.SetBinding(Span.TextProperty, new Binding("TotalPlayers"));
                var playersText = new FormattedString();
                playersText.Spans.Add(playersSpan);
                playersLabel.FormattedText = playersText;
                grid.Children.Add(playersLabel);

                // The grid becomes the cell's content only after every child is attached, and the
                // cell is returned as object to the caller.
                cell.View = grid;
                return cell;
            }
        }
    }
}

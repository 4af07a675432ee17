/*
 * Builds the lobby page and the cell template used for its grid of game tables. The constructor
 * sets the binding context before InitializeComponent so the XAML bindings resolve against the
 * view model. It then attaches item sources and templates to the lists, subscribes to two app-wide
 * messages, and sizes the table header to the screen width. CreateGameTableTemplate builds each
 * table cell in code, and LookupTemplateResource resolves the converters that cell's bindings
 * need.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DalriRia.LanguageHelpers;
using DalriRia.UtilityClasses;

namespace DalriRia.Views.Lobby
{
    public partial class NewGameLobby : ContentPage, IDisposable
    {
        public NewGameLobby()
        {
            try
            {


                BindingContext = vm;
                InitializeComponent();
                GLFastList.FlowItemsSource = LobbyListView;
                // The row template comes from a LobbyRowTemplate that is given this page, while
                // the second list gets the table grid template built below.
                GameTableList.ItemTemplate = new DataTemplate(new LobbyRowTemplate(this).LoadDataTemplate);
                GameTableList2.FlowColumnTemplate = CreateGameTableTemplate();
                vm.Filter = LobbyFilters.Filter;
                // The menu toggle passes true only when neither the standard menu nor the iPhone
                // menu is visible, so the message opens a closed menu and closes an open one.
                MessagingCenter.Subscribe<App>(Application.Current, "SetMenuOptionTabActive", (sender) => MenuOption_OnMenuClicked(!(vm.IsMenuVisible || vm.IsIPhoneMenuVisible)));
                MessagingCenter.Subscribe<App>(Application.Current, "LoadValuesAfterLogin", (sender) => CV_TopAdvertiseBanner.LoadContent(CV_TopAdvertiseBanner.CallFrom));
                GLTViewControl.ParentPage = this;
                if (Device.Idiom == TargetIdiom.Phone)
                {
                    // Keeps a 1001:571 ratio to the screen width on phones. For example, a width
                    // of 1001 gives a height of 571, and both views get the same value.
                    TableBGResID.HeightRequest = ((App.ScreenWidth / 1001) * 571);
                    GLTViewControl.HeightRequest = ((App.ScreenWidth / 1001) * 571);
                }
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    // Tablets use a 1366:774 ratio instead, so a width of 1366 gives 774. Any
                    // idiom other than phone or tablet keeps its XAML height.
                    TableBGResID.HeightRequest = ((App.ScreenWidth / 1366) * 774);
                    GLTViewControl.HeightRequest = ((App.ScreenWidth / 1366) * 774);
                }
                

            }
            catch (Exception ex)
            {
                // Only the message is logged, so a failure part way through leaves the later
                // subscriptions and sizing unapplied without stopping the page from opening.
                ModCommon.TraceLog("Error NewGameLobby-NewGameLobby " + ex.Message);
            }
        }

        /// <summary>
        /// Looks in the page's own resources first, so a page entry overrides an application entry
        /// with the same key. Otherwise it falls back to the application resources.
        /// </summary>
        private object LookupTemplateResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            return Application.Current.Resources[key];
        }

        private DataTemplate CreateGameTableTemplate()
        {
            // The factory lambda runs once per cell, so each item gets its own Grid and controls,
            // and their bindings resolve against that item.
            return new DataTemplate(() =>
            {
                var tableGrid = new Grid();

                var topRow = new RowDefinition();
                // Both rows bind to the same GLTViewRHeight value through the same converter and
                // "H" parameter, so the two rows are always equal in height.
                topRow.SetBinding(RowDefinition.HeightProperty, new Binding("GLTViewRHeight", converter: (IValueConverter)LookupTemplateResource("DSFValueConvert"), converterParameter: "H"));
                tableGrid.RowDefinitions.Add(topRow);

                var bottomRow = new RowDefinition();
                bottomRow.SetBinding(RowDefinition.HeightProperty, new Binding("GLTViewRHeight", converter: (IValueConverter)LookupTemplateResource("DSFValueConvert"), converterParameter: "H"));
                tableGrid.RowDefinitions.Add(bottomRow);

                // Two 25-star columns split the width evenly, because only the ratio between star
                // values matters.
                tableGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                tableGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });

                // Table background
                var tableImage = new Image();
                // The background spans both rows and both columns. It is added first so the labels
                // and icons added later draw on top of it.
                Grid.SetRow(tableImage, 0);
                Grid.SetRowSpan(tableImage, 2);
                Grid.SetColumn(tableImage, 0);
                Grid.SetColumnSpan(tableImage, 2);
                tableImage.SetBinding(Image.SourceProperty, new Binding("GameID", converter: (IValueConverter)LookupTemplateResource("GameIDToGameBGImageConverter")));
                tableImage.SetValue(BiDi.WidthProperty, 492d);
                tableImage.SetValue(BiDi.HeightProperty, 270d);
                tableGrid.Children.Add(tableImage);

                // Table name
                var tableNameLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                Grid.SetRow(tableNameLabel, 0);
                Grid.SetColumn(tableNameLabel, 0);
                Grid.SetColumnSpan(tableNameLabel, 2);
                tableNameLabel.SetValue(BiDi.MarginProperty, new Thickness(40, 30, 40, 0));
                var tableNameSpan = new Span
                {
                    FontFamily = "RobotoRegular",
                    FontSize = App.DefaultFontSize16,
                    TextColor = Color.White
                };
                // The name is bound on the Span rather than the Label because the label shows
                // FormattedText, and the text is cut at the tail when too long.
                tableNameSpan.SetBinding(Span.TextProperty, "TableName");
                var tableNameText = new FormattedString();
                tableNameText.Spans.Add(tableNameSpan);
                tableNameLabel.FormattedText = tableNameText;
                tableGrid.Children.Add(tableNameLabel);

                // Blinds
                var blindsLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.End,
                    TextColor = Color.White,
                    FontSize = App.DefaultFontSize13
                };
                Grid.SetRow(blindsLabel, 0);
                Grid.SetColumn(blindsLabel, 0);
                Grid.SetColumnSpan(blindsLabel, 2);
                blindsLabel.SetValue(BiDi.MarginProperty, new Thickness(0, 9, 0, -6));
                var blindsText = new FormattedString();
                // The caption is translated once when the cell is built and stored as fixed text,
                // not bound.
                var blindsCaptionSpan = new Span
                {
                    Text = (string)new TranslateExtension { Text = "lblBlinds" }.ProvideValue(null)
                };
                blindsText.Spans.Add(blindsCaptionSpan);
                var blindsValueSpan = new Span();
                // The format string puts a space before the converted number so it doesn't run
                // into the caption span.
                blindsValueSpan.SetBinding(Span.TextProperty, new Binding("Blinds", converter: (IValueConverter)LookupTemplateResource("BigNumberToKMBConverter"), stringFormat: " {0}"));
                blindsText.Spans.Add(blindsValueSpan);
                blindsLabel.FormattedText = blindsText;
                tableGrid.Children.Add(blindsLabel);

                // Players
                var userIcon = new Image
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Start
                };
                Grid.SetRow(userIcon, 1);
                Grid.SetColumn(userIcon, 0);
                // The path "." with an explicit source binds the image to AnimationCLS.Image_User1
                // itself, not to the table item, so every cell shows the same icon.
                userIcon.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Image_User1));
                userIcon.SetValue(BiDi.HeightProperty, 36d);
                userIcon.SetValue(BiDi.WidthProperty, 36d);
                userIcon.SetValue(BiDi.MarginProperty, new Thickness(0, 8, 0, 0));
                tableGrid.Children.Add(userIcon);

                var playersLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Start,
                    TextColor = Color.FromHex("#61FF00"),
                    FontSize = App.DefaultFontSize10
                };
                Grid.SetRow(playersLabel, 1);
                Grid.SetColumn(playersLabel, 1);
                playersLabel.SetBinding(Label.TextProperty, "TotalPlayers");
                // The negative left margin pulls the count toward the user icon, which is
                // right-aligned in the first column.
                playersLabel.SetValue(BiDi.MarginProperty, new Thickness(-5, 9, 5, 0));
                tableGrid.Children.Add(playersLabel);

                // Game type
                var gameTypeIcon = new Image
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                // This icon spans both columns of the bottom row and is centred, so it overlaps
                // the area of the user icon and player count.
                Grid.SetRow(gameTypeIcon, 1);
                Grid.SetColumn(gameTypeIcon, 0);
                Grid.SetColumnSpan(gameTypeIcon, 2);
                gameTypeIcon.SetBinding(Image.SourceProperty, new Binding("GameID", converter: (IValueConverter)LookupTemplateResource("GameIDToGameTypeIconConverter")));
                gameTypeIcon.SetValue(BiDi.MarginProperty, new Thickness(0, 6, 0, -6));
                gameTypeIcon.SetValue(BiDi.WidthProperty, 130d);
                gameTypeIcon.SetValue(BiDi.HeightProperty, 43d);
                tableGrid.Children.Add(gameTypeIcon);

                // The grid becomes the cell view for one table item.
                return tableGrid;
            });
        }
    }
}

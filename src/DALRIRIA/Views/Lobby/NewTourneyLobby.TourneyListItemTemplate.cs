/*
 * Builds in code the cell that shows one tournament in a list: a ripple view cell holding a
 * three-row, five-column grid with a full-size background, name, type badges, prize, buy-in,
 * player count, start time and status. LoadDataTemplate creates and places every element and
 * returns the cell. CreateFlagImage makes each badge image, whose picture is fixed and whose
 * visibility is bound to a flag on the row's data item. FindResource supplies the converters for
 * several bindings, looking first through parentValues and then through the application resources.
 * The data item itself comes only through bindings, so one built cell can be reused for any item
 * that exposes the bound property names.
 */
namespace DalriRia.Views.Lobby
{
    public partial class NewTourneyLobby : global::Xamarin.Forms.ContentPage
    {
        private sealed partial class TourneyListItemTemplate
        {
              /// <summary>
              /// Returns the new RippleViewCell typed as object; nothing in the cell refers to a
              /// particular tournament until a BindingContext is set on it.
              /// </summary>
              internal object LoadDataTemplate()
              {
                    global::DalriRia.NativeControls.RippleViewCell cell = new global::DalriRia.NativeControls.RippleViewCell();
                    // Each cell gets its own name scope, so the "lblBuyInPts" name registered
                    // below is unique per cell and does not clash when many rows are created from
                    // this template.
                    global::Xamarin.Forms.Internals.NameScope nameScope = new global::Xamarin.Forms.Internals.NameScope();
                    global::Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);

                    global::Xamarin.Forms.Grid grid = new global::Xamarin.Forms.Grid();
                    // A row spacing of 1 adds 2 units between the three fixed rows, so the grid is
                    // 110 + 88 + 87 + 2 = 287 tall, and 303 with the 8-unit top and bottom margin.
                    grid.RowSpacing = 1;
                    grid.ColumnSpacing = 0;
                    grid.Margin = new global::Xamarin.Forms.Thickness(4, 8, 4, 8);
                    // The five star widths add up to 100, so each column takes its value as a
                    // percentage of the width left after the 4-unit side margins; for example,
                    // column 1 gets 38/100 of it.
                    grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(7, global::Xamarin.Forms.GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(38, global::Xamarin.Forms.GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(9, global::Xamarin.Forms.GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(36, global::Xamarin.Forms.GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(10, global::Xamarin.Forms.GridUnitType.Star) });
                    // The rows have fixed heights rather than star or auto sizes, so the row
                    // height does not change with the text or images it holds.
                    grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(110) });
                    grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(88) });
                    grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(87) });

                    // Row background
                    global::Xamarin.Forms.Image background = new global::Xamarin.Forms.Image();
                    // The background is the grid's first child, so every later child is drawn on
                    // top of it.
                    global::Xamarin.Forms.Grid.SetColumn(background, 0);
                    global::Xamarin.Forms.Grid.SetRow(background, 0);
                    // A "." path with an explicit source binds to the source object itself, so the
                    // image shows the static Tourneyrowbg picture whatever the cell's
                    // BindingContext is; the same pattern is used for the cup, user and badge
                    // images.
                    background.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding(".", source: global::DalriRia.UtilityClasses.AnimationCLS.Tourneyrowbg));
                    global::Xamarin.Forms.Grid.SetRowSpan(background, 3);
                    global::Xamarin.Forms.Grid.SetColumnSpan(background, 5);
                    background.Aspect = global::Xamarin.Forms.Aspect.Fill;
                    background.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
                    background.VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
                    grid.Children.Add(background);

                    // Tournament name
                    global::Xamarin.Forms.Label nameLabel = new global::Xamarin.Forms.Label();
                    nameLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("TourName"));
                    nameLabel.FontSize = global::DalriRia.App.DefaultFontSize14;
                    // The text colour is not fixed but comes from the item's ColorCode through the
                    // TourneyNameColor converter; if FindResource finds no such key, the null cast
                    // succeeds and the binding simply has no converter.
                    nameLabel.SetBinding(global::Xamarin.Forms.Label.TextColorProperty, new global::Xamarin.Forms.Binding("ColorCode", converter: (global::Xamarin.Forms.IValueConverter)FindResource("TourneyNameColor")));
                    global::Xamarin.Forms.Grid.SetRow(nameLabel, 0);
                    global::Xamarin.Forms.Grid.SetColumn(nameLabel, 0);
                    // The name spans columns 0 and 1, which is 45% of the width, and tail
                    // truncation keeps a long name on one line within that space.
                    global::Xamarin.Forms.Grid.SetColumnSpan(nameLabel, 2);
                    nameLabel.LineBreakMode = global::Xamarin.Forms.LineBreakMode.TailTruncation;
                    nameLabel.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
                    nameLabel.Margin = new global::Xamarin.Forms.Thickness(30, 10, 0, 0);
                    grid.Children.Add(nameLabel);

                    // Tournament type badges
                    global::Xamarin.Forms.StackLayout badges = new global::Xamarin.Forms.StackLayout();
                    // The badges sit in a horizontal stack, so their order in Children is their
                    // order on screen, and a badge hidden through IsVisible takes no space,
                    // letting the next badge move left.
                    badges.Orientation = global::Xamarin.Forms.StackOrientation.Horizontal;
                    global::Xamarin.Forms.Grid.SetRow(badges, 1);
                    global::Xamarin.Forms.Grid.SetColumn(badges, 0);
                    global::Xamarin.Forms.Grid.SetColumnSpan(badges, 2);
                    badges.Margin = new global::Xamarin.Forms.Thickness(45, 0, 0, 0);

                    // The SNG badge is wider than the small badges and has a left margin of -35,
                    // so it overlaps the space before it; its visibility follows IsSTT.
                    badges.Children.Add(CreateFlagImage(global::DalriRia.UtilityClasses.AnimationCLS.Image_SNG, 130, 43, -35, "IsSTT"));

                    // Unlike the flag badges, this image has no visibility binding, and its
                    // picture comes from the item's ShowGameType property rather than from a fixed
                    // source.
                    global::Xamarin.Forms.Image gameTypeImage = new global::Xamarin.Forms.Image();
                    gameTypeImage.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding("ShowGameType"));
                    gameTypeImage.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
                    gameTypeImage.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
                    gameTypeImage.WidthRequest = 130;
                    gameTypeImage.HeightRequest = 43;
                    // Its margins match what CreateFlagImage would give for left -35, keeping it
                    // on the same raised line as the badges next to it.
                    gameTypeImage.Margin = new global::Xamarin.Forms.Thickness(-35, -10, 0, 10);
                    badges.Children.Add(gameTypeImage);

                    // The late-registration badge uses a -10 left margin to close up against the
                    // game-type image; the later badges use 0.
                    badges.Children.Add(CreateFlagImage(global::DalriRia.UtilityClasses.AnimationCLS.Image_LateReg, 36, 36, -10, "IsLateReg"));
                    badges.Children.Add(CreateFlagImage(global::DalriRia.UtilityClasses.AnimationCLS.Image_Private, 36, 36, 0, "IsPassword"));
                    badges.Children.Add(CreateFlagImage(global::DalriRia.UtilityClasses.AnimationCLS.Image_Turbo, 36, 36, 0, "IsTourbo"));
                    badges.Children.Add(CreateFlagImage(global::DalriRia.UtilityClasses.AnimationCLS.Image_Fast, 36, 36, 0, "IsFast"));
                    badges.Children.Add(CreateFlagImage(global::DalriRia.UtilityClasses.AnimationCLS.Image_Reentry, 36, 36, 0, "IsReEntry"));
                    badges.Children.Add(CreateFlagImage(global::DalriRia.UtilityClasses.AnimationCLS.Image_Bounty, 36, 36, 0, "IsBounty"));
                    badges.Children.Add(CreateFlagImage(global::DalriRia.UtilityClasses.AnimationCLS.Image_DoubleUp, 36, 36, 0, "IsDoubleUp"));
                    // The badge stack goes into row 1 across columns 0 and 1, directly under the
                    // tournament name.
                    grid.Children.Add(badges);

                    // Prize
                    global::Xamarin.Forms.Image cupImage = new global::Xamarin.Forms.Image();
                    global::Xamarin.Forms.Grid.SetColumn(cupImage, 2);
                    global::Xamarin.Forms.Grid.SetRow(cupImage, 0);
                    // The cup icon is fixed like the background and sits alone in column 2 of the
                    // top row, next to the prize amount.
                    cupImage.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding(".", source: global::DalriRia.UtilityClasses.AnimationCLS.Image_Cup));
                    cupImage.HeightRequest = 50;
                    cupImage.WidthRequest = 50;
                    cupImage.Margin = new global::Xamarin.Forms.Thickness(35, 0, 0, 0);
                    cupImage.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
                    cupImage.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
                    grid.Children.Add(cupImage);

                    global::Xamarin.Forms.Label winningLabel = new global::Xamarin.Forms.Label();
                    global::Xamarin.Forms.Grid.SetColumn(winningLabel, 3);
                    global::Xamarin.Forms.Grid.SetColumnSpan(winningLabel, 2);
                    global::Xamarin.Forms.Grid.SetRow(winningLabel, 0);
                    // The prize amount passes through CurrencyConverter, which receives the
                    // constant "JC" as its converter parameter; the label spans columns 3 and 4,
                    // so it fills the 46% of the width to the right of the cup.
                    winningLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("WinningAmt", converter: (global::Xamarin.Forms.IValueConverter)FindResource("CurrencyConverter"), converterParameter: "JC"));
                    winningLabel.FontSize = global::DalriRia.App.DefaultFontSize11;
                    winningLabel.TextColor = global::Xamarin.Forms.Color.White;
                    winningLabel.HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Start;
                    winningLabel.VerticalTextAlignment = global::Xamarin.Forms.TextAlignment.Center;
                    winningLabel.Margin = new global::Xamarin.Forms.Thickness(5, 0, 0, 0);
                    grid.Children.Add(winningLabel);

                    // Buy-in
                    global::Xamarin.Forms.Label lblBuyInPts = new global::Xamarin.Forms.Label();
                    ((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("lblBuyInPts", lblBuyInPts);
                    // StyleId is only filled in when nothing has set it, so an existing value is
                    // kept.
                    if (lblBuyInPts.StyleId == null) lblBuyInPts.StyleId = "lblBuyInPts";
                    global::Xamarin.Forms.Grid.SetColumn(lblBuyInPts, 3);
                    global::Xamarin.Forms.Grid.SetRow(lblBuyInPts, 1);
                    global::Xamarin.Forms.Grid.SetColumnSpan(lblBuyInPts, 2);
                    lblBuyInPts.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("BuyInPts"));
                    lblBuyInPts.FontSize = global::DalriRia.App.DefaultFontSize11;
                    lblBuyInPts.TextColor = global::Xamarin.Forms.Color.FromRgb(243, 243, 0);
                    lblBuyInPts.HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Start;
                    lblBuyInPts.VerticalTextAlignment = global::Xamarin.Forms.TextAlignment.Center;
                    // The 18-unit bottom margin lifts the buy-in text toward the top of row 1,
                    // under the prize amount.
                    lblBuyInPts.Margin = new global::Xamarin.Forms.Thickness(5, 0, 0, 18);
                    grid.Children.Add(lblBuyInPts);

                    // Players
                    global::Xamarin.Forms.Image userImage = new global::Xamarin.Forms.Image();
                    global::Xamarin.Forms.Grid.SetColumn(userImage, 0);
                    global::Xamarin.Forms.Grid.SetRow(userImage, 2);
                    userImage.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding(".", source: global::DalriRia.UtilityClasses.AnimationCLS.Image_User));
                    userImage.WidthRequest = 45;
                    // The user icon sits in column 0 of the bottom row, and the player count is
                    // placed in column 1 beside it.
                    userImage.HeightRequest = 47;
                    userImage.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
                    userImage.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
                    userImage.Margin = new global::Xamarin.Forms.Thickness(30, 0, 0, 10);
                    grid.Children.Add(userImage);

                    global::Xamarin.Forms.Label playersLabel = new global::Xamarin.Forms.Label();
                    global::Xamarin.Forms.Grid.SetColumn(playersLabel, 1);
                    global::Xamarin.Forms.Grid.SetRow(playersLabel, 2);
                    // Players is shown as bound, with no converter, so it appears exactly as the
                    // item's Players value turns into text.
                    playersLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("Players"));
                    playersLabel.FontSize = global::DalriRia.App.DefaultFontSize11;
                    playersLabel.TextColor = global::Xamarin.Forms.Color.White;
                    playersLabel.HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Start;
                    playersLabel.VerticalTextAlignment = global::Xamarin.Forms.TextAlignment.Center;
                    playersLabel.Margin = new global::Xamarin.Forms.Thickness(13, 0, 0, 10);
                    grid.Children.Add(playersLabel);

                    // Start time
                    global::Xamarin.Forms.Label startTimeLabel = new global::Xamarin.Forms.Label();
                    // The start-time label and the status label below both go in row 2, columns 3
                    // to 4, so they share one area and are told apart only by their IsVisible
                    // bindings.
                    global::Xamarin.Forms.Grid.SetColumn(startTimeLabel, 3);
                    global::Xamarin.Forms.Grid.SetColumnSpan(startTimeLabel, 2);
                    global::Xamarin.Forms.Grid.SetRow(startTimeLabel, 2);
                    // StartAndTime goes through UTCTimeConverter, and the label's visibility is
                    // IsSTT run through StartTimeVisibility, so whether it shows depends on that
                    // converter's output for the flag.
                    startTimeLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("StartAndTime", converter: (global::Xamarin.Forms.IValueConverter)FindResource("UTCTimeConverter")));
                    startTimeLabel.FontSize = global::DalriRia.App.DefaultFontSize11;
                    startTimeLabel.TextColor = global::Xamarin.Forms.Color.FromRgb(82, 162, 244);
                    startTimeLabel.HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Start;
                    startTimeLabel.VerticalTextAlignment = global::Xamarin.Forms.TextAlignment.Center;
                    startTimeLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsSTT", converter: (global::Xamarin.Forms.IValueConverter)FindResource("StartTimeVisibility")));
                    // NoWrap keeps the time on one line; text wider than the two columns is not
                    // wrapped onto a second line.
                    startTimeLabel.LineBreakMode = global::Xamarin.Forms.LineBreakMode.NoWrap;
                    startTimeLabel.Margin = new global::Xamarin.Forms.Thickness(1, 0, 0, 7);
                    grid.Children.Add(startTimeLabel);

                    // Status
                    global::Xamarin.Forms.Label statusLabel = new global::Xamarin.Forms.Label();
                    global::Xamarin.Forms.Grid.SetColumn(statusLabel, 3);
                    global::Xamarin.Forms.Grid.SetColumnSpan(statusLabel, 2);
                    global::Xamarin.Forms.Grid.SetRow(statusLabel, 2);
                    // Status text passes through HebrewTextConverter before display.
                    statusLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, new global::Xamarin.Forms.Binding("Status", converter: (global::Xamarin.Forms.IValueConverter)FindResource("HebrewTextConverter")));
                    statusLabel.FontSize = global::DalriRia.App.DefaultFontSize11;
                    statusLabel.TextColor = global::Xamarin.Forms.Color.FromRgb(82, 162, 244);
                    statusLabel.HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Start;
                    statusLabel.VerticalTextAlignment = global::Xamarin.Forms.TextAlignment.Center;
                    // The status label is visible exactly when IsSTT is true, with no converter
                    // between them.
                    statusLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding("IsSTT"));
                    statusLabel.LineBreakMode = global::Xamarin.Forms.LineBreakMode.NoWrap;
                    statusLabel.Margin = new global::Xamarin.Forms.Thickness(1, 0, 0, 7);
                    grid.Children.Add(statusLabel);

                    global::Xamarin.Forms.Image statusImage = new global::Xamarin.Forms.Image();
                    // The status image takes column 4 of the bottom row, which is also covered by
                    // the text labels spanning columns 3 and 4, and it is added after them, so it
                    // is drawn above them where they overlap.
                    global::Xamarin.Forms.Grid.SetColumn(statusImage, 4);
                    global::Xamarin.Forms.Grid.SetRow(statusImage, 2);
                    statusImage.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding("Status", converter: (global::Xamarin.Forms.IValueConverter)FindResource("InverseBoolConverter")));
                    statusImage.HeightRequest = 60;
                    statusImage.WidthRequest = 60;
                    statusImage.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center;
                    statusImage.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
                    statusImage.Margin = new global::Xamarin.Forms.Thickness(10, 0, 10, 10);
                    grid.Children.Add(statusImage);

                    // The grid becomes the cell's only view; the cell is returned without any
                    // BindingContext.
                    cell.View = grid;
                    return cell;
              }

              /// <summary>
              /// Builds one badge image with a fixed picture and a visibility bound by name to a
              /// property of the row's item; width, height and the left margin vary between badges,
              /// while the -10 top and 10 bottom margins shift every badge up by the same amount.
              /// </summary>
              private static global::Xamarin.Forms.Image CreateFlagImage(global::Xamarin.Forms.ImageSource source, double width, double height, double left, string visibilityPath)
              {
                    global::Xamarin.Forms.Image image = new global::Xamarin.Forms.Image();
                    // Binding "." to the given source shows that ImageSource itself instead of
                    // reading a property from the item.
                    image.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding(".", source: source));
                    image.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
                    image.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
                    image.WidthRequest = width;
                    image.HeightRequest = height;
                    image.Margin = new global::Xamarin.Forms.Thickness(left, -10, 0, 10);
                    // The path is resolved against the cell's BindingContext when one is set, so a
                    // property such as "IsLateReg" must exist on the item for the badge to show.
                    image.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.Binding(visibilityPath));
                    return image;
              }

              /// <summary>
              /// Returns the first value found under the key, checking each VisualElement in
              /// parentValues in order, then Application.Current; non-VisualElement entries are
              /// skipped, and an element without a match does not stop the search.
              /// </summary>
              private object FindResource(string key)
              {
                    // A null parentValues skips straight to the application lookup instead of
                    // throwing.
                    if (parentValues != null)
                    {
                          foreach (object parent in parentValues)
                          {
                                // The first match wins, so when the same key exists on more than
                                // one parent, the earliest one in parentValues is used.
                                if (parent is global::Xamarin.Forms.VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value))
                                      return value;
                          }
                    }
                    // Application.Current may be null, for example when no application has been
                    // created, so it is checked before its resources are read.
                    global::Xamarin.Forms.Application application = global::Xamarin.Forms.Application.Current;
                    if (application != null && application.Resources != null && application.Resources.TryGetValue(key, out object appValue))
                          return appValue;
                    // Null means the key was found nowhere, and the callers cast it directly to
                    // IValueConverter.
                    return null;
              }
        }
    }
}

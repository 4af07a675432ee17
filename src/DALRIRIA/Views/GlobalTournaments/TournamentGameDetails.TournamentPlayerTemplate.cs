/*
 * Builds in code the list cell that shows one tournament player: a NativeViewCell whose content is
 * a five-column, four-row grid holding an avatar and several labels bound to properties of the
 * item's binding context. LoadDataTemplate creates every view, places it in the grid, sets its
 * bindings and returns the finished cell as an object. The two converters it needs are looked up
 * by key through FindResource. That method searches the parentValues elements first and then the
 * application resources. Every view is created inside the call, so each call yields a separate
 * cell that shares no view with any other.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using DalriRia.NativeControls;
using DalriRia.UtilityClasses;

namespace DalriRia.Views.GlobalTournaments
{
    public partial class TournamentGameDetails : ContentPage, IDisposable
    {
        private sealed partial class TournamentPlayerTemplate
        {
            /// <summary>
            /// Each call builds a whole new view tree. A list can call it once per displayed row
            /// and get independent cells.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // These two values are reused by the secondary labels so they all share one color
                // and the same 5-unit leading margin.
                var secondaryTextColor = Color.FromHex("#ADAFAE");
                var labelMargin = new Thickness(5, 0, 0, 0);

                var avatarBackground = new Image();
                var profileImage = new NativeProfileImage();
                var playerLabel = new Label();
                var payoutLabel = new Label();
                var rankingLabel = new Label();
                var tableLabel = new Label();
                var chipsLabel = new Label();
                var bountyLabel = new Label();
                var grid = new Grid();
                var cell = new NativeViewCell();

                // The name scope is attached to the cell, so the name "BG_PlayerAvatar" is
                // registered within this cell only. The StyleId is set to the same name only when
                // nothing has set it yet.
                var nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);
                ((INameScope)nameScope).RegisterName("BG_PlayerAvatar", avatarBackground);
                if (avatarBackground.StyleId == null)
                {
                    avatarBackground.StyleId = "BG_PlayerAvatar";
                }

                grid.ColumnSpacing = 0;
                grid.RowSpacing = 0;
                grid.BackgroundColor = Color.FromHex("#212121");
                // A 4-unit gap above and below is applied through BiDi.MarginProperty and not
                // through Margin, and the padding is zero.
                grid.SetValue(BiDi.MarginProperty, new Thickness(0, 4, 0, 4));
                grid.Padding = new Thickness(0);
                // All five columns are star-sized and their weights add up to 100, so each weight
                // is a percentage of the cell width. On a 400-unit-wide cell, column 2 gets 38/100
                // × 400 = 152 units.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(38, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(44, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // The row heights come from AnimationCLS. The avatar spans all four rows, and the
                // labels fill rows 0 to 2.
                grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.RowHeight70PX });
                grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.RowHeight40PX });
                grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.RowHeight40PX });
                grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.RowHeight12PX });

                // The background and the profile image share column 1 and rows 0 to 3. The
                // background is added first, so the profile image is drawn on top of it.
                Grid.SetRow(avatarBackground, 0);
                Grid.SetRowSpan(avatarBackground, 4);
                Grid.SetColumn(avatarBackground, 1);
                avatarBackground.Source = ImageSource.FromFile("AvatarBg");
                avatarBackground.HorizontalOptions = LayoutOptions.CenterAndExpand;
                avatarBackground.VerticalOptions = LayoutOptions.CenterAndExpand;
                grid.Children.Add(avatarBackground);

                Grid.SetRow(profileImage, 0);
                Grid.SetRowSpan(profileImage, 4);
                Grid.SetColumn(profileImage, 1);
                // If FindResource finds no "SetProfileImage", the cast yields null and the binding
                // runs with no converter.
                profileImage.SetBinding(Image.SourceProperty, new Binding("ProfileImageURL", converter: (IValueConverter)FindResource("SetProfileImage")));
                grid.Children.Add(profileImage);

                Grid.SetRow(playerLabel, 0);
                Grid.SetColumn(playerLabel, 2);
                // The player name spans columns 2 and 3. NoWrap keeps it on a single line, and end
                // alignment places it at the bottom of the 70-pixel row.
                Grid.SetColumnSpan(playerLabel, 2);
                playerLabel.SetBinding(Label.TextProperty, new Binding("Players"));
                // The name's color is driven by the Chips value through the WinnerTextColor
                // converter, not by the name itself.
                playerLabel.SetBinding(Label.TextColorProperty, new Binding("Chips", converter: (IValueConverter)FindResource("WinnerTextColor")));
                playerLabel.HorizontalTextAlignment = TextAlignment.Start;
                playerLabel.VerticalTextAlignment = TextAlignment.End;
                playerLabel.FontSize = App.DefaultFontSize15;
                playerLabel.SetValue(BiDi.MarginProperty, labelMargin);
                playerLabel.LineBreakMode = LineBreakMode.NoWrap;
                grid.Children.Add(playerLabel);

                Grid.SetRow(payoutLabel, 0);
                Grid.SetColumn(payoutLabel, 3);
                // The format wraps the bound value, so a TicketPayout of 50 shows as "Payout :
                // 50".
                payoutLabel.SetBinding(Label.TextProperty, new Binding("TicketPayout", stringFormat: "Payout : {0}"));
                payoutLabel.TextColor = secondaryTextColor;
                payoutLabel.FontSize = App.DefaultFontSize11;
                payoutLabel.VerticalTextAlignment = TextAlignment.End;
                payoutLabel.SetValue(BiDi.MarginProperty, labelMargin);
                payoutLabel.HorizontalTextAlignment = TextAlignment.Start;
                grid.Children.Add(payoutLabel);

                Grid.SetRow(rankingLabel, 1);
                Grid.SetColumn(rankingLabel, 2);
                rankingLabel.SetBinding(Label.TextProperty, new Binding("Sr", stringFormat: "Ranking: {0}"));
                rankingLabel.TextColor = secondaryTextColor;
                rankingLabel.FontSize = App.DefaultFontSize11;
                rankingLabel.HorizontalTextAlignment = TextAlignment.Start;
                rankingLabel.VerticalTextAlignment = TextAlignment.Center;
                rankingLabel.SetValue(BiDi.MarginProperty, labelMargin);
                grid.Children.Add(rankingLabel);

                Grid.SetRow(tableLabel, 1);
                Grid.SetColumn(tableLabel, 3);
                tableLabel.SetBinding(Label.TextProperty, new Binding("ShowTableId", stringFormat: "Table ID : {0}"));
                tableLabel.TextColor = secondaryTextColor;
                tableLabel.FontSize = App.DefaultFontSize11;
                tableLabel.HorizontalTextAlignment = TextAlignment.Start;
                tableLabel.VerticalTextAlignment = TextAlignment.Center;
                tableLabel.SetValue(BiDi.MarginProperty, labelMargin);
                grid.Children.Add(tableLabel);

                Grid.SetRow(chipsLabel, 2);
                Grid.SetColumn(chipsLabel, 2);
                // No horizontal alignment is set here, so this label keeps the Label default,
                // unlike its neighbours.
                chipsLabel.SetBinding(Label.TextProperty, new Binding("Chips", stringFormat: "Chips: {0}"));
                chipsLabel.TextColor = secondaryTextColor;
                chipsLabel.FontSize = App.DefaultFontSize11;
                chipsLabel.VerticalTextAlignment = TextAlignment.Center;
                chipsLabel.SetValue(BiDi.MarginProperty, labelMargin);
                grid.Children.Add(chipsLabel);

                Grid.SetRow(bountyLabel, 2);
                Grid.SetColumn(bountyLabel, 3);
                bountyLabel.SetBinding(Label.TextProperty, new Binding("Bounty", stringFormat: "Bounty: {0}"));
                bountyLabel.TextColor = secondaryTextColor;
                bountyLabel.FontSize = App.DefaultFontSize11;
                bountyLabel.HorizontalTextAlignment = TextAlignment.Start;
                bountyLabel.VerticalTextAlignment = TextAlignment.Center;
                bountyLabel.SetValue(BiDi.MarginProperty, labelMargin);
                // Visibility follows IsBounty. When it is false, row 2 of column 3 shows nothing.
                bountyLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBounty"));
                grid.Children.Add(bountyLabel);

                // The grid becomes the cell's only view, and the cell is returned as an untyped
                // object.
                cell.View = grid;
                return cell;
            }

            /// <summary>
            /// Looks up a resource by key. The first match wins, so an entry in an earlier
            /// parentValues element hides the same key further down the list and in the
            /// application.
            /// </summary>
            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        // Entries that are not VisualElements, or that have no Resources, are
                        // skipped rather than ending the search.
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        {
                            return value;
                        }
                    }
                }
                // This is the fallback once no parent element holds the key. The method returns
                // null when Application.Current is null or the key is found nowhere.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                {
                    return appValue;
                }
                return null;
            }
        }
    }
}

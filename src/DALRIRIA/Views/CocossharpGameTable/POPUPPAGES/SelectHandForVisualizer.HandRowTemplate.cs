/*
 * Builds, in code, the row shown for each hand in this popup's list: a ViewCell whose one-row grid
 * holds the hand id, the winner's name, the pot and up to seven card images. Every control is
 * bound by property name (HandID, WinnerName, PotValue, WinnerCards), so the cell shows whatever
 * item the list gives it. The card images all read WinnerCards through app-wide converters and
 * pass their own position as the parameter. The nested template needs its root popup set before
 * LoadDataTemplate runs, because each new cell's Appearing event is wired to that popup's handler.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using DalriRia.StateObjects;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class SelectHandForVisualizer : PopupPage
    {
        /// <summary>
        /// The game type chosen, as the local table keeps it
        /// </summary>
        public class GameType
        {
            public int GameTypeValue { get; set; }
            public string GameTypeName { get; set; }
        }

        /// <summary>
        /// A hand row appears: nothing to load, the rows come whole from the search
        /// </summary>
        private void Cell_OnAppearing(object sender, System.EventArgs e)
        {
        }

        private sealed partial class HandRowTemplate
        {
            /// <summary>
            /// The owning popup. LoadDataTemplate dereferences it to subscribe each cell's
            /// Appearing event, so it must be assigned before the first call or that call throws
            /// NullReferenceException.
            /// </summary>
            internal SelectHandForVisualizer root;

            /// <summary>
            /// Creates a new cell with its own controls on every call and caches nothing, so rows
            /// never share views and each row's bindings resolve against its own BindingContext.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();

                // With zero spacing the four columns touch. The star widths 20, 25, 20 and 42
                // split the row in proportion to their sum of 107: the id column gets 20/107,
                // about 19% of the width, and the cards column gets 42/107, about 39%.
                var grid = new Grid { ColumnSpacing = 0d, RowSpacing = 0d };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(42, GridUnitType.Star) });
                // A single row whose height comes from AnimationCLS, which is why every child
                // below is placed in row 0.
                grid.RowDefinitions.Add(new RowDefinition { Height = AnimationCLS.RowHeight40PX });

                var handIDLabel = new Label { TextColor = Color.White, };
                Grid.SetRow(handIDLabel, 0);
                Grid.SetColumn(handIDLabel, 0);
                // The binding has a path only, so HandID is shown through its default string
                // conversion. NoWrap keeps a long value on one line instead of growing the row.
                handIDLabel.SetBinding(Label.TextProperty, "HandID");
                handIDLabel.FontSize = App.DefaultFontSize12;
                handIDLabel.HorizontalTextAlignment = TextAlignment.Start;
                handIDLabel.VerticalTextAlignment = TextAlignment.Center;
                // Only the first column has a 4-unit left inset, which keeps the id off the cell's
                // edge. The other labels keep just the 2-unit gap on their right.
                handIDLabel.Margin = new Thickness(4, 0, 2, 0);
                handIDLabel.LineBreakMode = LineBreakMode.NoWrap;
                grid.Children.Add(handIDLabel);

                var winnerNameLabel = new Label { TextColor = Color.White, };
                Grid.SetRow(winnerNameLabel, 0);
                Grid.SetColumn(winnerNameLabel, 1);
                winnerNameLabel.SetBinding(Label.TextProperty, "WinnerName");
                winnerNameLabel.FontSize = App.DefaultFontSize12;
                winnerNameLabel.HorizontalTextAlignment = TextAlignment.Start;
                winnerNameLabel.VerticalTextAlignment = TextAlignment.Center;
                winnerNameLabel.Margin = new Thickness(0, 0, 2, 0);
                winnerNameLabel.LineBreakMode = LineBreakMode.NoWrap;
                grid.Children.Add(winnerNameLabel);

                var winnerPotValueLabel = new Label { TextColor = Color.White, };
                Grid.SetRow(winnerPotValueLabel, 0);
                Grid.SetColumn(winnerPotValueLabel, 2);
                // The resource converter runs first and the format string is applied to its
                // result. A numeric result keeps at most two decimals (12.345 shows as "12.35",
                // 12.0 as "12"), and a string result passes through unchanged. The resource key is
                // looked up here, so it must exist whenever a cell is built.
                winnerPotValueLabel.SetBinding(Label.TextProperty, new Binding("PotValue", stringFormat: "{0:0.##}", converter: (IValueConverter)Application.Current.Resources["BigNumberToKMBConverter"]));
                winnerPotValueLabel.FontSize = App.DefaultFontSize12;
                // Right alignment lines pot amounts up on their last digit down the list.
                winnerPotValueLabel.HorizontalTextAlignment = TextAlignment.End;
                winnerPotValueLabel.VerticalTextAlignment = TextAlignment.Center;
                winnerPotValueLabel.Margin = new Thickness(0, 0, 2, 0);
                winnerPotValueLabel.LineBreakMode = LineBreakMode.NoWrap;
                grid.Children.Add(winnerPotValueLabel);

                // Holds the card images side by side, centred in the fourth column. At 13 units
                // per image plus 1 unit of spacing, seven visible cards request 7×13 + 6×1 = 97
                // units of width.
                var stack = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 1, FlowDirection = FlowDirection.MatchParent, HorizontalOptions = LayoutOptions.Center };
                Grid.SetRow(stack, 0);
                Grid.SetColumn(stack, 3);

                var image0 = new Image { HeightRequest = 28, WidthRequest = 13 };
                // Each image binds the whole WinnerCards value and passes its zero-based position
                // as a string, so the converter picks the picture for that position.
                image0.SetBinding(Image.SourceProperty, new Binding("WinnerCards", converter: (IValueConverter)Application.Current.Resources["HHFaceCards"], converterParameter: "0"));
                image0.VerticalOptions = LayoutOptions.Center;
                image0.HorizontalOptions = LayoutOptions.Center;
                stack.Children.Add(image0);
                var image1 = new Image { HeightRequest = 28, WidthRequest = 13 };
                image1.SetBinding(Image.SourceProperty, new Binding("WinnerCards", converter: (IValueConverter)Application.Current.Resources["HHFaceCards"], converterParameter: "1"));
                image1.VerticalOptions = LayoutOptions.Center;
                image1.HorizontalOptions = LayoutOptions.Center;
                stack.Children.Add(image1);
                var image2 = new Image { HeightRequest = 28, WidthRequest = 13 };
                image2.SetBinding(Image.SourceProperty, new Binding("WinnerCards", converter: (IValueConverter)Application.Current.Resources["HHFaceCards"], converterParameter: "2"));
                // From the third position on, a second binding with the same position drives
                // IsVisible, so surplus slots can be hidden for hands with fewer cards. Positions
                // "0" and "1" have no such binding and stay visible.
                image2.SetBinding(Image.IsVisibleProperty, new Binding("WinnerCards", converter: (IValueConverter)Application.Current.Resources["HHFaceCardsVisibility"], converterParameter: "2"));
                image2.VerticalOptions = LayoutOptions.Center;
                image2.HorizontalOptions = LayoutOptions.Center;
                stack.Children.Add(image2);
                var image3 = new Image { HeightRequest = 28, WidthRequest = 13 };
                image3.SetBinding(Image.SourceProperty, new Binding("WinnerCards", converter: (IValueConverter)Application.Current.Resources["HHFaceCards"], converterParameter: "3"));
                image3.SetBinding(Image.IsVisibleProperty, new Binding("WinnerCards", converter: (IValueConverter)Application.Current.Resources["HHFaceCardsVisibility"], converterParameter: "3"));
                image3.VerticalOptions = LayoutOptions.Center;
                image3.HorizontalOptions = LayoutOptions.Center;
                stack.Children.Add(image3);
                var image4 = new Image { HeightRequest = 28, WidthRequest = 13 };
                image4.SetBinding(Image.SourceProperty, new Binding("WinnerCards", converter: (IValueConverter)Application.Current.Resources["HHFaceCards"], converterParameter: "4"));
                image4.SetBinding(Image.IsVisibleProperty, new Binding("WinnerCards", converter: (IValueConverter)Application.Current.Resources["HHFaceCardsVisibility"], converterParameter: "4"));
                image4.VerticalOptions = LayoutOptions.Center;
                image4.HorizontalOptions = LayoutOptions.Center;
                stack.Children.Add(image4);
                var image5 = new Image { HeightRequest = 28, WidthRequest = 13 };
                image5.SetBinding(Image.SourceProperty, new Binding("WinnerCards", converter: (IValueConverter)Application.Current.Resources["HHFaceCards"], converterParameter: "5"));
                image5.SetBinding(Image.IsVisibleProperty, new Binding("WinnerCards", converter: (IValueConverter)Application.Current.Resources["HHFaceCardsVisibility"], converterParameter: "5"));
                image5.VerticalOptions = LayoutOptions.Center;
                image5.HorizontalOptions = LayoutOptions.Center;
                stack.Children.Add(image5);
                var image6 = new Image { HeightRequest = 28, WidthRequest = 13 };
                image6.SetBinding(Image.SourceProperty, new Binding("WinnerCards", converter: (IValueConverter)Application.Current.Resources["HHFaceCards"], converterParameter: "6"));
                image6.SetBinding(Image.IsVisibleProperty, new Binding("WinnerCards", converter: (IValueConverter)Application.Current.Resources["HHFaceCardsVisibility"], converterParameter: "6"));
                image6.VerticalOptions = LayoutOptions.Center;
                image6.HorizontalOptions = LayoutOptions.Center;
                stack.Children.Add(image6);
                grid.Children.Add(stack);

                // The subscription happens once per created cell, and this is the line that needs
                // root to be non-null.
                cell.Appearing += root.Cell_OnAppearing;

                // The grid is the cell's whole view. The cell is returned as object for the list's
                // data template to use.
                cell.View = grid;
                return cell;
            }
        }
    }
}

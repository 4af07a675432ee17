/*
 * Builds, in code, the cell used for each table in the tournament details list: a dark grid of ten
 * proportional columns and two rows, wrapped in a RippleViewCell. The badge image and the four
 * labels are created first so they can be bound to the row's item (IsPlayerSeated, TableID, Cnt,
 * TTChips, CurrentLevel) before being placed. The table picture, player icon, chip icon and arrow
 * are fixed images created inline. Children are placed with (left, right, top, bottom) spans,
 * where right and bottom are exclusive, so several views can share one cell and draw over each
 * other in the order they are added.
 */
using DalriRia.UtilityClasses;
using DalriRia.Models;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using DalriRia.NativeControls;
using Xamarin.Forms;

namespace DalriRia.Views.GlobalTournaments
{
    public partial class TournamentGameDetails : ContentPage
    {
        #region LoadDataTemplate

        /// <summary>
        /// Each call creates new controls and a new cell, so no view is shared between rows.
        /// </summary>
        private RippleViewCell LoadDataTemplate()
        {
            #region Grid Template Onload

            var imgRunningTourney = new Image()
            {
                Source = "RunningTurney",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest=AnimationCLS.Radiobtn1Width,
                HeightRequest=AnimationCLS.Radiobtn1Height
            };
            // IsVisible follows the item's IsPlayerSeated, so the badge appears in the top-right
            // of the table picture only on rows where that value is true.
            imgRunningTourney.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPlayerSeated"));

            // Placed in the same cell as the table picture, centred and lifted 5 units from the
            // bottom, so the id reads on top of the picture.
            var lblTableId = new Label()
            {
                FontSize=App.DefaultFontSize10,
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(3, 0, 0, 5)
            };
            lblTableId.SetBinding(Label.TextProperty, new Binding("TableID"));

            var lblCount = new Label()
            {
                FontSize=App.DefaultFontSize14,
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(4, 0, 0, 0)
            };
            // Spans columns 3 and 4 across both rows, so the count sits vertically centred beside
            // the player icon.
            lblCount.SetBinding(Label.TextProperty, new Binding("Cnt"));

            // The chips label (top row, shifted down 2) and the level label (bottom row, shifted
            // up 2) use opposite margins so that each moves toward the row boundary and the two
            // lines sit closer together.
            var lblChips = new Label()
            {
                FontSize=App.DefaultFontSize14,
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(4, 2, 0, -2),
                LineBreakMode=LineBreakMode.NoWrap
            };
            lblChips.SetBinding(Label.TextProperty, new Binding("TTChips"));

            var lblCurrentLevel = new Label()
            {
                FontSize=App.DefaultFontSize14,
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(4, -2, 0, 2),
                LineBreakMode=LineBreakMode.NoWrap
            };
            lblCurrentLevel.SetBinding(Label.TextProperty, new Binding("CurrentLevel"));

            // The column stars add up to 105 (2+25+5+8+8+5+25+20+5+2). The table column therefore
            // takes 25/105, about 24% of the width. The 2* columns at each end hold nothing and
            // act as side margins.
            var grid = new Grid()
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = new Thickness(0),
                BackgroundColor = Color.FromHex("#212121"),
                Margin = new Thickness(0, 4, 0, 4),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2*")},
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("25*")},
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5*")},
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("8*")},
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("8*")},
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5*")},
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("25*")},
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("20*")},
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5*")},
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2*")}
                },
                RowDefinitions =
                {
                    new RowDefinition {Height=AnimationCLS.RowHeight70PX},
                    new RowDefinition {Height=AnimationCLS.RowHeight70PX}
                },

                Children =
                {
                    {new Image()
                    {
                        // The table picture, the seated badge and the id label all span column 1
                        // over both rows. Because children are drawn in the order they are added,
                        // the badge and the id appear on top of the picture.
                        Source = "Tournamenttable",
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    }, 1, 2, 0, 2},
                    {imgRunningTourney, 1, 2, 0, 2},
                    {lblTableId, 1, 2, 0, 2},
                   {new Image()
                    {
                           Source = "ProfileTourney",
                           HeightRequest=AnimationCLS.TUserIconHeight,
                           WidthRequest=AnimationCLS.TUserIconWidth,
                           HorizontalOptions=LayoutOptions.StartAndExpand,
                           VerticalOptions=LayoutOptions.CenterAndExpand
                    }, 2, 3, 0, 2},
                    {lblCount, 3, 5, 0, 2},
                    {new Image()
                    {
                        // The two-number form places the chip icon at column 5, row 0 only. The
                        // chips label starts beside it at column 6, while the level label in row 1
                        // starts at column 5, under the icon.
                        Source = "chip",
                        HeightRequest = AnimationCLS.CommonIconHeight,
                        WidthRequest = AnimationCLS.CommonIconWidth,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Margin = new Thickness(0, 2, 0, -2)
                    }, 5, 0},
                    {lblChips, 6, 8, 0, 1},
                    {lblCurrentLevel, 5, 8, 1, 2},
                    {new Image()
                    {
                        // The arrow fills column 8 over both rows, the last column before the
                        // right margin.
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        Source = "IconrightArrow",
                        HeightRequest = AnimationCLS.RArrowHeight,
                        WidthRequest = AnimationCLS.RArrowWidth
                    }, 8, 9, 0, 2}
                }
            };

            #endregion

            // The finished grid becomes the view of a RippleViewCell, which is the cell type the
            // list receives.
            return new RippleViewCell
            {
                View = grid
            };
        }
        #endregion
    }
}

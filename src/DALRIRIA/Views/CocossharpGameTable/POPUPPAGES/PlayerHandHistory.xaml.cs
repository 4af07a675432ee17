/*
 * Builds, in code, the row layout for a popup that lists hand-history entries. The constructor
 * gives the repeater declared in XAML an item template. Its factory creates one grid per entry.
 * Row 0 of that grid shows the entry's status text, five card images, a strength label and an
 * amount, all bound to the entry's own properties. Row 1 holds a nested repeater bound to the
 * entry's GHH collection, and its own template lays out one line per item with the same kinds of
 * views at the same column indexes but different column weights. Each converter is looked up in
 * the application resources whenever a row is built, so those keys must already be registered.
 */
using System;
using Rg.Plugins.Popup.Pages;
using DalriRia.CustomControls;
using DalriRia.LanguageHelpers;
using DalriRia.Models;
using DalriRia.NativeControls;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerHandHistory : PopupPage, IDisposable
    {
        /// <summary>
        /// The template can only be assigned after InitializeComponent, because that call creates
        /// RepeaterViewHandHistory from the XAML; before it the field is still null.
        /// </summary>
        public PlayerHandHistory()
        {
            InitializeComponent();
            // This factory runs each time the repeater builds a view for an item, so every grid,
            // label and binding below is created anew per entry, and the bindings resolve against
            // that entry as binding context.
            RepeaterViewHandHistory.ItemTemplate = new DataTemplate(() =>
            {
                // Zero padding and spacing make the columns below touch, so the star weights alone
                // decide each view's position; the margin is 10 horizontally and 5 vertically.
                Grid grd = new Grid
                {
                    Padding = new Thickness(0),
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    Margin = new Thickness(10, 5)
                };
                // Both rows are Auto: row 0 grows to its tallest header view, such as a card image
                // of AnimationCLS.CardHeight, and row 1 grows to the full height of the nested
                // repeater.
                grd.RowDefinitions.Add(new RowDefinition() { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") });
                grd.RowDefinitions.Add(new RowDefinition() { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") });
                // The twelve weights 1, 24, 10, 10, 10, 1, 10, 1, 10, 12, 10, 1 add up to 100, so
                // each is a percentage of the width. Column 1 takes 24%, card columns 2 to 4 take
                // 10% each, the 1% columns 5 and 7 set the cards at 6 and 8 apart, columns 9 and
                // 10 take 12% and 10%, and columns 0 and 11 are 1% edges.
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1*") });
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("24*") });
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("10*") });
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("10*") });
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("10*") });
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1*") });
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("10*") });
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1*") });
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("10*") });
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("12*") });
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("10*") });
                // Every child below refers to these columns by index, so adding or removing a
                // definition shifts all of them, including spans such as the nested repeater's 11.
                grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1*") });

                // Placed in row 1 from column 1 with span 11, the nested repeater covers columns 1
                // to 11, which is 99% of the width, leaving only the left 1% edge empty.
                RepeaterView playersRepeater = new RepeaterView();
                playersRepeater.SetValue(Grid.RowProperty, 1);
                playersRepeater.SetValue(Grid.ColumnProperty, 1);
                playersRepeater.SetValue(Grid.ColumnSpanProperty, 11);
                // "GHH" is resolved against the outer entry, so each entry lists its own
                // collection, and the template below is applied to each item of that collection.
                playersRepeater.SetBinding(RepeaterView.ItemsSourceProperty, new Binding("GHH"));
                // NoOfColumns is given as the string "1" rather than a number, which is how
                // RepeaterView receives it here.
                playersRepeater.SetValue(RepeaterView.NoOfColumnsProperty, "1");
                playersRepeater.SetValue(VisualElement.IsVisibleProperty, true);
                // This inner factory runs once per GHH item; its bindings resolve against that
                // item, not against the outer entry.
                playersRepeater.ItemTemplate = new DataTemplate(() =>
                {
                    // No spacing is set on this grid, so the Xamarin.Forms default row and column
                    // spacing applies, unlike the outer grid, which sets both to zero.
                    Grid horzGrd=new Grid();
                    horzGrd.RowDefinitions.Add(new RowDefinition() { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") });
                    // The thirteen weights (1, 1.2, ten of 1.4, and 1) sum to 17.2, so column 1
                    // gets about 7% and each 1.4 column about 8.1% of the inner width. That width
                    // is itself only the outer columns 1 to 11, so inner column positions are not
                    // proportional to the outer ones even where indexes match.
                    horzGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1*") });
                    horzGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.2*") });
                    horzGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.4*") });
                    horzGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.4*") });
                    horzGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.4*") });
                    horzGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.4*") });
                    horzGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.4*") });
                    horzGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.4*") });
                    horzGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.4*") });
                    horzGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.4*") });
                    horzGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.4*") });
                    horzGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1.4*") });
                    horzGrd.ColumnDefinitions.Add(new ColumnDefinition() { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1*") });

                    // The background box is added first, so the labels and images added later draw
                    // on top of it. It spans columns 1 to 11, and its visibility comes from the
                    // HHHidePreflop converter applied to GameStatus with parameter "0".
                    BoxView boxlineHP = new BoxView();
                    boxlineHP.SetValue(Grid.RowProperty, 0);
                    boxlineHP.SetValue(Grid.ColumnProperty, 1);
                    boxlineHP.SetValue(Grid.ColumnSpanProperty, 11);
                    boxlineHP.SetValue(BackgroundColorProperty, Color.FromRgb(38, 38, 50));
                    boxlineHP.SetBinding(IsVisibleProperty, new Binding("GameStatus", 
                        BindingMode.Default, (IValueConverter)Application.Current.Resources["HHHidePreflop"], "0"));
                    horzGrd.Children.Add(boxlineHP);

                    // Spanning columns 1 to 3, the nickname shares cells with the first two card
                    // images in columns 2 and 3; it is pinned to the start with a 5-unit left
                    // margin.
                    Label lblNicknameHP = new Label();
                    lblNicknameHP.SetValue(Grid.RowProperty, 0);
                    lblNicknameHP.SetValue(Grid.ColumnProperty, 1);
                    lblNicknameHP.SetValue(Grid.ColumnSpanProperty, 3);
                    lblNicknameHP.SetBinding(Label.TextProperty, new Binding("Nickname"));
                    lblNicknameHP.SetValue(IsVisibleProperty, true);
                    lblNicknameHP.SetValue(View.HorizontalOptionsProperty, LayoutOptions.StartAndExpand);
                    lblNicknameHP.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                    lblNicknameHP.SetValue(Label.TextColorProperty, Color.White);
                    lblNicknameHP.SetValue(Label.FontSizeProperty, App.DefaultFontSize13);
                    lblNicknameHP.SetValue(View.MarginProperty, new Thickness(5,0,0,0));
                    horzGrd.Children.Add(lblNicknameHP);

                    // All five card images bind ActionValues through the same HHFaceCards
                    // converter and differ only in column and in the parameter, "0" to "4", so the
                    // converter's result for each parameter decides what each image shows.
                    Image img1 = new Image();
                    img1.SetValue(Grid.RowProperty, 0);
                    img1.SetValue(Grid.ColumnProperty, 2);
                    img1.SetValue(HeightRequestProperty, AnimationCLS.CardHeight);
                    img1.SetValue(WidthRequestProperty, AnimationCLS.CardWidth);
                    img1.SetBinding(Image.SourceProperty, new Binding("ActionValues",
                        BindingMode.Default, (IValueConverter)Application.Current.Resources["HHFaceCards"], "0"));
                    img1.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                    img1.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
                    horzGrd.Children.Add(img1);

                    Image img2 = new Image();
                    img2.SetValue(Grid.RowProperty, 0);
                    img2.SetValue(Grid.ColumnProperty, 3);
                    img2.SetValue(HeightRequestProperty, AnimationCLS.CardHeight);
                    img2.SetValue(WidthRequestProperty, AnimationCLS.CardWidth);
                    img2.SetBinding(Image.SourceProperty, new Binding("ActionValues",
                        BindingMode.Default, (IValueConverter)Application.Current.Resources["HHFaceCards"], "1"));
                    img2.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                    img2.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
                    horzGrd.Children.Add(img2);

                    Image img3 = new Image();
                    img3.SetValue(Grid.RowProperty, 0);
                    img3.SetValue(Grid.ColumnProperty, 4);
                    img3.SetValue(HeightRequestProperty, AnimationCLS.CardHeight);
                    img3.SetValue(WidthRequestProperty, AnimationCLS.CardWidth);
                    img3.SetBinding(Image.SourceProperty, new Binding("ActionValues",
                        BindingMode.Default, (IValueConverter)Application.Current.Resources["HHFaceCards"], "2"));
                    img3.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                    img3.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
                    horzGrd.Children.Add(img3);

                    // Images four and five sit in columns 6 and 8 and are start-aligned. Here
                    // columns 5 and 7 are full 1.4 columns with no image, so each gap is as wide
                    // as a card column.
                    Image img4 = new Image();
                    img4.SetValue(Grid.RowProperty, 0);
                    img4.SetValue(Grid.ColumnProperty, 6);
                    img4.SetValue(HeightRequestProperty, AnimationCLS.CardHeight);
                    img4.SetValue(WidthRequestProperty, AnimationCLS.CardWidth);
                    img4.SetBinding(Image.SourceProperty, new Binding("ActionValues",
                        BindingMode.Default, (IValueConverter)Application.Current.Resources["HHFaceCards"], "3"));
                    img4.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                    img4.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
                    horzGrd.Children.Add(img4);

                    Image img5 = new Image();
                    img5.SetValue(Grid.RowProperty, 0);
                    img5.SetValue(Grid.ColumnProperty, 8);
                    img5.SetValue(HeightRequestProperty, AnimationCLS.CardHeight);
                    img5.SetValue(WidthRequestProperty, AnimationCLS.CardWidth);
                    img5.SetBinding(Image.SourceProperty, new Binding("ActionValues",
                        BindingMode.Default, (IValueConverter)Application.Current.Resources["HHFaceCards"], "4"));
                    img5.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                    img5.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
                    horzGrd.Children.Add(img5);

                    // Spanning columns 3 to 8, this label lies over card images two to five. It is
                    // added after them, so it draws on top whenever both are visible. Its text
                    // comes from ActionType, while its visibility comes from the HHHandStrength
                    // converter applied to ActionValues without a parameter. CharacterWrap lets
                    // long text break anywhere inside the span.
                    Label lblHandStrengh = new Label();
                    lblHandStrengh.SetValue(Grid.RowProperty, 0);
                    lblHandStrengh.SetValue(Grid.ColumnProperty, 3);
                    lblHandStrengh.SetValue(Grid.ColumnSpanProperty, 6);
                    lblHandStrengh.SetBinding(Label.TextProperty, new Binding("ActionType"));
                    lblHandStrengh.SetBinding(IsVisibleProperty, new Binding("ActionValues", 
                        BindingMode.Default, (IValueConverter)Application.Current.Resources["HHHandStrength"]));
                    lblHandStrengh.SetValue(View.HorizontalOptionsProperty, LayoutOptions.StartAndExpand);
                    lblHandStrengh.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                    lblHandStrengh.SetValue(Label.TextColorProperty, Color.FromRgb(240,240,30));
                    lblHandStrengh.SetValue(Label.FontSizeProperty, App.DefaultFontSize10);
                    lblHandStrengh.SetValue(View.MarginProperty, new Thickness(5,0,0,0));
                    lblHandStrengh.SetValue(Label.LineBreakModeProperty, LineBreakMode.CharacterWrap);
                    horzGrd.Children.Add(lblHandStrengh);

                    // The format "{0:0.##}" prints at most two decimals and drops trailing zeros:
                    // 12.50 gives "12.5", 3 gives "3" and 2.456 gives "2.46". Visibility uses the
                    // same HHHidePreflop rule with "0" as the background box, so the amount and
                    // the box show or hide together.
                    Label lblBetValue = new Label();
                    lblBetValue.SetValue(Grid.RowProperty, 0);
                    lblBetValue.SetValue(Grid.ColumnProperty, 9);
                    lblBetValue.SetValue(Grid.ColumnSpanProperty, 2);
                    lblBetValue.SetBinding(Label.TextProperty, new Binding("ActionAmount", stringFormat: "{0:0.##}"));
                    lblBetValue.SetBinding(IsVisibleProperty, new Binding("GameStatus", 
                        BindingMode.Default, (IValueConverter)Application.Current.Resources["HHHidePreflop"], "0"));
                    lblBetValue.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                    lblBetValue.SetValue(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
                    lblBetValue.SetValue(Label.TextColorProperty, Color.White);
                    lblBetValue.SetValue(Label.FontSizeProperty, App.DefaultFontSize12);
                    lblBetValue.SetValue(View.MarginProperty, new Thickness(0,0,5,00));
                    horzGrd.Children.Add(lblBetValue);

                    // The finished grid becomes the View of a NativeViewCell, and that cell is
                    // what the inner factory hands back to the repeater for each item.
                    NativeViewCell horzView = new NativeViewCell();
                    horzView.View = horzGrd;

                    return horzView;
                });
                // The nested repeater is in row 1, so it never overlaps the row-0 header views
                // added after it.
                grd.Children.Add(playersRepeater);

                // This box mirrors the inner one: row 0, columns 1 to 11, the same colour and the
                // same HHHidePreflop rule. Because it is added before the header views, they draw
                // above it.
                BoxView boxline = new BoxView();
                boxline.SetValue(Grid.RowProperty, 0);
                boxline.SetValue(Grid.ColumnProperty, 1);
                boxline.SetValue(Grid.ColumnSpanProperty, 11);
                boxline.SetValue(BackgroundColorProperty, Color.FromRgb(38, 38, 50));
                boxline.SetBinding(IsVisibleProperty, new Binding("GameStatus",
                    BindingMode.Default, (IValueConverter)Application.Current.Resources["HHHidePreflop"], "0"));
                grd.Children.Add(boxline);

                // The status text passes GameStatus through the HHGameStatus converter. The span
                // of columns 1 to 3 covers 24% + 10% + 10% = 44% of the width, including card
                // columns 2 and 3.
                Label lblGameStatus = new Label();
                lblGameStatus.SetValue(Grid.RowProperty, 0);
                lblGameStatus.SetValue(Grid.ColumnProperty, 1);
                lblGameStatus.SetValue(Grid.ColumnSpanProperty, 3);
                lblGameStatus.SetBinding(Label.TextProperty, new Binding("GameStatus",
                    BindingMode.Default, (IValueConverter)Application.Current.Resources["HHGameStatus"]));
                lblGameStatus.SetValue(IsVisibleProperty, true);
                lblGameStatus.SetValue(View.HorizontalOptionsProperty, LayoutOptions.StartAndExpand);
                lblGameStatus.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                lblGameStatus.SetValue(Label.TextColorProperty, Color.White);
                lblGameStatus.SetValue(Label.FontSizeProperty, App.DefaultFontSize13);
                lblGameStatus.SetValue(View.MarginProperty, new Thickness(5, 0, 0, 0));
                grd.Children.Add(lblGameStatus);

                // The header card images repeat the inner bindings: columns 2, 3 and 4 (10% each)
                // are centred, and columns 6 and 8 are start-aligned after the 1% gap columns 5
                // and 7.
                Image img1HH = new Image();
                img1HH.SetValue(Grid.RowProperty, 0);
                img1HH.SetValue(Grid.ColumnProperty, 2);
                img1HH.SetValue(HeightRequestProperty, AnimationCLS.CardHeight);
                img1HH.SetValue(WidthRequestProperty, AnimationCLS.CardWidth);
                img1HH.SetBinding(Image.SourceProperty, new Binding("ActionValues",
                    BindingMode.Default, (IValueConverter)Application.Current.Resources["HHFaceCards"], "0"));
                img1HH.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                img1HH.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
                grd.Children.Add(img1HH);

                Image img2HH = new Image();
                img2HH.SetValue(Grid.RowProperty, 0);
                img2HH.SetValue(Grid.ColumnProperty, 3);
                img2HH.SetValue(HeightRequestProperty, AnimationCLS.CardHeight);
                img2HH.SetValue(WidthRequestProperty, AnimationCLS.CardWidth);
                img2HH.SetBinding(Image.SourceProperty, new Binding("ActionValues",
                    BindingMode.Default, (IValueConverter)Application.Current.Resources["HHFaceCards"], "1"));
                img2HH.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                img2HH.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
                grd.Children.Add(img2HH);

                Image img3HH = new Image();
                img3HH.SetValue(Grid.RowProperty, 0);
                img3HH.SetValue(Grid.ColumnProperty, 4);
                img3HH.SetValue(HeightRequestProperty, AnimationCLS.CardHeight);
                img3HH.SetValue(WidthRequestProperty, AnimationCLS.CardWidth);
                img3HH.SetBinding(Image.SourceProperty, new Binding("ActionValues",
                    BindingMode.Default, (IValueConverter)Application.Current.Resources["HHFaceCards"], "2"));
                img3HH.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                img3HH.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
                grd.Children.Add(img3HH);

                Image img4HH = new Image();
                img4HH.SetValue(Grid.RowProperty, 0);
                img4HH.SetValue(Grid.ColumnProperty, 6);
                img4HH.SetValue(HeightRequestProperty, AnimationCLS.CardHeight);
                img4HH.SetValue(WidthRequestProperty, AnimationCLS.CardWidth);
                img4HH.SetBinding(Image.SourceProperty, new Binding("ActionValues",
                    BindingMode.Default, (IValueConverter)Application.Current.Resources["HHFaceCards"], "3"));
                img4HH.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                img4HH.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
                grd.Children.Add(img4HH);

                Image img5HH = new Image();
                img5HH.SetValue(Grid.RowProperty, 0);
                img5HH.SetValue(Grid.ColumnProperty, 8);
                img5HH.SetValue(HeightRequestProperty, AnimationCLS.CardHeight);
                img5HH.SetValue(WidthRequestProperty, AnimationCLS.CardWidth);
                img5HH.SetBinding(Image.SourceProperty, new Binding("ActionValues",
                    BindingMode.Default, (IValueConverter)Application.Current.Resources["HHFaceCards"], "4"));
                img5HH.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                img5HH.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
                grd.Children.Add(img5HH);

                // Unlike the inner line, whose text comes from ActionType, this header label takes
                // both its text and its visibility from ActionValues, the latter through
                // HHHandStrength. Its span of columns 3 to 8 covers 10 + 10 + 1 + 10 + 1 + 10 =
                // 42% of the width.
                Label lblHandStrenghHH = new Label();
                lblHandStrenghHH.SetValue(Grid.RowProperty, 0);
                lblHandStrenghHH.SetValue(Grid.ColumnProperty, 3);
                lblHandStrenghHH.SetValue(Grid.ColumnSpanProperty, 6);
                lblHandStrenghHH.SetBinding(Label.TextProperty, new Binding("ActionValues"));
                lblHandStrenghHH.SetBinding(IsVisibleProperty, new Binding("ActionValues",
                    BindingMode.Default, (IValueConverter)Application.Current.Resources["HHHandStrength"]));
                lblHandStrenghHH.SetValue(View.HorizontalOptionsProperty, LayoutOptions.StartAndExpand);
                lblHandStrenghHH.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                lblHandStrenghHH.SetValue(Label.TextColorProperty, Color.FromRgb(240, 240, 30));
                lblHandStrenghHH.SetValue(Label.FontSizeProperty, App.DefaultFontSize10);
                lblHandStrenghHH.SetValue(View.MarginProperty, new Thickness(5, 0, 0, 0));
                lblHandStrenghHH.SetValue(Label.LineBreakModeProperty, LineBreakMode.CharacterWrap);
                grd.Children.Add(lblHandStrenghHH);

                // Columns 9 and 10 give the amount 22% of the width. It is pushed to the end with
                // a 5-unit right margin and uses the same two-decimal format as the inner line.
                Label lblBetValueHH = new Label();
                lblBetValueHH.SetValue(Grid.RowProperty, 0);
                lblBetValueHH.SetValue(Grid.ColumnProperty, 9);
                lblBetValueHH.SetValue(Grid.ColumnSpanProperty, 2);
                lblBetValueHH.SetBinding(Label.TextProperty, new Binding("ActionAmount", stringFormat: "{0:0.##}"));
                lblBetValueHH.SetValue(View.MarginProperty, new Thickness(0, 0, 5, 0));
                // The amount follows the same HHHidePreflop rule with "0" as the header box above,
                // so the two appear or hide together for each entry.
                lblBetValueHH.SetBinding(IsVisibleProperty, new Binding("GameStatus",
                    BindingMode.Default, (IValueConverter)Application.Current.Resources["HHHidePreflop"], "0"));
                lblBetValueHH.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                lblBetValueHH.SetValue(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
                lblBetValueHH.SetValue(Label.TextColorProperty, Color.White);
                lblBetValueHH.SetValue(Label.FontSizeProperty, App.DefaultFontSize12);
                grd.Children.Add(lblBetValueHH);

                // The outer grid, with its header row and nested repeater, is wrapped in a
                // NativeViewCell, which becomes the view the outer repeater shows for the entry.
                NativeViewCell fstView = new NativeViewCell();
                fstView.View = grd;

                return fstView;
            });
        }
    }
}

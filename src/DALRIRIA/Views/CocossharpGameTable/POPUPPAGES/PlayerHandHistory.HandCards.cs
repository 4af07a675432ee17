/*
 * Builds the hand-history row in code instead of XAML, and the constructor wires it in only on
 * Android. The constructor sets a PlayerHandHistoryModel as the binding context and hands the
 * LoadDataTemplate method to NativeGridOne.Source. Each call to LoadDataTemplate builds a new grid
 * and wraps it in a NativeViewCell. The grid holds a background, seven stacked hand cards, five
 * open cards and two bound labels. Both converters are looked up by key, first in the page's
 * resources and then in the application's.
 */
using System;
using System.Collections.ObjectModel;
using Rg.Plugins.Popup.Pages;
using DalriRia.BLL;
using DalriRia.NativeControls;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class PlayerHandHistory : PopupPage, IDisposable
    {
        /// <summary>
        /// Runs the parameterless constructor before anything else, then passes all five arguments
        /// straight into the model that every binding below reads from.
        /// </summary>
        public PlayerHandHistory(ObservableCollection<GameUser> list, ObservableCollection<long> PublicCards, ObservableCollection<HandHistoryLogs> dataSource, String HandNumber, bool IsSplitWin) : this()
        {
            this.BindingContext = new PlayerHandHistoryModel(list, PublicCards, dataSource, HandNumber, IsSplitWin);

            // The method itself is assigned, not its result, so the views are built whenever
            // NativeGridOne invokes it. On other platforms this constructor leaves Source
            // untouched.
            if (Device.RuntimePlatform == Device.Android)
                NativeGridOne.Source = LoadDataTemplate;
        }

        /// <summary>
        /// A key defined on the page shadows one of the same name at application level. If neither
        /// has it, the ResourceDictionary indexer throws KeyNotFoundException.
        /// </summary>
        object FindStaticResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// All seven hand cards share one grid cell and are separated only by TranslationX. That
        /// value is HHCurentHandGameID passed through the converter, with the card's position
        /// string as the parameter, so each card can get its own offset.
        /// </summary>
        Image CreateHandCard(string cardPath, IValueConverter positionConverter, string position)
        {
            var card = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = AnimationCLS.CardHeight,
                WidthRequest = AnimationCLS.CardWidth
            };
            card.SetBinding(Image.SourceProperty, cardPath);
            card.SetBinding(VisualElement.TranslationXProperty, new Binding("HHCurentHandGameID", BindingMode.Default, positionConverter, position));
            return card;
        }

        /// <summary>
        /// Unlike hand cards, whose Source binds the path directly, open cards route their value
        /// through the converter and sit centred in their own column.
        /// </summary>
        Image CreateOpenCard(string cardPath, IValueConverter cardConverter)
        {
            var card = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = AnimationCLS.CardHeight,
                WidthRequest = AnimationCLS.CardWidth
            };
            card.SetBinding(Image.SourceProperty, new Binding(cardPath, BindingMode.Default, cardConverter));
            return card;
        }

        /// <summary>
        /// Each call creates fresh views, so cells never share children. The bindings resolve
        /// against whatever binding context each cell receives.
        /// </summary>
        object LoadDataTemplate()
        {
            // A direct cast, so a resource under either key that is not an IValueConverter throws
            // InvalidCastException here.
            var cardPositionConverter = (IValueConverter)FindStaticResource("HHCardPOSX");
            var cardConverter = (IValueConverter)FindStaticResource("cardConverter");

            // The star widths add up to exactly 100 (2 + 18.2 + 18.2 + 4 + 5 × 11.12 + 2), so each
            // reads as a percentage: the hand-card area (columns 1–2) gets 36.4% and each
            // open-card column 11.12%. All content sits in row 0.
            var innergrid = new Grid
            {
                StyleId = "ClubGrid",
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("18.2*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("18.2*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("4*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("11.12*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("11.12*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("11.12*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("11.12*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("11.12*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2*") },

                },
                RowDefinitions =
                        {
                             new RowDefinition { Height = AnimationCLS.RowHeight300PX},
                             new RowDefinition { Height = AnimationCLS.RowHeight12PX},

                        }
            };

            // Children.Add takes left, right, top and bottom with right and bottom exclusive, so
            // 0, 10, 0, 1 spans every column of row 0. It is added first, so everything after
            // draws above it.
            innergrid.Children.Add(new Image
            {
                Source = "HandCardsBG",
                Aspect = Aspect.Fill,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            }, 0, 10, 0, 1);

            // Later children draw above earlier ones, and the order here is 1, 4, 2, 3, 5, 6, 7.
            // Wherever their offsets overlap, cards 2 and 3 therefore cover card 4.
            innergrid.Children.Add(CreateHandCard("MyCard1", cardPositionConverter, "1"), 1, 3, 0, 1);
            innergrid.Children.Add(CreateHandCard("MyCard4", cardPositionConverter, "4"), 1, 3, 0, 1);
            innergrid.Children.Add(CreateHandCard("MyCard2", cardPositionConverter, "2"), 1, 3, 0, 1);
            innergrid.Children.Add(CreateHandCard("MyCard3", cardPositionConverter, "3"), 1, 3, 0, 1);
            innergrid.Children.Add(CreateHandCard("MyCard5", cardPositionConverter, "5"), 1, 3, 0, 1);
            innergrid.Children.Add(CreateHandCard("MyCard6", cardPositionConverter, "6"), 1, 3, 0, 1);
            innergrid.Children.Add(CreateHandCard("MyCard7", cardPositionConverter, "7"), 1, 3, 0, 1);

            // Columns 4 to 8 each hold one open card. The narrow 4* column 3 leaves a gap after
            // the hand cards.
            innergrid.Children.Add(CreateOpenCard("OpenCard1", cardConverter), 4, 5, 0, 1);
            innergrid.Children.Add(CreateOpenCard("OpenCard2", cardConverter), 5, 6, 0, 1);
            innergrid.Children.Add(CreateOpenCard("OpenCard3", cardConverter), 6, 7, 0, 1);
            innergrid.Children.Add(CreateOpenCard("OpenCard4", cardConverter), 7, 8, 0, 1);
            innergrid.Children.Add(CreateOpenCard("OpenCard5", cardConverter), 8, 9, 0, 1);

            var handIdLabel = new Label
            {
                TextColor = Color.White,
                FontSize = App.DefaultFontSize8,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(10, 5, 0, 0)
            };
            // For a HandNumber of 1234 this shows "Hands ID: 1234", at the top left across the
            // full width.
            handIdLabel.SetBinding(Label.TextProperty, new Binding("HandNumber", stringFormat: "Hands ID: {0}"));
            innergrid.Children.Add(handIdLabel, 0, 10, 0, 1);

            var playerNameLabel = new Label
            {
                TextColor = Color.White,
                FontSize = App.DefaultFontSize8,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(10, 0, 0, 6)
            };
            playerNameLabel.SetBinding(Label.TextProperty, "PlayerName");
            // Spans only columns 0–5 at the bottom left, so a long name stays clear of the last
            // open-card columns.
            innergrid.Children.Add(playerNameLabel, 0, 6, 0, 1);

            innergrid.Children.Add(new Label
            {
                Text = "",
                TextColor = Color.White,
                FontSize = App.DefaultFontSize8,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 0, 5)
            }, 0, 10, 0, 1);
            innergrid.Children.Add(new Label
            {
                Text = "",
                TextColor = Color.FromHex("#F56360"),
                FontSize = App.DefaultFontSize8,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 10, 5)
            }, 0, 10, 0, 1);


            // Returned as object. The caller receives the cell, with the grid as its View.
            return new NativeViewCell
            {
                View = innergrid
            };

        }
    }
}

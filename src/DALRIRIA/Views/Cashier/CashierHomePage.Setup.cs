/*
 * Builds the cashier list shown on this page and the look of each of its rows. InitData creates
 * the list on its first call, binds it to the view model's items and refresh command, and places
 * it in gridCashier. Later calls and each OnAppearing only reset its refresh state and redraw it.
 * The nested template class builds one row as a grid of four bound labels over a separator,
 * finding converters in the page's resources first and then in the application's.
 */
using DalriRia.NativeControls;
using DalriRia.ViewModels.Cashier;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CashierHomePage : ContentPage
    {
        public CashierHomePage ()
		{
			InitializeComponent ();
		}

        /// <summary>
        /// Created once on the first InitData call and then kept, so later calls never add a second
        /// list to the grid.
        /// </summary>
        LocalCardListView lvCashier;
        bool isCashierPage;
        /// <summary>
        /// Sets isBusy for the duration. The view model's ItemsSource and RefreshCommand are bound
        /// only when the list is first created; on a later call, the view model passed in is not
        /// bound, and only the refresh reset below runs.
        /// </summary>
        public async void InitData(CashierViewModel cashierPageViewModel)
        {
            isBusy = true;

            
            if (lvCashier == null)
            {
                lvCashier = new LocalCardListView
                {
                    SeparatorColor = Color.Transparent,
                    SeparatorVisibility = SeparatorVisibility.None,
                    ItemsSource = cashierPageViewModel.ItemsSource,
                    ItemTemplate = inputDataTemplate,
                    BackgroundColor = Color.Transparent,
                    IsPullToRefreshEnabled = false,
                    CanRefresh = true,
                    UseYouTubeStyle = true,
                    AddMore = false,
                    RowHeight = 50,
                    HasUnevenRows = false
                };

                // With this strategy, cells are recycled per data template.
                lvCashier.CachingStrategy = ListViewCachingStrategy.RecycleElementAndDataTemplate;
                // Clearing the selection on every tap means no row stays highlighted.
                lvCashier.ItemTapped += (object sender, ItemTappedEventArgs e) => {
                    ((ListView)sender).SelectedItem = null;
                };

                // Pull-to-refresh is disabled above, so this command runs only if a refresh is
                // started some other way.
                lvCashier.RefreshCommand = cashierPageViewModel.RunGetCashierCommand;
               
                // Column 0, row 1 of gridCashier.
                gridCashier.Children.Add(lvCashier, 0, 1);
            }

            // Clears any refreshing indicator left on, then forces the rows to redraw and resumes
            // layout.
            lvCashier.IsRefreshing = false;
            lvCashier.EndRefresh();
            lvCashier.Refresh();
            lvCashier.ResumeLayout();
            isCashierPage = true;
            isBusy = false;
        }

        /// <summary>
        /// Repeats the InitData reset each time the page returns. It is skipped until InitData has
        /// created the list.
        /// </summary>
        protected override void OnAppearing()
        {
            if (lvCashier != null)
            {
                lvCashier.IsRefreshing = false;
                lvCashier.EndRefresh();
                lvCashier.Refresh();
                lvCashier.ResumeLayout();
            }
            base.OnAppearing();
        }

        private sealed class CashierItemTemplate
        {
            readonly CashierHomePage page;

            internal CashierItemTemplate(CashierHomePage page)
            {
                this.page = page;
            }

            /// <summary>
            /// Page resources are checked before application resources, so a page-level key wins.
            /// Returns null if neither has the key or if there is no current application.
            /// </summary>
            object FindResource(string key)
            {
                object value;
                if (page != null && page.Resources != null && page.Resources.TryGetValue(key, out value))
                    return value;
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                return null;
            }

            /// <summary>
            /// Three star columns share the width left after the fixed 60. With the default column
            /// spacing of 6, a 382-wide row has 378 inside its margins. Three gaps take 18 and the
            /// fixed column takes 60, leaving 300. Split 20:20:35, that gives 80, 80 and 140.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    Margin = new Thickness(2),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(60, GridUnitType.Absolute) },
                        new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(55, GridUnitType.Star) }
                    }
                };

                var typeLabel = new Label
                {
                    FontSize = 11,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetColumn(typeLabel, 0);
                typeLabel.SetBinding(Label.TextProperty, new Binding("TYPE"));
                grid.Children.Add(typeLabel);

                var amountLabel = new Label
                {
                    TextColor = Color.White,
                    FontSize = 11,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(amountLabel, 0);
                Grid.SetColumn(amountLabel, 1);
                // If the converter key is missing, the converter is null and the raw Amount value
                // is shown.
                amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", converter: FindResource("CurrencyConverter") as IValueConverter));
                grid.Children.Add(amountLabel);

                var dateLabel = new Label
                {
                    FontSize = 10,
                    TextColor = Color.White,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetColumn(dateLabel, 2);
                // The converter runs before the format. The escaped colon keeps hours and minutes
                // literal, and hh with tt gives a 12-hour clock with AM/PM.
                dateLabel.SetBinding(Label.TextProperty, new Binding("DATE",
                    converter: FindResource("utcdateTimeToDateConverter") as IValueConverter,
                    stringFormat: "{0:MMM dd, yyyy - hh\\:mm tt}"));
                grid.Children.Add(dateLabel);

                var referenceLabel = new Label
                {
                    FontSize = 10,
                    TextColor = Color.White,
                    MaxLines = 3,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetColumn(referenceLabel, 3);
                referenceLabel.SetBinding(Label.TextProperty, new Binding("REFERENCE"));
                grid.Children.Add(referenceLabel);

                var separator = new BoxView
                {
                    HeightRequest = 1,
                    Opacity = 0.7,
                    BackgroundColor = Color.DarkSlateGray,
                    VerticalOptions = LayoutOptions.End
                };
                // Spans all four columns in the same row as the labels, and is pinned to its
                // bottom edge as a divider.
                Grid.SetColumnSpan(separator, 4);
                grid.Children.Add(separator);

                return grid;
            }
        }
    }
}

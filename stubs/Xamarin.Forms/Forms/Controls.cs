// Stand-in for Xamarin.Forms (not served here): entries, cells and list views, scroll views, web views and indicators, headless.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string oldTextValue, string newTextValue)
        {
            OldTextValue = oldTextValue;
            NewTextValue = newTextValue;
        }

        public string OldTextValue { get; }
        public string NewTextValue { get; }
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused)
        {
            VisualElement = visualElement;
            IsFocused = isFocused;
        }

        public VisualElement VisualElement { get; }
        public bool IsFocused { get; }
    }

    public class Entry : View
    {
        public static readonly BindableProperty TextProperty = Bp.Create<Entry, string>("Text", null, (b, o, n) => ((Entry)b).TextChanged?.Invoke(b, new TextChangedEventArgs((string)o, (string)n)), BindingMode.TwoWay);
        public static readonly BindableProperty PlaceholderProperty = Bp.Create<Entry, string>("Placeholder");
        public static readonly BindableProperty PlaceholderColorProperty = Bp.Create<Entry, Color>("PlaceholderColor");
        public static readonly BindableProperty TextColorProperty = Bp.Create<Entry, Color>("TextColor");
        public static readonly BindableProperty FontSizeProperty = Bp.Create<Entry, double>("FontSize", 14d);
        public static readonly BindableProperty IsPasswordProperty = Bp.Create<Entry, bool>("IsPassword");
        public static readonly BindableProperty CursorPositionProperty = Bp.Create<Entry, int>("CursorPosition");

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string Placeholder { get => (string)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public Color PlaceholderColor { get => (Color)GetValue(PlaceholderColorProperty); set => SetValue(PlaceholderColorProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public bool IsPassword { get => (bool)GetValue(IsPasswordProperty); set => SetValue(IsPasswordProperty, value); }
        public int CursorPosition { get => (int)GetValue(CursorPositionProperty); set => SetValue(CursorPositionProperty, value); }

        public event EventHandler<TextChangedEventArgs> TextChanged;
    }

    /// <summary>A row of a list. A visual element here so that a device tap on the row reaches its list.</summary>
    public abstract class Cell : VisualElement
    {
        public event EventHandler Appearing;
        public event EventHandler Tapped;

        internal void SendAppearing() => Appearing?.Invoke(this, EventArgs.Empty);

        internal override bool OnDeviceTap()
        {
            Tapped?.Invoke(this, EventArgs.Empty);
            (Parent as ListView)?.NotifyRowTapped(this);
            return Parent is ListView || Tapped != null;
        }
    }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        View view;

        public View View
        {
            get { return view; }
            set
            {
                OnChildRemoved(view);
                view = value;
                OnChildAdded(value);
            }
        }
    }

    public enum ListViewCachingStrategy
    {
        RetainElement,
        RecycleElement,
        RecycleElementAndDataTemplate
    }

    public enum SeparatorVisibility
    {
        Default,
        None
    }

    public enum ListViewSelectionMode
    {
        None,
        Single
    }

    /// <summary>A list follows its items source: its rows are made again now and on each change of the collection.</summary>
    internal static class ItemsSourceWatch
    {
        internal static void Follow(IEnumerable oldSource, IEnumerable newSource, NotifyCollectionChangedEventHandler changed, Action make)
        {
            if (oldSource is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= changed;
            if (newSource is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += changed;
            make();
        }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item)
        {
            Group = group;
            Item = item;
        }

        public object Group { get; }
        public object Item { get; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public object SelectedItem { get; }
    }

    /// <summary>Makes one cell per item of ItemsSource from ItemTemplate (or its selector), the item as the cell's BindingContext.</summary>
    public class ListView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = Bp.Create<ListView, IEnumerable>("ItemsSource", null, (b, o, n) => ((ListView)b).OnItemsSourceChanged((IEnumerable)o, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = Bp.Create<ListView, DataTemplate>("ItemTemplate", null, (b, o, n) => ((ListView)b).MakeCells());
        public static readonly BindableProperty SelectedItemProperty = Bp.Create<ListView, object>("SelectedItem", null, (b, o, n) => ((ListView)b).ItemSelected?.Invoke(b, new SelectedItemChangedEventArgs(n)), BindingMode.TwoWay);
        public static readonly BindableProperty SelectionModeProperty = Bp.Create<ListView, ListViewSelectionMode>("SelectionMode", ListViewSelectionMode.Single);
        public static readonly BindableProperty HasUnevenRowsProperty = Bp.Create<ListView, bool>("HasUnevenRows");
        public static readonly BindableProperty RowHeightProperty = Bp.Create<ListView, int>("RowHeight", -1);
        public static readonly BindableProperty SeparatorVisibilityProperty = Bp.Create<ListView, SeparatorVisibility>("SeparatorVisibility");
        public static readonly BindableProperty SeparatorColorProperty = Bp.Create<ListView, Color>("SeparatorColor");
        public static readonly BindableProperty IsPullToRefreshEnabledProperty = Bp.Create<ListView, bool>("IsPullToRefreshEnabled");
        public static readonly BindableProperty IsRefreshingProperty = Bp.Create<ListView, bool>("IsRefreshing", false, null, BindingMode.TwoWay);
        /// <summary>
        /// Nothing in this stub executes RefreshCommand or sets IsRefreshing to true, whereas in
        /// Xamarin.Forms a pull on the list does both.
        /// </summary>
        public static readonly BindableProperty RefreshCommandProperty = Bp.Create<ListView, ICommand>("RefreshCommand");
        readonly List<Cell> cells = new List<Cell>();

        public ListView()
        {
        }

        public ListView(ListViewCachingStrategy strategy)
        {
            // The strategy is only stored, and every row is made new from the template each time,
            // whereas Xamarin.Forms reuses cells under the recycling strategies.
            CachingStrategy = strategy;
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public ListViewSelectionMode SelectionMode { get => (ListViewSelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public bool HasUnevenRows { get => (bool)GetValue(HasUnevenRowsProperty); set => SetValue(HasUnevenRowsProperty, value); }
        public int RowHeight { get => (int)GetValue(RowHeightProperty); set => SetValue(RowHeightProperty, value); }
        public SeparatorVisibility SeparatorVisibility { get => (SeparatorVisibility)GetValue(SeparatorVisibilityProperty); set => SetValue(SeparatorVisibilityProperty, value); }
        public Color SeparatorColor { get => (Color)GetValue(SeparatorColorProperty); set => SetValue(SeparatorColorProperty, value); }
        public bool IsPullToRefreshEnabled { get => (bool)GetValue(IsPullToRefreshEnabledProperty); set => SetValue(IsPullToRefreshEnabledProperty, value); }
        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }
        public ICommand RefreshCommand { get => (ICommand)GetValue(RefreshCommandProperty); set => SetValue(RefreshCommandProperty, value); }
        public ListViewCachingStrategy CachingStrategy { get; set; }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        public void EndRefresh() => IsRefreshing = false;

        /// <summary>The device shows each row's view.</summary>
        internal override IEnumerable<Element> VisualChildren => cells.Select(c => c is ViewCell v ? v.View : (Element)c).Where(e => e != null);

        void OnItemsSourceChanged(IEnumerable oldSource, IEnumerable newSource) => ItemsSourceWatch.Follow(oldSource, newSource, OnCollectionChanged, MakeCells);

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => MakeCells();

        void MakeCells()
        {
            // Every collection change drops all rows and makes them again, so no cell outlives an
            // add or remove, unlike Xamarin.Forms, which keeps the cells of untouched items.
            foreach (var cell in cells)
                OnChildRemoved(cell);
            cells.Clear();
            // Without an ItemTemplate the list gets no rows here, whereas Xamarin.Forms shows each
            // item's ToString in a text cell.
            if (ItemsSource == null || ItemTemplate == null)
                return;
            foreach (var item in ItemsSource.Cast<object>().ToList())
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var cell = (Cell)template.CreateContent();
                cell.BindingContext = item;
                cells.Add(cell);
                OnChildAdded(cell);
                // Appearing is raised for each row as soon as it is made, not when it comes on
                // screen as in Xamarin.Forms.
                cell.SendAppearing();
            }
        }

        internal void NotifyRowTapped(Cell cell)
        {
            var item = cell.BindingContext;
            if (SelectionMode != ListViewSelectionMode.None)
                SelectedItem = item;
            // Group is always null here, as this stub has no grouping.
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item));
        }
    }

    public enum ScrollOrientation
    {
        Vertical,
        Horizontal
    }

    public class ScrollView : ContentView
    {
        public static readonly BindableProperty OrientationProperty = Bp.Create<ScrollView, ScrollOrientation>("Orientation");

        public ScrollOrientation Orientation { get => (ScrollOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
    }

    public class Frame : ContentView
    {
        public static readonly BindableProperty HasShadowProperty = Bp.Create<Frame, bool>("HasShadow", true);
        public static readonly BindableProperty CornerRadiusProperty = Bp.Create<Frame, float>("CornerRadius", -1f);

        public bool HasShadow { get => (bool)GetValue(HasShadowProperty); set => SetValue(HasShadowProperty, value); }
        public float CornerRadius { get => (float)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }

    public abstract class WebViewSource
    {
    }

    public class UrlWebViewSource : WebViewSource
    {
        public string Url { get; set; }
        public override string ToString() => Url;
    }

    public class HtmlWebViewSource : WebViewSource
    {
        public string Html { get; set; }
        public override string ToString() => "html";
    }

    /// <summary>The web page itself is not shown: the device shows the source's Url.</summary>
    public class WebView : View
    {
        public static readonly BindableProperty SourceProperty = Bp.Create<WebView, WebViewSource>("Source");

        public WebViewSource Source { get => (WebViewSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
    }

    public class ActivityIndicator : View
    {
        public static readonly BindableProperty IsRunningProperty = Bp.Create<ActivityIndicator, bool>("IsRunning");
        public static readonly BindableProperty ColorProperty = Bp.Create<ActivityIndicator, Color>("Color");

        public bool IsRunning { get => (bool)GetValue(IsRunningProperty); set => SetValue(IsRunningProperty, value); }
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
    }

    public class ProgressBar : View
    {
        public static readonly BindableProperty ProgressProperty = Bp.Create<ProgressBar, double>("Progress");
        public static readonly BindableProperty ProgressColorProperty = Bp.Create<ProgressBar, Color>("ProgressColor");

        /// <summary>
        /// Values outside 0..1 are stored as given here, whereas Xamarin.Forms clamps Progress to
        /// that range.
        /// </summary>
        public double Progress { get => (double)GetValue(ProgressProperty); set => SetValue(ProgressProperty, value); }
        public Color ProgressColor { get => (Color)GetValue(ProgressColorProperty); set => SetValue(ProgressColorProperty, value); }
    }
}

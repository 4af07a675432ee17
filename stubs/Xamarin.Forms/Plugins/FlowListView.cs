// Stand-in for DLToolkit.Forms.Controls.FlowListView (not served here): a list laid out in columns, one view per item
// from FlowColumnTemplate with the item as its BindingContext; a tap on an item's view raises FlowItemTapped.
// The text device names each item's view after the list (list.1, list.2, ...) so that it can be tapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowItemsSourceProperty = BindableProperty.Create("FlowItemsSource", typeof(IEnumerable), typeof(FlowListView), null, propertyChanged: (b, o, n) => ((FlowListView)b).OnSourceChanged((IEnumerable)o, (IEnumerable)n));
        public static readonly BindableProperty FlowColumnTemplateProperty = BindableProperty.Create("FlowColumnTemplate", typeof(DataTemplate), typeof(FlowListView), null, propertyChanged: (b, o, n) => ((FlowListView)b).MakeItems());
        public static readonly BindableProperty FlowColumnCountProperty = BindableProperty.Create("FlowColumnCount", typeof(int), typeof(FlowListView), 1);
        readonly List<FlowItem> items = new List<FlowItem>();

        public IEnumerable FlowItemsSource { get => (IEnumerable)GetValue(FlowItemsSourceProperty); set => SetValue(FlowItemsSourceProperty, value); }
        public DataTemplate FlowColumnTemplate { get => (DataTemplate)GetValue(FlowColumnTemplateProperty); set => SetValue(FlowColumnTemplateProperty, value); }
        public int FlowColumnCount { get => (int)GetValue(FlowColumnCountProperty); set => SetValue(FlowColumnCountProperty, value); }

        public event EventHandler<ItemTappedEventArgs> FlowItemTapped;

        /// <summary>No scrolling on the text device: every item is shown.</summary>
        public void FlowScrollTo(object item, ScrollToPosition position, bool animated)
        {
        }

        internal override IEnumerable<Element> VisualChildren => items;

        void OnSourceChanged(IEnumerable oldSource, IEnumerable newSource) => ItemsSourceWatch.Follow(oldSource, newSource, OnCollectionChanged, MakeItems);

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => MakeItems();

        void MakeItems()
        {
            foreach (var item in items)
                OnChildRemoved(item);
            items.Clear();
            if (FlowItemsSource == null || FlowColumnTemplate == null)
                return;
            foreach (var data in FlowItemsSource.Cast<object>().ToList())
            {
                var item = new FlowItem { Content = (View)FlowColumnTemplate.CreateContent(), BindingContext = data, StyleId = StyleId == null ? null : StyleId + "." + (items.Count + 1) };
                items.Add(item);
                OnChildAdded(item);
            }
        }

        sealed class FlowItem : ContentView
        {
            internal override bool OnDeviceTap()
            {
                base.OnDeviceTap();
                var list = (FlowListView)Parent;
                list.FlowItemTapped?.Invoke(list, new ItemTappedEventArgs(null, BindingContext));
                return true;
            }
        }
    }
}

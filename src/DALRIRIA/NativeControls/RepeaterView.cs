/*
 * Lays out one view per item of a bound collection in a grid, filling each row left to right,
 * NoOfColumns wide. A new source, template or column count, or any change event from an observable
 * source, rebuilds every child from scratch through MakeChildren. The view unsubscribes from the
 * old collection before it subscribes to the new one.
 */
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace DalriRia.NativeControls
{
    /// <summary>Makes one child per item of ItemsSource from ItemTemplate, the item as its BindingContext, NoOfColumns to a row.</summary>
    public class RepeaterView : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(RepeaterView), null, propertyChanged: OnItemsSourceChanged);
        public static readonly BindableProperty NoOfColumnsProperty = BindableProperty.Create("NoOfColumns", typeof(int), typeof(RepeaterView), 1, propertyChanged: (b, o, n) => ((RepeaterView)b).MakeChildren());
        /// <summary>
        /// ItemTemplate is a plain property backed by this field, not a bindable one, so a binding
        /// can't target it.
        /// </summary>
        DataTemplate itemTemplate;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int NoOfColumns { get => (int)GetValue(NoOfColumnsProperty); set => SetValue(NoOfColumnsProperty, value); }

        public DataTemplate ItemTemplate
        {
            get { return itemTemplate; }
            set
            {
                itemTemplate = value;
                MakeChildren();
            }
        }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (RepeaterView)bindable;
            // Detaching from the old collection keeps its events from rebuilding a view that no
            // longer shows it.
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= view.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += view.OnCollectionChanged;
            view.MakeChildren();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => MakeChildren();

        void MakeChildren()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;
            // A count of 0 or below falls back to one column, so the division and remainder below
            // never divide by zero.
            int columns = NoOfColumns > 0 ? NoOfColumns : 1;
            int index = 0;
            foreach (var item in ItemsSource)
            {
                var content = ItemTemplate.CreateContent();
                var cell = content as ViewCell;
                // A ViewCell template gives up its View, and clearing cell.View detaches that view
                // from the cell before the grid adopts it.
                var child = cell != null ? cell.View : (View)content;
                if (cell != null)
                    cell.View = null;
                child.BindingContext = item;
                // With 3 columns, item 4 goes to row 4 / 3 = 1 and column 4 % 3 = 1.
                SetRow(child, index / columns);
                SetColumn(child, index % columns);
                Children.Add(child);
                index++;
            }
        }
    }
}

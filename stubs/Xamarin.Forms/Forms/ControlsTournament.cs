// Stand-in for Xamarin.Forms (not served here): the picker and the grid's positioned Add, as the tournament pages use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
    public class Picker : View
    {
        public static readonly BindableProperty ItemsSourceProperty = Bp.Create<Picker, IList>("ItemsSource", null, (b, o, n) => ((Picker)b).SetItems((IList)n));
        /// <summary>
        /// SelectedIndex takes any int here; Xamarin.Forms clamps it to the range from -1 to the
        /// last item's index.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = Bp.Create<Picker, int>("SelectedIndex", -1, (b, o, n) => ((Picker)b).SelectedIndexChanged?.Invoke(b, EventArgs.Empty), BindingMode.TwoWay);
        public static readonly BindableProperty TitleProperty = Bp.Create<Picker, string>("Title");
        public static readonly BindableProperty TextColorProperty = Bp.Create<Picker, Color>("TextColor");

        public IList ItemsSource { get => (IList)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public IList<string> Items { get; } = new List<string>();
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }

        public event EventHandler SelectedIndexChanged;

        void SetItems(IList source)
        {
            Items.Clear();
            foreach (var item in (IEnumerable)source ?? new object[0])
                Items.Add(item?.ToString());
            SelectedIndex = -1;
        }
    }

    public static class GridChildrenExtensions
    {
        /// <summary>Grid children at a column and row.</summary>
        public static void Add(this IList<View> children, View view, int left, int top) => children.Add(view, left, left + 1, top, top + 1);

        /// <summary>Grid children spanning columns left..right and rows top..bottom.</summary>
        public static void Add(this IList<View> children, View view, int left, int right, int top, int bottom)
        {
            // No range checks here; Xamarin.Forms throws ArgumentOutOfRangeException for a
            // negative left or top, or when right or bottom is not past them.
            Grid.SetColumn(view, left);
            Grid.SetColumnSpan(view, right - left);
            Grid.SetRow(view, top);
            Grid.SetRowSpan(view, bottom - top);
            children.Add(view);
        }
    }
}

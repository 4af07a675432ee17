// Stand-in for Microcharts and Microcharts.Forms (not served here): a chart is its entries, not drawn; the text
// device shows a chart view's entries as its text.
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Microcharts
{
    public class ChartEntry
    {
        public ChartEntry(float value)
        {
            Value = value;
        }

        public float Value { get; }
        public string Label { get; set; }
        public string ValueLabel { get; set; }
    }

    public abstract class Chart
    {
        public IEnumerable<ChartEntry> Entries { get; set; }
    }

    public class LineChart : Chart
    {
    }
}

namespace Microcharts.Forms
{
    public class ChartView : View
    {
        public static readonly BindableProperty ChartProperty = BindableProperty.Create("Chart", typeof(Chart), typeof(ChartView), null);

        public Chart Chart { get => (Chart)GetValue(ChartProperty); set => SetValue(ChartProperty, value); }

        public string Text => Chart?.Entries == null ? null : string.Join("  ", Chart.Entries.Select(e => e.Label + " " + e.ValueLabel));
    }
}

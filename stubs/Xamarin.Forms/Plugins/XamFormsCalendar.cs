// Stand-in for the XamForms.Controls Calendar plug-in (not served here): the month of Today as one tappable label a day, headless.
using System;
using Xamarin.Forms;

namespace XamForms.Controls
{
    public class DateTimeEventArgs : EventArgs
    {
        public DateTime DateTime { get; set; }
    }

    /// <summary>Shows the days of the month of Today (each named yyyy-MM-dd); tapping one raises DateClicked with its date.</summary>
    public class Calendar : StackLayout
    {
        public static readonly BindableProperty TodayProperty = Bp.Create<Calendar, DateTime>("Today", DateTime.Today, (b, o, n) => ((Calendar)b).ShowMonth());
        DateTime minDate = DateTime.MinValue, maxDate = DateTime.MaxValue;

        public Calendar()
        {
            ShowMonth();
        }

        public DateTime Today { get => (DateTime)GetValue(TodayProperty); set => SetValue(TodayProperty, value); }
        public DateTime MinDate { get => minDate; set { minDate = value; ShowMonth(); } }
        public DateTime MaxDate { get => maxDate; set { maxDate = value; ShowMonth(); } }
        public System.Collections.Generic.List<DateTime> SelectedDates { get; set; }
        public bool DisableDatesLimitToMaxMinRange { get; set; }
        public string[] WeekdaysNames { get; set; }
        /// <summary>
        /// These are only stored: no arrow buttons are built and the month shown follows Today
        /// alone, while the real control has arrows to switch months.
        /// </summary>
        public bool ShowButtonsSwitchMonth { get; set; }
        public int SelectedMonth { get; set; }
        public int SelectedYear { get; set; }
        public string Language { get; set; }
        public Color DatesBackgroundColor { get; set; }
        public Color DatesTextColor { get; set; }
        public double DatesFontSize { get; set; }
        public Color DatesBackgroundColorOutsideMonth { get; set; }
        public Color DatesTextColorOutsideMonth { get; set; }
        public int BorderWidth { get; set; }
        public Color BorderColor { get; set; }
        public Color WeekdaysTextColor { get; set; }
        public Color WeekdaysBackgroundColor { get; set; }
        public double WeekdaysFontSize { get; set; }
        public Color TitleLabelTextColor { get; set; }
        public double TitleLabelFontSize { get; set; }
        public Color TitleLeftArrowTextColor { get; set; }
        public Color TitleRightArrowTextColor { get; set; }
        public double SelectedFontSize { get; set; }
        public int SelectedBorderWidth { get; set; }
        public Color SelectedBorderColor { get; set; }
        public Color SelectedTextColor { get; set; }
        public Color DisabledBackgroundColor { get; set; }
        public int DisabledBorderWidth { get; set; }
        public Color DisabledBorderColor { get; set; }
        public double DisabledFontSize { get; set; }
        public Color DisabledTextColor { get; set; }

        public event EventHandler<DateTimeEventArgs> DateClicked;

        /// <summary>
        /// Lists just the days of Today's month, one label each in a vertical stack, where the real
        /// calendar draws a grid of whole weeks that includes days from the adjacent months.
        /// </summary>
        void ShowMonth()
        {
            Children.Clear();
            var first = new DateTime(Today.Year, Today.Month, 1);
            Children.Add(new Label { Text = first.ToString("MMMM yyyy", System.Globalization.CultureInfo.InvariantCulture) });
            for (var day = first; day.Month == first.Month; day = day.AddDays(1))
            {
                var date = day;
                var label = new Label { Text = day.Day.ToString(), StyleId = day.ToString("yyyy-MM-dd"), IsEnabled = !DisableDatesLimitToMaxMinRange || (day >= MinDate && day <= MaxDate) };
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => DateClicked?.Invoke(this, new DateTimeEventArgs { DateTime = date });
                label.GestureRecognizers.Add(tap);
                Children.Add(label);
            }
        }
    }
}

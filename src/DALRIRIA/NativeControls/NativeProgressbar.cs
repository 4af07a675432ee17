/*
 * Turns two bound numbers into the 0-to-1 ratio that a ProgressBar draws, and recomputes it
 * whenever either one changes, so they can be set in any order.
 */
using Xamarin.Forms;

namespace DalriRia.NativeControls
{
    /// <summary>A progress bar filled to ProgressValue out of MaxValue.</summary>
    public class NativeProgressbar : ProgressBar
    {
        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create("MaxValue", typeof(double), typeof(NativeProgressbar), 0d, propertyChanged: (b, o, n) => ((NativeProgressbar)b).Fill());
        public static readonly BindableProperty ProgressValueProperty = BindableProperty.Create("ProgressValue", typeof(double), typeof(NativeProgressbar), 0d, propertyChanged: (b, o, n) => ((NativeProgressbar)b).Fill());

        public double MaxValue { get => (double)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }
        public double ProgressValue { get => (double)GetValue(ProgressValueProperty); set => SetValue(ProgressValueProperty, value); }

        void Fill()
        {
            // For example, 50 of 200 gives 0.25. A MaxValue of 0 or below gives 0 instead of
            // dividing, so an unset maximum shows an empty bar.
            Progress = MaxValue > 0 ? ProgressValue / MaxValue : 0;
        }
    }
}

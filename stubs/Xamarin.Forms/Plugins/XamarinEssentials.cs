// Stand-in for Xamarin.Essentials (not served here): the device's settings screen, headless.
using Xamarin.Forms.Platform;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        /// <summary>The phone opens the app's settings; the text device says so.</summary>
        public static void ShowSettingsUI() => TextDevice.Toast("(device) app settings opened");
    }

    public enum DeviceIdiom
    {
        Phone,
        Tablet
    }

    /// <summary>The text device is a phone.</summary>
    public static class DeviceInfo
    {
        /// <summary>
        /// Always Phone; Xamarin.Essentials reports the running device's idiom.
        /// </summary>
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
    }

    public struct ScreenMetrics
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }

    /// <summary>The screen in pixels, at the density of two pixels a unit.</summary>
    public static class DeviceDisplay
    {
        public static ScreenMetrics ScreenMetrics => new ScreenMetrics { Width = Xamarin.Forms.Device.ScreenWidth * 2, Height = Xamarin.Forms.Device.ScreenHeight * 2 };
    }
}

// Stand-in for Xamarin.Essentials (not served here): the device's settings screen, headless.
using Xamarin.Forms.Platform;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        /// <summary>The phone opens the app's settings; the text device says so.</summary>
        public static void ShowSettingsUI() => TextDevice.Toast("(device) app settings opened");
    }
}

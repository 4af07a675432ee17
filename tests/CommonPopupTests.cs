/*
 * Tests of the shared popups (logout, confirmation, close-application, gift, notification, GPS and
 * banner), plus the start-up checks of the app's version and maintenance flag. DeviceServices is
 * registered with DependencyService for the platform's services and counts calls to close the
 * application and to enable GPS. Most tests push a popup, tap through the text device, and check
 * the popup stack, the counters and the server's player record. UpdateAppVersionTests set the
 * server's answers before starting an app, because the popup they check is already open when the
 * app has started.
 */
using System.Linq;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.Views.CommanPages;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace DalriRia.Tests
{
    /// <summary>The platform's services as the host registers them, counting their calls.</summary>
    public class DeviceServices : ICloseApplication, IGPSPermission
    {
        /// <summary>
        /// Static because DependencyService creates its own instances; the counters are reset in
        /// each test's constructor.
        /// </summary>
        public static int Closed, GpsEnabled;
        public void closeApplication() => Closed++;
        public void EnableGPS() => GpsEnabled++;
    }

    public class CommonPopupTests : AppTest
    {
        public CommonPopupTests()
        {
            DependencyService.Register<ICloseApplication, DeviceServices>();
            DependencyService.Register<IGPSPermission, DeviceServices>();
            DeviceServices.Closed = DeviceServices.GpsEnabled = 0;
        }

        PopupPage Top => PopupNavigation.Instance.PopupStack.LastOrDefault();

        static string Url(PopupPage page, string name) => ((UrlWebViewSource)page.FindByName<WebView>(name).Source).Url;

        [Fact]
        public void KickedPushOpensTheLogoutPopupAndOkSignsOutAndCloses()
        {
            // The server pushes KICKED for the signed-in player and the popup shows the kick
            // message; a LogoutPopup built with LOGOUT, only read here, has a different body text.
            Server.Push("KICKED", "Dalia");
            Assert.True(Device.WaitFor(() => Top is LogoutPopup));
            Assert.Contains("Dalia, You are kicked by our administrator.", Device.Show());
            Assert.Equal("Logged in elsewhere", new LogoutPopup("LOGOUT").FindByName<Label>("lblLogoutBodyMsg").Text);

            Device.Execute("tap OK");

            // OK signs the player out on the server and closes the application once.
            Assert.True(Device.WaitFor(() => DeviceServices.Closed == 1));
            Assert.False((bool)Server.FindPlayer("Dalia")["LoggedIn"]);
        }

        [Fact]
        public void ConfirmationYesRaisesPopupCloseAndNoOnlyCloses()
        {
            int confirmed = 0;
            // Each answer pushes a fresh ConfirmationPage; both buttons close it, but only ImgYes
            // runs PopupClose, so the count goes from 0 to 1.
            void Answer(string button)
            {
                var page = new ConfirmationPage();
                page.PopupClose += () => { confirmed++; return System.Threading.Tasks.Task.CompletedTask; };
                PopupNavigation.Instance.PushAsync(page);
                Device.Execute("tap " + button);
                Assert.Null(Top);
            }

            Answer("ImgNo");
            Assert.Equal(0, confirmed);
            Answer("ImgYes");
            Assert.Equal(1, confirmed);
        }

        [Fact]
        public void BackOnTheMainPageAsksToCloseTheApplication()
        {
            // Back on the main page with no popup open asks first; No only closes the popup, while
            // Yes closes the application, the socket and the server session.
            Device.Execute("back");
            Assert.IsType<CloseApplicationPopup>(Top);
            Device.Execute("tap No");
            Assert.Null(Top);
            Assert.Equal(0, DeviceServices.Closed);

            Device.Execute("back");
            Device.Execute("tap Yes");

            Assert.True(Device.WaitFor(() => DeviceServices.Closed == 1));
            Assert.False(App.objMainUserViewModel.objAsyncSocketClient.Connected);
            Assert.False((bool)Server.FindPlayer("Dalia")["LoggedIn"]);
        }

        [Fact]
        public void GiftPopupShowsTheRewardsPageAfterTheBlackPage()
        {
            // The gift popup first shows an HTML source, then switches to the given URL and shows
            // the title in its header.
            PopupNavigation.Instance.PushAsync(new GiftPopup("Rewards", "http://127.0.0.1/app/rewards.asp"));
            Assert.IsType<HtmlWebViewSource>(Top.FindByName<WebView>("WV_AppGift").Source);

            Assert.True(Device.WaitFor(() => Top.FindByName<WebView>("WV_AppGift").Source is UrlWebViewSource));
            Assert.Equal("http://127.0.0.1/app/rewards.asp", Url(Top, "WV_AppGift"));
            Assert.Equal("Rewards", Top.FindByName<Label>("lblNotifiHeader").Text);
        }

        [Fact]
        public void NotificationPageShowsTheServersNoticesAndReportsItsClosing()
        {
            bool closed = false;
            var page = new NotificationBaners();
            page.PopupClose += () => closed = true;
            PopupNavigation.Instance.PushAsync(page);

            Assert.True(Device.WaitFor(() => page.FindByName<WebView>("WV_AppNotifications").Source is UrlWebViewSource));
            Assert.Equal(ModCommon.BaseURL + "/app/AppNotification.asp", Url(page, "WV_AppNotifications"));
            Device.Execute("tap ImgClosePopup");
            Assert.True(closed);
        }

        [Fact]
        public void GpsPopupAllowsOrRefusesTheLocationService()
        {
            string command = null;
            // With (false, true), ImgCancel raises OnGpsDisallowClicked with SITOUT and closes the
            // popup; with (false, false), ImgOK asks DeviceServices to enable GPS; with (true,
            // false), ImgPermissionCancel opens the app's settings, which the device reports as
            // text.
            var seated = new GPSPopup(false, true);
            seated.OnGpsDisallowClicked += c => command = c;
            PopupNavigation.Instance.PushAsync(seated);
            Device.Execute("tap ImgCancel");
            Assert.Equal("SITOUT", command);
            Assert.Null(Top);

            PopupNavigation.Instance.PushAsync(new GPSPopup(false, false));
            Device.Execute("tap ImgOK");
            Assert.Equal(1, DeviceServices.GpsEnabled);

            PopupNavigation.Instance.PushAsync(new GPSPopup(true, false));
            Assert.Contains("app settings opened", Device.Execute("tap ImgPermissionCancel"));
        }

        [Fact]
        public void BannerLoadsThePageOfItsPlace()
        {
            // The banner is never pushed; setting CallFrom alone makes it load a page whose
            // address contains its place in lower case.
            var banner = new AppBanners { CallFrom = "BottomBanner" };
            Assert.True(Device.WaitFor(() => ((banner.FindByName<WebView>("Browser").Source as UrlWebViewSource)?.Url ?? "").Contains("bottombanner")));
        }
    }

    /// <summary>
    /// Not an AppTest itself. Each test first sets the server's version and maintenance flag and
    /// only then starts the app through Start, whose Dispose puts both back.
    /// </summary>
    public class UpdateAppVersionTests
    {
        /// <summary>
        /// An empty subclass, needed only because AppTest is abstract.
        /// </summary>
        sealed class Start : AppTest
        {
        }

        static Start StartAgainst(string appVersion, bool maintenance)
        {
            // Locked like every other change to the server's Data.
            lock (AppTest.ServerData)
            {
                AppTest.ServerData["AppVersion"] = appVersion;
                AppTest.ServerData["IsMaintenance"] = maintenance;
            }
            DependencyService.Register<ICloseApplication, DeviceServices>();
            DeviceServices.Closed = 0;
            return new Start();
        }

        [Fact]
        public void AnOutOfDateAppOpensTheDownloadAndSignsOut()
        {
            using (var start = StartAgainst("9.9.9", false))
            {
                var popup = Assert.IsType<UpdateAppVersion>(PopupNavigation.Instance.PopupStack.Last());
                Assert.Equal("DalriRia has a new version,Please update it!", popup.FindByName<Label>("lblMessage").Text);

                // Update opens the app's download address on the device and then closes the
                // application.
                Assert.Contains("(device) opened " + ModCommon.UpdateURL + "/DalriRia.apk", start.Device.Execute("tap Update"));
                Assert.True(start.Device.WaitFor(() => DeviceServices.Closed == 1));
            }
        }

        [Fact]
        public void MaintenanceSignsOutAndCloses()
        {
            using (var start = StartAgainst("1.0.0", true))
            {
                Assert.Contains("DalriRia is under maintanance!", start.Device.Show());
                start.Device.Execute("tap OK");
                Assert.True(start.Device.WaitFor(() => DeviceServices.Closed == 1));
                // The first listed player has been signed out on the server.
                Assert.False((bool)AppTest.ServerData["Players"][0]["LoggedIn"]);
            }
        }
    }
}

/*
 * Builds the app-wide resources and static state, then shows the main tab page and signs the
 * stored player in. The constructor fills Resources with styles, templates and converters keyed by
 * name, then creates the data cache, the local database singleton and the main user view model
 * before it sets MainPage. OnStart uses that same view model to sign in with the credentials from
 * the settings. On success it broadcasts "LoadValuesAfterLogin" and then shows the running
 * tournaments; on failure it only logs. The static fields are shared by the whole program: screen
 * metrics, font sizes, the gateway service and the hand popup flags.
 */
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;
using DalriRia.LanguageHelpers;
using DalriRia.Services;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels;
using DalriRia.ViewModels.CommanPages;
using DalriRia.Views.Lobby;

namespace DalriRia
{
    public partial class App : Application
    {
        /// <summary>
        /// Null until an App is constructed; the constructor assigns it and OnStart relies on it
        /// for sign-in.
        /// </summary>
        public static MainUserViewModel objMainUserViewModel;

        public static TranslateExtension translateExtension = new TranslateExtension();

        /// <summary>
        /// Invariant culture, so formatting and parsing through it do not change with the device's
        /// regional settings.
        /// </summary>
        public static CultureInfo CustCultureInfo = CultureInfo.InvariantCulture;

        /// <summary>
        /// The screen in pixels and its density; sizes in code are pixels of the design, shown in dp
        /// </summary>
        public static double DisplayScreenWidth = DeviceDisplay.ScreenMetrics.Width;
        public static double DisplayScreenHeight = DeviceDisplay.ScreenMetrics.Height;
        public static double DSF = 2;
        public static double DisplayScaleX = 1;
        public static double DisplayScaleY = 1;
        public static double BarHeight = 0;
        /// <summary>
        /// Computed once when the type initializes, from the pixel width and the DSF of that
        /// moment; changing DSF later does not update it. For example, 1080 px / 2 = 540.
        /// </summary>
        public static double ScreenWidth = DeviceDisplay.ScreenMetrics.Width / DSF;

        public static double DefaultFontSize8 = 8;
        public static double DefaultFontSize10 = 10;
        public static double DefaultFontSize11 = 11;
        public static double DefaultFontSize12 = 12;
        public static double DefaultFontSize13 = 13;
        public static double DefaultFontSize14 = 14;
        public static double DefaultFontSize15 = 15;
        public static double DefaultFontSize16 = 16;
        public static double DefaultFontSize17 = 17;
        public static double DefaultFontSize18 = 18;
        public static double DefaultFontSize19 = 19;
        public static double DefaultFontSize20 = 20;
        public static double DefaultFontSize22 = 22;
        public static double DefaultFontSize25 = 25;

        public static bool IsHandHistoryOpen;
        public static bool IsHandVisualizeOpen;

        /// <summary>
        /// The server's hand statistics, server data kept once asked, and the local tables
        /// </summary>
        public static GatewayService InstGatewayService = new GatewayService();
        public static DataCache InstDataCache;
        public static DbSingleton DbSingletonStatic;

        /// <summary>
        /// Read anew on every access, so it follows a change of the language setting: "he" gives
        /// RightToLeft, and any other value gives LeftToRight.
        /// </summary>
        public static FlowDirection FlowDirection => Localization.Current.FlowDirection;

        /// <summary>
        /// Height and width conversions are the same: both divide by DSF alone and ignore
        /// DisplayScaleX/Y. With DSF 2, 300 px becomes 150 dp.
        /// </summary>
        public static double ConvertHeightPixelsToDp(float pixels)
        {
            return pixels / DSF;
        }

        public static double ConvertWidthPixelsToDp(float pixels)
        {
            return pixels / DSF;
        }

        public App()
        {
            // Resources are set before MainPage is created, so the pages it builds can find these
            // keys when they look them up.
            Resources = new ResourceDictionary
            {
                { "CommonLabelColor", new Style(typeof(Label)) { Setters = { new Setter { Property = Label.TextColorProperty, Value = Color.White } } } },
                { "SubmitButtonStyle", new Style(typeof(Label)) { Setters = { new Setter { Property = Label.TextColorProperty, Value = Color.White } } } },
                { "CommonEntryPlaceholder", new Style(typeof(Entry)) { Setters = { new Setter { Property = Entry.PlaceholderColorProperty, Value = Color.Gray }, new Setter { Property = Entry.TextColorProperty, Value = Color.White } } } },
                { "CommonPopupStyle", new Style(typeof(RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView)) { Setters = { new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#191919") }, new Setter { Property = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView.BorderColorProperty, Value = Color.FromHex("#303030") } } } },
                { "CashierCommonPopupStyle", new Style(typeof(RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView)) { Setters = { new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#191919") }, new Setter { Property = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView.BorderColorProperty, Value = Color.FromHex("#303030") } } } },
                { "NavigationBarPaymentGateway", new ControlTemplate(() => new ContentPresenter()) },
                { "NavigationBarTemplate", new ControlTemplate(() => new NavigationBar()) },
                { "CurrencyConverter", new CurrencyConverter() },
                { "DSFValueConvert", new DSFValueConverter() },
                { "BigNumberToKMBConverter", new BigNumberToKMBConverter() },
                { "HHFaceCards", new HandVisualizerWinCards() },
                { "HHFaceCardsVisibility", new HandVisualizerWinCardsVisibility() },
                { "HHHandStrength", new HHHandStrength() },
                { "HHGameStatus", new HHGameStatus() },
                { "HHHidePreflop", new HHHidePreflop() },
                { "HHPlayerPosition", new HHPlayerPosition() },
                { "HHPlayerAction", new HHPlayerAction() },
                { "HHWinnerTextColor", new HHWinnerTextColor() },
                { "HHCardPOSX", new HHCardPOSX() },
                { "cardConverter", new CardConverter() },
            };
            // These statics are reassigned here rather than in their initializers, so each new App
            // replaces the previous cache, database singleton and view model.
            InstDataCache = new DataCache();
            DbSingletonStatic = new DbSingleton();
            objMainUserViewModel = new MainUserViewModel();
            MainPage = new MainTabPage();
        }

        /// <summary>
        /// The login screen is not part of this code: the player named in the settings signs in
        /// </summary>
        protected override async void OnStart()
        {
            // Runs after the constructor, so objMainUserViewModel is already set; the await lets
            // OnStart return before sign-in completes.
            if (await objMainUserViewModel.SignIn(SettingsImplementationChanges.UserName, SettingsImplementationChanges.Password))
            {
                // Sent with this App as sender, so only subscribers registered for App and this
                // message name receive it; it goes out before the tournament popup is awaited.
                MessagingCenter.Send(this, "LoadValuesAfterLogin");
                await new CommonPagesViewModel().ShowRunningTourneys();
            }
            else
            {
                // A failed sign-in is only traced; MainPage stays shown without the data that
                // would load after login.
                ModCommon.TraceLog("Error App-OnStart sign-in failed for " + SettingsImplementationChanges.UserName);
            }
        }
    }
}

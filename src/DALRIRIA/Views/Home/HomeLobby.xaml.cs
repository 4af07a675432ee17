/*
 * Code-behind for the home lobby page, which sets up the banner web views, the menu panels, the
 * rewards popup and the navigation buttons. The constructor binds the view model and subscribes to
 * two app-wide messages. "LoadValuesAfterLogin" loads banners, reward details, notifications and
 * admin-message toasts, and "SetMenuOptionTabActive" toggles the menu. Play-money users get the
 * IPhoneMenuOption panel, while others get MenuOption; FrameTourn is always shown or hidden
 * together with whichever panel applies. Tap handlers share the IsClicked flag, so only one popup
 * or modal push runs at a time.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeLobby : ContentPage, IDisposable
    {
        /// <summary>
        /// Serves as the page's binding context and supplies the reward details fetched in
        /// GetRewardsDetails.
        /// </summary>
        ViewModels.Lobby.GameLobbyViewModel vm = new ViewModels.Lobby.GameLobbyViewModel();
        private MTTTables MTTListObj;
        private Animation RequestAnimation = new Animation();
        private bool IsClicked;
        /// <summary>
        /// Default rewards link and title, used by the gift popup until GetRewardsDetails replaces
        /// them with server values.
        /// </summary>
        private string RewardsURL = ModCommon.BaseURL + "/app/rewards.asp";
        private string RewardsTitle = "Rewards";
        /// <summary>
        /// Stays 0 until reward details load; OnGiftTap copies it into the stored gift version
        /// code.
        /// </summary>
        private int RewardsVersion;
        RewardDetails ObjRewardsData;

        private UrlWebViewSource TopBannerSource = new UrlWebViewSource();
        private UrlWebViewSource BottomBannerSource = new UrlWebViewSource();
        /// <summary>
        /// Holds a blank dark page that the top banner shows before its URL source is set.
        /// </summary>
        private HtmlWebViewSource htmlSource = new HtmlWebViewSource();

        private bool disposed;
        /// <summary>
        /// Wraps a zero pointer with ownsHandle set to false, so disposing it releases no
        /// operating-system handle.
        /// </summary>
        private SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);

        public HomeLobby()
        {
            htmlSource.Html = @"
                <!DOCTYPE html>
                <html>
                    <head>
                        <style>
                            body {
                                         Margin:0;padding:0;font-size:20; text-align:justify;
                                         background-color: #0A0A0A;
                            }
                        </style>
                    </head>
                    <body>
                    </body>
                </html>";
            // The binding context is set before InitializeComponent, so bindings created while
            // loading the XAML resolve against vm from the start.
            this.BindingContext = vm;
            InitializeComponent();
            // Takes the layout direction from the current localization, so right-to-left languages
            // mirror the page.
            FlowDirection = Localization.Current.FlowDirection;
            // Runs every time App sends this message after login; each step is wrapped so that one
            // failure is logged instead of escaping the messaging callback.
            MessagingCenter.Subscribe<App>(Application.Current, "LoadValuesAfterLogin", (sender) =>
            {
                try
                {
                    SetLeaderBoardPage();
                    // Rewards and notification popups are fetched only for users who are not
                    // play-money users.
                    if (!ModCommon.IsPlayMoneyUser)
                    {
                        GetRewardsDetails();
                        if (App.objMainUserViewModel.IsNotification)
                        {
                            ShowNotifications();
                        }
                    }
                    if (App.objMainUserViewModel != null)
                    {
                        // Routes admin messages raised by the user view model into a toast on this
                        // page.
                        App.objMainUserViewModel.DisplayAdminMessages += (message) =>
                        {
                            this.DisplayAdminMSG(message);
                        };
                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error HomePage MessagingCenter LoadValuesAfterLogin " + ex.Message);
                }
            });
            // Other pages can toggle the lobby menu through this message without holding a
            // reference to the page.
            MessagingCenter.Subscribe<App>(Application.Current, "SetMenuOptionTabActive", (sender) =>
            {
                Menuoption();
            });
        }

        private void ShowNotifications()
        {
            // The popup push is marshalled to the main thread because it changes the UI.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Views.CommanPages.NotificationBaners(), true);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error HomePage-ShowNotifications " + ex.Message);
                }
            });
        }
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Passing false hides the menu panel and FrameTourn each time the page appears, so
                // the menu never reopens already expanded.
                MenuOption_OnMenuClicked(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage-OnAppearing " + ex.Message);
            }
        }
        public async void SetLeaderBoardPage()
        {
            try
            {
                Encryption Obj_Encryption = new Encryption();
                string buffer_info = "name=" + App.objMainUserViewModel.UserEmail
                + "&id=" + App.objMainUserViewModel.SkinID.ToString();
                // The encrypted name/id string is computed here but is not used by the rest of
                // this method.
                string encrypmessage = Obj_Encryption.Encrypt(buffer_info);
                // The blank dark HTML is assigned first and then replaced by a URL source later in
                // the same call.
                CV_TopAdvertiseBanner.Source = htmlSource;
                // Play-money users load the "-ios" banner pages, and everyone else loads the
                // "-android" pages. Only the top banner view receives a source here.
                if (ModCommon.IsPlayMoneyUser)
                {
                    TopBannerSource.Url = ModCommon.BaseURL + "/APP/mobile/topbanner-ios.asp";
                    BottomBannerSource.Url = ModCommon.BaseURL + "/APP/mobile/topbanner-ios.asp";
                    CV_TopAdvertiseBanner.Source = TopBannerSource;
                }
                else
                {
                    TopBannerSource.Url = ModCommon.BaseURL + "/APP/mobile/topbanner-android.asp";
                    BottomBannerSource.Url = ModCommon.BaseURL + "/APP/mobile/bottombanner-android.asp";
                    CV_TopAdvertiseBanner.Source = TopBannerSource;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage SetLeaderBoardPage " + ex.Message);
            }
        }

        private async void OnOpenCashierTapped(object sender, EventArgs args)
        {
            try
            {
                // IsClicked is shared with OnBellTap and OnGiftTap, so repeated taps while a push
                // is still awaited are ignored. The flag clears only after the push completes.
                if (!IsClicked)
                {
                    IsClicked = true;
                    // The cashier is pushed only when no modal is open or the top modal is
                    // something other than CashierHomePage. For example, an empty stack leads to a
                    // push, while a stack whose last page is CashierHomePage leads to none.
                    if (Navigation.ModalStack.Count == 0 || (Navigation.ModalStack.Last().GetType() != typeof(Cashier.CashierHomePage)))
                    {
                        await Navigation.PushModalAsync(new Cashier.CashierHomePage("DEPOSIT"));
                    }
                    IsClicked = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage OnOpenCashierTapped " + ex.Message);
            }
        }
        private async void OnBellTap(object sender, EventArgs args)
        {
            try
            {
                if (!IsClicked)
                {
                    IsClicked = true;
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Views.CommanPages.NotificationBaners(), true);
                    IsClicked = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage OnBellTap " + ex.Message);
            }
        }
        private async void OnGiftTap(object sender, EventArgs args)
        {
            try
            {
                if (!IsClicked)
                {
                    IsClicked = true;
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Views.CommanPages.GiftPopup(RewardsTitle, RewardsURL), true);
                    IsClicked = false;
                    // Records the reward version after the popup has been pushed. If reward
                    // details never loaded, this stores 0.
                    SettingsImplementationChanges.GiftVersionCode = RewardsVersion;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage OnBellTap " + ex.Message);
            }
        }
        private void OnImageBGTap(object sender, EventArgs args)
        {
            try
            {
                // Tapping the background only ever closes the menu; it never opens it. The panel
                // checked depends on the user type, as in Menuoption.
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IPhoneMenuOption.IsVisible == true)
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                else
                {
                    if (MenuOption.IsVisible == true)
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage OnImageBGTap " + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the panel that matches the user type: a visible panel is hidden together with
        /// FrameTourn, and a hidden one is shown together with it.
        /// </summary>
        public void Menuoption()
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IPhoneMenuOption.IsVisible == true)
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                    else
                    {
                        IPhoneMenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                }
                else
                {
                    if (MenuOption.IsVisible == true)
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                    else
                    {
                        MenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage Menuoption " + ex.Message);
            }
        }
        /// <summary>
        /// HANDLE ITEM TAPPED
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item != null)
                {
                    // The item is cast to dynamic, so OpenTourneyLobby reads TourID and Password
                    // at run time from whatever type the list holds.
                    OpenTourneyLobby((dynamic)e.Item);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-Handle_ItemTapped " + ex.Message);
            }
        }
        //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++//
        //+++++++++++++     TOURNEY-LOBBY-PAGE-NAVIGATION     ++++++++++++++//
        //++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++//
        public async Task OpenTourneyLobby(dynamic TournamentData)
        {
            try
            {
                // The task returns as soon as the work is queued on the main thread, so callers do
                // not wait for the navigation. Errors from the push, or from a missing TourID or
                // Password member, are caught by the inner handler.
                Device.BeginInvokeOnMainThread(async () =>
                {
                try
                {
                    // Uses the same top-of-modal-stack check as the cashier handler, which
                    // prevents stacking two tournament detail pages.
                    if (Navigation.ModalStack.Count == 0 || (Navigation.ModalStack.Last().GetType() != typeof(GlobalTournaments.TournamentGameDetails)))
                    {
                        await Navigation.PushModalAsync(new GlobalTournaments.TournamentGameDetails(TournamentData.TourID, true, TournamentData.Password));
                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error HomeLobby-OpenTourneyLobby[INNER] " + ex.Message);
                }
            });

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby OpenTourneyLobby" + ex.Message + ex.StackTrace);
            }
        }


        void DisplayAdminMSG(string message)
        {
            // Marshals to the main thread, so the toast is shown there whichever thread raises
            // DisplayAdminMessages.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    CustomToast.ShortMessage(message);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error HomeLobby DisplayAdminMSG" + ex.Message + ex.StackTrace);
                }
            });
        }
        /// <summary>
        /// True shows the user-type panel together with FrameTourn, and false hides both.
        /// </summary>
        private void MenuOption_OnMenuClicked(bool IsClick)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IsClick == true)
                    {
                        IPhoneMenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;

                    }
                    else
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                else
                {
                    if (IsClick == true)
                    {
                        MenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;

                    }
                    else
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-MenuOption_OnMenuClicked " + ex.Message);
            }
        }

        public async void GetRewardsDetails()
        {
            try
            {
                // Awaits the view model's fetch. A null result leaves the default title, link and
                // version in place.
                ObjRewardsData = await vm.GetRewardDetails();
                if (ObjRewardsData != null)
                {
                    RewardsTitle = ObjRewardsData.Title;
                    RewardsURL = ObjRewardsData.PageLink;
                    // Title and link are assigned before the conversion, so if Version cannot be
                    // converted they keep their new values and the exception is logged.
                    RewardsVersion = Convert.ToInt32(ObjRewardsData.Version);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-GetRewardsDetails " + ex.Message);
            }
        }

        public void PlayNewGiftAnimation() { }

        internal Animation GiftAnimation()
        {
            return new Animation();
        }

        private void OnNickname_Tapped(object sender, EventArgs e)
        {
            try
            {
                // The flag is set before the profile page is created. The push is started without
                // being awaited, so navigation errors after this point do not reach this catch.
                App.objMainUserViewModel.isBackBtnVisible = true;
                this.Navigation.PushModalAsync(new DalriRia.Views.Profile.ProfilePage());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-OnNickname_Tapped " + ex.Message);
            }
        }

        async void Onbtn_cashgamesClick(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Each button shrinks to 60% and grows back over 100 ms per step, about 200 ms in
                // all, before its message is sent.
                await btncashgames.ScaleTo(0.6, 100);
                await btncashgames.ScaleTo(1, 100);
                MessagingCenter.Send<App>((App)Application.Current, "SETCASHGAMEPAGE");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(ex.Message);
            }
        }

        async void Onbtn_freerollsClick(System.Object sender, System.EventArgs e)
        {
            try
            {
                await btnfreerolls.ScaleTo(0.6, 100);
                await btnfreerolls.ScaleTo(1, 100);
                // Sends the same message as the tournaments button, so both buttons lead to the
                // same page.
                MessagingCenter.Send<App>((App)Application.Current, "SETTURNIESPAGE");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(ex.Message);
            }
        }

        async void Onbtn_cashierClick(System.Object sender, System.EventArgs e)
        {
            try
            {
                await btnCashier.ScaleTo(0.6, 100);
                await btnCashier.ScaleTo(1, 100);
                // Play-money users get a "coming soon" toast, and the method returns before the
                // back-button flag is set or the cashier message is sent.
                if (ModCommon.IsPlayMoneyUser)
                {
                    CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgComingSoon").ToString());
                    return;
                }
                App.objMainUserViewModel.isBackBtnVisible = true;
                MessagingCenter.Send<App>((App)Application.Current, "OpenCashierPage");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(ex.Message);
            }
        }

        async void Onbtn_TourniesClick(System.Object sender, System.EventArgs e)
        {
            try
            {
                await btnTournies.ScaleTo(0.6, 100);
                await btnTournies.ScaleTo(1, 100);
                MessagingCenter.Send<App>((App)Application.Current, "SETTURNIESPAGE");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(ex.Message);
            }
        }

        ~HomeLobby()
        {
            // The finalizer goes through the public Dispose, so the disposing argument is true on
            // this path as well.
            Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes any second call return at once. The handle is released only when
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                handle.Dispose();
            }
            disposed = true;
        }
    }
}

/*
 * A popup that asks the user to grant location permission or to turn on the device's location
 * service, with the mode fixed by the constructor. Allow turns GPS on through a platform service,
 * except on iOS. Declining in permission mode opens the app settings. Declining otherwise, or
 * closing, shows a toast and, for a seated player, raises OnGpsDisallowClicked with "SITOUT".
 * Every handler then pops the popup.
 */
using System;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TouchEffect;
using TouchEffect.EventArgs;
using DalriRia.LanguageHelpers;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.Views.ActionButton;
using Xamarin.Essentials;

namespace DalriRia.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GPSPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Raised only when a seated player declines or closes the location prompt; it is invoked
        /// without a null check, so a subscriber must be attached whenever isPlayerSited is true.
        /// </summary>
        public event GpsDisallowClickEvent OnGpsDisallowClicked;

        public bool iFromPermission;
        public bool isPlayerSited;
        public GPSPopup(bool iFromPermission, bool isPlayerSited)
        {
            InitializeComponent();
            this.iFromPermission = iFromPermission;
            this.isPlayerSited = isPlayerSited;

            // Exactly one body and button pair is visible, so the Allow and Don't Allow handlers
            // always match the text on screen.
            if (iFromPermission)
            {
                Permissionbutton.IsVisible = true;
                Permissonbody.IsVisible = true;
                Locationbody.IsVisible = false;
                Locationbutton.IsVisible = false;
            }
            else
            {
                Permissionbutton.IsVisible = false;
                Permissonbody.IsVisible = false;
                Locationbody.IsVisible = true;
                Locationbutton.IsVisible = true;
            }
        }

        private void AllowedEvent(object sender, EventArgs args)
        {
            IGPSPermission iPermission = DependencyService.Get<IGPSPermission>();
            // On iOS, Allow only closes the popup.
            if (Device.RuntimePlatform != Device.iOS)
            {
               
                iPermission.EnableGPS();
            }
            PopupNavigation.Instance.PopAsync(true);
        }

        private void DontAllowEvent(object sender, EventArgs args)
        {
            // In permission mode the "SITOUT" event and the toast are skipped; the user is sent to
            // settings instead.
            if (iFromPermission)
            {
                OpenAppSettings();
            }
            else
            {
                if (isPlayerSited)
                {
                    OnGpsDisallowClicked("SITOUT");
                }
                CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgNeedGPSService").ToString());
            }
            PopupNavigation.Instance.PopAsync(true);
        }


        private void OpenAppSettings()
        {
            // Any platform other than Android or iOS falls through and does nothing.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    AppInfo.ShowSettingsUI();
                    break;
                case Device.iOS:
                    AppInfo.ShowSettingsUI();
                    break;
            }
        }

        /// <summary>
        /// Same steps as the plain EventArgs overload below, wired to the touch view's completion
        /// event.
        /// </summary>
        void OnBtnClosePopup(TouchView sender, TouchCompletedEventArgs args)
        {
            if (isPlayerSited)
            {
                OnGpsDisallowClicked("SITOUT");
            }
            CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgNeedGPSService").ToString());
            PopupNavigation.Instance.PopAsync(true);
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            if (isPlayerSited)
            {
                OnGpsDisallowClicked("SITOUT");
            }
            CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgNeedGPSService").ToString());
            PopupNavigation.Instance.PopAsync(true);
        }


    }
}

/*
 * Serves a menu view with two actions that each run on the main thread and then raise
 * OnMenuClicked with false. Reloading chips sends a refill command and then a credit-info request
 * through the shared socket client, and shows a toast. Logging out pushes an animated
 * switch-account popup built with "LOGOUT". Failures are written to the trace log.
 */
using System;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.IPhone
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IPhoneMenuOption : ContentView
    {
        /// <summary>
        /// Raised with false once a handler has sent its commands or pushed its popup.
        /// </summary>
        public event Menu.GlobalMenunDelegate OnMenuClicked;

        public IPhoneMenuOption()
        {
            InitializeComponent();   
        }
        void OnReloadChipsClick(object sender, EventArgs args)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The command is tab-separated and newline-terminated: the keyword, the user's
                    // email, then the skin ID.
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("REFILLPLAYMONEY\t" + App.objMainUserViewModel.UserEmail
                      + "\t" + App.objMainUserViewModel.SkinID.ToString() + "\n"));
                    // Queued after the refill command, so the credit request is sent second.
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("CREDITINFO\n"));
                    CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgChipsReloadSucc").ToString());
                    OnMenuClicked(false);
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error IPhoneMenuOption OnDashboardClick" + ex.Message.ToString());
            }
        }
        void OnLogoutClick(object sender, EventArgs args)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Awaited so that OnMenuClicked fires only after the popup push has finished.
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Profile.SwitchAccountPopup("LOGOUT"), true);
                    OnMenuClicked(false);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error IPhoneMenuOption OnLogoutClick " + ex.Message.ToString());
                }
            });
        }
    }
}

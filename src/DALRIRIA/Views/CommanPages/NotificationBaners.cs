/*
 * Shows app notifications in a popup whose web view loads a page from the server. The constructor
 * binds a CommonPagesViewModel, applies the current localization flow direction and starts loading
 * without awaiting it. Loading first shows a dark blank HTML page, waits one second, then switches
 * to the remote page. Closing pops the popup, and disappearing raises PopupClose for any
 * subscriber.
 */
using DalriRia.LanguageHelpers;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.CommanPages;
using TouchEffect;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
namespace DalriRia.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationBaners : PopupPage
    {
        CommonPagesViewModel vm = new CommonPagesViewModel();
        public event PopupCloseEvent PopupClose;

        public NotificationBaners()
        {
            BindingContext = vm;
            InitializeComponent();
            FlowDirection = Xamarin.Forms.Localization.Current.FlowDirection;
            GetNotificationList();
        }
        /// <summary>
        /// The constructor does not await this method, so the page opens before the live URL is
        /// set; its exceptions are swallowed here.
        /// </summary>
        public async void GetNotificationList()
        {
            try
            {
                var liveSource = new UrlWebViewSource
                {
                    Url = ModCommon.BaseURL + "/app/AppNotification.asp"
                };

                // Dark placeholder shown during the one-second delay.
                WV_AppNotifications.Source = new HtmlWebViewSource { Html = "<html><body bgcolor=\"#0A0A0A\"></body></html>" };

                await Task.Delay(1000);

                WV_AppNotifications.Source = liveSource;
            }
            catch (Exception)
            {
               
            }
        }
        private void OnOK(VisualElement sender, TouchCompletedEventArgs args)
        {

        }
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // PopAsync is not awaited, so its failures are not caught here.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception)
            {
                
            }           
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled by this page.
            return false;
        }
        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
                PopupClose?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NotificationBaners OnDisappearing " + ex.Message);
            }
        }
    }
}

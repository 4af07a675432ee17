/*
 * Shows a deposit web page in a popup: the constructor builds a blank dark HTML source and a URL
 * source, then hands off to LoadContent. LoadContent shows the dark page for one second before
 * switching the web view to the live URL. That URL comes from WebUrl when CallFrom is
 * "DepositMoney"; otherwise CallFrom itself is used as the URL. Closing pops the top popup, and
 * disappearing clears the page content.
 */
using System;
using System.Threading.Tasks;
using DalriRia.UtilityClasses;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
namespace DalriRia.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DepositWebView : PopupPage
    {
        UrlWebViewSource liveSource;
        HtmlWebViewSource htmlSource;
        public bool IsPageOpen = false;
        public DepositWebView(string CallFrom, string WebUrl = "")
        {
            InitializeComponent();
            liveSource = new UrlWebViewSource();
            htmlSource = new HtmlWebViewSource();
            htmlSource.Html = @"<html><body bgcolor=""#0A0A0A""></body></html>";
            LoadContent(CallFrom, WebUrl);
        }

        /// <summary>
        /// This is async void, so callers cannot await it; its exceptions are caught and logged
        /// here rather than propagated.
        /// </summary>
        public async void LoadContent(string CallFrom, string WebUrl = "")
        {
            try
            {
                if (CallFrom == "DepositMoney")
                {
                    lblHeader.Text = "Deposit";
                    liveSource.Url = WebUrl;
                    // The dark placeholder fills the view for one second, then the live URL
                    // replaces it.
                    Browser.Source = htmlSource;
                    await Task.Delay(1000);
                    Browser.Source = liveSource;
                }
                else
                {
                    lblHeader.Text = "Deposit";
                    liveSource.Url = CallFrom;
                    Browser.Source = htmlSource;
                    await Task.Delay(1000);
                    Browser.Source = liveSource;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error  ProfileWebView LoadContent " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // PopAsync is called only when at least one popup is on the stack.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error  ProfileWebView OnBtnClosePopup " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled here, so default handling proceeds.
            return false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Content is set to null, so showing this same instance again would display nothing.
            Content = null;
            IsPageOpen = false;
        }
    }
}

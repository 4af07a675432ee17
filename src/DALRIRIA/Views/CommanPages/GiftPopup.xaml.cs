/*
 * Shows a popup whose web view opens a given link under a given title. The constructor starts
 * SetGiftLink without awaiting it: a dark placeholder page is shown first, and after one second
 * the link and the header text replace it. The close button removes this page from the popup
 * stack, and the page empties its content when it disappears.
 */
namespace DalriRia.Views.CommanPages
{
    using System;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Plugin.Settings;
    using DalriRia.UtilityClasses;
    using Rg.Plugins.Popup.Services;
    using Xamarin.Essentials;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GiftPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public GiftPopup(string Title, string Link)
        {
            InitializeComponent();
            // This is an async void call, so the constructor returns before the link loads, and
            // its errors are only logged inside the method.
            SetGiftLink(Title, Link);
            ModCommon.TraceLog("GiftPopup Shows");
        }
        public async void SetGiftLink(string Title, string Link)
        {
            try
            {
                UrlWebViewSource liveSource = new UrlWebViewSource();
                liveSource.Url = Link;
                HtmlWebViewSource BlackSource = new HtmlWebViewSource();
                BlackSource.Html = @"<html><body bgcolor=""#232122""></body></html>";
                WV_AppGift.Source = BlackSource;
                // The header stays unset until this delay ends.
                await Task.Delay(1000);
                WV_AppGift.Source = liveSource;
                lblNotifiHeader.Text = Title;
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error GiftPopup SetGiftLink " + ex.Message.ToString());
            }
        }
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // RemovePageAsync runs only when some popup is stacked, and it is not awaited.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.RemovePageAsync(this, true);
                }
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error GiftPopup OnBtnClosePopup " + ex.Message.ToString());
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // This returns false, so the back press is not marked as handled.
            return false;
        }
        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
                // This runs after the base handler, and it leaves the page with no content.
                base.Content = null;
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error GiftPopup OnDisappearing " + ex.Message.ToString());
            }
        }
    }
}

/*
 * Shows one web page inside a popup. The page is chosen by the string the constructor receives,
 * and the header text is set in Hebrew or English. Each case fills a reusable URL source. The
 * browser then shows a dark blank HTML page for about one second before it is pointed at that URL.
 * Closing the popup pops the navigation stack. When the page disappears, its content is dropped
 * and `IsPageOpen` is cleared.
 */
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileWebView : PopupPage
    {
        /// <summary>
        /// Holds the target address; every branch of `LoadContent` sets its `Url` before it is
        /// assigned to the browser.
        /// </summary>
        UrlWebViewSource liveSource;
        /// <summary>
        /// A blank page with a dark background, shown first in each branch before the live page.
        /// </summary>
        HtmlWebViewSource htmlSource;
        /// <summary>
        /// Cleared in `OnDisappearing`; nothing in this class sets it to true.
        /// </summary>
        public bool IsPageOpen;
        public ProfileWebView(string CallFrom)
        {
            InitializeComponent();
            FlowDirection = Localization.Current.FlowDirection;
            liveSource = new UrlWebViewSource();
            htmlSource = new HtmlWebViewSource();
            htmlSource.Html = "<html><body bgcolor=\"#0A0A0A\"></body></html>";
            // `LoadContent` is async void and not awaited, so the constructor returns while the
            // one-second delay is still pending; its errors are caught and logged inside it.
            LoadContent(CallFrom);
        }
        public async void LoadContent(string CallFrom)
        {
            try
            {
                // Keys are compared exactly and case-sensitively; any other value, null included,
                // falls through to the last branch.
                if (CallFrom == "PrivacyPolicy")
                {
                    if (SettingsImplementationChanges.Lang == "he")
                    {
                        lblHeader.Text = "מדיניות פרטיות";
                    }
                    else
                    {
                        lblHeader.Text = "Privacy Policy";
                    }
                    liveSource.Url = ModCommon.BaseURL + "/APP/privacy-policy.asp";
                    // Each branch repeats this order: blank HTML, a wait of 1000 ms, then the live
                    // URL, so the dark page is visible for about one second first.
                    Browser.Source = htmlSource;
                    await Task.Delay(1000);
                    Browser.Source = liveSource;
                }
                else if (CallFrom == "FairGaming")
                {
                    if (SettingsImplementationChanges.Lang == "he")
                    {
                        lblHeader.Text = "משחקים הוגנים";
                    }
                    else
                    {
                        lblHeader.Text = "Fair Gaming";
                    }
                    liveSource.Url = ModCommon.BaseURL + "/app/fair-gaming.asp";
                    Browser.Source = htmlSource;
                    await Task.Delay(1000);
                    Browser.Source = liveSource;
                }
                else if (CallFrom == "MyAccount")
                {
                    if (SettingsImplementationChanges.Lang == "he")
                    {
                        lblHeader.Text = "החשבון שלי";
                    }
                    else
                    {
                        lblHeader.Text = "My Account";
                    }
                    Encryption objE = new Encryption();
                    string data = App.objMainUserViewModel.UserEmail + "|" + App.objMainUserViewModel.Password + "|" + App.objMainUserViewModel.SkinID.ToString() + "|" + 0.ToString() + "|" + ModCommon.GetRandomString();
                    string encryptedData = objE.Encrypt(data);
                    // The encrypted text is appended unchanged as the `sid` query value.
                    liveSource.Url = ModCommon.BaseURL + "/myaccount/setSession2.asp?sid=" + encryptedData;
                    Browser.Source = htmlSource;
                    await Task.Delay(1000);
                    Browser.Source = liveSource;
                }
                else if (CallFrom == "TermsOfServices")
                {
                    if (SettingsImplementationChanges.Lang == "he")
                    {
                        lblHeader.Text = "תנאים והתניות";
                    }
                    else
                    {
                        lblHeader.Text = "Terms & Condition";
                    }
                    liveSource.Url = ModCommon.BaseURL + "/app/terms.asp";
                    Browser.Source = htmlSource;
                    await Task.Delay(1000);
                    Browser.Source = liveSource;
                }
                else if (CallFrom == "IOSPrivacyPolicy")
                {
                    if (SettingsImplementationChanges.Lang == "he")
                    {
                        lblHeader.Text = "מדיניות פרטיות";
                    }
                    else
                    {
                        lblHeader.Text = "Privacy Policy";
                    }
                    // This key uses a path without the "/APP" or "/app" segment that the
                    // "PrivacyPolicy" branch uses.
                    liveSource.Url = ModCommon.BaseURL + "/privacy-policy.asp";
                    Browser.Source = htmlSource;
                    await Task.Delay(1000);
                    Browser.Source = liveSource;
                }
                else
                {
                    if (SettingsImplementationChanges.Lang == "he")
                    {
                        lblHeader.Text = "ספונסר";
                    }
                    else
                    {
                        lblHeader.Text = "Sponser";
                    }
                    // An unrecognised key is taken as the address itself, so callers pass a full
                    // URL here.
                    liveSource.Url = CallFrom;
                    Browser.Source = htmlSource;
                    await Task.Delay(1000);
                    Browser.Source = liveSource;
                }
            }
            catch (Exception ex)
            {
                // Only logs the error; the browser keeps whichever source was last assigned.
                ModCommon.TraceLog("Error  ProfileWebView LoadContent " + ex.Message.ToString() + ex.StackTrace);
            }
        }
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Pops only when at least one popup is on the stack. `PopAsync` is not awaited, so
                // a failure inside the returned task is not caught by this block.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error  ProfileWebView OnBtnClosePopup " + ex.Message.ToString() + ex.StackTrace);
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false marks the back press as not handled by this page.
            return false;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Drops the visual tree, including the WebView. The constructor builds the content
            // only once, so showing this instance again would display nothing.
            this.Content = null;
            IsPageOpen = false;
        }
    }
}

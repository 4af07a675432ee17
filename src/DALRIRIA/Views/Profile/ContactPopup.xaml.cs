/*
 * Shows a contact popup with the app version and taps that open a support mail address or a social
 * page through the platform's URI handler. Each tap handler builds a Uri and passes its string to
 * openURL, which parses it again and hands it to Device.OpenUri.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using DalriRia.UtilityClasses;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactPopup : PopupPage
    {
        public ContactPopup()
        {
            InitializeComponent();
            // Takes the layout direction from the current localization so right-to-left languages
            // mirror the popup.
            FlowDirection = Localization.Current.FlowDirection;
            lblVersionNumber.Text = "V " + ModCommon.CurrentVersion;
            // Writes the screen metrics to the trace log each time the popup is created.
            ModCommon.TraceLog("Height= " + App.DisplayScreenHeight + " Width= " + App.DisplayScreenWidth + " Density= " + App.DSF + " ScaleX= " + App.DisplayScaleX + " ScaleY= " + App.DisplayScaleY + " BarHeight= " + App.BarHeight);
        }
        
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Close Contact popup
                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                    {
                        // The count check above means nothing is popped when the popup stack is
                        // already empty.
                        PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The constructor does not rebuild the content, so a shown-again instance of this page
            // would be blank.
            this.Content = null;
        }

        private void onTapMail(object sender, EventArgs args)
        {
            try
            {
                Uri url;
                // The play-money flag picks which of the two support mail addresses is opened.
                if (ModCommon.IsPlayMoneyUser)
                {
                    url = new Uri("mailto:info@support.example");
                }
                else
                {
                    url = new Uri("mailto:care@support.example");
                }
                openURL(url.ToString());
            }
            catch (Exception ex)
            {
                
            }
        }

        private void onTapFB(object sender, EventArgs args)
        {
            try
            {
                Uri url = new Uri("https://www.facebook.com/ExampleCardRoom/");
                openURL(url.ToString());
            }
            catch (Exception ex)
            {
              
            }
        }
        private void onTapTwitter(object sender, EventArgs args)
        {
            try
            {
                Uri url = new Uri("https://twitter.com/ExampleCardRoom");
                openURL(url.ToString());
            }
            catch (Exception ex)
            {
              
            }
        }

        private void openURL(string url)
        {
            try
            {
                // The platform chooses the handler from the scheme, such as a mail client for
                // mailto or a browser for https.
                Device.OpenUri(new Uri(url));
            }
            catch (Exception ex)
            {
             
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false does not consume the hardware back press, so the default back
            // handling still runs.
            return false;
        }
    }

        }

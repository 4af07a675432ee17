/*
 * Shows one feedback entry's type and message in a popup bound to its own ProfilePageViewModel,
 * and closes by popping the popup stack.
 */
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Profile;

namespace DalriRia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailedFeedbackMessage : PopupPage
    {
        ProfilePageViewModel vm = new ProfilePageViewModel();
        public DetailedFeedbackMessage(dynamic feedback)
        {
            BindingContext = vm;
            InitializeComponent();
            // Because feedback is dynamic, these members are looked up at runtime; an object
            // lacking them throws when the page is built.
            vm.FeedbackType = feedback.FeedbackTypeDetail;
            vm.FeedbackMessage = feedback.Message;
        }
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Pops only when a popup is open, so a repeated close tap does nothing.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Tournament-OnBtnClosePopup " + e.Message);
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false reports the back press as not handled here.
            return false;
        }
    }
}

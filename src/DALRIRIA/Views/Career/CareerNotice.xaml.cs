/*
 * Shows a popup page that closes itself from its close button by popping the top entry off the
 * Rg.Plugins.Popup stack with animation.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Career
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareerNotice : PopupPage
    {
        public CareerNotice()
        {
            InitializeComponent();
        }
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Popping only while the stack holds a popup keeps the handler from acting when
                // nothing is open.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
        /// <summary>
        /// Returning false reports the back press as unhandled, so default back handling goes
        /// ahead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

    }
}

/*
 * Shows a yes/no confirmation popup on the Rg.Plugins.Popup navigation stack. Yes raises
 * PopupClose so the subscriber can act and then removes the page, while No and the close button
 * only remove it. On disappearing, the page clears IsPageOpen and drops its content.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using DalriRia.LanguageHelpers;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Reset to false when the page disappears; nothing in this class sets it to true.
        /// </summary>
        public bool IsPageOpen = false;
        public event CocossharpGameTable.POPUPPAGES.PopupCloseDelegate PopupClose;
        public ConfirmationPage()
        {
            InitializeComponent();
        }

        #region ::::::::::::::::::::::::::::::::::::: BUTTON EVENTS ::::::::::::::::::::::::::::::::::::::::::::

        //------------------------------- BUTTON EVENTS -------------------------------------------------

        private void OnBtnYes(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Subscribers run before removal; if one throws, ClosePopup is skipped and the
                // error is only logged.
                PopupClose?.Invoke(); ClosePopup();
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error ConfirmationPage OnBtnYes " + e.Message.ToString());
            }
        }
        private void OnBtnNo(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            ClosePopup();
        }
        private void OnBtnClosePopup(object sender, EventArgs args) { ClosePopup(); }
        
        public void ClosePopup()
        {
            try
            {
                // The stack check stops a repeated close, such as a double tap, from removing a
                // page already gone.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                { PopupNavigation.Instance.RemovePageAsync(this); }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error ConfirmationPage ClosePopup " + e.Message.ToString());
            }
        }
        /// <summary>
        /// Returning false leaves the back press unhandled by this page.
        /// </summary>
        protected override bool OnBackButtonPressed() { return false; }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
            // Dropping Content releases the visual tree once the popup is no longer shown.
            Content = null;
        }
        //------------------------------- BUTTON EVENTS -------------------------------------------------
        #endregion
    }
}

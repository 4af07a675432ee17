/*
 * Loads feedback records through the profile view model and shows them in a list inside a popup
 * page. The view model serves as the binding context and as the data source. A tapped record opens
 * a detail popup on top of this one, with a flag that blocks repeated pushes. The close button
 * pops the top popup.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackRecordList : PopupPage
    {
        FeedBackData _FeedBackData;
        private bool IsClicked;

        ProfilePageViewModel vm = new ProfilePageViewModel();

        #region FeedbackRecordList.       
        public FeedbackRecordList()
        {
            this.BindingContext = vm;
            InitializeComponent();
            // Runs without being awaited, so the list fills only after the load finishes. A null
            // result leaves the list empty.
            GetFeedBackList();
            
           
        }
        public async void GetFeedBackList()
        {
            try
            {
                _FeedBackData = await vm.BindFeedBackList();
                if (_FeedBackData != null)
                {

                    FeedBackListView.ItemsSource = _FeedBackData.ObjFeedBackList;

                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error FeedbackRecordList-GetFeedBackList " + ex.Message);
            }
        }
        /// <summary>
        /// List item Tap
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnItemTapFeedBack(object sender, ItemTappedEventArgs e)
        {
           try
            {
                // A tap with no item is ignored.
                if (e.Item == null) { return; }

                OnFeedbackTap(e.Item);

            }
            catch(Exception ex)
            {

            }
        }
        public async void OnFeedbackTap(object feedback)
        {
            try
            {
                // Prevents a quick second tap from pushing another detail popup while the first
                // push is still being awaited.
                if (!IsClicked)
                {
                    IsClicked = true;
                    // The dynamic cast makes the DetailedFeedbackMessage constructor overload be
                    // chosen at run time from the item's actual type.
                    await PopupNavigation.Instance.PushAsync(new DetailedFeedbackMessage((dynamic)feedback));
                    IsClicked = false;

                }
            }
            catch(Exception ex)
            {
                // Clears the flag after a failed push so later taps still work.
                IsClicked = false;
                ModCommon.TraceLog("Error FeedbackRecordList-OnFeedbackTap " + ex.Message);
            }
           
        }
        

        #endregion FeedbackRecordList.

        #region Button CloseTapPopup
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Pops only when a popup is on the stack. The pop is not awaited.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion Button CloseTapPopup

        #region OnBackButton
        protected override bool OnBackButtonPressed()
        {

            // Returning false reports the back press as unhandled, so the default back handling
            // runs.
            return false;
        }
        #endregion
    }
}

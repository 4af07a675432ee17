/*
 * Shows the shared running-tournament list in a popup, lets the user tick rows, and on Join asks
 * the view model for data on each ticked tournament. OnAppearing binds the list view to
 * ModCommon.RunningTourneyList. Taps flip each item's check flag and tick image in place, and Join
 * filters that same list by the flag. Join checks the open-table cap, closes the popup, sends a
 * loading-page message, fetches each tournament and pops one modal page. OnDisappearing empties
 * the shared list, so it must be refilled before the page is shown again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalriRia.ViewModels.CommanPages;
using DalriRia.UtilityClasses;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using DalriRia.Models;
using System.Diagnostics;
using Xamarin.Essentials;

namespace DalriRia.Views.GlobalTournaments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AutoPopupTournament : PopupPage
    {
        #region Declaration / Decalare VM in this page.

        /// <summary>
        /// This page only ever sets it to false, in OnDisappearing.
        /// </summary>
        public bool IsPageOpen;

        /// <summary>
        /// Created once per page instance and reused for every tournament fetched by Join.
        /// </summary>
        private CommonPagesViewModel vm = new CommonPagesViewModel();


        #endregion

        #region CONSTRUCTORS
        public AutoPopupTournament()
        {
            InitializeComponent();
        }
        #endregion
        #region EVENTS

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();

                BindRunningTourneyList();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AutoPopupTournament-OnAppearing " + ex.Message.ToString());
            }

        }

        public void BindRunningTourneyList()
        {
            try
            {
                // The shared list itself is bound, so check flags set by taps land on the same
                // objects that Join later filters.
                ActiveTourneyList.ItemsSource = ModCommon.RunningTourneyList;

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AutoPopupTournament-BindRunningTourneyList " + ex.Message.ToString());
            }

        }

        /// <summary>
        /// Event OnTourneyRunListItemTapped Call when select Tournament in List
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item != null)
                {
                    // With dynamic, a missing property only fails at runtime, and the catch below
                    // logs it.
                    dynamic item = e.Item;

                    // Flips the state: a checked row becomes unchecked with Tourney_TickOff, and
                    // an unchecked row becomes checked with Tourney_TickOn.
                    if (item.IsTourneyChecked)
                    {
                        item.IsTourneyChecked = false;
                        item.TournamentCheckBoxImage = "Tourney_TickOff";
                    }
                    else
                    {
                        item.IsTourneyChecked = true;
                        item.TournamentCheckBoxImage = "Tourney_TickOn";
                    }
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AutoPopupTournament-Handle_ItemTapped " + ex.Message.ToString());
            }


        }

        /// <summary>
        /// Close popup click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void OnBtnClosePopup(System.Object sender, System.EventArgs args)
        {
            ClosePopup();
        }
        private void OnBtnCancelClick(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            ClosePopup();

        }

        private async void OnBtnJoinClick(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                //Get all Selected Tournament
                var tourneyIds = ModCommon.RunningTourneyList.Where(m => m.IsTourneyChecked).Select(x => x.TournamentId).ToList();

                // With nothing ticked, a toast asks the user to select a tournament.
                if (tourneyIds.Count > 0)
                {
                    // For example, with 2 active games, 3 ticked and a cap of 4, the total of 5
                    // exceeds the cap, so a toast with the cap is shown instead.
                    if (IsWithinOpenTableLimit(tourneyIds.Count))
                    {
                        // The popup is removed before the fetches start.
                        ClosePopup();

                        // Add Loading Page.
                        MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "AddGameLoadingPage");

                        // Issues one fetch per selected id, in list order, without awaiting any of
                        // them.
                        for (int i = 0; i < tourneyIds.Count; i++)
                        {
                            // Get Running Tournament.
                            vm.GetRunningTourneyData(tourneyIds[i].ToString());
                        }
                        // Close Current page.
                        if (Navigation.ModalStack.Count > 0)
                        {
                            // The count check skips the pop when there is no modal page.
                            await Navigation.PopModalAsync();
                        }
                    }

                    else
                    {
                        CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgYouPay") + ModCommon.MaxTableOpenCount.ToString() + App.translateExtension.TranslateTextValue("toastMsgTableAtFirst"));
                    }
                }
                else
                {
                    CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgSelTournamentJoin").ToString());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnBtnJoinClick " + ex.Message.ToString());
            }
        }

        public bool IsWithinOpenTableLimit(int tableCount)
        {
            try
            {
                // Reaching the cap exactly is allowed: 2 active plus 2 selected with a cap of 4
                // returns true.
                if ((ModCommon.ActiveGameList.Count + tableCount) > ModCommon.MaxTableOpenCount)
                    return false;
                else
                    return true;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("GameTable - SetTableLimit {0} {1}", ex.Message, ex.StackTrace));
            }

            // Reached only after an exception, so a failed check is treated as over the limit.
            return false;
        }

        public void ClosePopup()
        {
            try
            {
                // The Contains check skips removal once the page is off the popup stack. Removal
                // is not awaited, so callers continue before it finishes.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                    PopupNavigation.Instance.RemovePageAsync(this, true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AutoPopupTournament ClosePopup " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();

                IsPageOpen = false;
                // Clears the list shared through ModCommon, which drops any ticks that were not
                // joined.
                ModCommon.RunningTourneyList.Clear();
            }
            catch (Exception)
            {

            }
        }


        #endregion
    }
}

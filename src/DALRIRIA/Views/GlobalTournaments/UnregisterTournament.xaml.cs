/*
 * Shows a popup for leaving a tournament whose id is passed to the constructor and held in the
 * view model. On confirm, it sends an unregister line and then a credit query over the app-wide
 * socket client, raises TournyRegisterCommand, and closes itself. The back button raises the same
 * event.
 */
using System;
using Rg.Plugins.Popup.Services;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Tournament;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.GlobalTournaments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnregisterTournament : PopupPage
    {
        TournamentViewModel vm;

        public event TournamentRegistration.RegisterCommandDelegate TournyRegisterCommand;
        public bool IsPageOpen;

        public UnregisterTournament(object tourId)
        {
            // The dynamic cast defers the conversion to TourID's type until run time, so an
            // incompatible id throws here.
            vm = new TournamentViewModel(0)
            {
                TourID = (dynamic)tourId
            };
            BindingContext = vm;
            InitializeComponent();
        }

        void OnBtnClosePopup(System.Object sender, System.EventArgs args)
        {
            // The guard avoids popping when no popup is on the stack.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }
        }

        async void OnConfirm(System.Object sender, System.EventArgs args)
        {
            try
            {
                // Without a send command, nothing is sent, the event is not raised and the popup
                // stays open.
                if (App.objMainUserViewModel.objAsyncSocketClient.SendCommand != null)
                {
                    // The fields are tab-separated and newline-terminated, so tournament 7 gives
                    // "UNREGISTERPLAYER\t7\tM\n".
                    string strUnregisterMessage = string.Format("UNREGISTERPLAYER\t{0}\t{1}\n", vm.TourID, "M");
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(strUnregisterMessage);

                    string strCreditMessage = string.Format("CREDITINFO\n");
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(strCreditMessage);

                    TournyRegisterCommand?.Invoke();
                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                    {
                        await PopupNavigation.Instance.PopAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Tournament-OnConfirmButtonnClick " + ex.Message.ToString());
            }
        }

        protected override bool OnBackButtonPressed()
        {
            TournyRegisterCommand?.Invoke();
            // Returning false lets the default back handling run after the event.
            return false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
    }
}

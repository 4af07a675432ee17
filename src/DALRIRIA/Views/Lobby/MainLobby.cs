/*
 * Builds the lobby's four tabs (home, cash games, tournaments and active tables) and starts on
 * home. App-wide MessagingCenter messages then drive it: two jump to the cash or tournament tab,
 * one opens the cashier modally, and a pair sets and clears IsBusy around game loading.
 */
using System;
using System.Linq;
using DalriRia.UtilityClasses;
using DalriRia.Views.Home;
using Xamarin.Forms;

namespace DalriRia.Views.Lobby
{
    /// <summary>
    /// The lobby tab: home lobby first, cash lobby, tournament lobby and active tables, switched by the app's messages
    /// </summary>
    public class MainLobby : TabbedPage
    {
        public MainLobby()
        {
            Title = "Lobby";
            var homeLobby = new HomeLobby { Title = "Home" };
            var cashLobby = new NewGameLobby { Title = "Cash Games" };
            // The tournament and active-table titles come from the translation lookup; the other
            // two titles are fixed English.
            var tourneyLobby = new NewTourneyLobby { Title = App.translateExtension.TranslateTextValue("lblTournaments") };
            Children.Add(homeLobby);
            Children.Add(cashLobby);
            Children.Add(tourneyLobby);
            Children.Add(new ActiveTablePage { Title = App.translateExtension.TranslateTextValue("lblActiveTable") });
            CurrentPage = homeLobby;

            MessagingCenter.Subscribe<App>(Application.Current, "SETCASHGAMEPAGE", (sender) => CurrentPage = cashLobby);
            MessagingCenter.Subscribe<App>(Application.Current, "SETTURNIESPAGE", (sender) => CurrentPage = tourneyLobby);
            MessagingCenter.Subscribe<App>(Application.Current, "OpenCashierPage", (sender) => OpenCashierPage());
            MessagingCenter.Subscribe<App>(Application.Current, "AddGameLoadingPage", (sender) => IsBusy = true);
            MessagingCenter.Subscribe<App>(Application.Current, "RemoveGameLoadingPage", (sender) => IsBusy = false);
        }

        private async void OpenCashierPage()
        {
            try
            {
                // A cashier is pushed only when the top modal page is not already one, so repeated
                // messages do not stack copies; failures are only logged, since an async void
                // method cannot pass them on.
                if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(Cashier.CashierHomePage))
                {
                    await Navigation.PushModalAsync(new Cashier.CashierHomePage("DEPOSIT"));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobby-OpenCashierPage " + ex.Message);
            }
        }
    }
}

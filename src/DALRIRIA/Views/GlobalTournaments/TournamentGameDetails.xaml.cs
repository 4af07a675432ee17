/*
 * Shows a tournament lobby page bound to a TournamentViewModel: the lobby loads when the page
 * appears and reloads every five seconds on the main thread until the page disappears. Tapping a
 * table opens it through the shared multi-table control when the open-table limit allows, and
 * IsTapped with IsEnableButton blocks further taps while one is handled. The register and
 * unregister popups reload the lobby through RefreshLobby when their command fires. Dispose
 * releases only the handle field.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using Rg.Plugins.Popup.Services;
using TouchEffect.EventArgs;
using System.Threading.Tasks;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels;
using DalriRia.ViewModels.Tournament;
using DalriRia.Views.Lobby;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.GlobalTournaments
{
    public partial class TournamentGameDetails : ContentPage, IDisposable
    {
        TournamentViewModel tvm;
        /// <summary>
        /// Set when a table tap starts and cleared on every exit path of OpenGameTable, so a second
        /// tap is ignored meanwhile.
        /// </summary>
        bool IsTapped;
        /// <summary>
        /// Read by each queued timer tick; cleared when the page disappears.
        /// </summary>
        bool IsTimerRunning;
        System.Timers.Timer TournamentLobbyRefreshTimer;
        /// <summary>
        /// Created with ownsHandle false and released by Dispose(true).
        /// </summary>
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);
        bool disposed;

        /// <summary>
        /// The lobby of a tournament, as the lobbies open it (tournament id, from the lobby, its password)
        /// </summary>
        public TournamentGameDetails(object TourID, bool IsFromLobby, string Password)
        {
            // Convert.ToInt32 accepts a boxed int or a numeric string such as "42"; a null id
            // becomes 0.
            tvm = new TournamentViewModel(Convert.ToInt32(TourID));
            BindingContext = tvm;
            InitializeComponent();
            FlowDirection = Localization.Current.FlowDirection;
            TablesList.ItemTemplate = new DataTemplate(LoadDataTemplate);
            // The player template receives this page through parentValues.
            PlayersList.ItemTemplate = new DataTemplate(new TournamentPlayerTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
        }

        private sealed partial class TournamentPlayerTemplate
        {
            internal object[] parentValues;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // If this load throws, the catch skips timer creation, so no refresh runs until
                // the page appears again.
                await tvm.GetTournamentLobby();
                // The null check keeps a second appearance without a disappearance from starting
                // another timer.
                if (TournamentLobbyRefreshTimer == null)
                {
                    IsTimerRunning = true;
                    TournamentLobbyRefreshTimer = new System.Timers.Timer(5000);
                    // Elapsed is raised off the UI thread, so the reload is posted to the main
                    // thread.
                    TournamentLobbyRefreshTimer.Elapsed += (s, e) => Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Ticks posted before the page disappeared still run, so the flag is
                        // checked here.
                        if (IsTimerRunning)
                        {
                            await tvm.GetTournamentLobby();
                        }
                    });
                    TournamentLobbyRefreshTimer.Start();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentGameDetails-OnAppearing " + ex.Message);
            }
        }

        /// <summary>
        /// Ticks already queued do not reload the lobby once it is left
        /// </summary>
        void StopTournamentTimer()
        {
            IsTimerRunning = false;
        }

        async void OnTableTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // A null item or a tap already in progress is ignored.
                if (e.Item != null && !IsTapped)
                {
                    IsTapped = true;
                    tvm.IsEnableButton = false;
                    await OpenGameTable(e.Item);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentGameDetails-OnTableTapped " + ex.Message);
            }
        }

        async void OnBtnRegister(VisualElement sender, TouchCompletedEventArgs args)
        {
            var page = new TournamentRegistration { tournamentInfo = tvm.TourneyInfo };
            // The lobby reloads when the registration popup raises its command.
            page.TournyRegisterCommand += RefreshLobby;
            await PopupNavigation.Instance.PushAsync(page);
        }

        async void OnBtnUnregister(VisualElement sender, TouchCompletedEventArgs args)
        {
            var page = new UnregisterTournament(tvm.TourID);
            page.TournyRegisterCommand += RefreshLobby;
            await PopupNavigation.Instance.PushAsync(page);
        }

        async void OnBtnBountyInfo(VisualElement sender, TouchCompletedEventArgs args)
        {
            await PopupNavigation.Instance.PushAsync(new BountyTournamentInfo(tvm.TourID));
        }

        void RefreshLobby()
        {
            // Posts to the main thread so it can be called from any thread.
            Device.BeginInvokeOnMainThread(async () => await tvm.GetTournamentLobby());
        }

        async void OnBtnClose(object sender, EventArgs args)
        {
            await Navigation.PopModalAsync();
        }

        public async Task OpenGameTable(dynamic TableData)
        {
            try
            {
                // The key joins tournament and table ids with a dash, for example 12 and 3 give
                // "12-3".
                if (IsWithinOpenTableLimit(TableData.Tournamentid.ToString() + "-" + TableData.tableid.ToString()))
                {
                    // This page is popped before the table control is notified.
                    await this.Navigation.PopModalAsync();
                    ModCommon.ImplemultiTable.NotifyMultiGameTableControl(TableData);
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        IsTapped = false;
                    });
                    tvm.IsEnableButton = true;
                }
                else
                {
                    // Over the limit, the tap guard and button are restored before the toast is
                    // shown.
                    IsTapped = false;
                    tvm.IsEnableButton = true;
                    await ModCommon.ClosePopupPage();
                    // The toast puts MaxTableOpenCount between two translated fragments.
                    CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgYouPay")?.ToString() + ModCommon.MaxTableOpenCount.ToString() + App.translateExtension.TranslateTextValue("toastMsgTableAtFirst")?.ToString());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TourneyGameLobby-GetProtectedCommand " + ex.Message.ToString());
                IsTapped = false;
                tvm.IsEnableButton = true;
            }
        }

        /// <summary>
        /// A table already in ActiveGameList returns true, since reopening adds none; otherwise
        /// true only while the count is below MaxTableOpenCount, so with a maximum of 4 and 4 open
        /// a new table gives false. An exception is logged and returns false.
        /// </summary>
        public bool IsWithinOpenTableLimit(string TableId)
        {
            try
            {
                if (ModCommon.ActiveGameList.ContainsKey(TableId))
                {
                    return true;
                }
                else
                {
                    if (ModCommon.ActiveGameList.Count >= ModCommon.MaxTableOpenCount)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("GameTable - SetTableLimit {0} {1}", ex.Message, ex.StackTrace));
            }

            return false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The flag is cleared first so ticks already posted do nothing.
            StopTournamentTimer();
            if (TournamentLobbyRefreshTimer != null)
            {
                TournamentLobbyRefreshTimer.Stop();
                TournamentLobbyRefreshTimer.ReleaseMemory();
                // Cleared so the next OnAppearing builds a new timer.
                TournamentLobbyRefreshTimer = null;
            }
        }

        #region Overrride Methods to Release Memory
        /// <summary>
        /// Release not only managed resources but also Unmanaged resources used.
        /// </summary>
        ~TournamentGameDetails()
        {
            // Runs the same path as a manual Dispose.
            Dispose();
        }
        //Public implementation of IDisposable class to free memory manually.
        public void Dispose()
        {
            Dispose(true);
            // Cleanup already ran, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }
        //your clean up code goes in this method.
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls do nothing.
            if (disposed)
                return;

            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }
        #endregion
    }
}

using Plugin.Multilingual;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DalriRia.ServerClasses;
using DalriRia.Services;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels;
using DalriRia.ViewModels.Tournament;
using DalriRia.Views.Lobby;
using DalriRia.Views.Popups.TournamentPopups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.GlobalTournaments
{
    public partial class TournamentGameDetails : ContentPage, IDisposable
    {
        public async Task OpenGameTable(dynamic TableData)
        {
            try
            {
                if (SetOpenTableLimit(TableData.Tournamentid.ToString() + "-" + TableData.tableid.ToString()))
                {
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
                    IsTapped = false;
                    tvm.IsEnableButton = true;
                    await ModCommon.ClosePopupPage();
                    CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgYouPay")?.ToString() + ModCommon.MaxTableOpenCount.ToString() + App.translateExtension.TranslateTextValue("toastMsgTableAtFirst")?.ToString());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TourneyGameLobby-GetProtectedCommand " + ex.Message.ToString());
            }
        }

        public bool SetOpenTableLimit(string TableId)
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
                ModCommon.TraceLog(string.Format("GameTable - SetTableLimit", ex.Message, ex.StackTrace));
            }

            return true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            StopTournamentTimer();
            if (TournamentLobbyRefreshTimer != null)
            {
                TournamentLobbyRefreshTimer.Stop();
                TournamentLobbyRefreshTimer.ReleaseMemory();
                TournamentLobbyRefreshTimer = null;
            }
        }

        #region Overrride Methods to Release Memory
        /// <summary>
        /// Release not only managed resources but also Unmanaged resources used.
        /// </summary>
        ~TournamentGameDetails()
        {
            Dispose();
        }
        //Public implementation of IDisposable class to free memory manually.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        //your clean up code goes in this method.
        protected virtual void Dispose(bool disposing)
        {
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

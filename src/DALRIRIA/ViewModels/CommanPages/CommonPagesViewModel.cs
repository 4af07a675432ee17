/*
 * After sign-in it asks the web service for the player's running tournaments, copies them into
 * ModCommon.RunningTourneyList and opens the popup that offers them; for a chosen tournament it
 * fetches the player's table data and passes it to ModCommon.ImplemultiTable, which opens the
 * table. Any exception in either step is caught and logged, so callers see no error.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.Views.GlobalTournaments;
using DalriRia.WebCall;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;

namespace DalriRia.ViewModels.CommanPages
{
    /// <summary>
    /// The binding context of the common pages
    /// </summary>
    public class CommonPagesViewModel
    {
        /// <summary>
        /// After sign-in: the player's running tournaments are offered to join
        /// </summary>
        public async Task ShowRunningTourneys()
        {
            try
            {
                string result = await WebServiceCall.GetDataFromAPI("GetRunningTourneyList", new { App.objMainUserViewModel.UserEmail });
                var tourneys = JsonConvert.DeserializeObject<List<RunningTourneyData>>(result);
                if (tourneys != null && tourneys.Count > 0)
                {
                    // The shared list is replaced only when at least one tournament comes back; an
                    // empty answer keeps the old list and opens no popup.
                    ModCommon.RunningTourneyList.Clear();
                    tourneys.ForEach(ModCommon.RunningTourneyList.Add);
                    await PopupNavigation.Instance.PushAsync(new AutoPopupTournament());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CommonPagesViewModel-ShowRunningTourneys " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the player's table of a running tournament
        /// </summary>
        public async Task GetRunningTourneyData(string tourId)
        {
            try
            {
                string result = await WebServiceCall.GetDataFromAPI("GetRunningTourneyData", new { TourId = tourId, App.objMainUserViewModel.UserEmail });
                // JObject.Parse needs an object answer; an array or invalid JSON throws and is
                // logged by the catch.
                JObject table = JObject.Parse(result);
                if (table["Error"] != null)
                {
                    ModCommon.TraceLog("Error CommonPagesViewModel-GetRunningTourneyData " + (string)table["Error"]);
                    return;
                }
                // Requires ModCommon.ImplemultiTable to be set; when it is null the call throws
                // and is only logged, so no table opens.
                ModCommon.ImplemultiTable.NotifyMultiGameTableControl(table.ToObject<TournamentTableData>());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CommonPagesViewModel-GetRunningTourneyData " + ex.Message);
            }
        }
    }
}

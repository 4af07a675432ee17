/*
 * Gathers one tournament's data for its lobby and registration screens through three web calls,
 * each sending a tournament id and the player's nickname. GetTournamentLobby splits one JSON reply
 * into the tournament, the registered flag, and the tables and players lists.
 * GetTournamentRegStatus and TourTicketList return deserialized objects. Every bindable property
 * raises PropertyChanged on each set, so assigning the same value still refreshes bound views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.WebCall;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DalriRia.ViewModels.Tournament
{
    /// <summary>
    /// A tournament: its lobby (tables, players), the player's registration status, tickets and bounty
    /// </summary>
    public class TournamentViewModel : INotifyPropertyChanged
    {
        private string buyIn, registerTicketNote, ticketName, bountyType, bountyFees, bountyPool, bountyDesc, bountyPlayer;
        private double tourneyChips, vipPoints;
        private bool isEnableButton = true, isRegistered;
        private TournamentInfo tourneyInfo;
        private List<TournamentTableData> tournamentTables;
        private List<TournamentPlayerData> tournamentPlayers;

        public event PropertyChangedEventHandler PropertyChanged;

        public TournamentViewModel(int tourId)
        {
            TourID = tourId;
        }

        public int TourID { get; set; }
        public string GenericTicket { get; set; }
        public string SpecificTicket { get; set; }
        public string IsFreeRoll { get; set; }
        public double TourFeeTotal { get; set; }
        public string WithOutTicket { get; set; } = "true";
        public TourRegData playerRegStatus { get; set; }
        public List<TourTicket> tourTickets { get; set; }

        public string BuyIn { get { return buyIn; } set { SetProperty(ref buyIn, value); } }
        public double TourneyChips { get { return tourneyChips; } set { SetProperty(ref tourneyChips, value); } }
        public double VipPoints { get { return vipPoints; } set { SetProperty(ref vipPoints, value); } }
        public string RegisterTicketNote { get { return registerTicketNote; } set { SetProperty(ref registerTicketNote, value); } }
        public string TicketName { get { return ticketName; } set { SetProperty(ref ticketName, value); } }
        public bool IsEnableButton { get { return isEnableButton; } set { SetProperty(ref isEnableButton, value); } }
        public string BountyType { get { return bountyType; } set { SetProperty(ref bountyType, value); } }
        public string BountyFees { get { return bountyFees; } set { SetProperty(ref bountyFees, value); } }
        public string BountyPool { get { return bountyPool; } set { SetProperty(ref bountyPool, value); } }
        public string BountyDesc { get { return bountyDesc; } set { SetProperty(ref bountyDesc, value); } }
        public string BountyPlayer { get { return bountyPlayer; } set { SetProperty(ref bountyPlayer, value); } }

        /// <summary>
        /// The tournament lobby: the tournament, whether the player is registered, its tables and players
        /// </summary>
        public TournamentInfo TourneyInfo { get { return tourneyInfo; } set { SetProperty(ref tourneyInfo, value); } }
        public bool IsRegistered { get { return isRegistered; } set { SetProperty(ref isRegistered, value); } }
        public List<TournamentTableData> TournamentTables { get { return tournamentTables; } set { SetProperty(ref tournamentTables, value); } }
        public List<TournamentPlayerData> TournamentPlayers { get { return tournamentPlayers; } set { SetProperty(ref tournamentPlayers, value); } }

        public async Task GetTournamentLobby()
        {
            try
            {
                // TourId goes as a string, and the nickname is sent under the property's name
                // UserEmail.
                string result = await WebServiceCall.GetDataFromAPI("GetTourneyLobbyData", new { TourId = TourID.ToString(), App.objMainUserViewModel.UserEmail });
                // A null or non-JSON reply makes Parse throw, which the catch logs, leaving every
                // property as it was.
                JObject lobby = JObject.Parse(result);
                // The four members are assigned in turn, so a reply without "Tables" keeps the new
                // TourneyInfo and IsRegistered but the old tables and players. A missing member
                // gives null, and the ToObject call on it throws.
                TourneyInfo = lobby["Tournament"].ToObject<TournamentInfo>();
                IsRegistered = (bool)lobby["IsRegistered"];
                TournamentTables = lobby["Tables"].ToObject<List<TournamentTableData>>();
                TournamentPlayers = lobby["Players"].ToObject<List<TournamentPlayerData>>();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentViewModel-GetTournamentLobby " + ex.Message);
            }
        }

        /// <summary>
        /// The tourId parameter, not TourID, chooses the tournament, so this can ask about any
        /// tournament.
        /// </summary>
        public async Task<TourRegData> GetTournamentRegStatus(long tourId)
        {
            try
            {
                string result = await WebServiceCall.GetDataFromAPI("GetTournamentRegStatus", new { TourId = tourId.ToString(), App.objMainUserViewModel.UserEmail });
                playerRegStatus = JsonConvert.DeserializeObject<TourRegData>(result);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentViewModel-GetTournamentRegStatus " + ex.Message);
            }
            // On failure the last status fetched stays in playerRegStatus and is returned again;
            // before any success it is null.
            return playerRegStatus;
        }

        /// <summary>
        /// The player's tickets that this tournament takes
        /// </summary>
        public async Task<List<TourTicket>> TourTicketList()
        {
            try
            {
                // The GenericTicket and SpecificTicket values set on this object are sent as they
                // are, null included.
                string result = await WebServiceCall.GetDataFromAPI("GetTourTicketList", new { TourId = TourID.ToString(), App.objMainUserViewModel.UserEmail, GenericTicket, SpecificTicket });
                return JsonConvert.DeserializeObject<List<TourTicket>>(result);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentViewModel-TourTicketList " + ex.Message);
                // Null, not an empty list, marks a failed call, so callers must test for it.
                return null;
            }
        }

        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // There is no equality check, so every set notifies: setting IsEnableButton to true
            // twice raises two events.
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

using System.ComponentModel;

namespace DalriRia.Models
{
    /// <summary>
    /// A tournament as the lobby and the registration read it
    /// </summary>
    public class TournamentInfo
    {
        public int Tournamentid { get; set; }
        public string TourName { get; set; }
        public string Status { get; set; }
        public string BuyIn { get; set; }
        public string IsFreeRoll { get; set; }
        public double TourneyChips { get; set; }
        public double VipPoints { get; set; }
        public bool IsAllowRegWithTournyChip { get; set; }
        public bool IsAllowRegWithVIPPoints { get; set; }
        public string AcceptTicket { get; set; }
        public string GenericTicket { get; set; }
        public string SpecificTicket { get; set; }
        public bool IsBounty { get; set; }
    }

    /// <summary>
    /// The player's registration status for a tournament, and its bounty
    /// </summary>
    public class TourRegData
    {
        public string REGALWD { get; set; }
        public double MinLimit { get; set; }
        public string BountyType { get; set; }
        public string BountyFee { get; set; }
        public string BountyPool { get; set; }
        public string BountyDesc { get; set; }
        public string BountyPlayer { get; set; }
    }

    /// <summary>
    /// A ticket of the player; TicketNo reads "number | name"
    /// </summary>
    public class TourTicket
    {
        public string TicketNo { get; set; }
    }

    /// <summary>
    /// A table of a running tournament (tournament lobby row, and what opens the table)
    /// </summary>
    public class TournamentTableData
    {
        public int Tournamentid { get; set; }
        public int tableid { get; set; }
        public int TourneyID { get; set; }
        public bool IsTourney { get; set; }
        public string GameID { get; set; }
        public string TourneyIP { get; set; }
        public string TourneyPORT { get; set; }
        public int TableID { get; set; }
        public int Cnt { get; set; }
        public string TTChips { get; set; }
        public string CurrentLevel { get; set; }
        public bool IsPlayerSeated { get; set; }
    }

    /// <summary>
    /// A player of a tournament (tournament lobby row)
    /// </summary>
    public class TournamentPlayerData
    {
        public string ProfileImageURL { get; set; }
        public string Players { get; set; }
        public double Chips { get; set; }
        public string TicketPayout { get; set; }
        public int Sr { get; set; }
        public string ShowTableId { get; set; }
        public string Bounty { get; set; }
        public bool IsBounty { get; set; }
    }

    /// <summary>
    /// A running tournament of the player, offered to join (AutoPopupTournament)
    /// </summary>
    public class RunningTourneyData : INotifyPropertyChanged
    {
        private string tournamentCheckBoxImage = "Tourney_TickOff";

        public event PropertyChangedEventHandler PropertyChanged;

        public int TournamentId { get; set; }
        public string TournamentName { get; set; }
        public string TournamentGameType { get; set; }
        public bool IsTourneyChecked { get; set; }

        public string TournamentCheckBoxImage
        {
            get { return tournamentCheckBoxImage; }
            set
            {
                tournamentCheckBoxImage = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TournamentCheckBoxImage)));
            }
        }
    }

    /// <summary>
    /// Filter of the tournament calls
    /// </summary>
    public class TourneyLobbyFilter
    {
        public string TourId { get; set; }
    }

    /// <summary>
    /// Tournament information (GetTourneyInfoData)
    /// </summary>
    public class GetTourneyData
    {
        public string Gametype { get; set; }
        public string Limit { get; set; }
        public string MoveTime { get; set; }
        public string BonusTime { get; set; }
        public string CurrentLevel { get; set; }
        public string NextLevel { get; set; }
        public string CurrentPlacesPaid { get; set; }
        public string TotalPrize { get; set; }
        public string LargestStack { get; set; }
        public string AverageStack { get; set; }
    }
}

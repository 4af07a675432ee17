using System.Collections.Generic;

namespace DalriRia.Models
{
    /// <summary>
    /// A cash table of the lobby, as the server lists it
    /// </summary>
    public class LobbyList
    {
        public long TableID { get; set; }
        public string TableName { get; set; }
        public int GameID { get; set; }
        public string GameType { get; set; }
        public string ColorCode { get; set; }
        public string Blinds { get; set; }
        public double BigBlind { get; set; }
        public string MinMax { get; set; }
        public double Max_Limit { get; set; }
        public int Maxplayers { get; set; }
        public int AvlPlayers { get; set; }
        public string TotalPlayers { get; set; }
        public int WaitingPlrs { get; set; }
        public bool IsPassword { get; set; }
        public string Password { get; set; }
        public bool IsBadBeatJackpot { get; set; }
        public bool IsAnonymous { get; set; }
        public bool IsRITTable { get; set; }
        public bool IsFast { get; set; }
        public bool IsTourbo { get; set; }
        public bool IsBombPot { get; set; }
        public double GLListR1Height { get; set; } = 60;
        public double GLListR2Height { get; set; } = 50;
        public double GLTViewRHeight { get; set; } = 135;
    }

    /// <summary>
    /// The cash tables of the lobby (null when none fits the filters)
    /// </summary>
    public class LobbyTables
    {
        public List<LobbyList> RingGameTables { get; set; }
    }

    /// <summary>
    /// The lobby's filters: game type tab, table sizes, hide full / empty tables
    /// </summary>
    public class LobbyFilter
    {
        public string GameType { get; set; } = "AT";
        public List<int> Seats { get; set; } = new List<int>();
        public bool HideFullTables { get; set; }
        public bool HideEmptyTables { get; set; }
    }

    /// <summary>
    /// A tournament of the tournament lobby, as the server lists it
    /// </summary>
    public class TourneyLobbyList
    {
        public long TourID { get; set; }
        public string TourName { get; set; }
        public string ColorCode { get; set; }
        public string HeaderImageURL { get; set; }
        public bool IsSTT { get; set; }
        public string StartAndTime { get; set; }
        public string Players { get; set; }
        public string ShowGameType { get; set; }
        public int ReBuys { get; set; }
        public int AddOns { get; set; }
        public bool IsFast { get; set; }
        public bool IsTourbo { get; set; }
        public bool IsPassword { get; set; }
        public string Password { get; set; }
        public bool IsReEntry { get; set; }
        public bool IsLateReg { get; set; }
        public bool IsBounty { get; set; }
        public bool IsDoubleUp { get; set; }
        public double WinningAmt { get; set; }
        public string BuyInPts { get; set; }
        public string Status { get; set; }
    }

    /// <summary>
    /// The tournaments of the tournament lobby
    /// </summary>
    public class MTTTables
    {
        public List<TourneyLobbyList> MTTGameTables { get; set; }
    }

    public class RewardDetails
    {
        public string Title { get; set; }
        public string PageLink { get; set; }
        public string Version { get; set; }
    }

    /// <summary>
    /// The player's career for a game type and dates: sessions, daily balance and statistics (per cent)
    /// </summary>
    public class CareerTabData
    {
        public List<CareerClubGame> CareerClubGameList { get; set; }
        public List<CareerGraphData> CareerGraphDataList { get; set; }
        public double VPIP { get; set; }
        public double PFR { get; set; }
        public double WTSD { get; set; }
        public double WSSD { get; set; }
        public double BET3 { get; set; }
        public double CBET { get; set; }
    }

    public class CareerClubGame
    {
        public string StartDate { get; set; }
        public string Sessionid { get; set; }
        public int HandsCount { get; set; }
        public double Balance { get; set; }
    }

    public class CareerGraphData
    {
        public string Date { get; set; }
        public double Balance { get; set; }
    }
}

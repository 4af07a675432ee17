using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DalriRia.Models
{
    /// <summary>A line of the table's chat: the player's own lines are outgoing</summary>
    public class Message
    {
        public bool IsIncoming { get; set; }
        public string Text { get; set; }
        public double ChatFontSize { get; set; }
        public string TimeNPlayerName { get; set; }
        public string PlayerAvatar { get; set; }
    }

    /// <summary>A row of the game type list</summary>
    public class GameList
    {
        public string DisplayString { get; set; }
    }

    /// <summary>The game types the game type list shows</summary>
    public class GameListDetails
    {
        public List<GameList> ObjGameListDetails { get; set; }
    }

    /// <summary>A game type of the server's game type master</summary>
    public class GameTypeMasterRestResponse
    {
        public int ID { get; set; }
        public int GameType { get; set; }
        public string GameName { get; set; }
    }

    /// <summary>A game type row of the hand replayer's game type list, shown by its full name</summary>
    public class GameTypeSelectableLblClass : GameList
    {
        public string GameTypeFullName { get => DisplayString; set => DisplayString = value; }
        public string GameShortName { get; set; }
        public int GameId { get; set; }
    }

    public class RequestStatsGameDetail
    {
        public string GameTypeValue { get; set; }
        public string SDateFrom { get; set; }
        public string SDateTill { get; set; }
    }

    /// <summary>The played hands the server found: one row a player of a hand, its history encrypted</summary>
    public class StatsGameDetailResult
    {
        public List<UserGameHistory> UserGame { get; set; }
    }

    public class UserGameHistory
    {
        public string DT { get; set; }
        public int UserID { get; set; }
        public string History { get; set; }
        public long GameIdCol { get; set; }
        public string UserName { get; set; }
        public string Avatar { get; set; }
        public string AvatarUrl { get; set; }
        public string Country { get; set; }
        public string CountryName { get; set; }
        public string Buyin { get; set; }
        public string CL { get; set; }
        public string MinBet { get; set; }
        public string Blind { get; set; }
        public string TableName { get; set; }
        public int TableType { get; set; }
        public DateTime OpenTime { get; set; }
        public string WinnerName { get; set; }
        public string PotValue { get; set; }
        public string WinnerCards { get; set; }
    }

    public class User
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Gravatar { get; set; }
        public string AvatarImage { get; set; }
        public string Country { get; set; }
        public string CountryName { get; set; }
        public string PrivateHash { get; set; }
    }

    public class UserGame
    {
        public int UserId { get; set; }
        public string BuyIn { get; set; }
        public string CL { get; set; }
        public string MinBet { get; set; }
        public string BigBlind { get; set; }
        public long GameId { get; set; }
        public string TableName { get; set; }
        public int TableType { get; set; }
        public DateTime OpenTime { get; set; }
        public string WinnerName { get; set; }
        public string PotValue { get; set; }
        public string WinnerCards { get; set; }
    }

    /// <summary>A row of the hand replayer's list: a player and his last hand</summary>
    public class StatsGameTypeDetail
    {
        public int UserId { get; set; }
        public string NamePlayer { get; set; }
        public string PrivateHash { get; set; }
        public string Gravatar { get; set; }
        public string CountryFlag { get; set; }
        public string BuyIn { get; set; }
        public string CL { get; set; }
        public string MinBet { get; set; }
        public string BigBlindMinBet { get; set; }
        public long GameId { get; set; }
        public string GameType { get; set; }
        public string TableName { get; set; }
        public int TableType { get; set; }
        public int Level { get; set; }
        public string LocalHistoryTime { get; set; }
        public string GravatarUrl { get; set; }
        public string AvatarImage { get; set; }
        public long HandID => GameId;
        public string WinnerName { get; set; }
        public string PotValue { get; set; }
        public string WinnerCards { get; set; }
    }

    public class Atributes
    {
        public int UserId { get; set; }
    }

    public class AOAUserProfile
    {
        public int UserId { get; set; }
    }

    public enum Hidden
    {
        dalriria
    }

    /// <summary>The platform's status bar and the colour behind the app; the platform registers its implementation</summary>
    public interface IExtendedViewService
    {
        void ExtendedBackgroundColor(Color color);
        void StatusBarHiddenStatus(Hidden status);
    }
}

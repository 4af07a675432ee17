/*
 * Builds the hand history popup's data for the signed-in user: it finds that user's seat in the
 * player list, fills fixed card slots from the hole cards and the board, copies the streets, and
 * takes the user's last logged action across all streets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DalriRia.CustomControls;
using DalriRia.UtilityClasses;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;

namespace DalriRia.BLL
{
    /// <summary>A player seated at the table</summary>
    public class GameUser
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string PlayerAvatar { get; set; }
        public List<long> PlayerCards { get; set; } = new List<long>();
        public bool IsMuted { get; set; }
    }

    /// <summary>A street of the hand as the table logs it: the board then, and each player's action on it</summary>
    public class HandHistoryLogs : HandHDetails
    {
    }

    /// <summary>
    /// The last hand for the hand history popup: the player's hole cards, the board, the streets, and the player's own last action
    /// </summary>
    public class PlayerHandHistoryModel : PlayerHandHistoryViewModel
    {
        public PlayerHandHistoryModel(ObservableCollection<GameUser> list, ObservableCollection<long> PublicCards, ObservableCollection<HandHistoryLogs> dataSource, string HandNumber, bool IsSplitWin)
        {
            // This matches on App.objMainUserViewModel.UserId. When the user is not seated, player
            // is null, and the hole cards, name and last action stay empty.
            var player = list.FirstOrDefault(u => u.UserId == App.objMainUserViewModel.UserId);
            var cards = player?.PlayerCards ?? new List<long>();
            // Pads or cuts the hole cards to seven slots: with two hole cards, MyCard1 and MyCard2
            // get images and MyCard3 to MyCard7 are null; an eighth card is dropped.
            var myCards = Enumerable.Range(0, 7).Select(i => i < cards.Count ? CardConverter.CardImage(cards[i]) : null).ToArray();
            MyCard1 = myCards[0];
            MyCard2 = myCards[1];
            MyCard3 = myCards[2];
            MyCard4 = myCards[3];
            MyCard5 = myCards[4];
            MyCard6 = myCards[5];
            MyCard7 = myCards[6];
            // Set to the count of hole cards, which is 2 in that example.
            HHCurentHandGameID = cards.Count;
            // Board cards stay raw numbers, boxed as objects. After the flop only OpenCard1 to
            // OpenCard3 are set, and the turn and river slots are null.
            var board = Enumerable.Range(0, 5).Select(i => i < PublicCards.Count ? (object)PublicCards[i] : null).ToArray();
            OpenCard1 = board[0];
            OpenCard2 = board[1];
            OpenCard3 = board[2];
            OpenCard4 = board[3];
            OpenCard5 = board[4];
            this.HandNumber = HandNumber;
            this.IsSplitWin = IsSplitWin;
            PlayerName = player?.UserName;
            ObjGamestatus = new HandLevelDetails();
            ObjGamestatus.AddRange(dataSource);

            // Streets are read in the given order and a null GHH counts as no actions, so the
            // match is the user's latest action on the latest street that has one. Ids are
            // compared as strings.
            var lastAction = dataSource.SelectMany(s => s.GHH ?? new List<HandPlayerDetails>()).LastOrDefault(p => p.Userid == Convert.ToString(player?.UserId));
            // With no match, the action properties keep whatever the base class holds.
            if (lastAction != null)
            {
                Userid = lastAction.Userid;
                Nickname = lastAction.Nickname;
                PlayerPosition = lastAction.PlayerPosition;
                ActionType = lastAction.ActionType;
                ActionAmount = lastAction.ActionAmount;
                PlayerCurrentCredit = lastAction.PlayerCurrentCredit;
            }
        }

        public string MyCard1 { get; }
        public string MyCard2 { get; }
        public string MyCard3 { get; }
        public string MyCard4 { get; }
        public string MyCard5 { get; }
        public string MyCard6 { get; }
        public string MyCard7 { get; }
        public int HHCurentHandGameID { get; }
        public object OpenCard1 { get; }
        public object OpenCard2 { get; }
        public object OpenCard3 { get; }
        public object OpenCard4 { get; }
        public object OpenCard5 { get; }
        public string HandNumber { get; }
        public bool IsSplitWin { get; }
        public string PlayerName { get; }
        public HandLevelDetails ObjGamestatus { get; }
    }
}

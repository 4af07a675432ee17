/*
 * Gives the hand-history popup a Dispose that drops its data binding, and declares the plain data
 * shapes for a hand history: a holder with one list of hand entries, each entry carrying status,
 * action, amount, date text and a list of per-player records.
 */
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using DalriRia.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class PlayerHandHistory : PopupPage, IDisposable
    {
        public void Dispose()
        {
            // Clearing BindingContext detaches the page from its bound data; Dispose does nothing
            // else.
            BindingContext = null;
        }
    }


    public class HandHistoryDetails
    {
        public HandLevelDetails ObjGamestatus { get; set; }
    }

    /// <summary>
    /// Deriving from List lets entries be added and enumerated directly, with no wrapper property.
    /// </summary>
    public class HandLevelDetails : List<HandHDetails>
    {
    }

    public class HandHDetails
    {
        public string GameStatus { get; set; }
        public string ActionValues { get; set; }
        public double ActionAmount { get; set; }
        /// <summary>
        /// The date is kept as text, so this class does no parsing.
        /// </summary>
        public string TransDate { get; set; }
        public List<HandPlayerDetails> GHH { get; set; }
    }

    public class HandPlayerDetails
    {
        public string Userid { get; set; }
        public string Nickname { get; set; }
        public string PlayerPosition { get; set; }
        public double PlayerCurrentCredit { get; set; }
        public string ActionType { get; set; }
        public double ActionAmount { get; set; }
    }
}

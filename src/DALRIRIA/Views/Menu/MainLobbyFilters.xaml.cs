/*
 * Keeps the cash lobby filter's state in one LobbyFilter instance. GameType reads and writes that
 * filter's game type, and ApplyFilters copies the checked seat boxes into its Seats list. The
 * Set…Tab methods only change the label shown; all are translated except the PLO variants, and the
 * constructor starts on the "All" text. Reset clears the boxes, reapplies, and then raises
 * ItemClicked_Reset.
 */
using System;
using System.Linq;
using DalriRia.Models;
using Xamarin.Forms;

namespace DalriRia.Views.Menu
{
    /// <summary>
    /// The cash lobby's filter panel: the game type tab it filters and the table sizes to keep (none keeps all)
    /// </summary>
    public partial class MainLobbyFilters : ContentView
    {
        public event EventHandler ItemClicked_Reset;

        public MainLobbyFilters()
        {
            InitializeComponent();
            SetAllTab();
        }

        public LobbyFilter Filter { get; } = new LobbyFilter();

        public string GameType { get => Filter.GameType; set => Filter.GameType = value; }

        public void SetAllTab() => lblGameType.Text = App.translateExtension.TranslateTextValue("lblAll");
        public void SetTexasTab() => lblGameType.Text = App.translateExtension.TranslateTextValue("lblTexasHoldem");
        public void SetOmahaTab() => lblGameType.Text = App.translateExtension.TranslateTextValue("lblOmaha");
        public void SetOmahaHILOTab() => lblGameType.Text = App.translateExtension.TranslateTextValue("lblOmahaHiLo");
        public void SetOmaha5CardTab() => lblGameType.Text = "PLO5";
        public void SetOmaha6CardTab() => lblGameType.Text = "PLO6";
        public void SetOmaha7CardTab() => lblGameType.Text = "PLO7";

        /// <summary>
        /// The checked table sizes become the filter
        /// </summary>
        public void ApplyFilters()
        {
            // Keeps the order 2, 6, 9. Each CheckID must convert to an integer or Convert throws.
            // Example: boxes 2 and 9 checked gives [2, 9]; none checked gives an empty list.
            Filter.Seats = new[] { Seats2, Seats6, Seats9 }.Where(c => c.IsChecked).Select(c => Convert.ToInt32(c.CheckID)).ToList();
        }

        private void OnResetTapped(object sender, EventArgs e)
        {
            Seats2.IsChecked = Seats6.IsChecked = Seats9.IsChecked = false;
            // Clearing the boxes before ApplyFilters means Seats is already empty when
            // ItemClicked_Reset fires, so listeners read the cleared filter.
            ApplyFilters();
            ItemClicked_Reset?.Invoke(this, EventArgs.Empty);
        }
    }
}

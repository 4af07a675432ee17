/*
 * Loads the tournament list for the lobby and exposes it as a bindable collection. The refresh
 * command and direct callers both go through GetTourneyList. It asks the server with the player's
 * nickname, the GameType tab and the TourneyTypes filter, then replaces Items as a whole. IsBusy
 * and IsRefreshing notify the view only when their value actually changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using DalriRia.Models;
using Xamarin.Forms;

namespace DalriRia.ViewModels.Lobby
{
    /// <summary>
    /// The tournament lobby: the tournaments of the game type tab that pass the filters
    /// </summary>
    public class TourneyLobbyViewModel : INotifyPropertyChanged
    {
        private bool isBusy, isRefreshing;

        public event PropertyChangedEventHandler PropertyChanged;

        public TourneyLobbyViewModel()
        {
            RefreshCommand = new Command(async () =>
            {
                await GetTourneyList();
                // The pull-to-refresh spinner is turned off only after the list has reloaded; if
                // GetTourneyList throws, IsRefreshing stays true.
                IsRefreshing = false;
            });
        }

        public ObservableCollection<TourneyLobbyList> Items { get; } = new ObservableCollection<TourneyLobbyList>();

        public bool IsBusy { get => isBusy; set => Set(ref isBusy, value); }
        public bool IsRefreshing { get => isRefreshing; set => Set(ref isRefreshing, value); }
        public bool IsVisibleGestureAnimation { get; set; }
        public ICommand RefreshCommand { get; }

        /// <summary>
        /// "AT" all, "TX" Hold'em, "OH" Omaha
        /// </summary>
        public string GameType { get; set; } = "AT";

        /// <summary>
        /// The tournament types the filter keeps ("F" freeroll, "B" bounty); none keeps all
        /// </summary>
        public List<string> TourneyTypes { get; set; } = new List<string>();

        public async Task GetTourneyList()
        {
            var tables = await GameLobbyViewModel.Call<MTTTables>("GetTourneyList", new { UserName = App.objMainUserViewModel.UserEmail, GameType, TourneyTypes });
            // Items is cleared before adding, so a null reply leaves the lobby empty rather than
            // showing the old list.
            Items.Clear();
            foreach (var tourney in tables?.MTTGameTables ?? new List<TourneyLobbyList>())
            {
                Items.Add(tourney);
            }
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Equal values raise nothing, so setting IsRefreshing to false twice notifies once.
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

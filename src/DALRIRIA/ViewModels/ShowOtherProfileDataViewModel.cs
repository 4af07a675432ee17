/*
 * Backs the popup that shows another player's profile. The constructor fills the id, name and
 * avatar from the seat's GameUser so something shows at once. LoadProfile then replaces them with
 * the server's profile, career figures and the player's saved note. SaveNote and ReportPlayer send
 * the signed-in player's id with the other player's id. The note text and colour are edited
 * through TagText and NoteColor before saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using DalriRia.BLL;
using DalriRia.UtilityClasses;
using DalriRia.WebCall;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace DalriRia.ViewModels
{
    /// <summary>
    /// Another player's profile card: his avatar, name and career figures, and the player's own note on him
    /// </summary>
    public class ShowOtherProfileDataViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ShowOtherProfileDataViewModel(GameUser objGameUser)
        {
            this.objGameUser = objGameUser;
            lblUserId = objGameUser.UserId;
            lblUserName = objGameUser.UserName;
            PlayerImageURL = objGameUser.PlayerAvatar;
        }

        public GameUser objGameUser { get; }
        public int lblUserId { get; }
        public string lblUserName { get; private set; }
        public string PlayerImageURL { get; private set; }
        public double Career_VIPI { get; private set; }
        public int Career_TotalHands { get; private set; }
        public int Career_TotalGames { get; private set; }
        public string TagText { get; set; }

        /// <summary>
        /// The note's colour: 1 to 6 (the swatches), 0 none
        /// </summary>
        public int NoteColor { get; set; }

        public Color FNoteColor => Color.FromHex("#E53935");
        public Color SNoteColor => Color.FromHex("#FB8C00");
        public Color TNoteColor => Color.FromHex("#FDD835");
        public Color FourNoteColor => Color.FromHex("#43A047");
        public Color FifthNoteColor => Color.FromHex("#1E88E5");
        public Color SixNoteColor => Color.FromHex("#8E24AA");

        /// <summary>
        /// The emoji the player can send to the other one
        /// </summary>
        public List<string> EmojiList { get; } = new List<string> { "😀", "😂", "😎", "😡", "😢", "👍", "👏", "🍀" };

        public async Task LoadProfile()
        {
            try
            {
                // The request pairs the signed-in player's UserId with the other player's id,
                // because the note returned is this player's own note on him.
                string result = await WebServiceCall.GetDataFromAPI("GetOtherPlayerProfile", new { App.objMainUserViewModel.UserId, PlayerId = lblUserId });
                if (string.IsNullOrEmpty(result))
                {
                    // An empty reply leaves the constructor's values in place.
                    return;
                }
                JObject profile = JObject.Parse(result);
                lblUserName = (string)profile["UserName"];
                PlayerImageURL = (string)profile["Avatar"];
                Career_VIPI = (double)profile["VPIP"];
                Career_TotalHands = (int)profile["TotalHands"];
                Career_TotalGames = (int)profile["TotalGames"];
                TagText = (string)profile["Note"];
                NoteColor = (int)profile["NoteColor"];
                // A null property name tells bindings that every property changed, since these
                // setters raise nothing themselves.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileDataViewModel-LoadProfile " + ex.Message);
            }
        }

        public async Task SaveNote()
        {
            // The reply is not read, and any exception from the call is not caught here.
            await WebServiceCall.GetDataFromAPI("SavePlayerNote", new { App.objMainUserViewModel.UserId, PlayerId = lblUserId, Note = TagText, NoteColor });
        }

        /// <summary>
        /// Reports the player for abuse; false when the server did not take it
        /// </summary>
        public async Task<bool> ReportPlayer()
        {
            string result = await WebServiceCall.GetDataFromAPI("ReportPlayer", new { App.objMainUserViewModel.UserId, PlayerId = lblUserId });
            // Parse runs only on a non-empty reply; a reply that is not JSON throws to the caller,
            // since this method has no catch.
            return !string.IsNullOrEmpty(result) && JObject.Parse(result)["Error"] == null;
        }
    }
}

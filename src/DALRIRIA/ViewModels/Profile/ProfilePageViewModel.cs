/*
 * Feeds the profile and settings pages. The Show methods fill lists from fixed data and from the
 * stored settings in SettingsImplementationChanges, and mark the stored choice through
 * AllSoundType.Marked; each must run before a page binds to the list it sets. Most text fields
 * live in one dictionary keyed by property name: Get reads it, and Set writes it and raises
 * PropertyChanged on every write. The nickname, feedback and avatar methods call the web service
 * with the player's UserEmail. The nickname and avatar paths show the server's Error text as a
 * toast, update App.objMainUserViewModel only on success, and raise SaveNickName after a
 * successful rename.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.WebCall;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace DalriRia.ViewModels.Profile
{
    /// <summary>
    /// The profile and settings screens: their lists, the values they edit, and the player's calls to the server
    /// </summary>
    public class ProfilePageViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Store for the properties that use Get and Set; a key appears only after its property is
        /// first set, and each key holds the type its property writes.
        /// </summary>
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action SaveNickName;

        public ProfilePageViewModel()
        {
            // The command starts ChangeNickName and awaits it inside the lambda; ChangeNickName's
            // own try block keeps exceptions from reaching the command.
            UpdateNickName = new Command(async () => await ChangeNickName());
        }

        /// <summary>
        /// A row of a settings list (sound, colour, table, deck or back card): ImageOpacity2 1 marks it
        /// </summary>
        public class AllSoundType : INotifyPropertyChanged
        {
            /// <summary>
            /// ImageOpacity1 shows the unmarked look and ImageOpacity2 the marked one; a new row
            /// starts unmarked, at 1 and 0.
            /// </summary>
            private double imageOpacity1 = 1;
            private double imageOpacity2;

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// One row class serves every settings list, and each Show method fills only the
            /// members its list uses, so table rows, for example, leave SoundID null.
            /// </summary>
            public string SoundID { get; set; }
            public string SoundName { get; set; }
            public string BackColor { get; set; }
            public string TableName { get; set; }
            public string TableImage { get; set; }
            public string TableDisplayName { get; set; }
            public string CardName { get; set; }
            public string FaceCardImage { get; set; }
            public string FaceCardDisplayName { get; set; }
            public string BackCardName { get; set; }
            public string BackCardImage { get; set; }
            public string BackCardDisplayName { get; set; }

            public double ImageOpacity1
            {
                get { return imageOpacity1; }
                set { imageOpacity1 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ImageOpacity1))); }
            }

            public double ImageOpacity2
            {
                get { return imageOpacity2; }
                set { imageOpacity2 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ImageOpacity2))); }
            }

            /// <summary>
            /// Sets the two opacities as opposites: true gives ImageOpacity2 1 and ImageOpacity1 0,
            /// and false gives the reverse; returning this lets Marked run inside a Select
            /// initialiser.
            /// </summary>
            public AllSoundType Marked(bool isMarked)
            {
                ImageOpacity2 = isMarked ? 1 : 0;
                // ImageOpacity1 is derived after ImageOpacity2 is set, so both change events fire,
                // with ImageOpacity2 first.
                ImageOpacity1 = 1 - ImageOpacity2;
                return this;
            }
        }

        public class SettingsMenu
        {
            public string SMenuName { get; set; }
            public string SettingMenuName { get; set; }
            public string ImageUrl { get; set; }
        }

        #region Settings menu
        public List<SettingsMenu> SettingsMenuList { get; private set; }

        public Task ShowSettingList()
        {
            // Each row holds a menu key, a text to translate and an icon name; the page can switch
            // on the menu key, while the translated text is only shown, and because the list is
            // rebuilt on every call, a language change shows only after this runs again.
            SettingsMenuList = new[]
            {
                new[] { "General", "lblGnrlSettHeader", "IconGeneralSetting" },
                new[] { "Sound", "lblSounSettHedr", "IconSoundSetting" },
                new[] { "Theme", "lblThemeSettHdr", "IconThemeSetting" },
                new[] { "Game", "Game Settings", "IconGameSetting" },
                new[] { "Chat", "lblchatheader", "IconChatSetting" },
                new[] { "Password", "Password", "IconPassword" },
                new[] { "Language", "Language", "IconLanguage" },
                new[] { "SwitchAccount", "Switch Account", "IconSwitchAccount" },
                new[] { "BINDEMAIL", "Bind Email", "IconBindEmail" },
            }.Select(m => new SettingsMenu { SMenuName = m[0], SettingMenuName = App.translateExtension.TranslateTextValue(m[1]).ToString(), ImageUrl = m[2] }).ToList();
            return Task.CompletedTask;
        }
        #endregion

        #region General
        public bool IsDisablePopup { get; set; }
        public bool IsEnableSponsor { get; set; }
        public bool IsBlockInvite { get; set; }
        public bool IsPopTable { get; set; }
        public string LangStatus { get; set; }
        #endregion

        #region Sound
        public IEnumerable<AllSoundType> SoundList { get; private set; }
        public string lblVolume { get; set; }
        public bool IsMuteAll { get; set; }
        public bool IsTurnEnd { get; set; }
        public bool IsCardShuffle { get; set; }
        public bool IsYourTurn { get; set; }
        public bool IsPlayerFold { get; set; }
        public bool IsPlayerBet { get; set; }
        public bool IsPlayerCheck { get; set; }
        public bool IsPlayerAllIn { get; set; }
        public bool IsPlayerRaise { get; set; }
        public bool IsCardDeal { get; set; }
        public bool IsChipMove { get; set; }

        /// <summary>
        /// The game's sounds, each marked as its stored flag is set
        /// </summary>
        public Task ShowSoundList()
        {
            // Each tuple holds a sound id, a label and a stored flag; the flags are read when this
            // runs, so later changes need another call, and ToList runs Marked once here rather
            // than on each enumeration.
            SoundList = new[]
            {
                ("ENDTURN", "Turn end", SettingsImplementationChanges.IsTurnEnd),
                ("CARDSHUFF", "Card shuffle", SettingsImplementationChanges.IsCardShuffle),
                ("YOURTURN", "Your turn", SettingsImplementationChanges.IsYourTurn),
                ("POT", "Chips to pot", SettingsImplementationChanges.IsChipMove),
                ("DEALCARD", "Card deal", SettingsImplementationChanges.IsCardDeal),
                ("CHECK", "Check", SettingsImplementationChanges.IsPlayerCheck),
                ("BET", "Bet", SettingsImplementationChanges.IsPlayerBet),
                ("RAISE", "Raise", SettingsImplementationChanges.IsPlayerRaise),
                ("FOLD", "Fold", SettingsImplementationChanges.IsPlayerFold),
                ("ALLIN", "All in", SettingsImplementationChanges.IsPlayerAllIn),
            }.Select(s => new AllSoundType { SoundID = s.Item1, SoundName = s.Item2 }.Marked(s.Item3)).ToList();
            return Task.CompletedTask;
        }
        #endregion

        #region Theme
        public List<AllSoundType> TableList { get; private set; }
        public List<AllSoundType> CardList { get; private set; }
        public List<AllSoundType> BackCardList { get; private set; }
        public string SelectedTable { get; set; }
        public string SelectedFaceCard { get; set; }
        public string SelectedBackCard { get; set; }

        public Task ShowTableList()
        {
            // The stored table name is copied first so the marking below compares against it.
            SelectedTable = SettingsImplementationChanges.TABLENAME;
            // Builds rows GameTable1 to GameTable3; only the row equal to the stored name is
            // marked, and if none is equal, no row is marked.
            TableList = Enumerable.Range(1, 3).Select(i => new AllSoundType { TableName = "GameTable" + i, TableImage = "GameTable" + i, TableDisplayName = "Table " + i }.Marked(SelectedTable == "GameTable" + i)).ToList();
            return Task.CompletedTask;
        }

        public Task ShowFaceCardList()
        {
            SelectedFaceCard = SettingsImplementationChanges.CARDDECK;
            // Range(1, 3) gives decks facecards1 to facecards3, marked the same way as the table
            // list.
            CardList = Enumerable.Range(1, 3).Select(i => new AllSoundType { CardName = "facecards" + i, FaceCardImage = "facecards" + i, FaceCardDisplayName = "Deck " + i }.Marked(SelectedFaceCard == "facecards" + i)).ToList();
            return Task.CompletedTask;
        }

        public Task ShowBackCardList()
        {
            SelectedBackCard = SettingsImplementationChanges.BACKCARDNAME;
            // Builds four backs, backcard1 to backcard4; the stored BACKCARDNAME decides which one
            // is marked.
            BackCardList = Enumerable.Range(1, 4).Select(i => new AllSoundType { BackCardName = "backcard" + i, BackCardImage = "backcard" + i, BackCardDisplayName = "Back " + i }.Marked(SelectedBackCard == "backcard" + i)).ToList();
            return Task.CompletedTask;
        }
        #endregion

        #region Chat
        /// <summary>
        /// These properties go through Set and notify; SelectedFontColor, SelectedThemeColor and
        /// ChatFontSize are plain properties and raise nothing.
        /// </summary>
        public string SelectedDealerColor { get => Get<string>(); set => Set(value); }
        public string SelectedPlayerColor { get => Get<string>(); set => Set(value); }
        public string SelectedWinningTextColor { get => Get<string>(); set => Set(value); }
        public string SelectedFontColor { get; set; }
        public string SelectedThemeColor { get; set; }
        public string ChatFontSizeText { get => Get<string>(); set => Set(value); }
        public string ChatFontSize { get; set; }
        public bool DisableEmo { get; set; }
        public IEnumerable<AllSoundType> _ChooseWinningTextColor { get; private set; }

        /// <summary>
        /// The colours a chat text can take
        /// </summary>
        public Task ShowWinningTextColorList()
        {
            // The nine colours get SoundID COLOR1 to COLOR9 from their index plus one, so index 0
            // gives COLOR1; none is marked, so marking a choice is left to the page.
            _ChooseWinningTextColor = new[] { "#FFFFFF", "#00FFFF", "#FFFF00", "#F7C639", "#FF6347", "#7CFC00", "#FF69B4", "#1E90FF", "#C0C0C0" }
                .Select((c, i) => new AllSoundType { SoundID = "COLOR" + (i + 1), BackColor = c }.Marked(false)).ToList();
            return Task.CompletedTask;
        }
        #endregion

        #region Game
        /// <summary>
        /// The preset texts are stored in values and notify, so the page updates as soon as one is
        /// set.
        /// </summary>
        public string PreFlop1 { get => Get<string>(); set => Set(value); }
        public string PreFlop2 { get => Get<string>(); set => Set(value); }
        public string PreFlop3 { get => Get<string>(); set => Set(value); }
        public string PreFlop4 { get => Get<string>(); set => Set(value); }
        public string PostFlopS1 { get => Get<string>(); set => Set(value); }
        public string PostFlopS2 { get => Get<string>(); set => Set(value); }
        public string PostFlopS3 { get => Get<string>(); set => Set(value); }
        public string PostFlopS4 { get => Get<string>(); set => Set(value); }
        public string lblBigBlind1 { get => Get<string>(); set => Set(value); }
        public string lblBigBlind2 { get => Get<string>(); set => Set(value); }
        public string lblBigBlind3 { get => Get<string>(); set => Set(value); }
        public string lblBigBlind4 { get => Get<string>(); set => Set(value); }
        public string lblPostFlop1 { get => Get<string>(); set => Set(value); }
        public string lblPostFlop2 { get => Get<string>(); set => Set(value); }
        public string lblPostFlop3 { get => Get<string>(); set => Set(value); }
        public string lblPostFlop4 { get => Get<string>(); set => Set(value); }
        public string DefaultCreditForSit { get; set; }
        public double MinVolume { get; set; }
        public double MaxV { get; set; }
        public bool LoginStatus { get; set; }
        public bool AutoPostBlindS { get; set; }
        public bool MuckBlindS { get; set; }
        public bool IsAllIn { get; set; }
        #endregion

        #region Nickname
        public string Obj_NickName { get => Get<string>(); set => Set(value); }
        public string ShowCostMessage { get => Get<string>(); set => Set(value); }
        public ICommand UpdateNickName { get; }

        public async Task<NickNameChangeCount> ShowChangeCount()
        {
            // Errors from the call or from parsing, including a null answer, reach the caller;
            // nothing here catches them.
            return JsonConvert.DeserializeObject<NickNameChangeCount>(await WebServiceCall.GetDataFromAPI("GetNickNameChangeCount", new { UserName = App.objMainUserViewModel.UserEmail }));
        }

        /// <summary>
        /// Renames the player on the server; the new name shows wherever the app shows the nickname
        /// </summary>
        private async Task ChangeNickName()
        {
            try
            {
                // A failed call or parse lands in the catch below, which logs it and raises
                // nothing.
                JObject answer = JObject.Parse(await WebServiceCall.GetDataFromAPI("ChangeNickName", new { UserName = App.objMainUserViewModel.UserEmail, NewNickName = Obj_NickName }));
                // An Error key means the rename failed: its text is shown, and SaveNickName is not
                // raised.
                if (answer["Error"] != null)
                {
                    CustomToast.LongMessage((string)answer["Error"]);
                    return;
                }
                // On success the answer's UserEmail field replaces the stored one, and the later
                // calls here send that value as UserName.
                App.objMainUserViewModel.UserEmail = (string)answer["UserEmail"];
                // Raised only after the stored value is updated, so handlers read the new value.
                SaveNickName?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePageViewModel-ChangeNickName " + ex.Message);
            }
        }
        #endregion

        #region Feedback
        public string FeedbackType { get => Get<string>(); set => Set(value); }
        public string FeedbackMessage { get => Get<string>(); set => Set(value); }

        public async Task<FeedBackData> BindFeedBackList()
        {
            // As with ShowChangeCount, failures reach the caller.
            return JsonConvert.DeserializeObject<FeedBackData>(await WebServiceCall.GetDataFromAPI("GetFeedBackList", new { UserName = App.objMainUserViewModel.UserEmail }));
        }
        #endregion

        #region Avatar
        public string AvatarName { get; set; }
        public byte[] ImageArray { get; set; }

        public Task SavePlayerAvatar()
        {
            // Both avatar paths share SetProfileImage and differ only in the web method and the
            // field sent: AvatarName here, the ImageArray bytes for an upload.
            return SetProfileImage("SavePlayerAvatar", new { UserName = App.objMainUserViewModel.UserEmail, AvatarName });
        }

        public Task UploadProfileImage()
        {
            return SetProfileImage("UploadProfileImage", new { UserName = App.objMainUserViewModel.UserEmail, ImageArray });
        }

        private async Task SetProfileImage(string method, object filter)
        {
            try
            {
                JObject answer = JObject.Parse(await WebServiceCall.GetDataFromAPI(method, filter));
                if (answer["Error"] != null)
                {
                    CustomToast.LongMessage((string)answer["Error"]);
                    return;
                }
                // ProfileImageSource changes only when there is no Error; on an error or an
                // exception the old image stays.
                App.objMainUserViewModel.ProfileImageSource = (string)answer["ProfileImage"];
            }
            catch (Exception ex)
            {
                // The log names the web method, so the two avatar paths can be told apart.
                ModCommon.TraceLog("Error ProfilePageViewModel-" + method + " " + ex.Message);
            }
        }
        #endregion

        private T Get<T>([CallerMemberName] string name = null)
        {
            // A property that was never set reads as default, which is null for the strings here;
            // a stored value of another type would make the cast throw.
            return values.TryGetValue(name, out object value) ? (T)value : default(T);
        }

        private void Set(object value, [CallerMemberName] string name = null)
        {
            // Every write notifies, even when the value is unchanged.
            values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}

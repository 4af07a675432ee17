/*
 * Keeps the app's settings in the Plugin.Settings store, one key per property. Each getter reads
 * the stored value, or the default given beside it when none was written. Each setter writes
 * through at once, so a value outlasts a restart and the next read anywhere in the app sees it.
 * Nothing is cached in this class. ModCommon builds its download links from BaseURL, its game
 * server pair from GameServerIP and GameServerPort, and FaceCard from CARDDECK when SetFaceCard
 * runs.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace DalriRia.UtilityClasses
{
    public static class SettingsImplementationChanges
    {
        /// <summary>
        /// An expression body, so CrossSettings.Current is fetched on each read or write rather
        /// than held in a field; every property below goes through it.
        /// </summary>
        private static ISettings AppSettings => CrossSettings.Current;

        /// <summary>
        /// Each key is the nameof the property, here "BaseURL": renaming a property changes its
        /// key, and a value stored under the old name is no longer read, so the default comes back.
        /// </summary>
        public static string BaseURL
        {
            // ModCommon appends "/app/download" and "/app/download/ios" to this text, so a value
            // ending in a slash gives a doubled slash in those links; nothing here checks or trims
            // the value.
            get => AppSettings.GetValueOrDefault(nameof(BaseURL), "http://127.0.0.1:5080");
            set => AppSettings.AddOrUpdateValue(nameof(BaseURL), value);
        }

        /// <summary>
        /// The lobby address and port have their own keys, apart from the game server's, so writing
        /// one pair leaves the other unchanged.
        /// </summary>
        public static string LobbyServerIP
        {
            get => AppSettings.GetValueOrDefault(nameof(LobbyServerIP), "127.0.0.1");
            set => AppSettings.AddOrUpdateValue(nameof(LobbyServerIP), value);
        }

        public static int LobbyServerPort
        {
            get => AppSettings.GetValueOrDefault(nameof(LobbyServerPort), 5081);
            set => AppSettings.AddOrUpdateValue(nameof(LobbyServerPort), value);
        }

        /// <summary>
        /// ModCommon.GetServerIPPort returns this with GameServerPort as text whatever game type it
        /// is given, so it yields this one pair for every game type.
        /// </summary>
        public static string GameServerIP
        {
            get => AppSettings.GetValueOrDefault(nameof(GameServerIP), "127.0.0.1");
            set => AppSettings.AddOrUpdateValue(nameof(GameServerIP), value);
        }

        /// <summary>
        /// An int key: the int default makes GetValueOrDefault read it as a number, and
        /// GetServerIPPort turns it into text with ToString.
        /// </summary>
        public static int GameServerPort
        {
            get => AppSettings.GetValueOrDefault(nameof(GameServerPort), 5081);
            set => AppSettings.AddOrUpdateValue(nameof(GameServerPort), value);
        }

        public static string UserName
        {
            get => AppSettings.GetValueOrDefault(nameof(UserName), "Dalia");
            set => AppSettings.AddOrUpdateValue(nameof(UserName), value);
        }

        public static string Password
        {
            get => AppSettings.GetValueOrDefault(nameof(Password), "dalia123");
            set => AppSettings.AddOrUpdateValue(nameof(Password), value);
        }

        public static string Lang
        {
            get => AppSettings.GetValueOrDefault(nameof(Lang), "en");
            set => AppSettings.AddOrUpdateValue(nameof(Lang), value);
        }

        /// <summary>
        /// A text flag rather than a bool: it reads "NO" until something writes another value, so
        /// callers must compare the text, and any other stored text is returned as written.
        /// </summary>
        public static string ShowLangPopup
        {
            get => AppSettings.GetValueOrDefault(nameof(ShowLangPopup), "NO");
            set => AppSettings.AddOrUpdateValue(nameof(ShowLangPopup), value);
        }

        public static int GiftVersionCode
        {
            get => AppSettings.GetValueOrDefault(nameof(GiftVersionCode), 0);
            set => AppSettings.AddOrUpdateValue(nameof(GiftVersionCode), value);
        }

        public static string TABLENAME
        {
            get => AppSettings.GetValueOrDefault(nameof(TABLENAME), "GameTable1");
            set => AppSettings.AddOrUpdateValue(nameof(TABLENAME), value);
        }

        /// <summary>
        /// ModCommon.SetFaceCard copies this into FaceCard only when it is called, so writing a new
        /// deck here leaves FaceCard unchanged until SetFaceCard runs again.
        /// </summary>
        public static string CARDDECK
        {
            get => AppSettings.GetValueOrDefault(nameof(CARDDECK), "facecards1");
            set => AppSettings.AddOrUpdateValue(nameof(CARDDECK), value);
        }

        /// <summary>
        /// The back card has its own key beside CARDDECK; nothing here changes one when the other
        /// is written.
        /// </summary>
        public static string BACKCARDNAME
        {
            get => AppSettings.GetValueOrDefault(nameof(BACKCARDNAME), "backcard3");
            set => AppSettings.AddOrUpdateValue(nameof(BACKCARDNAME), value);
        }

        /// <summary>
        /// Colours are kept as hex text such as "#FFFFFF", the form Utils.ConvertString2Color hands
        /// to Color.FromHex; the setter stores any text without checking it.
        /// </summary>
        public static string DColor
        {
            get => AppSettings.GetValueOrDefault(nameof(DColor), "#00ffff");
            set => AppSettings.AddOrUpdateValue(nameof(DColor), value);
        }

        public static string PColor
        {
            get => AppSettings.GetValueOrDefault(nameof(PColor), "#FFFFFF");
            set => AppSettings.AddOrUpdateValue(nameof(PColor), value);
        }

        public static string WColor
        {
            get => AppSettings.GetValueOrDefault(nameof(WColor), "#FFFFFF");
            set => AppSettings.AddOrUpdateValue(nameof(WColor), value);
        }

        public static string FColor
        {
            get => AppSettings.GetValueOrDefault(nameof(FColor), "#FFFFFF");
            set => AppSettings.AddOrUpdateValue(nameof(FColor), value);
        }

        /// <summary>
        /// A number kept as text, "1" by default: readers must parse it, and text that is not a
        /// number is stored and returned as written.
        /// </summary>
        public static string MaxVolume
        {
            get => AppSettings.GetValueOrDefault(nameof(MaxVolume), "1");
            set => AppSettings.AddOrUpdateValue(nameof(MaxVolume), value);
        }

        /// <summary>
        /// Every bool setting in this class defaults to false, so on a fresh store each of these
        /// flags reads as off until something writes true.
        /// </summary>
        public static bool IsMuteAll
        {
            get => AppSettings.GetValueOrDefault(nameof(IsMuteAll), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsMuteAll), value);
        }

        public static bool IsYourTurn
        {
            get => AppSettings.GetValueOrDefault(nameof(IsYourTurn), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsYourTurn), value);
        }

        public static bool IsTurnEnd
        {
            get => AppSettings.GetValueOrDefault(nameof(IsTurnEnd), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsTurnEnd), value);
        }

        public static bool IsPopTable
        {
            get => AppSettings.GetValueOrDefault(nameof(IsPopTable), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsPopTable), value);
        }

        public static bool IsPlayerRaise
        {
            get => AppSettings.GetValueOrDefault(nameof(IsPlayerRaise), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsPlayerRaise), value);
        }

        public static bool IsPlayerFold
        {
            get => AppSettings.GetValueOrDefault(nameof(IsPlayerFold), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsPlayerFold), value);
        }

        public static bool IsPlayerCheck
        {
            get => AppSettings.GetValueOrDefault(nameof(IsPlayerCheck), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsPlayerCheck), value);
        }

        public static bool IsPlayerBet
        {
            get => AppSettings.GetValueOrDefault(nameof(IsPlayerBet), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsPlayerBet), value);
        }

        public static bool IsPlayerAllIn
        {
            get => AppSettings.GetValueOrDefault(nameof(IsPlayerAllIn), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsPlayerAllIn), value);
        }

        public static bool IsChipMove
        {
            get => AppSettings.GetValueOrDefault(nameof(IsChipMove), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsChipMove), value);
        }

        public static bool IsCardShuffle
        {
            get => AppSettings.GetValueOrDefault(nameof(IsCardShuffle), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsCardShuffle), value);
        }

        public static bool IsCardDeal
        {
            get => AppSettings.GetValueOrDefault(nameof(IsCardDeal), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsCardDeal), value);
        }

        /// <summary>
        /// The size and its label are two keys with nothing tying them together here, so changing
        /// the size needs both setters called to keep them in step.
        /// </summary>
        public static string ChatFontSize
        {
            get => AppSettings.GetValueOrDefault(nameof(ChatFontSize), "12");
            set => AppSettings.AddOrUpdateValue(nameof(ChatFontSize), value);
        }

        public static string ChatFontSizeText
        {
            get => AppSettings.GetValueOrDefault(nameof(ChatFontSizeText), "Small");
            set => AppSettings.AddOrUpdateValue(nameof(ChatFontSizeText), value);
        }

        public static bool DisableEmoticons
        {
            get => AppSettings.GetValueOrDefault(nameof(DisableEmoticons), false);
            set => AppSettings.AddOrUpdateValue(nameof(DisableEmoticons), value);
        }

        public static bool IsEnableSponsor
        {
            get => AppSettings.GetValueOrDefault(nameof(IsEnableSponsor), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsEnableSponsor), value);
        }

        public static bool IsDisablePopup
        {
            get => AppSettings.GetValueOrDefault(nameof(IsDisablePopup), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsDisablePopup), value);
        }

        public static bool IsBlockInvite
        {
            get => AppSettings.GetValueOrDefault(nameof(IsBlockInvite), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsBlockInvite), value);
        }

        /// <summary>
        /// Kept in the store like the rest, so after the app restarts it keeps its last value until
        /// it is written again.
        /// </summary>
        public static bool APPLOGINSTATUS
        {
            get => AppSettings.GetValueOrDefault(nameof(APPLOGINSTATUS), false);
            set => AppSettings.AddOrUpdateValue(nameof(APPLOGINSTATUS), value);
        }

        public static string DefaultCreditSit
        {
            get => AppSettings.GetValueOrDefault(nameof(DefaultCreditSit), "SITMINILIMIT");
            set => AppSettings.AddOrUpdateValue(nameof(DefaultCreditSit), value);
        }

        public static bool IsAutopPostBlind
        {
            get => AppSettings.GetValueOrDefault(nameof(IsAutopPostBlind), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsAutopPostBlind), value);
        }

        public static bool AUTOMUCK
        {
            get => AppSettings.GetValueOrDefault(nameof(AUTOMUCK), false);
            set => AppSettings.AddOrUpdateValue(nameof(AUTOMUCK), value);
        }

        public static bool IsAllIn
        {
            get => AppSettings.GetValueOrDefault(nameof(IsAllIn), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsAllIn), value);
        }

        /// <summary>
        /// The pre-flop buttons come in four pairs, each a label (empty by default) and its range
        /// kept as text ("0" by default); every label and range has its own key, so writing one
        /// never changes the other of its pair.
        /// </summary>
        public static string PreFlopBtn1
        {
            get => AppSettings.GetValueOrDefault(nameof(PreFlopBtn1), "");
            set => AppSettings.AddOrUpdateValue(nameof(PreFlopBtn1), value);
        }

        public static string PreRange1
        {
            get => AppSettings.GetValueOrDefault(nameof(PreRange1), "0");
            set => AppSettings.AddOrUpdateValue(nameof(PreRange1), value);
        }

        public static string PreFlopBtn2
        {
            get => AppSettings.GetValueOrDefault(nameof(PreFlopBtn2), "");
            set => AppSettings.AddOrUpdateValue(nameof(PreFlopBtn2), value);
        }

        public static string PreRange2
        {
            get => AppSettings.GetValueOrDefault(nameof(PreRange2), "0");
            set => AppSettings.AddOrUpdateValue(nameof(PreRange2), value);
        }

        public static string PreFlopBtn3
        {
            get => AppSettings.GetValueOrDefault(nameof(PreFlopBtn3), "");
            set => AppSettings.AddOrUpdateValue(nameof(PreFlopBtn3), value);
        }

        public static string PreRange3
        {
            get => AppSettings.GetValueOrDefault(nameof(PreRange3), "0");
            set => AppSettings.AddOrUpdateValue(nameof(PreRange3), value);
        }

        public static string PreFlopBtn4
        {
            get => AppSettings.GetValueOrDefault(nameof(PreFlopBtn4), "");
            set => AppSettings.AddOrUpdateValue(nameof(PreFlopBtn4), value);
        }

        public static string PreRange4
        {
            get => AppSettings.GetValueOrDefault(nameof(PreRange4), "0");
            set => AppSettings.AddOrUpdateValue(nameof(PreRange4), value);
        }

        /// <summary>
        /// The post-flop pairs work as the pre-flop ones do but under keys of their own, so the two
        /// sets of four are stored apart and writing one set leaves the other as it was.
        /// </summary>
        public static string PostFlopBtn1
        {
            get => AppSettings.GetValueOrDefault(nameof(PostFlopBtn1), "");
            set => AppSettings.AddOrUpdateValue(nameof(PostFlopBtn1), value);
        }

        public static string PostRange1
        {
            get => AppSettings.GetValueOrDefault(nameof(PostRange1), "0");
            set => AppSettings.AddOrUpdateValue(nameof(PostRange1), value);
        }

        public static string PostFlopBtn2
        {
            get => AppSettings.GetValueOrDefault(nameof(PostFlopBtn2), "");
            set => AppSettings.AddOrUpdateValue(nameof(PostFlopBtn2), value);
        }

        public static string PostRange2
        {
            get => AppSettings.GetValueOrDefault(nameof(PostRange2), "0");
            set => AppSettings.AddOrUpdateValue(nameof(PostRange2), value);
        }

        public static string PostFlopBtn3
        {
            get => AppSettings.GetValueOrDefault(nameof(PostFlopBtn3), "");
            set => AppSettings.AddOrUpdateValue(nameof(PostFlopBtn3), value);
        }

        public static string PostRange3
        {
            get => AppSettings.GetValueOrDefault(nameof(PostRange3), "0");
            set => AppSettings.AddOrUpdateValue(nameof(PostRange3), value);
        }

        public static string PostFlopBtn4
        {
            get => AppSettings.GetValueOrDefault(nameof(PostFlopBtn4), "");
            set => AppSettings.AddOrUpdateValue(nameof(PostFlopBtn4), value);
        }

        public static string PostRange4
        {
            get => AppSettings.GetValueOrDefault(nameof(PostRange4), "0");
            set => AppSettings.AddOrUpdateValue(nameof(PostRange4), value);
        }
    }
}

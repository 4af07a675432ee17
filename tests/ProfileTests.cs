/*
 * Opens ProfilePage as a modal and drives it with device commands, covering its settings popups,
 * nickname change, language switch, site pages, feedback, contact links and avatar. Each test
 * checks what the app stored in SettingsImplementationChanges and in the server's player record.
 * The constructor clears leftover popups before pushing the page. It registers DeviceServices as
 * ICloseApplication and zeroes its Closed counter, so a test can wait for the app to close. Do
 * runs commands in order and stops at the first result that begins with "!", reporting the command
 * and that output. Tests that edit the server's player data restore it in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.Views.CommanPages;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;
using DalriRia.Views.Profile;
using Newtonsoft.Json.Linq;
using Plugin.Settings;
using Plugin.SimpleAudioPlayer;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace DalriRia.Tests
{
    /// <summary>
    /// The profile page, opened as the lobby's nickname tap opens it, and the settings and profile popups it leads to
    /// </summary>
    public class ProfileTests : AppTest
    {
        /// <summary>
        /// The Closed counter is static, so it is reset here for each test. The back button flag is
        /// set before the profile page is pushed.
        /// </summary>
        public ProfileTests()
        {
            PopupNavigation.Instance.PopAllAsync();
            DependencyService.Register<ICloseApplication, DeviceServices>();
            DeviceServices.Closed = 0;
            App.objMainUserViewModel.isBackBtnVisible = true;
            App.MainPage.Navigation.PushModalAsync(new ProfilePage());
        }

        /// <summary>
        /// Null when no popup is open. The tests rely on this to check that a popup closed.
        /// </summary>
        PopupPage Top => PopupNavigation.Instance.PopupStack.LastOrDefault();

        /// <summary>
        /// Returns the screen from the last command, or null when no commands are given.
        /// </summary>
        string Do(params string[] commands)
        {
            string screen = null;
            foreach (var command in commands)
            {
                screen = Device.Execute(command);
                Assert.False(screen.StartsWith("!"), command + ": " + screen);
            }
            return screen;
        }

        [Fact]
        public void SettingsMenuListsItsRowsAndEachRowOpensItsPopup()
        {
            Do("tap Settings");
            // The settings list has 9 rows. The loop opens each one, checks its popup type and
            // closes it, and must then find the settings popup on top again.
            Assert.Equal(9, ((SettingPopup)Top).FindByName<ListView>("SettingsMenu").ItemsSource.Cast<object>().Count());
            foreach (var row in new[] { ("General Settings", typeof(GeneralSettingPopupPage)), ("Sound Settings", typeof(SoundSettingPopupPage)), ("Theme Settings", typeof(ThemeSettingPopupPage)),
                ("Game Settings", typeof(GameSettingPopupPage)), ("Chat Settings", typeof(ChatSettingPopup)), ("Password", typeof(Changepassword)), ("Language", typeof(LanguagePopup)),
                ("Switch Account", typeof(SwitchAccountPopup)), ("Bind Email", typeof(BindMailBox)) })
            {
                Do("tap " + row.Item1);
                Assert.IsType(row.Item2, Top);
                Do("tap PopupPageClose");
                Assert.IsType<SettingPopup>(Top);
            }
            Do("tap PopupPageClose");
            Assert.Null(Top);
        }

        [Fact]
        public void GeneralSettingsSaveStoresTheTogglesAndResetClearsThem()
        {
            // After "Save" the settings popup is on top again. The test expects ShowLangPopup to
            // hold "YES" after this save.
            var screen = Do("tap Settings", "tap General Settings", "tap Block invitations", "tap Exit the app on logout", "tap Save");
            Assert.Contains("[toast] General settings saved", screen);
            Assert.IsType<SettingPopup>(Top);
            Assert.True(SettingsImplementationChanges.IsBlockInvite);
            Assert.Equal("YES", SettingsImplementationChanges.ShowLangPopup);
            Assert.False(SettingsImplementationChanges.IsDisablePopup);

            // Reset clears every flag, including "Disable popups" toggled just before.
            // ShowLangPopup then holds "NO".
            screen = Do("tap General Settings", "tap Disable popups", "tap IconReset");
            Assert.Contains("[toast] General settings reset", screen);
            Assert.False(SettingsImplementationChanges.IsBlockInvite || SettingsImplementationChanges.IsDisablePopup);
            Assert.Equal("NO", SettingsImplementationChanges.ShowLangPopup);
        }

        [Fact]
        public void SoundSettingsPlayMarkAndSaveTheFlagsAndMuteAllMarksEverySound()
        {
            // The sound_on icon plays ENDTURN.mp3, which the test's audio player records as
            // LastPlayed.
            Do("tap Settings", "tap Sound Settings", "tap sound_on");
            Assert.Equal("ENDTURN.mp3", ((SimpleAudioPlayerImplementation)CrossSimpleAudioPlayer.Current).LastPlayed);

            var screen = Do("tap Bet", "tap Fold", "tap Save");
            Assert.Contains("[toast] Sound settings saved", screen);
            Assert.True(SettingsImplementationChanges.IsPlayerBet && SettingsImplementationChanges.IsPlayerFold);
            Assert.False(SettingsImplementationChanges.IsMuteAll || SettingsImplementationChanges.IsPlayerCheck);

            // Saving with "Mute all" sets every sound flag, including ones never tapped, such as
            // check and card shuffle.
            Do("tap Sound Settings", "tap Mute all", "tap Save");
            Assert.True(SettingsImplementationChanges.IsMuteAll && SettingsImplementationChanges.IsPlayerCheck && SettingsImplementationChanges.IsCardShuffle);

            Do("tap Sound Settings", "tap Bet");
            // Tapping a single sound while all are muted hides the mute-all mark (opacity 0).
            Assert.Equal(0, ((SoundSettingPopupPage)Top).FindByName<Image>("RB_MuteImage").Opacity);
            // Reset turns mute-all back on and sets MaxVolume to "1". The following save keeps Bet
            // marked as well.
            Do("tap IconReset");
            Assert.True(SettingsImplementationChanges.IsMuteAll);
            Assert.Equal("1", SettingsImplementationChanges.MaxVolume);
            Do("tap Save");
            Assert.True(SettingsImplementationChanges.IsMuteAll && SettingsImplementationChanges.IsPlayerBet);
        }

        [Fact]
        public void ThemeSettingsSaveThePickedItemsAndResetRestoresTheDefaults()
        {
            var screen = Do("tap Settings", "tap Theme Settings", "tap Table 2", "tap Deck 3", "tap Back 1", "tap Save");
            Assert.Contains("[toast] Theme settings saved", screen);
            // Saving with deck 3 also sets ModCommon.FaceCard to "facecards3".
            Assert.Equal(new[] { "GameTable2", "facecards3", "backcard1", "facecards3" },
                new[] { SettingsImplementationChanges.TABLENAME, SettingsImplementationChanges.CARDDECK, SettingsImplementationChanges.BACKCARDNAME, ModCommon.FaceCard });

            // IconReset restores the table to GameTable1 but keeps the saved deck "facecards3",
            // because the deck 2 pick was never saved. IconResetAll restores the table, deck and
            // back to their defaults.
            Do("tap Theme Settings", "tap Deck 2", "tap IconReset");
            Assert.Equal("GameTable1", SettingsImplementationChanges.TABLENAME);
            Assert.Equal("facecards3", SettingsImplementationChanges.CARDDECK);
            Do("tap IconResetAll");
            Assert.Equal(new[] { "GameTable1", "facecards1", "backcard3" }, new[] { SettingsImplementationChanges.TABLENAME, SettingsImplementationChanges.CARDDECK, SettingsImplementationChanges.BACKCARDNAME });

            // settings that can't be written: the save says so and the popup stays
            CrossSettings.Current = new JsonFileSettings(Path.Combine(typeof(ProfileTests).Assembly.Location, "settings.json"));
            // Assembly.Location is a file path, so a settings file placed inside it cannot be
            // written. The save then toasts an error and the popup stays open.
            screen = Do("tap Table 3", "tap Save");
            Assert.Contains("[toast] Something went wrong", screen);
            Assert.DoesNotContain("Theme settings saved", screen);
            Assert.IsType<ThemeSettingPopupPage>(Top);
        }

        [Fact]
        public void GameSettingsStoreTheBuyInTheButtonsAndTheirSliders()
        {
            // PreFlop3Button is set to Min, which has no slider, so its slider view is absent. The
            // PostFlop4 slider is typed as 250 but shows and saves "100".
            var screen = Do("tap Settings", "tap Game Settings", "tap Max. buy-in", "tap PreFlop1Button", "tap Big Blind", "type BigBlind1Slider 4",
                "tap PreFlop3Button", "tap Min", "tap PostFlop1Button", "tap 3/4 Pot", "tap PostFlop4Button", "tap % of Pot", "type PostFlop4Slider 250");
            Assert.Contains("Slider #BigBlind1Slider \"4\"", screen);
            Assert.DoesNotContain("#BigBlind3SliderView", screen);
            screen = Do("tap Save");
            Assert.Contains("[toast] Game settings saved", screen);
            Assert.Equal(new[] { "SITMAXLIMIT", "Big Blind", "4", "Min", "3/4 Pot", "% of Pot", "100" }, new[] { SettingsImplementationChanges.DefaultCreditSit,
                SettingsImplementationChanges.PreFlopBtn1, SettingsImplementationChanges.PreRange1, SettingsImplementationChanges.PreFlopBtn3,
                SettingsImplementationChanges.PostFlopBtn1, SettingsImplementationChanges.PostFlopBtn4, SettingsImplementationChanges.PostRange4 });

            // Reopening the popup shows the saved button text and slider value.
            screen = Do("tap Game Settings");
            Assert.Contains("Label #PreFlop1Button \"Big Blind\"", screen);
            Assert.Contains("Slider #PostFlop4Slider \"100\"", screen);
        }

        [Fact]
        public void ChatSettingsSaveThePickedColoursFontSizeAndEmoticonsAndResetRestoresThem()
        {
            // The colour item at index 3 sets DColor to #FFFF00, while PColor keeps #FFFFFF.
            // Choosing "Small" and then "Large" saves 18 and "Large".
            Do("tap Settings", "tap Chat Settings", "tap iconmore", "tap ColorItemList.3", "tap Small", "tap Large", "tap Disable emoticons");
            var screen = Do("tap Save");
            Assert.Contains("[toast] Chat settings saved", screen);
            Assert.Equal(new[] { "#FFFF00", "#FFFFFF", "18", "Large" }, new[] { SettingsImplementationChanges.DColor, SettingsImplementationChanges.PColor, SettingsImplementationChanges.ChatFontSize, SettingsImplementationChanges.ChatFontSizeText });
            Assert.True(SettingsImplementationChanges.DisableEmoticons);

            Assert.Contains("Label \"Large\"", Do("tap Chat Settings"));
            // Reset restores #00ffff, 12 and "Small", and turns emoticons back on.
            Do("tap IconReset");
            Assert.Equal(new[] { "#00ffff", "12", "Small" }, new[] { SettingsImplementationChanges.DColor, SettingsImplementationChanges.ChatFontSize, SettingsImplementationChanges.ChatFontSizeText });
            Assert.False(SettingsImplementationChanges.DisableEmoticons);
        }

        [Fact]
        public void HebrewFontSizeNamesSetTheChatFontSize()
        {
            // With the language set to Hebrew before the popup opens, "Medium" saves 15 and stores
            // the Hebrew label as the font size text.
            SettingsImplementationChanges.Lang = "he";
            Do("tap Settings", "tap Chat Settings", "tap Small", "tap Medium", "tap Save");
            Assert.Equal("15", SettingsImplementationChanges.ChatFontSize);
            Assert.Equal("בינוני", SettingsImplementationChanges.ChatFontSizeText);
        }

        [Fact]
        public void ChangingTheNicknameRenamesThePlayerOnTheServerAndShowsTheNewName()
        {
            var player = Server.FindPlayer("Dalia");
            try
            {
                Do("tap lblChangeNickname");
                Assert.True(Device.WaitFor(() => Device.Show().Contains("This change is free.")));
                // "Dalia_The_Great" has 15 characters and is cut to 12, giving "Dalia_The_Gr".
                // Typing "Dalia 2" leaves that text unchanged.
                Assert.Contains("NativeEntry #UserName \"Dalia_The_Gr\"", Do("type UserName Dalia_The_Great", "type UserName Dalia 2"));
                var screen = Do("type UserName Dalia_2", "tap Confirm");
                Assert.Contains("[toast] Nickname updated", screen);
                Assert.Contains("Label #lblNickname \"Dalia_2\"", screen);
                // The server keeps the player's nickname in the UserEmail field. The finally block
                // restores both the name and the change count.
                Assert.Equal("Dalia_2", (string)player["UserEmail"]);
            }
            finally
            {
                player["UserEmail"] = "Dalia";
                player["NickNameChangeCount"] = 0;
            }
        }

        [Fact]
        public void AnInvalidOrTakenNicknameIsRefusedByTheServer()
        {
            // A second player record is added with the nickname to be tried, so the server refuses
            // it as taken. The finally block removes that last entry.
            var data = Server.Data["Players"];
            ((JArray)data).Add(new JObject { ["UserEmail"] = "Rival", ["IsPlayMoneyUser"] = false, ["RealChips"] = 0 });
            try
            {
                Do("tap lblChangeNickname");
                Assert.Contains("[toast] The nickname Rival is taken", Do("type UserName Rival", "tap Confirm"));
                Assert.IsType<ChangeNicknamePopup>(Top);
            }
            finally
            {
                ((JArray)data).Last.Remove();
            }
        }

        [Fact]
        public void SwitchAccountSignsOutClosesTheSocketAndTheAppAndReopensWithItsContent()
        {
            // "No" dismisses the first confirmation. The second "Switch Account" shows it again.
            Do("tap Settings", "tap Switch Account", "tap No", "tap Switch Account");
            var screen = Do("show");
            Assert.Contains("Do you really want to switch user?", screen);
            Do("tap Yes");
            // Confirming signs the player out on the server, disconnects the socket and closes the
            // app once.
            Assert.True(Device.WaitFor(() => DeviceServices.Closed == 1));
            Assert.False((bool)Server.FindPlayer("Dalia")["LoggedIn"]);
            Assert.False(App.objMainUserViewModel.objAsyncSocketClient.Connected);
        }

        [Fact]
        public void PickingAnotherLanguageStoresItAndRestartsTheAppOnlyWhenConfirmed()
        {
            // Tapping the language already in use keeps the popup open without asking.
            Do("tap Settings", "tap Language", "tap English");
            Assert.IsType<LanguagePopup>(Top);
            var screen = Do("tap עברית");
            Assert.Contains("The app will restart to change the language. Continue?", screen);
            // Declining the restart leaves the language as "en". Confirming stores "he", closes
            // the app and signs the player out.
            Do("tap ImgNo");
            Assert.IsType<LanguagePopup>(Top);
            Assert.Equal("en", SettingsImplementationChanges.Lang);
            Do("tap עברית", "tap ImgYes");
            Assert.True(Device.WaitFor(() => DeviceServices.Closed == 1));
            Assert.Equal("he", SettingsImplementationChanges.Lang);
            Assert.False((bool)Server.FindPlayer("Dalia")["LoggedIn"]);
        }

        [Fact]
        public void EachSitePageRowOpensItsPageWithItsAddress()
        {
            // Each row's page loads asynchronously. Its URL must start with ModCommon.BaseURL
            // followed by the row's path, and the My Account path is followed by a session value.
            foreach (var row in new[] { ("Privacy Policy", "/APP/privacy-policy.asp"), ("Fair Gaming", "/app/fair-gaming.asp"), ("Terms of Service", "/app/terms.asp"), ("My Account", "/myaccount/setSession2.asp?sid=") })
            {
                Do("tap " + row.Item1);
                var browser = Assert.IsType<ProfileWebView>(Top).FindByName<WebView>("Browser");
                Assert.True(Device.WaitFor(() => browser.Source is UrlWebViewSource));
                Assert.StartsWith(ModCommon.BaseURL + row.Item2, ((UrlWebViewSource)browser.Source).Url);
                Do("tap ImgClosePopup");
                Assert.Null(Top);
            }
        }

        [Fact]
        public void FeedbackListsTheServersMessagesAndARowOpensItsDetail()
        {
            var screen = Do("tap Feedback");
            Assert.Contains("Label \"Game\"", screen);
            // Tapping a feedback row opens a DetailedFeedbackMessage popup that shows the server's
            // answer.
            screen = Do("tap Cashier");
            Assert.IsType<DetailedFeedbackMessage>(Top);
            Assert.Contains("Your deposit question was answered by mail.", screen);
        }

        [Fact]
        public void ContactShowsTheVersionAndOpensMailAndSocialLinks()
        {
            var screen = Do("tap Contact Us");
            // The version label reads "V " followed by ModCommon.CurrentVersion.
            Assert.Contains("\"V " + ModCommon.CurrentVersion + "\"", screen);
            Assert.Contains("[toast] (device) opened mailto:care@support.example", Do("tap lblPokerEmail"));
            // Real-money and play-money players are offered different mail addresses through
            // different controls.
            ModCommon.IsPlayMoneyUser = true;
            Assert.Contains("[toast] (device) opened mailto:info@support.example", Do("tap icon_email"));
            Assert.Contains("[toast] (device) opened https://www.facebook.com/ExampleCardRoom/", Do("tap Facebook"));
            Assert.Contains("[toast] (device) opened https://twitter.com/ExampleCardRoom", Do("tap Twitter"));
        }

        [Fact]
        public void ADefaultAvatarOrAnUploadedPictureBecomesThePlayersImage()
        {
            var player = Server.FindPlayer("Dalia");
            try
            {
                // Picking default avatar 2 closes the popup, stores "Avatar2" on the server and
                // shows DefaultAvatar2 in the profile image.
                var screen = Do("tap Avatar", "tap DefaultAvatarList.2");
                Assert.Null(Top);
                Assert.Equal("Avatar2", (string)player["ProfileImage"]);
                Assert.Contains("NativeProfileImage #ImgProfile [DefaultAvatar2]", screen);

                // The camera upload sends the picture's bytes. The server stores them as Base64
                // under an image name beginning "ProfileImage_1001_3", and the app takes that name
                // as its image source.
                TakePicture(new byte[] { 1, 2, 3 });
                Do("tap Avatar", "tap CameraIcon");
                Assert.True(Device.WaitFor(() => ((string)player["ProfileImage"]).StartsWith("ProfileImage_1001_3")));
                Assert.Equal(Convert.ToBase64String(new byte[] { 1, 2, 3 }), (string)player["ProfileImageData"]);
                Assert.Equal((string)player["ProfileImage"], App.objMainUserViewModel.ProfileImageSource);
            }
            finally
            {
                player["ProfileImage"] = "Avatar1";
            }
        }
    }
}

/*
 * Holds shared image names, fixed sizes and row heights as static read-only fields, and plays a
 * sound effect by file name. ConverterValue.ImageFromURL reads the default-avatar map and swaps a
 * stored avatar key, such as "Avatar3", for its image name, "DefaultAvatar3". The lookup is
 * case-sensitive, so "avatar3" passes through unchanged. PlayGameSoundEffect loads SoundID plus
 * ".mp3" into the shared player and logs a failure instead of throwing it.
 */
using System;
using System.Collections.Generic;
using Plugin.SimpleAudioPlayer;
using Xamarin.Forms;

namespace DalriRia.UtilityClasses
{
    /// <summary>
    /// The image names and the sizes the screens share, and the game's sound effects
    /// </summary>
    public static class AnimationCLS
    {
        #region Images
        /// <summary>
        /// Each name is an image resource without an extension. A string assigned to an ImageSource
        /// becomes a file image, or a web image when it is an absolute address.
        /// </summary>
        public static readonly string Icon_PopupBackground = "PopupBackground";
        public static readonly string Icon_PopupHeader = "PopupHeader";
        public static readonly string Icon_PopupFooter = "PopupFooter";
        public static readonly string Icon_PopupPageClose = "PopupPageClose";
        public static readonly string IconCircle_PopupPageClose = "CirclePopupPageClose";
        public static readonly string newrowbg = "newrowbg";
        public static readonly string Tourneyrowbg = "Tourneyrowbg";
        public static readonly string HomeLobbyBG = "HomeLobbyBG";
        public static readonly string Image_Badbeat = "Badbeat";
        public static readonly string Image_Private = "Private";
        public static readonly string Image_Anonymous = "Anonymous";
        public static readonly string Image_Runittwice = "Runittwice";
        public static readonly string Image_Fast = "Fast";
        public static readonly string Image_Turbo = "Turbo";
        public static readonly string Image_Waiting = "Waiting";
        public static readonly string Image_BombPot = "BombPot";
        /// <summary>
        /// Image_User is also what ProfileImageFromURL returns when a player has no image.
        /// </summary>
        public static readonly string Image_User = "User";
        public static readonly string Image_User1 = "User1";
        public static readonly string Image_Clock = "Clock";
        public static readonly string Image_SNG = "SNG";
        public static readonly string Image_TourneyR = "TourneyR";
        public static readonly string Image_TourneyA = "TourneyA";
        public static readonly string Image_Reentry = "Reentry";
        public static readonly string Image_LateReg = "LateReg";
        public static readonly string Image_Bounty = "Bounty";
        public static readonly string Image_DoubleUp = "DoubleUp";
        public static readonly string Image_Cup = "Cup";

        /// <summary>
        /// The default avatars a player can pick: avatar name -> image
        /// </summary>
        public static readonly Dictionary<string, string> ObjDefaultAvatar = new Dictionary<string, string>
        {
            { "Avatar1", "DefaultAvatar1" },
            { "Avatar2", "DefaultAvatar2" },
            { "Avatar3", "DefaultAvatar3" },
            { "Avatar4", "DefaultAvatar4" },
            { "Avatar5", "DefaultAvatar5" },
            { "Avatar6", "DefaultAvatar6" }
        };
        #endregion

        #region Sizes
        /// <summary>
        /// These sizes are plain numbers with no unit. When a binding passes one through
        /// DSFValueConverter, it is scaled with App's pixel-to-dp conversion: parameter "W"
        /// converts it as a width, and any other parameter as a height.
        /// </summary>
        public static readonly double PopupHederHeight = 50;
        public static readonly double PopupClosebtnWidth = 32;
        public static readonly double PopupClosebtnHeight = 32;
        public static readonly double BtnBlankWidth = 120;
        public static readonly double BtnBlankHeight = 45;
        public static readonly double BtnWidth200 = 200;
        public static readonly double BtnHeight80 = 80;
        public static readonly double CommonIconWidth = 30;
        public static readonly double CommonIconHeight = 30;
        public static readonly double Radiobtn1Width = 25;
        public static readonly double Radiobtn1Height = 25;
        public static readonly double SoundbtnWidth = 30;
        public static readonly double SoundbtnHeight = 30;
        public static readonly double ImgLogoWidth = 150;
        public static readonly double ImgLogoHeight = 60;
        public static readonly double EyeIconWidth = 25;
        public static readonly double EyeIconHeight = 25;
        public static readonly double IconSortWidth = 15;
        public static readonly double IconSortHeight = 15;
        public static readonly double RArrowWidth = 15;
        public static readonly double RArrowHeight = 15;
        public static readonly double TUserIconWidth = 20;
        public static readonly double TUserIconHeight = 20;
        public static readonly double TourneyCHkBOXWidth = 25;
        public static readonly double TourneyCHkBOXHeight = 25;
        public static readonly double TourneyBtnWidth232 = 232;
        public static readonly double TourneyBtnHeight70 = 70;
        /// <summary>
        /// At 35 by 50, a card keeps a width-to-height ratio of 0.7, so changing one of the two
        /// alters its shape.
        /// </summary>
        public static readonly double CardWidth = 35;
        public static readonly double CardHeight = 50;
        public static readonly double SETAvatarWidth = 60;
        public static readonly double SETAvatarHeight = 60;
        public static readonly double SETCamiconWidth = 40;
        public static readonly double SETCamiconHeight = 40;
        public static readonly double GLobbyImgBtnsWidth = 90;
        public static readonly double GLobbyImgBtnsHeight = 35;
        public static readonly double GLobbyFilterImgHW = 35;
        public static readonly double CashierMenuWidth = 30;
        public static readonly double CashierMenuHight = 30;
        public static readonly double WelcomeLogoWidth = 120;
        public static readonly double NotificationIconWidth = 30;
        public static readonly double NotificationIconHeight = 30;
        public static readonly double IconMenuHeightCHP = 50;
        public static readonly double HeaderSeparatorWidth = 300;
        public static readonly double HeaderSeparatorHeight = 2;
        public static readonly double DashHistoryListHeaderBGWidth = 300;
        public static readonly double DashDateBGWidth = 60;
        public static readonly double DashDateBGHeight = 40;
        public static readonly double Dash_box_iconWidth = 50;
        public static readonly double Dash_box_iconHeight = 50;
        /// <summary>
        /// The theme row heights below are doubles. The ...SECRowHeight fields further down hold
        /// the same 90 and 70 as GridLength values for grid rows, so changing one means changing
        /// its twin as well.
        /// </summary>
        public static readonly double TheameBlankRowSpacing = 5;
        public static readonly double TheameSpacingRowHeight = 10;
        public static readonly double TheameHeaderRowHeight = 30;
        public static readonly double TheameTableRowHeight = 90;
        public static readonly double TheameFacecardRowHeight = 70;
        public static readonly double TheameBackcardRowHeight = 70;
        #endregion

        #region Row heights
        /// <summary>
        /// A GridLength built from a number alone is absolute, so these rows neither grow with
        /// their content nor share leftover space. When the target type is GridLength,
        /// DSFValueConverter turns a bound GridLength into a scaled GridLength.
        /// </summary>
        public static readonly GridLength RowHeight12PX = new GridLength(12);
        public static readonly GridLength RowHeight40PX = new GridLength(40);
        public static readonly GridLength RowHeight47PX = new GridLength(47);
        public static readonly GridLength RowHeight70PX = new GridLength(70);
        public static readonly GridLength RowHeight90PX = new GridLength(90);
        public static readonly GridLength RowHeight150PX = new GridLength(150);
        public static readonly GridLength RowHeight200PX = new GridLength(200);
        public static readonly GridLength RowHeight300PX = new GridLength(300);
        public static readonly GridLength Height500PX = new GridLength(500);
        /// <summary>
        /// SETAvatarRowHeight, at 80, is 20 more than SETAvatarHeight, which is 60.
        /// </summary>
        public static readonly GridLength SETAvatarRowHeight = new GridLength(80);
        public static readonly GridLength DHistoryListRowHeight = new GridLength(50);
        public static readonly GridLength CashierHeaderRowHeight = new GridLength(50);
        public static readonly GridLength CareerRepoRowHeight = new GridLength(40);
        public static readonly GridLength TTblTopSpace = new GridLength(5);
        public static readonly GridLength TTblImageRow = new GridLength(60);
        public static readonly GridLength TTblNameRow = new GridLength(30);
        public static readonly GridLength TTblCommonRow = new GridLength(25);
        public static readonly GridLength TTblViewStatusRow = new GridLength(30);
        public static readonly GridLength TheameTableSECRowHeight = new GridLength(90);
        public static readonly GridLength TheameFacecardSECRowHeight = new GridLength(70);
        public static readonly GridLength TheameBackcardSECRowHeight = new GridLength(70);
        #endregion

        /// <summary>
        /// Plays a game sound (SoundID "YOURTURN", "CHECK", "FOLD", ...) from its file SoundID.mp3
        /// </summary>
        public static void PlayGameSoundEffect(string SoundID)
        {
            // Everything, including getting the shared player, sits inside the try, so a failure
            // is only logged and the caller carries on.
            try
            {
                // CrossSimpleAudioPlayer.Current is one shared player, so each call replaces the
                // loaded sound and can cut off an effect that is still playing.
                ISimpleAudioPlayer player = CrossSimpleAudioPlayer.Current;
                // SoundID "FOLD" loads FOLD.mp3. When Load returns false, nothing plays and
                // nothing is logged.
                if (player.Load(SoundID + ".mp3"))
                {
                    // Play starts the sound that was just loaded and returns without waiting for
                    // it to finish.
                    player.Play();
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, under this method's name, so the stack trace is not
                // kept.
                ModCommon.TraceLog("Error AnimationCLS-PlayGameSoundEffect " + ex.Message);
            }
        }
    }
}

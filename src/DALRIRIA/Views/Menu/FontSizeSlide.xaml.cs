/*
 * Presents a three-way font size choice where one check mark is made visible at a time, by setting
 * its opacity to 1 and the other two to 0. Each tap handler updates the marks, then raises
 * FontSizeCommand with a size label in English or, when SettingsImplementationChanges.Lang is
 * "he", in the matching alternative label. FontSizeViewLoad restores the marks from a label in
 * either language, so a value saved under one language still shows correctly after switching.
 * Errors in each handler are logged through ModCommon.TraceLog rather than rethrown.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DalriRia.UtilityClasses;
using Xamarin.Essentials;


namespace DalriRia.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FontSizeSlide : ContentView
    {
        /// <summary>
        /// Receives the chosen size label; because it is invoked with ?., taps still update the
        /// marks when no listener is attached.
        /// </summary>
        public event FontSizeCommandDelegate FontSizeCommand;

        public FontSizeSlide()
        {
            InitializeComponent();
        }

        void OnItemSmallClick(Object sender, EventArgs args)
        {
            try
            {
                Chk_Small.Opacity = 1;
                Chk_Medium.Opacity = 0;
                Chk_Large.Opacity = 0;
                // The emitted label follows the current language, so listeners must accept both
                // spellings of each size, as FontSizeViewLoad does.
                if (SettingsImplementationChanges.Lang == "he")
                {
                    FontSizeCommand?.Invoke("קטנה");
                }
                else
                {
                    FontSizeCommand?.Invoke("Small");
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Menus-FontSizeSlide-OnItemSmallClick " + ex.Message);
            }
        }

        void OnItemMediumClick(Object sender, EventArgs args)
        {
            try
            {
                Chk_Small.Opacity = 0;
                Chk_Medium.Opacity = 1;
                Chk_Large.Opacity = 0;
                if (SettingsImplementationChanges.Lang == "he")
                {
                    FontSizeCommand?.Invoke("בינוני");
                }
                else
                {
                    FontSizeCommand?.Invoke("Medium");
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Menus-FontSizeSlide-OnItemMediumClick " + ex.Message);
            }
        }

        void OnItemLargeClick(Object sender, EventArgs args)
        {
            try
            {
                Chk_Small.Opacity = 0;
                Chk_Medium.Opacity = 0;
                Chk_Large.Opacity = 1;
                if (SettingsImplementationChanges.Lang == "he")
                {
                    FontSizeCommand?.Invoke("גָדוֹל");
                }
                else
                {
                    FontSizeCommand?.Invoke("Large");
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Menus-FontSizeSlide-OnItemLargeClick " + ex.Message);
            }
        }

        /// <summary>
        /// Accepts any of the six labels the tap handlers emit; any other string, including null,
        /// matches no branch and leaves the current marks unchanged. It raises no event, so loading
        /// a saved value does not trigger FontSizeCommand.
        /// </summary>
        public void FontSizeViewLoad(string StrName)
        {
            try
            {
                if (StrName == "Small" || StrName == "קטנה")
                {
                    Chk_Small.Opacity = 1;
                    Chk_Medium.Opacity = 0;
                    Chk_Large.Opacity = 0;
                }
                else if (StrName == "Medium" || StrName == "בינוני")
                {
                    Chk_Small.Opacity = 0;
                    Chk_Medium.Opacity = 1;
                    Chk_Large.Opacity = 0;
                }
                else if (StrName == "Large" || StrName == "גָדוֹל")
                {
                    Chk_Small.Opacity = 0;
                    Chk_Medium.Opacity = 0;
                    Chk_Large.Opacity = 1;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Menus-FontSizeSlide-OnItemLargeClick " + ex.Message);
            }
        }

    }
}

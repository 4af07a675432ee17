/*
 * Stores the translated label for the chosen third post-flop option on the view model and shows
 * the percentage slider and its label only for "% of Pot". After any choice, the option panel
 * PostFSlide3 is closed. Errors are logged rather than thrown.
 */
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Profile
{
    public partial class GameSettingPopupPage : PopupPage
    {
        void PostCommand3(dynamic ObjParameter)
        {
            try
            {
                // With a string argument, dynamic binding compares string values. Unmatched values
                // set nothing but still close the panel.
                if (ObjParameter == ("Disable"))
                {
                    vm.PostFlopS3 = App.translateExtension.TranslateTextValue("lblDisable").ToString();
                   
                    // The Min and fixed-fraction branches leave the slider's visibility as it was.
                    // Only Disable hides it.
                    if (PostFlop3Slider.IsVisible == true)
                    {
                        PostFlop3Slider.IsVisible = false;
                        lbelPostFlop3.IsVisible = false;
                    }
                }
                else if (ObjParameter == ("Min"))
                { 
                    vm.PostFlopS3 = App.translateExtension.TranslateTextValue("lblMin").ToString();
                   
                }
                else if (ObjParameter == ("1/2 Pot"))
                {
                    vm.PostFlopS3 = App.translateExtension.TranslateTextValue("lbl1Pot").ToString();
                    
                }
                else if (ObjParameter == ("2/3 Pot"))
                {
                   
                    vm.PostFlopS3 = App.translateExtension.TranslateTextValue("lbl2Pot").ToString();
                }
                else if (ObjParameter == ("3/4 Pot"))
                {
                    vm.PostFlopS3 = App.translateExtension.TranslateTextValue("lbl3Pot").ToString();
                }
                else if (ObjParameter == ("% of Pot"))
                {
                    vm.PostFlopS3 = App.translateExtension.TranslateTextValue("lblOfPot").ToString();
                    if (PostFlop3Slider.IsVisible == false)
                    {
                        PostFlop3Slider.IsVisible = true;
                        lbelPostFlop3.IsVisible = true;
                    }
                }
                // Runs after every branch, including an unmatched value, so the picker closes once
                // a choice is handled.
                HidePostFSlide3();
            }
            catch (Exception ex)
            {
                // Only the message is logged; the stack trace is dropped.
                DalriRia.UtilityClasses.ModCommon.TraceLog("Error Gamesetting-PostCommand3 " + ex.Message.ToString());
            }

        }
        void HidePostFSlide3()
        {
            PostFSlide3.IsVisible = false;
        }
    }
}

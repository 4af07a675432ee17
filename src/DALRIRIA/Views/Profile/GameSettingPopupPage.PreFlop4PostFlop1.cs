/*
 * Handles choices for the fourth pre-flop setting and the first post-flop setting of the game
 * settings popup. Each handler stores a translated label for the chosen option in vm and shows or
 * hides the matching slider and its label. It then hides the PreFSlide4 or PostFSlide1 element.
 * Exceptions are caught and written to the trace log instead of being thrown.
 */
using System;
using Rg.Plugins.Popup.Pages;
using DalriRia.UtilityClasses;

namespace DalriRia.Views.Profile
{
    public partial class GameSettingPopupPage : PopupPage
    {
        private void PrePostCommand4(object ObjParameter)
        {
            try
            {
                // Casting to dynamic binds == at run time, so a string argument is compared to
                // each literal by value rather than by reference.
                if ((dynamic)ObjParameter == "Disable")
                {
                    vm.PreFlop4 = App.translateExtension.TranslateTextValue("lblDisable").ToString();
                    // Disable hides both the slider and its label, so no amount can be set for a
                    // disabled option.
                    if (BigBlind4Slider.IsVisible)
                    {
                        BigBlind4Slider.IsVisible = false;
                        lbelBigBlind4.IsVisible = false;
                    }
                }
                else if ((dynamic)ObjParameter == "Min")
                {
                    // Min leaves the slider's visibility as it was.
                    vm.PreFlop4 = App.translateExtension.TranslateTextValue("lblMin").ToString();
                }
                else if ((dynamic)ObjParameter == "BigBlind")
                {
                    vm.PreFlop4 = App.translateExtension.TranslateTextValue("lblBigBlind").ToString();
                    // Only BigBlind brings the slider and its label back into view.
                    if (!BigBlind4Slider.IsVisible)
                    {
                        BigBlind4Slider.IsVisible = true;
                        lbelBigBlind4.IsVisible = true;
                    }
                }
                // Runs after every branch, even when the parameter matches none of them and vm is
                // left unchanged.
                HidePreFSlide4();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Gamesetting-PrePostCommand4 " + ex.Message.ToString());
            }
        }

        private void HidePreFSlide4()
        {
            PreFSlide4.IsVisible = false;
        }

        /// <summary>
        /// Follows the same pattern as PrePostCommand4, but has more pot-size options and writes to
        /// vm.PostFlopS1.
        /// </summary>
        private void PostCommand1(object ObjParameter)
        {
            try
            {
                if ((dynamic)ObjParameter == "Disable")
                {
                    vm.PostFlopS1 = App.translateExtension.TranslateTextValue("lblDisable").ToString();
                    if (PostFlop1Slider.IsVisible)
                    {
                        PostFlop1Slider.IsVisible = false;
                        lbelPostFlop1.IsVisible = false;
                    }
                }
                else if ((dynamic)ObjParameter == "Min")
                {
                    vm.PostFlopS1 = App.translateExtension.TranslateTextValue("lblMin").ToString();
                }
                else if ((dynamic)ObjParameter == "1/2 Pot")
                {
                    vm.PostFlopS1 = App.translateExtension.TranslateTextValue("lbl1Pot").ToString();
                }
                else if ((dynamic)ObjParameter == "2/3 Pot")
                {
                    vm.PostFlopS1 = App.translateExtension.TranslateTextValue("lbl2Pot").ToString();
                }
                else if ((dynamic)ObjParameter == "3/4 Pot")
                {
                    vm.PostFlopS1 = App.translateExtension.TranslateTextValue("lbl3Pot").ToString();
                }
                else if ((dynamic)ObjParameter == "% of Pot")
                {
                    vm.PostFlopS1 = App.translateExtension.TranslateTextValue("lblOfPot").ToString();
                    // Only "% of Pot" shows the slider and its label, since it is the only option
                    // that needs a custom amount.
                    if (!PostFlop1Slider.IsVisible)
                    {
                        PostFlop1Slider.IsVisible = true;
                        lbelPostFlop1.IsVisible = true;
                    }
                }
                // Runs whichever branch was taken.
                HidePostFSlide1();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Gamesetting-PostCommand1 " + ex.Message.ToString());
            }
        }

        private void HidePostFSlide1()
        {
            PostFSlide1.IsVisible = false;
        }
    }
}

/*
 * Records a pick from the second post-flop bet-size list: the chosen option's translated label is
 * stored in the view model's PostFlopS2. The percentage slider and its label are shown only for "%
 * of Pot" and hidden for "Disable". The PostFSlide2 panel is then hidden, and any exception is
 * written to the trace log instead of propagating.
 */
using DLToolkit.Forms.Controls;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using System;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Profile
{
    public partial class GameSettingPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// ObjParameter is dynamic, so each == is bound at runtime; a value matching no case leaves
        /// PostFlopS2 unchanged.
        /// </summary>
        private void PostCommand2(dynamic ObjParameter)
        {
            try
            {
                if (ObjParameter == "Disable")
                {
                    vm.PostFlopS2 = App.translateExtension.TranslateTextValue("lblDisable").ToString();
                    // The slider and its label are toggled together, so they stay in step.
                    if (PostFlop2Slider.IsVisible)
                    {
                        PostFlop2Slider.IsVisible = false;
                        lbelPostFlop2.IsVisible = false;
                    }
                }
                else if (ObjParameter == "Min")
                {
                    vm.PostFlopS2 = App.translateExtension.TranslateTextValue("lblMin").ToString();
                }
                else if (ObjParameter == "1/2 Pot")
                {
                    vm.PostFlopS2 = App.translateExtension.TranslateTextValue("lbl1Pot").ToString();
                }
                else if (ObjParameter == "2/3 Pot")
                {
                    vm.PostFlopS2 = App.translateExtension.TranslateTextValue("lbl2Pot").ToString();
                }
                else if (ObjParameter == "3/4 Pot")
                {
                    vm.PostFlopS2 = App.translateExtension.TranslateTextValue("lbl3Pot").ToString();
                }
                else if (ObjParameter == "% of Pot")
                {
                    vm.PostFlopS2 = App.translateExtension.TranslateTextValue("lblOfPot").ToString();
                    if (!PostFlop2Slider.IsVisible)
                    {
                        PostFlop2Slider.IsVisible = true;
                        lbelPostFlop2.IsVisible = true;
                    }
                }
                // Runs after every branch, including an unmatched value, unless an earlier step
                // throws.
                HidePostFSlide2();
            }
            catch (Exception EX)
            {
                ModCommon.TraceLog("Error Gamesetting-PostCommand2 " + EX.Message.ToString());
            }
        }
        private void HidePostFSlide2()
        {
            PostFSlide2.IsVisible = false;
        }
    }
}

/*
 * Shows the game settings popup over a ProfilePageViewModel. Each time it appears, it copies the
 * stored settings from SettingsImplementationChanges into the view model and selects the credit
 * tab. It also shows a slider for each bet button whose text equals the translated big-blind label
 * (pre-flop) or of-pot label (post-flop), set to the stored range. Tapping a button toggles its
 * option slide and closes the others. Tapping an option is routed, by the slide it sits in, to
 * that slide's command. The first three pre-flop commands set the button text through
 * PreFlopOption and then close their slide. Any error while loading is written to the trace log
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Profile
{
    /// <summary>
    /// Game settings: the buy-in taken when sitting down, and the pre-flop and post-flop bet buttons with their sliders
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameSettingPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Reset to false in OnDisappearing.
        /// </summary>
        public bool IsPageOpen;
        ProfilePageViewModel vm = new ProfilePageViewModel();

        public GameSettingPopupPage()
        {
            // Set before InitializeComponent, so the XAML bindings resolve against this instance
            // from the start.
            BindingContext = vm;
            InitializeComponent();
            // Takes the flow direction from the current localization, so right-to-left languages
            // mirror the layout.
            FlowDirection = Localization.Current.FlowDirection;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Reloaded on every appearance, so values stored while the popup was closed show
                // when it reopens.
                vm.LoginStatus = SettingsImplementationChanges.APPLOGINSTATUS;
                vm.AutoPostBlindS = SettingsImplementationChanges.IsAutopPostBlind;
                vm.MuckBlindS = SettingsImplementationChanges.AUTOMUCK;
                vm.IsAllIn = SettingsImplementationChanges.IsAllIn;
                // Uses the same SetTabs call as a credit tab tap, so the selected tab matches the
                // stored default.
                SetTabs(SettingsImplementationChanges.DefaultCreditSit);
                vm.PreFlop1 = SettingsImplementationChanges.PreFlopBtn1;
                vm.PreFlop2 = SettingsImplementationChanges.PreFlopBtn2;
                vm.PreFlop3 = SettingsImplementationChanges.PreFlopBtn3;
                vm.PreFlop4 = SettingsImplementationChanges.PreFlopBtn4;
                vm.PostFlopS1 = SettingsImplementationChanges.PostFlopBtn1;
                vm.PostFlopS2 = SettingsImplementationChanges.PostFlopBtn2;
                vm.PostFlopS3 = SettingsImplementationChanges.PostFlopBtn3;
                vm.PostFlopS4 = SettingsImplementationChanges.PostFlopBtn4;
                vm.lblBigBlind1 = SettingsImplementationChanges.PreRange1;
                vm.lblBigBlind2 = SettingsImplementationChanges.PreRange2;
                vm.lblBigBlind3 = SettingsImplementationChanges.PreRange3;
                vm.lblBigBlind4 = SettingsImplementationChanges.PreRange4;
                vm.lblPostFlop1 = SettingsImplementationChanges.PostRange1;
                vm.lblPostFlop2 = SettingsImplementationChanges.PostRange2;
                vm.lblPostFlop3 = SettingsImplementationChanges.PostRange3;
                vm.lblPostFlop4 = SettingsImplementationChanges.PostRange4;
                // The comparisons below use translated text, so a stored button text shows its
                // slider only if it matches the label in the current language. Example: PreFlop1
                // equal to the translated "lblBigBlind" shows BigBlind1Slider at the value of
                // PreRange1.
                string bigBlind = App.translateExtension.TranslateTextValue("lblBigBlind").ToString();
                string ofPot = App.translateExtension.TranslateTextValue("lblOfPot").ToString();
                ShowSlider(BigBlind1Slider, lbelBigBlind1, vm.PreFlop1 == bigBlind, vm.lblBigBlind1);
                ShowSlider(BigBlind2Slider, lbelBigBlind2, vm.PreFlop2 == bigBlind, vm.lblBigBlind2);
                ShowSlider(BigBlind3SliderView, lbelBigBlind3, vm.PreFlop3 == bigBlind, vm.lblBigBlind3);
                ShowSlider(BigBlind4Slider, lbelBigBlind4, vm.PreFlop4 == bigBlind, vm.lblBigBlind4);
                ShowSlider(PostFlop1Slider, lbelPostFlop1, vm.PostFlopS1 == ofPot, vm.lblPostFlop1);
                ShowSlider(PostFlop2Slider, lbelPostFlop2, vm.PostFlopS2 == ofPot, vm.lblPostFlop2);
                ShowSlider(PostFlop3Slider, lbelPostFlop3, vm.PostFlopS3 == ofPot, vm.lblPostFlop3);
                ShowSlider(PostFlop4Slider, lbelPostFlop4, vm.PostFlopS4 == ofPot, vm.lblPostFlop4);
                // Starts with a null sender so the popup opens with every option slide closed.
                HideAllSlides(null, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Gamesetting-OnAppearing " + ex.Message);
            }
        }

        void ShowSlider(Slider slider, Label value, bool isVisible, string range)
        {
            // Hides or shows the slider and its label together. A hidden slider keeps its previous
            // value.
            slider.IsVisible = value.IsVisible = isVisible;
            if (isVisible)
            {
                // The invariant culture means the stored range must use a '.' decimal point, so
                // "2.5" becomes 2.5 on any device. Text that is not a number throws
                // FormatException, which OnAppearing catches and logs.
                slider.Value = Convert.ToDouble(range, CultureInfo.InvariantCulture);
            }
        }

        void PrePostCommand1(object ObjParameter)
        {
            // If the parameter is not one of the three options, PreFlopOption returns null and the
            // current text is kept.
            vm.PreFlop1 = PreFlopOption(ObjParameter, BigBlind1Slider, lbelBigBlind1) ?? vm.PreFlop1;
            HidePreFSlide1();
        }

        void HidePreFSlide1()
        {
            PreFSlide1.IsVisible = false;
        }

        void PrePostCommand2(object ObjParameter)
        {
            vm.PreFlop2 = PreFlopOption(ObjParameter, BigBlind2Slider, lbelBigBlind2) ?? vm.PreFlop2;
            HidePreFSlide2();
        }

        void HidePreFSlide2()
        {
            PreFSlide2.IsVisible = false;
        }

        void PrePostCommand3(object ObjParameter)
        {
            vm.PreFlop3 = PreFlopOption(ObjParameter, BigBlind3SliderView, lbelBigBlind3) ?? vm.PreFlop3;
            HidePreFSlide3();
        }

        void HidePreFSlide3()
        {
            PreFSlide3.IsVisible = false;
        }

        /// <summary>
        /// A pre-flop button's option, as PrePostCommand4 takes it: its text, the slider shown for "BigBlind" only
        /// </summary>
        string PreFlopOption(object ObjParameter, Slider slider, Label value)
        {
            // A parameter that is not a string becomes null under "as" and matches none of the
            // options, so the method returns null and changes nothing.
            string key = ObjParameter as string == "Disable" ? "lblDisable" : ObjParameter as string == "Min" ? "lblMin" : ObjParameter as string == "BigBlind" ? "lblBigBlind" : null;
            if (key == null)
            {
                return null;
            }
            // Only the "BigBlind" option shows the slider and its label; "Disable" and "Min" hide
            // them.
            slider.IsVisible = value.IsVisible = key == "lblBigBlind";
            return App.translateExtension.TranslateTextValue(key).ToString();
        }

        /// <summary>
        /// A button's tap opens its option slide (PreFSlide1 ...), closing the others
        /// </summary>
        void OnShowSlide(object sender, EventArgs args)
        {
            // The tap's parameter is the name of a slide, which must exist in this page's XAML.
            // Otherwise FindByName returns null and the next line throws.
            var slide = this.FindByName<View>((string)((TappedEventArgs)args).Parameter);
            // Reading the state before HideAllSlides makes the tap a toggle: tapping an open
            // slide's button closes it, and tapping another button opens only that one.
            bool show = !slide.IsVisible;
            HideAllSlides(sender, args);
            slide.IsVisible = show;
        }

        /// <summary>
        /// An option tapped in a slide goes to that slide's command
        /// </summary>
        void OnSlideOption(object sender, EventArgs args)
        {
            var commands = new Dictionary<Element, Action<object>>
            {
                [PreFSlide1] = PrePostCommand1, [PreFSlide2] = PrePostCommand2, [PreFSlide3] = PrePostCommand3, [PreFSlide4] = PrePostCommand4,
                [PostFSlide1] = PostCommand1, [PostFSlide2] = PostCommand2, [PostFSlide3] = PostCommand3, [PostFSlide4] = PostCommand4,
            };
            // The tapped option's direct Parent must be one of the eight slides, or the dictionary
            // lookup throws KeyNotFoundException. The parameter string is passed to that slide's
            // command.
            commands[((Element)sender).Parent]((string)((TappedEventArgs)args).Parameter);
        }

        void OnCreditTab(object sender, EventArgs args)
        {
            // The tab's parameter goes to SetTabs unchanged, in the same form as the stored
            // DefaultCreditSit.
            SetTabs((string)((TappedEventArgs)args).Parameter);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false reports the back press as not handled by this page.
            return false;
        }
    }
}

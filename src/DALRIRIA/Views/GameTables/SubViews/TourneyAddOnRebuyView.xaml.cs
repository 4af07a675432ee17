/*
 * Shows a tournament rebuy or add-on offer inside a view that binds to itself, with a countdown
 * that closes it when time runs out. LoadTourneyAddonRebuyInfo fills the labels and bindable flags
 * from a TournamentRebuyAddOnData, picking the layout from HeaderText, and starts a one-second
 * timer. Each tick runs UpdateTime on the main thread, which redraws TimerCount and calls
 * ClosePopup at zero. The button handlers raise PopupCommand with a command string, and all but
 * deposit then close the view. ClosePopup stops and drops the timer, so each new load creates a
 * fresh one.
 */
using System;
using System.Globalization;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;

namespace DalriRia.Views.GameTables.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourneyAddOnRebuyView : ContentView
    {
        /// <summary>
        /// Raised with a one-element array holding "REBUYBREAK1", "REBUYBREAK2", "ADDON" or
        /// "DEPOSIT", so the host can act on the choice.
        /// </summary>
        public event PopupCommandDelegate PopupCommand;

        /// <summary>
        /// Remaining countdown, set by LoadTourneyAddonRebuyInfo and reduced by one second on each
        /// UpdateTime tick.
        /// </summary>
        TimeSpan timeLeft;

        /// <summary>
        /// Countdown text shown to the user; its default is "0" until a load sets it.
        /// </summary>
        public static readonly BindableProperty TimerCountProperty = BindableProperty.Create("TimerCount", typeof(string), typeof(TourneyAddOnRebuyView), "0");
        public string TimerCount
        {
            set { SetValue(TimerCountProperty, value); }
            get { return (string)GetValue(TimerCountProperty); }
        }

        public static readonly BindableProperty IsVisibleRebuyProperty = BindableProperty.Create("IsVisibleRebuy", typeof(bool), typeof(TourneyAddOnRebuyView), false);
        public bool IsVisibleRebuy
        {
            set { SetValue(IsVisibleRebuyProperty, value); }
            get { return (bool)GetValue(IsVisibleRebuyProperty); }
        }


        public static readonly BindableProperty IsVisibleAddOnProperty = BindableProperty.Create("IsVisibleAddOn", typeof(bool), typeof(TourneyAddOnRebuyView), false);
        public bool IsVisibleAddOn
        {
            set { SetValue(IsVisibleAddOnProperty, value); }
            get { return (bool)GetValue(IsVisibleAddOnProperty); }
        }

        public static readonly BindableProperty IsEnableRebuy1Property = BindableProperty.Create("IsEnableRebuy1", typeof(bool), typeof(TourneyAddOnRebuyView), false);
        public bool IsEnableRebuy1
        {
            set { SetValue(IsEnableRebuy1Property, value); }
            get { return (bool)GetValue(IsEnableRebuy1Property); }
        }


        public static readonly BindableProperty IsEnableRebuy2Property = BindableProperty.Create("IsEnableRebuy2", typeof(bool), typeof(TourneyAddOnRebuyView), false);
        public bool IsEnableRebuy2
        {
            set { SetValue(IsEnableRebuy2Property, value); }
            get { return (bool)GetValue(IsEnableRebuy2Property); }
        }

        /// <summary>
        /// Opacity of the second rebuy button, set to 0.5 with IsEnableRebuy2 false to dim it, and
        /// to 1 when it is usable.
        /// </summary>
        public static readonly BindableProperty Rebuy2OpacityProperty = BindableProperty.Create("Rebuy2Opacity", typeof(double), typeof(TourneyAddOnRebuyView), 0.5);
        public double Rebuy2Opacity
        {
            set { SetValue(Rebuy2OpacityProperty, value); }
            get { return (double)GetValue(Rebuy2OpacityProperty); }
        }

        /// <summary>
        /// Replaced on every load; UpdateTime and OnBtnAddOn read HeaderText and AddOnAmount from
        /// whichever data was loaded last.
        /// </summary>
        public TournamentRebuyAddOnData ObjTourneyRebuyData = new TournamentRebuyAddOnData();

        CurrencyConverter ObjCurrencyConverter = new CurrencyConverter();
        /// <summary>
        /// Set to null by ClosePopup and recreated by the next load.
        /// </summary>
        System.Timers.Timer _timer = new System.Timers.Timer();

        public TourneyAddOnRebuyView()
        {
            // Set before InitializeComponent so the XAML bindings made there resolve against this
            // view's own bindable properties.
            this.BindingContext = this;

            InitializeComponent();

            this.FlowDirection = Localization.Current.FlowDirection;

            IsVisibleRebuy = false;
            IsVisibleAddOn = false;
        }

        public void LoadTourneyAddonRebuyInfo(TournamentRebuyAddOnData rebuyAddOnData)
        {
            try
            {
                // Runs on the main thread because it changes labels and bindable properties.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        IsVisibleRebuy = false;
                        IsVisibleAddOn = false;

                        ObjTourneyRebuyData = rebuyAddOnData;
                        // A previous ClosePopup leaves _timer null, so a new timer is made here.
                        if (_timer == null)
                        {
                            _timer = new System.Timers.Timer();
                        }

                        if (SettingsImplementationChanges.Lang == "he")
                        {
                            // The text starts as the raw TotalTime plus a unit suffix; the first
                            // tick replaces it with the formatted countdown.
                            TimerCount = ObjTourneyRebuyData.TotalTime + " שניה";
                        }
                        else
                        {
                            TimerCount = ObjTourneyRebuyData.TotalTime + " sec";
                        }

                        TimeSpan Ts = new TimeSpan();
                        // HeaderText picks the layout: "Rebuy" shows the rebuy panel, "Add on" the
                        // add-on panel; any other value shows neither and leaves Ts at zero.
                        if (ObjTourneyRebuyData.HeaderText == "Rebuy")
                        {
                            IsVisibleRebuy = true;

                            lblDeactivateRebuyMsg.IsVisible = false;

                            IsEnableRebuy1 = true;
                            IsEnableRebuy2 = true;
                            Rebuy2Opacity = 1;

                            // The second rebuy button is usable only when IsTwiseRebuy is set;
                            // otherwise it is disabled and dimmed.
                            if (!ObjTourneyRebuyData.IsTwiseRebuy)
                            {
                                IsEnableRebuy2 = false;
                                Rebuy2Opacity = 0.5;
                            }

                            // In Hebrew a fixed Hebrew header replaces HeaderText.
                            if (SettingsImplementationChanges.Lang == "he")
                            {
                                lblTourneyPopupHeader.Text = "מבוטל";
                            }
                            else
                            {
                                lblTourneyPopupHeader.Text = ObjTourneyRebuyData.HeaderText;
                            }
                            // EligibleBalance is formatted through CurrencyConverter with the
                            // app's custom culture; the other rebuy values are shown as given.
                            lblEligibleBalanceValue.Text = (string)ObjCurrencyConverter.Convert(ObjTourneyRebuyData.EligibleBalance, typeof(string), null, App.CustCultureInfo);
                            lblRebuyCostValue.Text = ObjTourneyRebuyData.RubuyCost;
                            lblChipsToAddValue.Text = ObjTourneyRebuyData.ChipsToAdded;
                            lblTotalRebuyValue.Text = ObjTourneyRebuyData.TotalRebuys;
                            // Deactivation overrides the earlier enabling: both rebuy buttons are
                            // turned off and the message is shown, while Rebuy2Opacity keeps its
                            // earlier value.
                            if (ObjTourneyRebuyData.IsDeactivateRebuy)
                            {
                                lblDeactivateRebuyMsg.IsVisible = true;
                                IsEnableRebuy1 = false;
                                IsEnableRebuy2 = false;
                            }
                            // If TotalTime cannot be converted, Convert.ToInt32 throws, the inner
                            // catch logs it, and the timer is not started.
                            Ts = TimeSpan.FromSeconds(Convert.ToInt32(ObjTourneyRebuyData.TotalTime));
                        }
                        else if (ObjTourneyRebuyData.HeaderText == "Add on")
                        {
                            IsVisibleAddOn = true;
                            if (SettingsImplementationChanges.Lang == "he")
                            {
                                lblTourneyPopupHeader.Text = "מבוטל";
                            }
                            else
                            {
                                lblTourneyPopupHeader.Text = ObjTourneyRebuyData.HeaderText;
                            }

                            if (SettingsImplementationChanges.Lang == "he")
                            {
                                lblMessage.Text = "האם אתה רוצה לקנות תוספת " + ObjTourneyRebuyData.AddOnChips + " שבבים עבור " + ObjTourneyRebuyData.AddOnAmount + "?";
                            }
                            else
                            {
                                lblMessage.Text = "Do you want to buy add on " + ObjTourneyRebuyData.AddOnChips + " chips for " + ObjTourneyRebuyData.AddOnAmount + "?";
                            }
                            Ts = TimeSpan.FromSeconds(Convert.ToInt32(ObjTourneyRebuyData.TotalTime));
                        }

                        // Formats Ts as hours, minutes and seconds and parses it back, e.g.
                        // TotalTime 90 gives Ts 00:01:30 and timeLeft 00:01:30.
                        timeLeft = TimeSpan.ParseExact(Ts.ToString(@"hh\:mm\:ss"), @"hh\:mm\:ss", CultureInfo.InvariantCulture);
                        _timer.Interval = 1000;
                        // System.Timers.Timer raises Elapsed off the UI thread, so each tick is
                        // posted to the main thread before UpdateTime touches bindable properties.
                        _timer.Elapsed += (sender, e) => Device.BeginInvokeOnMainThread(() => UpdateTime(sender, e));
                        _timer.Start();
                    }
                    catch (Exception e)
                    {
                        ModCommon.TraceLog("Error TourneyAddOnRebuyView " + e.Message);
                    }

                });
            }
            catch (Exception)
            { }

        }

        /// <summary>
        /// Called once a second from the timer on the main thread; it steps the countdown down,
        /// redraws TimerCount and closes the view at zero.
        /// </summary>
        private void UpdateTime(object sender, EventArgs e)
        {
            try
            {
                timeLeft = timeLeft.Subtract(TimeSpan.FromSeconds(1));
                // Rebuy shows seconds only, e.g. 00:01:29 shows "29", while add-on shows minutes
                // and seconds, "01:29".
                if (ObjTourneyRebuyData.HeaderText == "Rebuy")
                {
                    if (SettingsImplementationChanges.Lang == "he")
                    {
                        TimerCount = timeLeft.ToString(@"ss") + " שניה";
                    }
                    else
                    {
                        TimerCount = timeLeft.ToString(@"ss") + " sec";
                    }
                }
                else
                {
                    if (SettingsImplementationChanges.Lang == "he")
                    {
                        TimerCount = timeLeft.ToString(@"mm\:ss") + " שניה";
                    }
                    else
                    {
                        TimerCount = timeLeft.ToString(@"mm\:ss") + " sec";
                    }
                }
                

                // Only minutes and seconds are tested; with TotalTime under an hour this is
                // reached when the countdown hits 00:00.
                if (timeLeft.Minutes == 0 && timeLeft.Seconds == 0)
                {
                    ClosePopup();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-UpdateTime " + ex.Message);
            }
        }

        /// <summary>
        /// Sends the first rebuy choice to the host and closes the view, which stops the countdown.
        /// </summary>
        private async void OnBtnRebuy1(object sender, EventArgs args)
        {
            try
            {
                PopupCommand?.Invoke(new string[] { "REBUYBREAK1" });
                ClosePopup();
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnRebuy1 " + e.Message);
            }
        }

        /// <summary>
        /// Same as OnBtnRebuy1 but sends the second rebuy choice, reachable only when
        /// IsEnableRebuy2 left the button enabled.
        /// </summary>
        private async void OnBtnRebuy2(object sender, EventArgs args)
        {
            try
            {
                PopupCommand?.Invoke(new string[] { "REBUYBREAK2" });
                ClosePopup();
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnRebuy2 " + e.Message);
            }
        }

        private void OnBtnAddOn(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // The add-on is sent only if the player's chips cover AddOnAmount, e.g. 500 chips
                // against "200" sends ADDON; with 150 chips a toast is shown and the view stays
                // open.
                if (App.objMainUserViewModel.PlayerChip >= Convert.ToDouble(ObjTourneyRebuyData.AddOnAmount))
                {
                    PopupCommand?.Invoke(new string[] { "ADDON" });
                    ClosePopup();
                }
                else
                {
                    CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgNotEnoughChipsForAddOn").ToString());
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnAddOn " + e.Message);
            }
        }

        /// <summary>
        /// Unlike the other buttons, deposit leaves the view open and its timer running.
        /// </summary>
        private void OnBtnDeposit(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Set before raising the command so the host's handling sees the back button flag
                // already on.
                App.objMainUserViewModel.isBackBtnVisible = true;
                PopupCommand?.Invoke(new string[] { "DEPOSIT" });
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnDeposit " + e.Message);
            }
        }

        private void OnBtnClosePopup(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                ClosePopup();
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-OnBtnClosePopup " + e.Message);
            }
        }

        /// <summary>
        /// Public and posted to the main thread, so the timer tick, the buttons and outside callers
        /// can all use it.
        /// </summary>
        public void ClosePopup()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {

                    try
                    {
                        this.IsVisible = false;

                        if (_timer != null)
                        {
                            _timer.Stop();
                        }
                        // Dropping the timer makes the next LoadTourneyAddonRebuyInfo build a new
                        // one instead of restarting this one.
                        _timer = null;
                    }
                    catch (Exception e)
                    {
                        ModCommon.TraceLog("Error TourneyAddOnRebuyView-ClosePopup INNER " + e.Message);
                    }
                });
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error TourneyAddOnRebuyView-ClosePopup " + e.Message);
            }
        }
    }
}

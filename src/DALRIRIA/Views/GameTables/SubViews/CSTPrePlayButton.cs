/*
 * Shows a horizontal row of five pre-play choice buttons on a game table, and records which one
 * the player has picked ahead of their turn. After SetBaseTableEvent subscribes it to a
 * BaseGameTable, each UpdatePlayerControl command sets ActionType. A "PREPLAY" command copies the
 * allowed-action list and call amount into the buttons and shows the row; any other command hides
 * it. Every button's toggle goes through OnRadioCheckedChanged, which keeps at most one button
 * selected. The chosen button type and value are stored in the bindable PreplayActionType and
 * PreplayActionValue.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.GameTables.SubViews
{
    public class CSTPrePlayButton : Grid, IDisposable
    {
        /// <summary>
        /// Holds the five buttons; its own visibility is bound to ActionType, so hiding it hides
        /// the whole row.
        /// </summary>
        StackLayout PREPLAYBUTTONS;
        CSTPrePlayCheckbox chkFold, chkCheck, chkCall, chkCheckFold, chkCallAny;   

        /// <summary>
        /// The last command received from the table; the row's visibility binding converts it with
        /// the parameter "PREPLAY".
        /// </summary>
        public static readonly BindableProperty ActionTypeProperty = BindableProperty.Create("ActionType", typeof(string), typeof(CSTPrePlayButton), "");
        /// <summary>
        /// The allowed-action list taken from the first command detail, such as "F,K,R"; the check,
        /// call and check/fold buttons bind their visibility to it.
        /// </summary>
        public static readonly BindableProperty ActionRadioButtonsProperty = BindableProperty.Create("ActionRadioButtons", typeof(string), typeof(CSTPrePlayButton), "");
        
        /// <summary>
        /// The uppercased ButtonType of the selected button, or "" when nothing is selected.
        /// </summary>
        public static readonly BindableProperty PreplayActionTypeProperty = BindableProperty.Create("PreplayActionType", typeof(string), typeof(CSTPrePlayButton), "");
        /// <summary>
        /// The value sent by the button that was last toggled; it is reset to 0 only by the default
        /// branch of OnRadioCheckedChanged.
        /// </summary>
        public static readonly BindableProperty PreplayActionValueProperty = BindableProperty.Create("PreplayActionValue", typeof(double), typeof(CSTPrePlayButton), 0.00);

        StringToBooleanConverter stringToBooleanConverter = new StringToBooleanConverter();
        StringToBooleanConverter2 stringToBooleanConverter2 = new StringToBooleanConverter2();
        LanguageHelpers.TranslateExtension translateExtension = new LanguageHelpers.TranslateExtension();

        public CSTPrePlayButton()
        {
            // This must be set before AddPrePlayButtons, so that the bindings created there
            // resolve against this control's own bindable properties.
            this.BindingContext = this;
            AddPrePlayButtons();
            this.Margin = new Thickness(5, 0, 5, 0);
            this.HorizontalOptions = LayoutOptions.FillAndExpand;
        }

        /// <summary>
        /// Buttons are added in order fold, check, call, check/fold, call any, which sets their
        /// left-to-right order in the row. Every button's OnRadioCheckedChanged event is routed to
        /// the same private handler.
        /// </summary>
        public void AddPrePlayButtons()
        {

            PREPLAYBUTTONS = new StackLayout() { Spacing = 6, Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand };
            chkFold = new CSTPrePlayCheckbox { ButtonType = "FOLD", ButtonText = Convert.ToString(App.translateExtension.TranslateTextValue("lblFOLD")), ImageSource1 = "btnpreplayhover.png", ImageSource2 = "btnpreplay.png", WidthRequest = App.ConvertWidthPixelsToDp(260), HeightRequest = App.ConvertHeightPixelsToDp(110) };
            chkFold.OnRadioCheckedChanged += (actionType, actionValue) => { OnRadioCheckedChanged(actionType, actionValue); };
            PREPLAYBUTTONS.Children.Add(chkFold);

            chkCheck = new CSTPrePlayCheckbox { ButtonType = "CHECK", ButtonText = Convert.ToString(App.translateExtension.TranslateTextValue("lblCHECK")), ImageSource1 = "btnpreplayhover.png", ImageSource2 = "btnpreplay.png", WidthRequest = App.ConvertWidthPixelsToDp(260), HeightRequest = App.ConvertHeightPixelsToDp(110) };
            // Check and check/fold both use converter parameter "K", so they are shown or hidden
            // together; call uses "L". Fold and call any have no visibility binding of their own
            // and follow only the row.
            chkCheck.SetBinding(CSTPrePlayCheckbox.IsVisibleProperty, new Binding("ActionRadioButtons", converter: stringToBooleanConverter2, converterParameter: "K"));

            chkCheck.OnRadioCheckedChanged += (actionType, actionValue) => { OnRadioCheckedChanged(actionType, actionValue); };
            PREPLAYBUTTONS.Children.Add(chkCheck);

            chkCall = new CSTPrePlayCheckbox { ButtonType = "CALL", ButtonText = Convert.ToString(App.translateExtension.TranslateTextValue("lblCALL")), ImageSource1 = "btnpreplayhover.png", ImageSource2 = "btnpreplay.png", WidthRequest = App.ConvertWidthPixelsToDp(260), HeightRequest = App.ConvertHeightPixelsToDp(110) };
            chkCall.SetBinding(CSTPrePlayCheckbox.IsVisibleProperty, new Binding("ActionRadioButtons", converter: stringToBooleanConverter2, converterParameter: "L"));

            chkCall.OnRadioCheckedChanged += (actionType, actionValue) => { OnRadioCheckedChanged(actionType, actionValue); };
            PREPLAYBUTTONS.Children.Add(chkCall);

            chkCheckFold = new CSTPrePlayCheckbox { ButtonType = "C/F", ButtonText = Convert.ToString(App.translateExtension.TranslateTextValue("lblCF")), ImageSource1 = "btnpreplayhover.png", ImageSource2 = "btnpreplay.png", WidthRequest = App.ConvertWidthPixelsToDp(260), HeightRequest = App.ConvertHeightPixelsToDp(110) };
            chkCheckFold.SetBinding(CSTPrePlayCheckbox.IsVisibleProperty, new Binding("ActionRadioButtons", converter: stringToBooleanConverter2, converterParameter: "K"));
            chkCheckFold.OnRadioCheckedChanged += (actionType, actionValue) => { OnRadioCheckedChanged(actionType, actionValue); };
            PREPLAYBUTTONS.Children.Add(chkCheckFold);

            // Call any is the only button given its own font size, ChkTextFontSize.
            chkCallAny = new CSTPrePlayCheckbox { ButtonType = "CALL ANY", ButtonText = Convert.ToString(App.translateExtension.TranslateTextValue("lblCALLANY")), ImageSource1 = "btnpreplayhover.png", ImageSource2 = "btnpreplay.png", WidthRequest = App.ConvertWidthPixelsToDp(260), HeightRequest = App.ConvertHeightPixelsToDp(110), ChkTextFontSize = App.DefaultFontSize13 };
            chkCallAny.OnRadioCheckedChanged += (actionType, actionValue) => { OnRadioCheckedChanged(actionType, actionValue); };
            PREPLAYBUTTONS.Children.Add(chkCallAny);
            // The row's visibility depends on ActionType alone; the children's bindings only
            // decide which buttons appear inside it.
            PREPLAYBUTTONS.SetBinding(IsVisibleProperty, new Binding("ActionType", converter: stringToBooleanConverter, converterParameter: "PREPLAY"));
            this.Children.Add(PREPLAYBUTTONS);
        }

        public string ActionType
        {
            set
            {
                SetValue(CSTPrePlayButton.ActionTypeProperty, value);
            }
            get
            {
                return (string)GetValue(CSTPrePlayButton.ActionTypeProperty);
            }
        }

        public string ActionRadioButtons
        {
            set
            {
                SetValue(CSTPrePlayButton.ActionRadioButtonsProperty, value);
            }
            get
            {
                return (string)GetValue(CSTPrePlayButton.ActionRadioButtonsProperty);
            }
        }

        public string PreplayActionType
        {
            set
            {
                SetValue(CSTPrePlayButton.PreplayActionTypeProperty, value);
            }
            get
            {
                return (string)GetValue(CSTPrePlayButton.PreplayActionTypeProperty);
            }
        }

        public double PreplayActionValue
        {
            set
            {
                SetValue(CSTPrePlayButton.PreplayActionValueProperty, value);
            }
            get
            {
                return (double)GetValue(CSTPrePlayButton.PreplayActionValueProperty);
            }
        }

        /// <summary>
        /// The control ignores table commands until this is called. Each call adds another handler,
        /// so calling it twice for one table runs every command twice.
        /// </summary>
        public void SetBaseTableEvent(BaseGameTable baseGameTable)
        {
            baseGameTable.UpdatePlayerControl += async (e) => { await BaseGameTable_UpdatePlayerControl(e); };
        }

        private Task BaseGameTable_UpdatePlayerControl(CmdEventArgs e)
        {
            try
            {
                // ActionType is set first, so the row's binding sees the new command even if a
                // later step throws.
                ActionType = e.command;
                if (e.command == "PREPLAY")
                {
                    // If check/fold was pre-chosen and the new allowed list contains "L", the
                    // stored choice is cleared. For example, a new list "F,L,R" resets
                    // PreplayActionType to "". The checkbox selection states are not touched here.
                    if (this.PreplayActionType == "C/F" && e.objCommandDetails[0].Contains("L")) this.PreplayActionType = "";
                    // objCommandDetails[0] is the allowed-action list shared by four buttons; fold
                    // always gets the fixed "F".
                    chkCheck.ActionRadioButtons = chkCall.ActionRadioButtons = chkCheckFold.ActionRadioButtons = chkCallAny.ActionRadioButtons = e.objCommandDetails[0];
                    this.ActionRadioButtons = e.objCommandDetails[0];
                    chkFold.ActionRadioButtons = "F";

                    //ONLY FOR Preplay
                    try
                    {
                        // The call amount comes from objCommandDetails[1] for "F,L,R", "F,L", or
                        // any list containing "F,L [". For example, details {"F,L", "40"} set
                        // chkCall.ButtonValue to 40. "F,K,R" and other lists leave the old value
                        // in place. A missing index or an unparsable number is caught by this
                        // inner try, so the row is still shown.
                        switch (e.objCommandDetails[0])
                        {
                            case "F,L,R":
                                chkCall.ButtonValue = Convert.ToDouble(e.objCommandDetails[1]);
                                break;
                            case "F,L":
                                chkCall.ButtonValue = Convert.ToDouble(e.objCommandDetails[1]);
                                break;
                            case "F,K,R":
                                break;
                            default:
                                if (e.objCommandDetails[0].Contains("F,L ["))
                                {
                                    chkCall.ButtonValue = Convert.ToDouble(e.objCommandDetails[1]);
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error SetActionControl1[INNER] " + ex.Message.ToString() + ex.StackTrace);
                    }
                    // Runs a one-shot animation (rate 1, length 1, repeat returning false) whose
                    // callback sets IsVisible to true, so the change is applied through the
                    // animation ticker.
                    this.Animate("PREPLAYBTNANIMATION", new Animation(v => this.IsVisible = true, 0, 1), 1, 1, Easing.Linear, (v, c) => { }, () => false);
                }
                else
                {
                    // Only a first detail of "HIDEPREPLAY" clears the stored choice and every
                    // allowed list. Other non-PREPLAY commands hide the row but keep them. If
                    // objCommandDetails is empty, this index throws; the outer catch logs it and
                    // the hide steps below are skipped.
                    if (e.objCommandDetails[0] == "HIDEPREPLAY")
                    {
                        this.PreplayActionType = "";
                        ActionRadioButtons = "";
                        chkFold.ActionRadioButtons = chkCheck.ActionRadioButtons = chkCall.ActionRadioButtons = chkCheckFold.ActionRadioButtons = chkCallAny.ActionRadioButtons = "";
                    }

                    // Replaces the command stored at the start, so the row's "PREPLAY" binding
                    // reads a hiding value.
                    ActionType = "HIDEPREPLAY";
                    this.Animate("PREPLAYBTNANIMATION1", new Animation(v => this.IsVisible = false, 0, 1), 1, 1, Easing.Linear, (v, c) => { }, () => false);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ActionButton - SetActionControl " + ex.Message.ToString() + ex.StackTrace);
            }
            // The work is done synchronously; the Task exists only so the subscriber can await it.
            return Task.CompletedTask;
        }
        /// <summary>
        /// The arguments are ignored. Passing "HIDEPREPLAY" to the handler hits its default branch,
        /// which clears every selection and resets the value to 0.
        /// </summary>
        public void OnButtonClickClicked(string ButtonType, double ButtonValue)
        {
            ActionType = "HIDEPREPLAY";
            OnRadioCheckedChanged("HIDEPREPLAY", 0);
        }

        /// <summary>
        /// Each case toggles its own button and deselects the other four, so at most one is
        /// selected. For example, with fold selected, tapping call selects call, clears fold, and
        /// stores "CALL" plus the button's value. Tapping call again clears PreplayActionType but
        /// still stores that value. A null ButtonType throws at ToUpper.
        /// </summary>
        private void OnRadioCheckedChanged(string ButtonType, double ButtonValue)
        {
            switch (ButtonType.ToUpper())
            {
                case "CALL ANY":
                    chkCallAny.IsSelected = !chkCallAny.IsSelected;
                    chkFold.IsSelected = false;
                    chkCall.IsSelected = false;
                    chkCheck.IsSelected = false;
                    chkCheckFold.IsSelected = false;
                    PreplayActionType = chkCallAny.IsSelected ? ButtonType.ToUpper() : "";
                    PreplayActionValue = ButtonValue;
                    break;
                case "FOLD":
                    chkFold.IsSelected = !chkFold.IsSelected;
                    chkCall.IsSelected = false;
                    chkCheck.IsSelected = false;
                    chkCallAny.IsSelected = false;
                    chkCheckFold.IsSelected = false;
                    PreplayActionType = chkFold.IsSelected ? ButtonType.ToUpper() : "";
                    PreplayActionValue = ButtonValue;
                    break;
                case "CHECK":
                    chkCheck.IsSelected = !chkCheck.IsSelected;
                    chkFold.IsSelected = false;
                    chkCall.IsSelected = false;
                    chkCallAny.IsSelected = false;
                    chkCheckFold.IsSelected = false;
                    PreplayActionType = chkCheck.IsSelected ? ButtonType.ToUpper() : "";
                    PreplayActionValue = ButtonValue;
                    break;
                case "CALL":
                    chkCall.IsSelected = !chkCall.IsSelected;
                    chkFold.IsSelected = false;
                    chkCallAny.IsSelected = false;
                    chkCheck.IsSelected = false;
                    chkCheckFold.IsSelected = false;
                    PreplayActionType = chkCall.IsSelected ? ButtonType.ToUpper() : "";
                    PreplayActionValue = ButtonValue;
                    break;
                case "C/F":
                    chkCheckFold.IsSelected = !chkCheckFold.IsSelected;
                    chkFold.IsSelected = false;
                    chkCallAny.IsSelected = false;
                    chkCheck.IsSelected = false;
                    chkCall.IsSelected = false;
                    PreplayActionType = chkCheckFold.IsSelected ? ButtonType.ToUpper() : "";
                    PreplayActionValue = ButtonValue;
                    break;
                // Reached for any unknown type, including "HIDEPREPLAY"; this is the only path
                // that zeroes PreplayActionValue.
                default:
                    chkCall.IsSelected = false;
                    chkCallAny.IsSelected = false;
                    chkCheck.IsSelected = false;
                    chkFold.IsSelected = false;
                    chkCheckFold.IsSelected = false;
                    PreplayActionType = "";
                    PreplayActionValue = 0;
                    break;
            }
        }


        #region IDisposable Support
        /// <summary>
        /// Makes repeated Dispose calls no-ops once the first call has finished.
        /// </summary>
        private bool disposed;
        private Microsoft.Win32.SafeHandles.SafeFileHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);
        /// <summary>
        /// The finalizer calls the public Dispose, which in turn suppresses any further
        /// finalization.
        /// </summary>
        ~CSTPrePlayButton()
        {
            Dispose();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Standard dispose pattern: the handle is released only when disposing is true, and the
        /// flag is set either way.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }
        #endregion
    }
}

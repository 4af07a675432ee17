/*
 * Shows a popup where the player chooses how to pay a tournament entry (cash, tournament chips,
 * VIP points or a ticket) and sends the registration over the app's socket client. The caller sets
 * tournamentInfo before the popup appears. OnAppearing copies it into the view model, loads the
 * registration status, enables the options the player can afford and loads tickets when the
 * tournament accepts them. Each option is a pair of buttons whose opacities mark the choice:
 * SetTab writes that state and CheckRegistrationType reads it back. OnOK builds a REGISTERPLAYER
 * line from the choice, sends it and closes the popup.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Linq;
using System;
using DalriRia.ViewModels.Tournament;
using Xamarin.Forms.Xaml;
using DalriRia.UtilityClasses;
using DalriRia.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using DalriRia.LanguageHelpers;
using DalriRia.Views.Cashier;
using TouchEffect.EventArgs;
using DalriRia.Views.ActionButton;

namespace DalriRia.Views.GlobalTournaments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentRegistration : PopupPage
    {
        #region VARIABLE/OBJECT DECLARATION/INITIALIZATION

        /// <summary>
        /// View model shared by the XAML bindings and the code here; it holds the copied tournament
        /// fields, the registration status, the ticket list and the texts shown on screen.
        /// </summary>
        TournamentViewModel tvm;
        /// <summary>
        /// Must be assigned by whoever opens the popup before it appears, because OnAppearing and
        /// SetRegistrationList read it without a null check; a null value ends in the catch blocks
        /// and only a trace log is written.
        /// </summary>
        public TournamentInfo tournamentInfo;
        /// <summary>
        /// Holds one of the codes "R", "TC", "VP" or "TK" set by SetTab or CheckRegistrationType;
        /// OnOK compares against these exact strings to pick the command branch. It is null until
        /// one of those methods assigns it.
        /// </summary>
        string RegistrationType; // регистраци€ полна€, с€тэлитом, с помощью трнметовых фишек, 
        /// <summary>
        /// Public flag that OnDisappearing clears; nothing in this class sets it to true.
        /// </summary>
        public bool IsPageOpen;
        /// <summary>
        /// Set to true by GetTourTicketList when the first ticket number is non-null; nothing in
        /// this class sets it back to false, so a true value carries over if the same instance
        /// appears again.
        /// </summary>
        bool IsTicketExists; // есть ли у пользовател€ билет на турнир или нет

        /// <summary>
        /// Parameterless callback type for TournyRegisterCommand.
        /// </summary>
        public delegate void RegisterCommandDelegate();
        /// <summary>
        /// Raised on every way this popup closes that is handled here: successful registration, the
        /// close and cancel buttons, the deposit button and the back button. The null-conditional
        /// invoke skips it when nobody has subscribed.
        /// </summary>
        public event RegisterCommandDelegate TournyRegisterCommand;
        /// <summary>
        /// Local translator used to look up localized texts by key, mainly the "no ticket found"
        /// text that later code compares TicketName against.
        /// </summary>
        TranslateExtension translateExtension = new TranslateExtension();
        #endregion VARIABLE/OBJECT DECLARATION/INITIALIZATION

        #region CONSTRUCTOR

        /// <summary>
        /// The tournament details are not known at construction time; they are copied from
        /// tournamentInfo in OnAppearing.
        /// </summary>
        public TournamentRegistration()
        {            
            // The view model is created with the argument 0 and filled in later by OnAppearing.
            tvm = new TournamentViewModel(0);
            // The binding context is set before InitializeComponent, so the XAML bindings resolve
            // against tvm as soon as the page elements are created.
            BindingContext = tvm;
            InitializeComponent();                                 
        }

        #endregion CONSTRUCTOR
        #region METHODS/EVENTS

        /// <summary>
        /// async void because it overrides a framework callback; every exception inside the try
        /// block is caught and logged, because an exception escaping an async void method would not
        /// reach any caller.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Copy the tournament fields into the view model first, because GetTourRegStatus,
                // SetRegistrationList and OnOK all read them from tvm.
                tvm.GenericTicket = tournamentInfo.GenericTicket;
                tvm.SpecificTicket = tournamentInfo.SpecificTicket;
                tvm.TourID = tournamentInfo.Tournamentid;
                tvm.BuyIn = tournamentInfo.BuyIn;
                tvm.TourneyChips = tournamentInfo.TourneyChips;
                tvm.VipPoints = tournamentInfo.VipPoints;
                tvm.IsFreeRoll = tournamentInfo.IsFreeRoll;
                // Clear any note left from an earlier appearance; SetRegistrationList and SetTab
                // then write the note for the current state.
                tvm.RegisterTicketNote = "";
                
                // определ€ем регистрационный статус пользовател€ по турниру
                await GetTourRegStatus(tvm.TourID);
                // устанавливаем данные в визуальные компоненты страницы
                SetRegistrationList();
                // получаем список билетов на этот турнир, имеющихс€ у пользовател€
                if (tournamentInfo.AcceptTicket == "Y")
                {
                    // The ticket list comes after SetRegistrationList, so its first ticket and its
                    // switch to the TICKETS tab overwrite the TicketName and note that
                    // SetRegistrationList set. When the status call runs, IsTicketExists still
                    // holds its earlier value, which is false on first appearance.
                    await GetTourTicketList();
                }
                else
                {
                    // No ticket lookup is made when the tournament does not accept tickets, so the
                    // picker text shows the localized "no ticket found" message.
                    tvm.TicketName = Convert.ToString(translateExtension.TranslateTextValue("lblNoTicketFound")); // в случае отсутстви€ билетов -- соответствующий текст на экран
                }              
             }
            catch (Exception ex)
            {
                // Failures are only traced; the popup stays open with whatever state was set
                // before the exception.
                ModCommon.TraceLog("Error TournamentRegistration OnAppearing " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Wrapper that awaits the view model's status request and logs any exception, so
        /// OnAppearing continues to SetRegistrationList even when the request fails. In that case
        /// tvm.playerRegStatus may be unset, and OnOK reads it.
        /// </summary>
        public async Task GetTourRegStatus(Int64 TourID)
        {
            try
            {               
                // Fills tvm.playerRegStatus, whose REGALWD and MinLimit decide in OnOK whether
                // registration is allowed and which balance is enough.
                await tvm.GetTournamentRegStatus(TourID);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration GetTourRegStatus " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// перед этим нужно определитьс€ с регистрационным статусом пользовател€
        ///  это делаетс€ в методе GetTourRegStatus
        /// </summary>
        public async Task GetTourTicketList()
        {
            try
            {
                // The result is stored on tvm so OnTapSelectTicket can check later whether a list
                // was loaded.
                tvm.tourTickets = await tvm.TourTicketList();
                if (tvm.tourTickets != null)
                {
                    // Only the ticket numbers are shown in the picker; OnOK later takes the part
                    // of the chosen text before the first '|' as the number sent to the server.
                    List<String> ticketList = tvm.tourTickets.Select(x => x.TicketNo).ToList();
                    // An empty list leaves IsTicketExists unchanged and falls through to the
                    // no-ticket texts below.
                    if (ticketList.Count > 0)
                    {
                        TicketPicker.ItemsSource = ticketList;
                        // The first ticket is preselected, so the player can press OK without
                        // opening the picker.
                        tvm.TicketName = ticketList[0];
                        if (tvm.TicketName != null)
                        {
                           IsTicketExists = true;
                           // Selecting the TICKETS tab marks tickets as the chosen method and
                           // replaces the note with the "already have a ticket" message.
                           SetTab("TICKETS");
                        }
                    }
                }
                // Covers a null list, an empty list and a null first ticket number; all three show
                // the localized no-ticket name and note.
                if(!IsTicketExists)
                {
                    tvm.TicketName = Convert.ToString(translateExtension.TranslateTextValue("lblNoTicketFound")); // в случае отсутстви€ билетов -- соответствующий текст на экран
                    tvm.RegisterTicketNote = Convert.ToString(translateExtension.TranslateTextValue("lblYouDontHaveAnyTicket"));
                }
            }
            catch (Exception ex)
            {
                // Logged only; a failed ticket request leaves the texts that SetRegistrationList
                // wrote.
                ModCommon.TraceLog("Error TournamentRegistration GetTourTicketList " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// метод провер€ет полноту списка условий дл€ регистрации на турнир -- деньги, билеты, точки и тд.
        /// </summary>
        private void SetRegistrationList()
        {
            try
            {
                // A buy-in of "FREEROLL" skips the fee calculation, so tvm.TourFeeTotal keeps its
                // earlier value.
                if (tournamentInfo.BuyIn == "FREEROLL")
                {
                    tournamentInfo.BuyIn = "FREEROLL"; //currently no free roll money            
                }
                else
                {
                    // The buy-in is two numbers joined by '-', and the total fee is their sum:
                    // "10-1" gives 10 + 1 = 11. A buy-in with no '-' throws at index [1], and the
                    // catch below then skips the rest of this method, so no option is enabled.
                    tvm.TourFeeTotal = Convert.ToDouble(tournamentInfo.BuyIn.Split('-')[0]) + Convert.ToDouble(tournamentInfo.BuyIn.Split('-')[1]);
                }

                #region ON TYPE
                #region 1_IS FREEROLL -- бесплатный турнир (или что-то в этом духе)
                // Freeroll tournaments never enable the cash buttons; only chips, VIP points and
                // tickets can become clickable here.
                if (tvm.IsFreeRoll == "Y")
                {                 
                    // Tournament chips are offered only when the tournament allows them and the
                    // player's chip balance reaches the required amount; equal amounts qualify.
                    if (tournamentInfo.IsAllowRegWithTournyChip && App.objMainUserViewModel.PlayerTourneyChips >= tournamentInfo.TourneyChips)
                    {
                        this.TourneyChipsBtn1.IsEnabled = true;
                        this.TourneyChipsBtn2.IsEnabled = true;
                        // In this branch the chips pair is shown as selected (Btn2 visible), so
                        // CheckRegistrationType may pick TC when OK is pressed.
                        this.TourneyChipsBtn1.Opacity = 0.0;  //не кликатьельна€ кнопка
                        this.TourneyChipsBtn2.Opacity = 1;    //кликатьельна€ кнопка
                        this.LblTournyChips.IsEnabled = true;
                        this.LblTournyChips.TextColor = Color.White;
                    }
                    // Same rule as chips, using the player's VIPChips against the tournament's VIP
                    // points; when both apply, both pairs show Btn2 and CheckRegistrationType
                    // picks TC because it checks chips first.
                    if (tournamentInfo.IsAllowRegWithVIPPoints && App.objMainUserViewModel.VIPChips >= tournamentInfo.VipPoints)
                    {
                        this.VIPPointsBtn1.IsEnabled = true;
                        this.VIPPointsBtn2.IsEnabled = true;
                        this.VIPPointsBtn1.Opacity = 0.0;  //не кликатьельна€ кнопка
                        this.VIPPointsBtn2.Opacity = 1;    //кликатьельна€ кнопка
                        this.LblVIPPoints.IsEnabled = true;
                        this.LblVIPPoints.TextColor = Color.White;
                    }
                    // Ticket options are enabled whenever tickets are accepted, even before any
                    // ticket is known to exist; the no-ticket texts below cover the empty case.
                    if (tournamentInfo.AcceptTicket == "Y")
                    {
                        this.UseTicketsBtn1.IsEnabled = true;
                        this.UseTicketsBtn2.IsEnabled = true;
                        this.UseTicketsBtn1.Opacity = 0.0;  //не кликатьельна€ кнопка
                        this.UseTicketsBtn2.Opacity = 1;    //кликатьельна€ кнопка
                        this.LblUseTickets.IsEnabled = true;
                        this.LblUseTickets.TextColor = Color.White;
                        // Makes the ticket picker trigger, the ticket name label and the sort icon
                        // visible only for tournaments that accept tickets.
                        this.PicketBtn.IsVisible = true;
                        this.LblTicketName.IsVisible = true;
                        this.IconSort.IsVisible = true;
                        if (!IsTicketExists)
                        {
                            tvm.TicketName = Convert.ToString(translateExtension.TranslateTextValue("lblNoTicketFound"));
                            tvm.RegisterTicketNote = Convert.ToString(translateExtension.TranslateTextValue("lblYouDontHaveAnyTicket"));
                        }
                        else
                        {
                            // This placeholder makes OnOK skip the ticket branch until a real
                            // ticket is picked.
                            tvm.TicketName = "Select Ticket";
                        }
                    }
                    // Shows the cash pair as not selected (Btn1 visible), so cash is never the
                    // selection CheckRegistrationType finds for a freeroll.
                    this.PayCashBtn1.Opacity = 1.0;
                    this.PayCashBtn2.Opacity = 0;
                }
                #endregion
                #region 2_IS другие типы турнира, которые нужно будет обработать
                ///сложные случаи
                else
                {                
                    // In this branch the chips and VIP pairs are enabled without changing their
                    // opacities, so they are not shown as selected; the player has to tap them,
                    // which goes through SetTab.
                    if (tournamentInfo.IsAllowRegWithTournyChip && App.objMainUserViewModel.PlayerTourneyChips >= tournamentInfo.TourneyChips)
                    {
                        this.TourneyChipsBtn1.IsEnabled = true;
                        this.TourneyChipsBtn2.IsEnabled = true;
                        this.LblTournyChips.IsEnabled = true;
                        this.LblTournyChips.TextColor = Color.White;
                    }
                    if (tournamentInfo.IsAllowRegWithVIPPoints && App.objMainUserViewModel.VIPChips >= tournamentInfo.VipPoints)
                    {
                        this.VIPPointsBtn1.IsEnabled = true;
                        this.VIPPointsBtn2.IsEnabled = true;
                        this.LblVIPPoints.IsEnabled = true;
                        this.LblVIPPoints.TextColor = Color.White;
                    }
                    // Cash is offered when the player's chip balance is at least the summed fee
                    // from above; with a "10-1" buy-in a balance of 11 qualifies and 10.99 does
                    // not.
                    if (App.objMainUserViewModel.PlayerChip >= tvm.TourFeeTotal)
                    {
                        this.PayCashBtn1.IsEnabled = true;
                        this.PayCashBtn2.IsEnabled = true;
                        this.LblPayCash.IsEnabled = true;
                        // Cash becomes the preselected method for paid tournaments the player can
                        // afford.
                        this.PayCashBtn1.Opacity = 0.0;  //не кликатьельна€ кнопка
                        this.PayCashBtn2.Opacity = 1;    //кликатьельна€ кнопка
                        this.LblPayCash.TextColor = Color.White;
                        // The confirmation note is built in Hebrew when the app language is "he"
                        // and in English otherwise; both include the raw buy-in text.
                        if (SettingsImplementationChanges.Lang == "he")
                        {
                            tvm.RegisterTicketNote = "האם ברצונך לשלם " + tournamentInfo.BuyIn + " לאירוע הזה?";
                        }
                        else
                        {
                            tvm.RegisterTicketNote = "Do you wish to pay " + tournamentInfo.BuyIn + " for this event?";
                        }
                    }
                    else
                    {
                        // The pay buttons stay disabled, but the ticket block below can still
                        // replace this note when tickets are accepted.
                        tvm.RegisterTicketNote = "Not enough balance to register.";
                    }
                    // Same ticket setup as the freeroll branch, without the opacity changes, so
                    // tickets are only preselected later by GetTourTicketList or by the player's
                    // tap.
                    if (tournamentInfo.AcceptTicket == "Y")
                    {
                        this.UseTicketsBtn1.IsEnabled = true;
                        this.UseTicketsBtn2.IsEnabled = true;
                        this.LblUseTickets.IsEnabled = true;
                        this.LblUseTickets.TextColor = Color.White;
                        this.PicketBtn.IsVisible = true;
                        this.LblTicketName.IsVisible = true;
                        this.IconSort.IsVisible = true;
                        if (!IsTicketExists)
                        {
                            tvm.TicketName = Convert.ToString(translateExtension.TranslateTextValue("lblNoTicketFound")); // в случае отсутстви€ билетов -- соответствующий текст на экран
                            tvm.RegisterTicketNote = Convert.ToString(translateExtension.TranslateTextValue("lblYouDontHaveAnyTicket"));
                        }
                        else
                        {
                            tvm.TicketName = "Select Ticket";
                        }
                    }
                }
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                // An exception here leaves the buttons partly enabled, depending on how far the
                // method got.
                ModCommon.TraceLog("Error TournamentRegistration SetRegistrationList " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Tap handler for the cash option; it only changes the selection, and nothing is sent
        /// until OK is pressed.
        /// </summary>
        public void OnPayCash(object sender, EventArgs args)
        {
            try
            {
                // Exceptions from SetTab are already caught inside it, so this catch only guards
                // the call itself.
                SetTab("CASH");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnPayCash " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Tap handler for the tournament-chips option; selects the TOURNEYCHIPS tab.
        /// </summary>
        public void OnPayTourneyChips(object sender, EventArgs args)
        {
            try
            {               
               SetTab("TOURNEYCHIPS");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnPayTourneyChips " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Tap handler for the VIP-points option; selects the VIPPOINTS tab.
        /// </summary>
        public void OnPayVIPPoints(object sender, EventArgs args)
        {
            try
            {
                SetTab("VIPPOINTS");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnPayVIPPoints " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Tap handler for the ticket option; selects the TICKETS tab, which shows the "already
        /// have a ticket" note only when IsTicketExists is true.
        /// </summary>
        public void OnUseTickets(object sender, EventArgs args)
        {
            try
            {
                SetTab("TICKETS");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnUseTickets " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Opens the ticket picker, but only after GetTourTicketList has stored a list; the list
        /// may still be empty.
        /// </summary>
        public void OnTapSelectTicket(object sender, EventArgs args)
        {
            try
            {
                if (tvm.tourTickets!=null)
                {
                    TicketPicker.Focus();
                    // The picker stays visible until a selection is made in
                    // TicketPicker_SelectedIndexChanged, which hides it again.
                    TicketPicker.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnTapSelectTicket " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// меняем кнопкти страницы на кликабельные и некликабельные
        /// </summary>
        /// <param name="RegisterOn"></param>
        private void SetTab(string RegisterOn)
        {
            try
            {
                // Each case shows Btn1 at opacity 0 and Btn2 at 1 for the chosen pair and the
                // reverse for the other three, so exactly one Btn2 is fully visible afterwards.
                // CheckRegistrationType depends on this. An unknown value changes nothing.
                switch (RegisterOn)
                {
                    case "CASH":
                        this.PayCashBtn1.Opacity = 0.0;       //не кликатьельна€ кнопка
                        this.PayCashBtn2.Opacity = 1;        //кликатьельна€ кнопка
                        this.TourneyChipsBtn1.Opacity = 1;   //кликатьельна€ кнопка
                        this.TourneyChipsBtn2.Opacity = 0.0; //не кликатьельна€ кнопка
                        this.VIPPointsBtn1.Opacity = 1;      //кликатьельна€ кнопка
                        this.VIPPointsBtn2.Opacity = 0.0;    //не кликатьельна€ кнопка
                        this.UseTicketsBtn1.Opacity = 1;     //кликатьельна€ кнопка
                        this.UseTicketsBtn2.Opacity = 0.0;   //не кликатьельна€ кнопка                                
                        // The type code is set together with the opacities, so OnOK can use it
                        // even when CheckRegistrationType finds no visible Btn2.
                        RegistrationType = "R"; // registration
                        // Unlike SetRegistrationList, this note is always English.
                        tvm.RegisterTicketNote = "Do you wish to pay " + tournamentInfo.BuyIn + " for this event?";
                        break;
                    case "TOURNEYCHIPS":
                        this.PayCashBtn1.Opacity = 1;        //кликатьельна€ кнопка
                        this.PayCashBtn2.Opacity = 0.0;      //не кликатьельна€ кнопка
                        this.TourneyChipsBtn1.Opacity = 0.0; //не кликатьельна€ кнопка
                        this.TourneyChipsBtn2.Opacity = 1;   //кликатьельна€ кнопка
                        this.VIPPointsBtn1.Opacity = 1;      //кликатьельна€ кнопка
                        this.VIPPointsBtn2.Opacity = 0.0;    //не кликатьельна€ кнопка
                        this.UseTicketsBtn1.Opacity = 1;     //кликатьельна€ кнопка
                        this.UseTicketsBtn2.Opacity = 0.0;   //не кликатьельна€ кнопка
                        RegistrationType = "TC"; // tournamentChips
                        // The note shows the tournament's chip price taken from tournamentInfo,
                        // not the MinLimit that OnOK compares against.
                        tvm.RegisterTicketNote = "Do you wish to pay by Tournament chips " + tournamentInfo.TourneyChips + " for this event?";
                        break;
                    case "VIPPOINTS":
                        this.PayCashBtn1.Opacity = 1;        //кликатьельна€ кнопка
                        this.PayCashBtn2.Opacity = 0.0;      //не кликатьельна€ кнопка
                        this.TourneyChipsBtn1.Opacity = 1;   //кликатьельна€ кнопка
                        this.TourneyChipsBtn2.Opacity = 0.0; //не кликатьельна€ кнопка
                        this.VIPPointsBtn1.Opacity = 0.0;    //не кликатьельна€ кнопка
                        this.VIPPointsBtn2.Opacity = 1;      //кликатьельна€ кнопка
                        this.UseTicketsBtn1.Opacity = 1;     //кликатьельна€ кнопка
                        this.UseTicketsBtn2.Opacity = 0.0;   //не кликатьельна€ кнопка
                        RegistrationType = "VP"; // vip points
                        tvm.RegisterTicketNote = "Do you wish to pay by VIP Points " + tournamentInfo.VipPoints + " for this event?";
                        break;
                    case "TICKETS":
                        this.PayCashBtn1.Opacity = 1;        //кликатьельна€ кнопка
                        this.PayCashBtn2.Opacity = 0.0;      //не кликатьельна€ кнопка
                        this.TourneyChipsBtn1.Opacity = 1;   //кликатьельна€ кнопка
                        this.TourneyChipsBtn2.Opacity = 0.0; //не кликатьельна€ кнопка
                        this.VIPPointsBtn1.Opacity = 1;      //кликатьельна€ кнопка
                        this.VIPPointsBtn2.Opacity = 0.0;    //не кликатьельна€ кнопка
                        this.UseTicketsBtn1.Opacity = 0.0;   //не кликатьельна€ кнопка
                        this.UseTicketsBtn2.Opacity = 1;     //кликатьельна€ кнопка
                        // The note is replaced only when a ticket is known; otherwise the
                        // no-ticket note set earlier stays.
                        RegistrationType = "TK"; // ticket
                        if (IsTicketExists)
                        {
                            tvm.RegisterTicketNote = "Congratulations!!! You already have a ticket for this tournament.";
                        }
                                            
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration SetTab " + ex.Message.ToString());
            }
        }     

        /// <summary>
        /// Notifies subscribers before closing so they can react to the popup going away, then
        /// removes the top popup.
        /// </summary>
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            TournyRegisterCommand?.Invoke();
            ClosePopup();
           
        }

        /// <summary>
        /// Recovers the chosen method from the button opacities rather than trusting
        /// RegistrationType, checking cash, chips, VIP points and tickets in that order; the first
        /// pair whose Btn2 opacity is exactly 1 wins. If none match, RegistrationType keeps its
        /// previous value.
        /// </summary>
        public void CheckRegistrationType()
        {
            //CASH
            if (PayCashBtn2.Opacity == 1)
            {
                RegistrationType = "R";
            }
           //TOURNEYCHIPS
            else if (TourneyChipsBtn2.Opacity == 1)
            {
                RegistrationType = "TC";
            }
            //VIPPOINTS
            else if (VIPPointsBtn2.Opacity == 1)
            {
                RegistrationType = "VP";
            }
            //TICKETS
            else if (UseTicketsBtn2.Opacity == 1)
            {
                RegistrationType = "TK";
            }
        }

        /// <summary>
        /// Builds and sends the registration, or shows a toast that explains why it cannot. The
        /// command is one newline-terminated line of tab-separated fields: command name, tournament
        /// id, user email, ticket field, "R", IP address, payment code and device.
        /// </summary>
        void OnOK(Xamarin.Forms.VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {             
                // Re-derive the type from the screen first, so OnOK uses what the buttons
                // currently show.
                CheckRegistrationType();
                // REGALWD must be "Y"; any other value, including an unset status, leads to the
                // "already registered" toast below.
                if (tvm.playerRegStatus.REGALWD == "Y")
                {
                    string CMD = string.Empty; 
                    //FREE ROLL
                    if (tvm.playerRegStatus.MinLimit == 0 && tvm.WithOutTicket == "true")
                    {                       
                        // Freeroll is checked before the selected method, so a zero MinLimit with
                        // WithOutTicket equal to the string "true" always registers with the
                        // FREEROLLTICKET field and code "O", whatever tab is selected.
                        CMD = "REGISTERPLAYER" + "\t" + tvm.TourID + "\t" + App.objMainUserViewModel.UserEmail + "\tFREEROLLTICKET\t" + "R" + "\t" + ModCommon.MyIPAddress + "\t" + "O" + "\t" + ModCommon.CurrentDevice + "\n";
                        //Regsiter tournament through free role-ticket
                    }
                    //MONEY
                    else if (tvm.playerRegStatus.MinLimit >= 0 && RegistrationType == "R" && App.objMainUserViewModel.PlayerChip >= tvm.playerRegStatus.MinLimit)
                    {
                        // Cash leaves the ticket field empty (two tabs in a row) and sends code
                        // "RM"; PlayerChip is compared with the status MinLimit, not with the
                        // summed buy-in.
                        CMD = "REGISTERPLAYER" + "\t" + tvm.TourID + "\t" + App.objMainUserViewModel.UserEmail + "\t\t" + "R" + "\t" + ModCommon.MyIPAddress + "\t" + "RM" + "\t" + ModCommon.CurrentDevice + "\n";
                        //Regsiter tournament through registration cash amount                         
                    }
                    //TOURNAMENT CHIPS
                    else if (RegistrationType == "TC" && App.objMainUserViewModel.PlayerTourneyChips >= tvm.playerRegStatus.MinLimit)
                    {
                        // Chips and VIP points are checked against the same MinLimit as cash,
                        // using each balance in turn.
                        CMD = "REGISTERPLAYER" + "\t" + tvm.TourID + "\t" + App.objMainUserViewModel.UserEmail + "\t\t" + "R" + "\t" + ModCommon.MyIPAddress + "\t" + "TC" + "\t" + ModCommon.CurrentDevice + "\n";
                        //Regsiter tournament through tournament chips                      
                    }
                    //VIP CHIPS
                    else if (RegistrationType == "VP" && App.objMainUserViewModel.VIPChips >= tvm.playerRegStatus.MinLimit)
                    {
                        CMD = "REGISTERPLAYER" + "\t" + tvm.TourID + "\t" + App.objMainUserViewModel.UserEmail + "\t\t" + "R" + "\t" + ModCommon.MyIPAddress + "\t" + "VP" + "\t" + ModCommon.CurrentDevice + "\n";
                        //Regsiter tournament through vip points                       
                    }
                    //TOURNAMENT TICKET
                    else if (RegistrationType == "TK" && tvm.TicketName != "Select Ticket")
                    {
                        // Rejects an empty name and the localized no-ticket text, so only a real
                        // picked or preselected ticket is sent.
                        if (tvm.TicketName != Convert.ToString(translateExtension.TranslateTextValue("lblNoTicketFound")) && !string.IsNullOrEmpty(tvm.TicketName))
                        {
                            // Keeps the text before the first '|' and trims it; a name without '|'
                            // is sent whole, so "A1 | B" becomes "A1".
                            string ticketNo = ((tvm.TicketName.Split('|'))[0]).ToString().Trim();
                            CMD = "REGISTERPLAYER" + "\t" + tvm.TourID + "\t" + App.objMainUserViewModel.UserEmail + "\t" + ticketNo + "\t" + "R" + "\t" + ModCommon.MyIPAddress + "\t" + "TK" + "\t" + ModCommon.CurrentDevice + "\n";
                            //Regsiter tournament through ticket                           
                        }
                    }
                    #region SEND CMD
                    // An empty CMD means no branch matched, and the toast selection below runs.
                    if (!string.IsNullOrWhiteSpace(CMD))
                    {
                        // Without a send command nothing is sent, no toast is shown and the popup
                        // stays open.
                        if(App.objMainUserViewModel.objAsyncSocketClient.SendCommand != null)
                        {
                            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(CMD);
                            // CREDITINFO is requested right after the registration, on the same
                            // socket command.
                            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("CREDITINFO\n"));
                            // Subscribers are notified before the popup is removed, matching the
                            // other close paths.
                            TournyRegisterCommand?.Invoke();
                            ClosePopup();
                        }                   
                    }        
                    #endregion
                    else
                    {
                        // Picks the toast that matches why no command was built: a missing ticket,
                        // too few chips or too few VIP points. Any other case, cash included, gets
                        // the "not enough balance" message.
                        if (RegistrationType == "TK" && (string.IsNullOrEmpty(tvm.TicketName) || tvm.TicketName == "Select Ticket" || tvm.TicketName == Convert.ToString(translateExtension.TranslateTextValue("lblNoTicketFound"))))
                        {
                            CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgDontHaveTicketTournament").ToString());
                        }
                        else if (RegistrationType == "TC" && App.objMainUserViewModel.PlayerTourneyChips < tvm.playerRegStatus.MinLimit)
                        {
                            CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgNotEnoughChipsReg").ToString());
                        }
                        else if (RegistrationType == "VP" && App.objMainUserViewModel.VIPChips < tvm.playerRegStatus.MinLimit)
                        {
                            CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgNotEnoughVIPPointsReg").ToString());
                        }
                        else
                        {
                            CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgNotEnoughBalanceReg").ToString());
                        }
                    }
                }
                else
                {
                    // REGALWD other than "Y" is reported as already registered.
                    CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgAlreadyRegTournament").ToString());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnOK " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Closing without registering still raises TournyRegisterCommand, like every other close
        /// path here.
        /// </summary>
        void OnBtnCancel(Xamarin.Forms.VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {                
                TournyRegisterCommand?.Invoke();
                ClosePopup();         
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnCancel " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Opens the cashier on its deposit page and closes this popup.
        /// </summary>
        void OnBtnDepositClick(Xamarin.Forms.VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // The page push is queued on the main thread, so the close and the event below can
                // run before the cashier page appears.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // Skips the push when a CashierHomePage is already the top modal page, so
                        // repeated taps do not stack duplicates.
                        if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(CashierHomePage))
                        {
                            // Set before the push so the cashier page shows its back arrow.
                            App.objMainUserViewModel.isBackBtnVisible = true; // показываем кнопку-стрелку назад на экраны навигации, на лобби не показываем
                            Navigation.PushModalAsync(new CashierHomePage("DEPOSIT"));
                        }                                                           
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error TournamentRegistration OnDeposit " + ex.Message.ToString());
                    }
                   
                });
                // The order here is reversed from the other close paths: the popup is closed
                // first, then subscribers are notified.
                ClosePopup();
                TournyRegisterCommand?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnDeposit " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// SelectedIndex is -1 when nothing is selected, which the guard ignores.
        /// </summary>
        private void TicketPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (TicketPicker.SelectedIndex >= 0)
                {
                    // The chosen text becomes TicketName, which OnOK validates and splits on '|'.
                    tvm.TicketName = TicketPicker.Items[TicketPicker.SelectedIndex];

                    // The picker is hidden again once a choice is made; OnTapSelectTicket shows it
                    // again.
                    TicketPicker.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration TicketPicker_SelectedIndexChanged " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Closing the popup from popup stack
        /// </summary>
        public async void ClosePopup()
        {
            // Checking the count avoids calling PopAsync on an empty stack; it removes whichever
            // popup is on top, with animation.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                await PopupNavigation.Instance.PopAsync(true);
            }
        }

        /// <summary>
        /// Notifies subscribers and returns false so the default back-button handling still runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            TournyRegisterCommand?.Invoke();
            return false;
        }

        /// <summary>
        /// Calls the base handler first, then marks the popup as no longer open.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;           
        }

        #endregion METHODS/EVENTS
    }
}

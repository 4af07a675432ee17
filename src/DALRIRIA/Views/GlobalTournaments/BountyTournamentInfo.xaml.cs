/*
 * Shows bounty details for one tournament in a popup page. The constructor builds a view model
 * holding the tournament id and binds it before the XAML loads. Each time the popup appears, it
 * fetches the player's registration status and copies the bounty fields into the view model.
 * Either the pool labels or the bounty-player labels are then shown, depending on the bounty type.
 * Tapping close or the touch area pops the top popup.
 */
namespace DalriRia.Views.GlobalTournaments {
    using System;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class BountyTournamentInfo : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        private DalriRia.ViewModels.Tournament.TournamentViewModel tvm;
        /// <summary>
        /// Starts as an empty object so the field is not null before the first fetch finishes.
        /// </summary>
        private DalriRia.Models.TourRegData playerRegStatus = new Models.TourRegData();
        
        public bool IsPageOpen;

        public BountyTournamentInfo(dynamic tourId) {
            
            tvm = new ViewModels.Tournament.TournamentViewModel(0);
            // Convert.ToInt32 accepts the dynamic id whether it arrives as a number or as numeric
            // text.
            tvm.TourID = global::System.Convert.ToInt32(tourId);
            // The binding context is set before InitializeComponent, so the XAML bindings resolve
            // against this view model on first load.
            this.BindingContext = tvm;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // GetTourRegStatus is async void, so this catch only sees errors raised before its
                // first await.
                GetTourRegStatus(tvm.TourID);
            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error BountyTournamentInfo-OnAppearing " + ex.Message.ToString());
            }
        }

        public async void GetTourRegStatus(long TourID)
        {
            try
            {
                playerRegStatus = await tvm.GetTournamentRegStatus(TourID);
                tvm.BountyType = this.playerRegStatus.BountyType;
                tvm.BountyFees = this.playerRegStatus.BountyFee;
                tvm.BountyPool = this.playerRegStatus.BountyPool;
                tvm.BountyDesc = this.playerRegStatus.BountyDesc;
                tvm.BountyPlayer = this.playerRegStatus.BountyPlayer;
                // Only KNOCKOUT and PROGRESSIVE show the pool labels; any other value, including
                // null, shows the bounty-player labels. No labels are hidden again here.
                if (tvm.BountyType == "KNOCKOUT" || tvm.BountyType == "PROGRESSIVE")
                {
                    LblBountyPool.IsVisible = true;
                    LblBountyPoolTxt.IsVisible = true;
                }
                else
                {
                    LblBountyPlayer.IsVisible = true;
                    LblBountyPlayerTxt.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error BountyTournamentInfo-GetTourRegStatus " + ex.Message.ToString());
            }
        }
        
        void OnBtnClosePopup(object sender, EventArgs args)
        {
           
            // Only pops when a popup is on the stack; the pop is not awaited.
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
            {
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
            }
        }

        void Handle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            {
                try
                {
                    
                    if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                    {
                        Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                    }
                }
                catch (Exception ex)
                {
                    UtilityClasses.ModCommon.TraceLog("Error Language BountyTournamentInfo-Handle_TouchCompleted " + ex.Message.ToString());
                }
            }
            
        }

        protected override bool OnBackButtonPressed()
        {

            return false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Nothing in this class sets the flag to true.
            IsPageOpen = false;
        }
    }
}

/*
 * Drives a career statistics page: a menu choice names a game type, and OnClubTap turns that name
 * into filter values and label texts on the view model `vm`. It then writes the date range, awaits
 * the career data and shows it as a list, six animated progress bars with percentage labels, and
 * one chart. OnClubTap reads and sets shared state: `vm`, the StartDate and EndDate values, and
 * the ObjCarrerTabData field. OnGridTap and OnClubTap both hide the CareerMenu overlay, and
 * OnDisappearing puts every bar and percentage label back to zero. Taps on the list go through
 * HandleClubGameList_ItemTapped to OnReportListTap.
 */
using System;
using Xamarin.Forms;
using DalriRia.UtilityClasses;

namespace DalriRia.Views.Career
{
	public partial class Career : global::Xamarin.Forms.ContentPage
	{
		/// <summary>
		/// Loads and shows the career report for one menu entry. It is async void, so a caller
		/// cannot await it or see its errors. Every step, including the awaited fetch, sits inside
		/// the try, so a failure is logged by ModCommon.TraceLog instead of escaping. If the page
		/// has already shown a report, calling it again overwrites the filters, labels and list
		/// with the new selection.
		/// </summary>
		public async void OnClubTap(string strMenuName)
        {
            try
            {
                // Each case sets the same group of values. Cash-game names set FilterMainType "G",
                // a FilterSubType for the variant, and an empty TournamentType. The two tournament
                // names set FilterMainType "T" with TournamentType "S" or "M". So the switch
                // chooses both what is fetched and how the table headers read.
                switch (strMenuName)
                {
                    case "CashGameTexas":
                        {
                            // The header text comes from the translation table by key, so it
                            // follows the app language.
                            vm.HeaderText = App.translateExtension.TranslateTextValue("lblTexasHoldem").ToString();
                            vm.FilterMainType = "G";
                            vm.FilterSubType = "Texas";
                            // Cash games carry no tournament type, so the value is cleared. This
                            // keeps an "S" or "M" from an earlier tournament selection out of the
                            // next fetch.
                            vm.TournamentType = "";
                            // In cash-game mode the tournament ID column is hidden and the daily
                            // label is shown. The tournament cases reverse both settings.
                            LblTournamentID.IsVisible = false;
                            lblDaily.IsVisible = true;
                            // The column titles read total games and winner for cash games. The
                            // tournament cases replace them with registered and won, so each case
                            // must set them again.
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblTotalGames").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWinner").ToString();
                            // The hands label is translated for cash games. The tournament cases
                            // set it to a plain "-" instead.
                            lblNoHands.Text = App.translateExtension.TranslateTextValue("toastMsgHands").ToString();
                        }
                        break;
                    case "CashGameOmaha":
                        {
                            vm.HeaderText = App.translateExtension.TranslateTextValue("lblOmaha").ToString();
                            vm.FilterMainType = "G";
                            vm.FilterSubType = "Omaha";
                            vm.TournamentType = "";
                            LblTournamentID.IsVisible = false;
                            lblDaily.IsVisible = true;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblTotalGames").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWinner").ToString();
                            lblNoHands.Text = App.translateExtension.TranslateTextValue("toastMsgHands").ToString();
                        }
                        break;
                    case "CashGameOmahaHilo":
                        {
                            vm.HeaderText = App.translateExtension.TranslateTextValue("lblOmahaHiLo").ToString();
                            vm.FilterMainType = "G";
                            vm.FilterSubType = "OmahaHilo";
                            vm.TournamentType = "";
                            LblTournamentID.IsVisible = false;
                            lblDaily.IsVisible = true;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblTotalGames").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWinner").ToString();
                            lblNoHands.Text = App.translateExtension.TranslateTextValue("toastMsgHands").ToString();
                        }
                        break;
                    case "CashGameOmahaHilo5":
                        {
                            vm.HeaderText = App.translateExtension.TranslateTextValue("lblBigO").ToString();
                            vm.FilterMainType = "G";
                            vm.FilterSubType = "BIGO";
                            vm.TournamentType = "";
                            LblTournamentID.IsVisible = false;
                            lblDaily.IsVisible = true;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblTotalGames").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWinner").ToString();
                            lblNoHands.Text = App.translateExtension.TranslateTextValue("toastMsgHands").ToString();
                        }
                        break;
                    case "CashGameTexasRTI":
                        {
                            vm.HeaderText = App.translateExtension.TranslateTextValue("lblTexasRIT").ToString();
                            vm.FilterMainType = "G";
                            vm.FilterSubType = "TexasRIT";
                            vm.TournamentType = "";
                            LblTournamentID.IsVisible = false;
                            lblDaily.IsVisible = true;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblTotalGames").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWinner").ToString();
                            lblNoHands.Text = App.translateExtension.TranslateTextValue("toastMsgHands").ToString();
                        }
                        break;
                    case "CashGameOmahaRTI":
                        {
                            vm.HeaderText = App.translateExtension.TranslateTextValue("lblOmahaRIT").ToString();
                            vm.FilterMainType = "G";
                            vm.FilterSubType = "OmahaRIT";
                            vm.TournamentType = "";
                            LblTournamentID.IsVisible = false;
                            lblDaily.IsVisible = true;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblTotalGames").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWinner").ToString();
                            lblNoHands.Text = App.translateExtension.TranslateTextValue("toastMsgHands").ToString();
                        }
                        break;
                    case "CashGameOmaha5Card":
                        {
                            // The PLO5 header is a fixed literal rather than a translation key, so
                            // it reads the same in every language. PLO6 and PLO7 below do the
                            // same, while their RIT variants are translated.
                            vm.HeaderText = "PLO5";
                            vm.FilterMainType = "G";
                            vm.FilterSubType = "Omaha5Card";
                            vm.TournamentType = "";
                            LblTournamentID.IsVisible = false;
                            lblDaily.IsVisible = true;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblTotalGames").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWinner").ToString();
                            lblNoHands.Text = App.translateExtension.TranslateTextValue("toastMsgHands").ToString();
                        }
                        break;
                    case "CashGameOmahaRIT5Card":
                        {
                            vm.HeaderText = App.translateExtension.TranslateTextValue("lblPLO5RIT").ToString();
                            vm.FilterMainType = "G";
                            vm.FilterSubType = "OmahaRIT5Card";
                            vm.TournamentType = "";
                            LblTournamentID.IsVisible = false;
                            lblDaily.IsVisible = true;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblTotalGames").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWinner").ToString();
                            lblNoHands.Text = App.translateExtension.TranslateTextValue("toastMsgHands").ToString();
                        }
                        break;
                    case "CashGameOmaha6Card":
                        {
                            vm.HeaderText = "PLO6";
                            vm.FilterMainType = "G";
                            vm.FilterSubType = "Omaha6Card";
                            vm.TournamentType = "";
                            LblTournamentID.IsVisible = false;
                            lblDaily.IsVisible = true;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblTotalGames").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWinner").ToString();
                            lblNoHands.Text = App.translateExtension.TranslateTextValue("toastMsgHands").ToString();
                        }
                        break;
                    case "CashGameOmahaRIT6Card":
                        {
                            vm.HeaderText = App.translateExtension.TranslateTextValue("lblPLO6RIT").ToString();
                            vm.FilterMainType = "G";
                            vm.FilterSubType = "OmahaRIT6Card";
                            vm.TournamentType = "";
                            LblTournamentID.IsVisible = false;
                            lblDaily.IsVisible = true;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblTotalGames").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWinner").ToString();
                            lblNoHands.Text = App.translateExtension.TranslateTextValue("toastMsgHands").ToString();
                        }
                        break;
                    case "CashGameOmaha7Card":
                        {
                            vm.HeaderText = "PLO7";
                            vm.FilterMainType = "G";
                            vm.FilterSubType = "Omaha7Card";
                            vm.TournamentType = "";
                            LblTournamentID.IsVisible = false;
                            lblDaily.IsVisible = true;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblTotalGames").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWinner").ToString();
                            lblNoHands.Text = App.translateExtension.TranslateTextValue("toastMsgHands").ToString();
                        }
                        break;
                    case "CashGameOmahaRIT7Card":
                        {
                            vm.HeaderText = App.translateExtension.TranslateTextValue("lblPLO7RIT").ToString();
                            vm.FilterMainType = "G";
                            vm.FilterSubType = "OmahaRIT7Card";
                            vm.TournamentType = "";
                            LblTournamentID.IsVisible = false;
                            lblDaily.IsVisible = true;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblTotalGames").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWinner").ToString();
                            lblNoHands.Text = App.translateExtension.TranslateTextValue("toastMsgHands").ToString();
                        }
                        break;
                    // The Sit-and-Go tournament listing: main type "T", sub type "SNG", tournament
                    // type "S".
                    case "GlobalSNG":
                        {
                            vm.HeaderText = App.translateExtension.TranslateTextValue("lblGlobalTournamentSNG").ToString();
                            vm.FilterMainType = "T";
                            vm.FilterSubType = "SNG";
                            vm.TournamentType = "S";
                            // Tournament mode shows the tournament ID column and hides the daily
                            // label.
                            LblTournamentID.IsVisible = true;
                            lblDaily.IsVisible = false;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblRegistered").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWon").ToString();
                            // Tournaments show a dash in place of a hand count.
                            lblNoHands.Text = "-";
                        }
                        break;
                    // The multi-table tournament listing: main type "T", sub type "MTT",
                    // tournament type "M". Apart from that, the labels match the SNG case.
                    case "GlobalMTT":
                        {
                            vm.HeaderText = App.translateExtension.TranslateTextValue("lblGlobalTournamentMTT").ToString();
                            vm.FilterMainType = "T";
                            vm.FilterSubType = "MTT";
                            vm.TournamentType = "M";
                            LblTournamentID.IsVisible = true;
                            lblDaily.IsVisible = false;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblRegistered").ToString();
                            lblWinner.Text = App.translateExtension.TranslateTextValue("lblWon").ToString();
                            lblNoHands.Text = "-";
                        }
                        break;
                    // Any name not listed above falls back to the Texas Hold'em cash-game
                    // settings. A null strMenuName also lands here, because a switch on a null
                    // string matches only the default.
                    default:
                        {
                            vm.HeaderText= App.translateExtension.TranslateTextValue("lblTexasHoldem").ToString();
                            vm.FilterMainType = "G";
                            vm.FilterSubType = "Texas";
                            vm.TournamentType = "";
                            LblTournamentID.IsVisible = false;
                            lblDaily.IsVisible = true;
                            lblTotalGames.Text = App.translateExtension.TranslateTextValue("lblTotalGames").ToString();
                            lblWinner.Text =App.translateExtension.TranslateTextValue("lblWinner").ToString();
                            lblNoHands.Text = App.translateExtension.TranslateTextValue("toastMsgHands").ToString();
                        }
                        break;
                }
                // Hides the menu overlay once a choice is made, the same effect as OnGridTap.
                CareerMenu.IsVisible = false;
                // Formats the dates with the invariant culture. The slash in "MM/dd/yyyy" is a
                // date-separator placeholder that another culture could replace, while the
                // invariant culture always gives two-digit month, two-digit day, four-digit year,
                // joined by "/".
                vm.RptStartDate = StartDate.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                vm.RptEndDate = EndDate.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                // The filter and date values are all written to `vm` before this call on the same
                // object. Moving those assignments after the await would leave `vm` holding the
                // previous selection while the fetch runs, if the fetch reads them. The result is
                // kept in the ObjCarrerTabData field.
                ObjCarrerTabData = await vm.GetCareerTabData();
                // On a null result the list, bars, labels and chart keep their earlier contents.
                // The header and column labels set above have already changed, though.
                if (ObjCarrerTabData != null)
                {
                    // The list shows the game rows from the fetched data.
                    LobbyGameHandList.ItemsSource = ObjCarrerTabData.CareerClubGameList;
                    // Each bar animates from 0 to its `vm` value over 1000 ms, with a frame every
                    // 16 ms and a cubic ease-in-out curve. Each element uses its own animation
                    // name. Xamarin.Forms stops a running animation of the same name on the same
                    // element before starting a new one, so repeated taps do not stack.
                    ProgressBar.Animate("ProgressBarAnimation", 
                                        new Animation(v => ProgressBar.ProgressValue = v,
                                                      0,
                                                      vm.Career_ProgressVPIP,
                                                      Easing.CubicInOut),
                                                      16,
                                                      1000);
                    // The text label beside the bar counts up from 0 to Career_VIPI, rounded to a
                    // whole number with "0" and followed by "%". For example, a value of 37.6 ends
                    // as "38%". The bar and the label are driven by separate `vm` values:
                    // Career_ProgressVPIP and Career_VIPI.
                    zero_count.Animate("VIPIAnimation",
                                        new Animation(v => zero_count.Text = v.ToString("0") + "%",
                                                      0,
                                                      vm.Career_VIPI,
                                                      Easing.CubicInOut),
                                                      16,
                                                      1000);

                    // The next five bar-and-label pairs follow the same pattern. PFR, WTSD, WSSD,
                    // BET3 and CBET each have a Progress value for the bar and a plain value for
                    // the percentage text.
                    ProgressBar1.Animate("ProgressBa1rAnimation",
                        new Animation(v => ProgressBar1.ProgressValue = v,
                                      0,
                                      vm.Career_ProgressPFR,
                                      Easing.CubicInOut),
                                      16,
                                      1000);
                    zero_count_one.Animate("PFRAnimation",
                                        new Animation(v => zero_count_one.Text = v.ToString("0") + "%",
                                                      0,
                                                      vm.Career_PFR,
                                                      Easing.CubicInOut),
                                                      16,
                                                      1000);

                    ProgressBar2.Animate("ProgressBar2Animation",
                        new Animation(v => ProgressBar2.ProgressValue = v,
                                      0,
                                      vm.Career_ProgressWTSD,
                                      Easing.CubicInOut),
                                      16,
                                      1000);
                    zero.Animate("WTSDAnimation",
                                        new Animation(v => zero.Text = v.ToString("0") + "%",
                                                      0,
                                                      vm.Career_WTSD,
                                                      Easing.CubicInOut),
                                                      16,
                                                      1000);


                    ProgressBar3.Animate("ProgressBar3Animation",
                        new Animation(v => ProgressBar3.ProgressValue = v,
                                      0,
                                      vm.Career_ProgressWSSD,
                                      Easing.CubicInOut),
                                      16,
                                      1000);
                    text3.Animate("WSSDAnimation",
                                        new Animation(v => text3.Text = v.ToString("0") + "%",
                                                      0,
                                                      vm.Career_WSSD,
                                                      Easing.CubicInOut),
                                                      16,
                                                      1000);


                    ProgressBar4.Animate("ProgressBar4Animation",
                        new Animation(v => ProgressBar4.ProgressValue = v,
                                      0,
                                      vm.Career_ProgressBET3,
                                      Easing.CubicInOut),
                                      16,
                                      1000);
                    text4.Animate("Bet3Animation",
                                        new Animation(v => text4.Text = v.ToString("0") + "%",
                                                      0,
                                                      vm.Career_BET3,
                                                      Easing.CubicInOut),
                                                      16,
                                                      1000);


                    ProgressBar5.Animate("ProgressBar5Animation",
                        new Animation(v => ProgressBar5.ProgressValue = v,
                                      0,
                                      vm.Career_ProgressCBET,
                                      Easing.CubicInOut),
                                      16,
                                      1000);
                    text6.Animate("CBETAnimation",
                                        new Animation(v => text6.Text = v.ToString("0") + "%",
                                                      0,
                                                      vm.Career_CBET,
                                                      Easing.CubicInOut),
                                                      16,
                                                      1000);
                    // Builds chart data from the graph list for the selected report type and date
                    // range. If the result is null, the chart views are left unchanged.
                    var charts = ViewModels.MicochartModel.ChartData.GetGraphData(ObjCarrerTabData.CareerGraphDataList, vm.ReportType, StartDate, EndDate);
                    if (charts != null)
                    {
                        // Only the first chart is used. It goes to one view chosen by ReportType:
                        // "D" to DayView, "M" to MonthView, "L" to WeekView. Any other ReportType
                        // assigns no chart.
                        if (vm.ReportType == "D")
                        {
                            DayView.Chart = charts[0];
                        }
                        else if (vm.ReportType == "M")
                        {
                            MonthView.Chart = charts[0];
                        }
                        else if(vm.ReportType=="L")
                        {
                            WeekView.Chart = charts[0];
                        }
                    }

                }
                
            }
            catch(Exception e)
            {
                // Only the exception message is logged, with the method name as a prefix. The page
                // stays in whatever partly updated state the failure left.
                ModCommon.TraceLog("Error Career-OnClubTap " + e.Message);
            }
        }
		
		/// <summary>
		/// A tap on the grid dismisses the menu overlay without loading anything.
		/// </summary>
		private void OnGridTap(object sender, EventArgs args)
		{
			CareerMenu.IsVisible = false;
		}

		/// <summary>
		/// Handles a tap on a list row and passes the tapped item to OnReportListTap. Any exception
		/// raised while handling it is discarded without logging.
		/// </summary>
		public void HandleClubGameList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			try
			{
				// A null item is ignored, so nothing is passed on when the tap carries no item.
				if (e.Item == null)
					return;

				OnReportListTap(e.Item);
			}
			catch (Exception)
			{

			}
		}
		public async void OnReportListTap(object ObjReportData)
		{
		}

        /// <summary>
        /// When the page leaves the screen, every bar and percentage label returns to zero. The
        /// next report then begins from an empty display, and its animations start from the same
        /// zero value they would draw from anyway.
        /// </summary>
        protected override void OnDisappearing()
        {
            // The base handler runs first, before the controls are reset.
            base.OnDisappearing();

            // All six bars are set to 0 directly, with no animation.
            ProgressBar.ProgressValue = 0;
            ProgressBar1.ProgressValue = 0;
            ProgressBar2.ProgressValue = 0;
            ProgressBar3.ProgressValue = 0;
            ProgressBar4.ProgressValue = 0;
            ProgressBar5.ProgressValue = 0;

            // The percentage labels are reset to "0" without the "%" that the animations add. They
            // keep that text until the next report animates them.
            zero_count.Text = "0";
            zero_count_one.Text = "0";
            zero.Text = "0";
            text3.Text = "0";
            text4.Text = "0";
            text6.Text = "0";
        }
    }
}

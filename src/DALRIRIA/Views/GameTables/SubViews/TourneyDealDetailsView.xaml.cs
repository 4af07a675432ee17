using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Timers;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;

namespace DalriRia.Views.GameTables.SubViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TourneyDealDetailsView : ContentView
	{
		public event PopupCommandDelegate PopupCommand;
		TimeSpan timeLeft;

		public static readonly BindableProperty TimerCountProperty =
			BindableProperty.Create(
				propertyName: "TimerCount",
				returnType: typeof(string),
				declaringType: typeof(TourneyDealDetailsView),
				defaultValue: "0",
				defaultBindingMode: BindingMode.TwoWay);

		public string TimerCount
		{
			get { return (string)GetValue(TimerCountProperty); }
			set { SetValue(TimerCountProperty, value); }
		}

		public static readonly BindableProperty ReadyToDealProperty =
			BindableProperty.Create(
				propertyName: "ReadyToDeal",
				returnType: typeof(string),
				declaringType: typeof(TourneyDealDetailsView),
				defaultValue: "0",
				defaultBindingMode: BindingMode.TwoWay);

		public string ReadyToDeal
		{
			get { return (string)GetValue(ReadyToDealProperty); }
			set { SetValue(ReadyToDealProperty, value); }
		}

		ObservableCollection<DealDataClass> DealPlayers = new ObservableCollection<DealDataClass>();
		Timer DealPopupOpenTimer = new Timer();
		public TourneyDealDetailsView()
		{
			BindingContext = this;
			InitializeComponent();
			FlowDirection = Localization.Current.FlowDirection;
		}

		/// <summary>
		/// DealData holds rows separated by '|'. Each row is split on ']' and on its last '-'. For
		/// example, "1]Player-1-250" gives "1", "Player-1" and "250".
		/// </summary>
		public void LoadTourneyDealInfo(string DealData, int PopupTime, int ElapsedTime)
		{
			Device.BeginInvokeOnMainThread(() =>
                                            {
                                                try
                                                {
                                                    DealPlayers.Clear();
                                                    // An empty string leaves the cleared list in place
                                                    // and does not touch ItemsSource.
                                                    if (DealData != "")
                                                    {
                                                        string[] arrDealDetailData = DealData.Split('|');
                                                        if (arrDealDetailData.Length > 0)
                                                        {
                                                            for (int i = 0; i < arrDealDetailData.Length; i++)
                                                            {
                                                                string[] tbtTournametnPlayer = Regex.Split(arrDealDetailData[i], @"\]|-(?=[^-]*$)");
                                                                // A row with fewer than three parts throws here.
                                                                // Rows added before it stay in the list. The
                                                                // player's own row, matched by email, is shown in
                                                                // yellow.
                                                                string PlayerColor = tbtTournametnPlayer[1].Trim() == App.objMainUserViewModel.UserEmail ? "#FFFF00" : "#FFFFFF";
                                                                DealPlayers.Add(new DealDataClass() { PlayerSrNo = tbtTournametnPlayer[0].Trim(), PlayerName = tbtTournametnPlayer[1].Trim(), PlayerPayout = tbtTournametnPlayer[2].Trim(), PlayerColor = PlayerColor });
                                                            }
                                                        }
                                                        // The same collection instance is assigned each
                                                        // time, so the Clear above also empties the
                                                        // displayed list.
                                                        TourneyDealPlayerList.ItemsSource = DealPlayers;
                                                    }
                                                }
                                                catch (Exception Err)
                                                {
                                                    ModCommon.TraceLog("Error LoadTourneyDealInfo[INNER 1]" + Err.Message.ToString() + Err.StackTrace);
                                                }
                                                // Separate try so the countdown still starts when
                                                // parsing the deal data fails.
                                                try
                                                {
                                                    // Remaining seconds. For example, PopupTime 30 and
                                                    // ElapsedTime 12 give 18.
                                                    int updatetime = PopupTime - ElapsedTime;
                                                    // ClosePopup sets the timer to null, so a later load
                                                    // needs a new one.
                                                    if (DealPopupOpenTimer == null)
                                                        DealPopupOpenTimer = new Timer();

                                                    TimerCount = string.Format("{0} sec", updatetime);
                                                    TimeSpan TS = TimeSpan.FromSeconds(updatetime);
                                                    timeLeft = TimeSpan.ParseExact(TS.ToString(@"hh\:mm\:ss"), @"hh\:mm\:ss", CultureInfo.InvariantCulture);

                                                    DealPopupOpenTimer.Interval = 1000;
                                                    // Attached directly, so UpdateTime runs on the
                                                    // timer's pool thread. Each load adds the handler
                                                    // again to an existing timer.
                                                    DealPopupOpenTimer.Elapsed += UpdateTime;
                                                    DealPopupOpenTimer.Start();
                                                }
                                                catch (Exception Err)
                                                {
                                                    ModCommon.TraceLog("Error LoadTourneyDealInfo[INNER 2]" + Err.Message.ToString() + Err.StackTrace);
                                                }
                                            });
		}
		void UpdateTime(System.Object sender, EventArgs e)
		{
			try
			{
				timeLeft = timeLeft.Subtract(TimeSpan.FromSeconds(1));
				TimerCount = timeLeft.ToString(@"mm\:ss") + " sec";
				// Closes when minutes and seconds reach zero. The hour component is not checked.
				if (timeLeft.Minutes == 0 && timeLeft.Seconds == 0)
					ClosePopup();
			}
			catch (Exception Err)
			{
				ModCommon.TraceLog("Error LoadTourneyDealInfo-UpdateTime " + Err.Message.ToString());
			}
		}
		void OnBtnAccept(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
		{
			try
			{
				PopupCommand?.Invoke("ICMACCEPT");
				ClosePopup();
			}
			catch (Exception Err)
			{
				ModCommon.TraceLog("Error LoadTourneyDealInfo OnBtnAccept " + Err.Message.ToString() + Err.StackTrace);
			}
		}
		void OnBtnReject(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
		{
			try
			{
				PopupCommand?.Invoke("ICMDECLINED");
				ClosePopup();
			}
			catch (Exception Err)
			{
				ModCommon.TraceLog("Error LoadTourneyDealInfo OnBtnReject " + Err.Message.ToString() + Err.StackTrace);
			}
		}
		void OnBtnClosePopup(object sender, EventArgs args)
		{
			try
			{
				// Closing the popup is reported as a decline.
				PopupCommand?.Invoke("ICMDECLINED");
				ClosePopup();
			}
			catch (Exception Err)
			{
				ModCommon.TraceLog("Error LoadTourneyDealInfo OnBtnClosePopup " + Err.Message.ToString() + Err.StackTrace);
			}
		}
		/// <summary>
		/// Hides the view on the main thread, then stops and discards the timer along with its
		/// handlers.
		/// </summary>
		public void ClosePopup()
		{
			try
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					try
					{
						IsVisible = false;
						if (DealPopupOpenTimer != null)
							DealPopupOpenTimer.Stop();
						DealPopupOpenTimer = null;
					}
					catch (Exception Err)
					{
						ModCommon.TraceLog("Error LoadTourneyDealInfo-ClosePopup INNER " + Err.Message.ToString());
					}
				});
			}
			catch (Exception Err)
			{
				ModCommon.TraceLog("Error LoadTourneyDealInfo-ClosePopup " + Err.Message.ToString());
			}
		}
	}
}

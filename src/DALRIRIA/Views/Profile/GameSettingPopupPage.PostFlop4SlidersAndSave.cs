/*
 * Code-behind handlers for a game-settings popup that keep their state in the view model `vm` and
 * copy it into the static `SettingsImplementationChanges` on save. Choosing the fourth post-flop
 * option writes a translated label and may show or hide that option's slider. Slider events store
 * rounded values as strings, and SetTabs records which of three default-credit choices is
 * selected. Save copies all of these view-model values, shows a toast and pops the popup. Cancel
 * pops it without saving. Most handlers catch exceptions and trace the message instead of
 * rethrowing.
 */
using System;
using Xamarin.Forms;

namespace DalriRia.Views.Profile
{
	public partial class GameSettingPopupPage : global::Rg.Plugins.Popup.Pages.PopupPage
	{
		/// <summary>
		/// `ObjParameter` is dynamic, so each `==` against a string literal is resolved at runtime.
		/// A value matching none of the six options leaves PostFlopS4 as it was, but the option
		/// panel is still closed below.
		/// </summary>
		private void PostCommand4(dynamic ObjParameter)
		{
			try
			{
				if (ObjParameter == "Disable")
				{
					vm.PostFlopS4 = App.translateExtension.TranslateTextValue("lblDisable").ToString();

					// The slider and its label are toggled together, so the label's visibility
					// follows the slider's. The Min and pot-fraction choices leave the current
					// visibility alone, so a slider shown earlier by "% of Pot" stays visible
					// after picking "Min".
					if (this.PostFlop4Slider.IsVisible)
					{
						this.PostFlop4Slider.IsVisible = false;
						this.lbelPostFlop4.IsVisible = false;
					}
				}
				else if (ObjParameter == "Min")
				{
					vm.PostFlopS4 = App.translateExtension.TranslateTextValue("lblMin").ToString();
				}
				else if (ObjParameter == "1/2 Pot")
				{
					vm.PostFlopS4 = App.translateExtension.TranslateTextValue("lbl1Pot").ToString();
				}
				else if (ObjParameter == "2/3 Pot")
				{
					vm.PostFlopS4 = App.translateExtension.TranslateTextValue("lbl2Pot").ToString();
				}
				else if (ObjParameter == "3/4 Pot")
				{
					vm.PostFlopS4 = App.translateExtension.TranslateTextValue("lbl3Pot").ToString();
				}
				else if (ObjParameter == "% of Pot")
				{
					vm.PostFlopS4 = App.translateExtension.TranslateTextValue("lblOfPot").ToString();

					if (!this.PostFlop4Slider.IsVisible)
					{
						this.PostFlop4Slider.IsVisible = true;
						this.lbelPostFlop4.IsVisible = true;
					}
				}

				// Runs after every branch, so the PostFSlide4 option list closes once a choice is
				// made.
				HidePostFSlide4();
			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error Gamesetting-PostCommand4 " + ex.Message.ToString());
			}
		}

		private void HidePostFSlide4()
		{
			this.PostFSlide4.IsVisible = false;
		}


		/// <summary>
		/// Each choice has two elements given opposite opacities, so only one of each pair shows;
		/// the selected choice's plain-named element goes to 0 and its "1" twin to 1, while the
		/// other choices are reversed. The key is stored in DefaultCreditForSit, which
		/// SaveGameSettings persists. An unknown name changes nothing.
		/// </summary>
		private void SetTabs(string StrName)
		{
			try
			{
				if (StrName == "CUSTOMCREDIT")
				{
					this.CustomCreditBtn.Opacity = 0;
					this.CustomCreditBtn1.Opacity = 1;
					this.SWMLBtn.Opacity = 1;
					this.SWMLBtn1.Opacity = 0;
					this.SWMaxLBtn.Opacity = 1;
					this.SWMaxLBtn1.Opacity = 0;
					vm.DefaultCreditForSit = "CUSTOMCREDIT";
				}
				else if (StrName == "SITMINILIMIT")
				{
					this.CustomCreditBtn.Opacity = 1;
					this.CustomCreditBtn1.Opacity = 0;
					this.SWMLBtn.Opacity = 0;
					this.SWMLBtn1.Opacity = 1;
					this.SWMaxLBtn.Opacity = 1;
					this.SWMaxLBtn1.Opacity = 0;
					vm.DefaultCreditForSit = "SITMINILIMIT";
				}
				else if (StrName == "SITMAXLIMIT")
				{
					this.CustomCreditBtn.Opacity = 1;
					this.CustomCreditBtn1.Opacity = 0;
					this.SWMLBtn.Opacity = 1;
					this.SWMLBtn1.Opacity = 0;
					this.SWMaxLBtn.Opacity = 0;
					this.SWMaxLBtn1.Opacity = 1;
					vm.DefaultCreditForSit = "SITMAXLIMIT";
				}

			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error BigBlind-SetTabs " + ex.Message.ToString());
			}

		}


		/// <summary>
		/// Convert.ToInt32 on a double rounds to the nearest integer, and halves go to the even
		/// neighbour: 2.6 gives "3", 2.5 gives "2", 3.5 gives "4". The string becomes PostRange4 on
		/// save.
		/// </summary>
		private void PostFlop4SliderOnUpperValueChanged(object sender, ValueChangedEventArgs args)
		{
			try
			{
				vm.lblPostFlop4 = Convert.ToInt32(args.NewValue).ToString();
			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error PostFlop4SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}

		private void PostFlop3SliderOnUpperValueChanged(object sender, ValueChangedEventArgs args)
		{
			try
			{
				vm.lblPostFlop3 = Convert.ToInt32(args.NewValue).ToString();
			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error PostFlop3SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}

		private void PostFlop2SliderOnUpperValueChanged(object sender, ValueChangedEventArgs args)
		{
			try
			{
				vm.lblPostFlop2 = Convert.ToInt32(args.NewValue).ToString();
			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error PostFlop2SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}

		private void PostFlop1SliderOnUpperValueChanged(object sender, ValueChangedEventArgs args)
		{
			try
			{
				vm.lblPostFlop1 = Convert.ToInt32(args.NewValue).ToString();
			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error PostFlop1SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}

		private void BigBlind4SliderOnUpperValueChanged(object sender, ValueChangedEventArgs args)
		{
			try
			{
				vm.lblBigBlind4 = Convert.ToInt32(args.NewValue).ToString();
			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error BigBlind4SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}


		/// <summary>
		/// Same rounding as the other slider handlers; this value is saved as PreRange3.
		/// </summary>
		private void BigBlind3SliderValueChanged(object sender, ValueChangedEventArgs args)
		{
			try
			{
				vm.lblBigBlind3 = Convert.ToInt32(args.NewValue).ToString();
			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error BigBlind3SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}

		private void BigBlind2SliderValueChanged(object sender, ValueChangedEventArgs args)
		{
			try
			{
				vm.lblBigBlind2 = Convert.ToInt32(args.NewValue).ToString();
			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error BigBlind2SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}


		private void BigBlind1SliderOnUpperValueChanged(object sender, ValueChangedEventArgs args)
		{
			try
			{
				vm.lblBigBlind1 = Convert.ToInt32(args.NewValue).ToString();
			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error BigBlind1SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}


		public void SetMinMaxBlinds(string minMaxBlinds)
		{
			try
			{
				string[] stringArray = minMaxBlinds.Split('/');
				vm.MinVolume = Convert.ToDouble(stringArray[0].ToString());
				vm.MaxV = Convert.ToDouble(stringArray[1].ToString());
			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error NewTable-SetMinMaxBlinds " + ex.Message.ToString());
			}
		}


		/// <summary>
		/// PopAsync is not awaited. The stack count check means nothing is popped when no popup is
		/// open.
		/// </summary>
		void OnBtnClosePopup(object sender, EventArgs args)
		{
			if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
			{
				Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
			}
		}

		/// <summary>
		/// Closes without calling SaveGameSettings, so view-model edits are not copied to the
		/// settings. Any exception is ignored without tracing.
		/// </summary>
		void CancelHandle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
		{
			try
			{
				if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
				{
					Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Closes all eight option panels, four pre-flop and four post-flop.
		/// </summary>
		void HideAllSlides(object sender, EventArgs args)
		{
			try
			{
				this.PreFSlide1.IsVisible = false;
				this.PreFSlide2.IsVisible = false;
				this.PreFSlide3.IsVisible = false;
				this.PreFSlide4.IsVisible = false;
				this.PostFSlide1.IsVisible = false;
				this.PostFSlide2.IsVisible = false;
				this.PostFSlide3.IsVisible = false;
				this.PostFSlide4.IsVisible = false;

			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error Gamesetting-HideAllSlides " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// Order is save, toast, then close. SaveGameSettings catches its own exceptions, so the
		/// success toast and the close still happen even if saving stopped partway.
		/// </summary>
		private void Handle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
		{
			try
			{
				SaveGameSettings();
				DalriRia.UtilityClasses.CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgGameSettingSavedSucc").ToString());

				if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
				{
					Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
				}

			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error Gamesetting-Handle_TouchCompleted " + ex.Message.ToString());
			}
		}


		/// <summary>
		/// Assignments run in sequence with no rollback, so an exception partway leaves the earlier
		/// settings written and the later ones unchanged. Range values are the strings set by the
		/// slider handlers: lblBigBlind1–4 become PreRange1–4 and lblPostFlop1–4 become
		/// PostRange1–4.
		/// </summary>
		public void SaveGameSettings()
		{
			try
			{
				DalriRia.UtilityClasses.SettingsImplementationChanges.APPLOGINSTATUS = vm.LoginStatus;
				DalriRia.UtilityClasses.SettingsImplementationChanges.DefaultCreditSit = vm.DefaultCreditForSit;
				DalriRia.UtilityClasses.SettingsImplementationChanges.IsAutopPostBlind = vm.AutoPostBlindS;
				DalriRia.UtilityClasses.SettingsImplementationChanges.AUTOMUCK = vm.MuckBlindS;
				//Start  PreFlop Setting

				DalriRia.UtilityClasses.SettingsImplementationChanges.PreFlopBtn1 = vm.PreFlop1;
				DalriRia.UtilityClasses.SettingsImplementationChanges.PreFlopBtn2 = vm.PreFlop2;
				DalriRia.UtilityClasses.SettingsImplementationChanges.PreFlopBtn3 = vm.PreFlop3;
				DalriRia.UtilityClasses.SettingsImplementationChanges.PreFlopBtn4 = vm.PreFlop4;

				//Start  Post  Flop  Setting

				DalriRia.UtilityClasses.SettingsImplementationChanges.PostFlopBtn1 = vm.PostFlopS1;
				DalriRia.UtilityClasses.SettingsImplementationChanges.PostFlopBtn2 = vm.PostFlopS2;
				DalriRia.UtilityClasses.SettingsImplementationChanges.PostFlopBtn3 = vm.PostFlopS3;
				DalriRia.UtilityClasses.SettingsImplementationChanges.PostFlopBtn4 = vm.PostFlopS4;

				// pre values
				DalriRia.UtilityClasses.SettingsImplementationChanges.PreRange1 = vm.lblBigBlind1;
				DalriRia.UtilityClasses.SettingsImplementationChanges.PreRange2 = vm.lblBigBlind2;
				DalriRia.UtilityClasses.SettingsImplementationChanges.PreRange3 = vm.lblBigBlind3;
				DalriRia.UtilityClasses.SettingsImplementationChanges.PreRange4 = vm.lblBigBlind4;

				//post

				DalriRia.UtilityClasses.SettingsImplementationChanges.PostRange1 = vm.lblPostFlop1;
				DalriRia.UtilityClasses.SettingsImplementationChanges.PostRange2 = vm.lblPostFlop2;
				DalriRia.UtilityClasses.SettingsImplementationChanges.PostRange3 = vm.lblPostFlop3;
				DalriRia.UtilityClasses.SettingsImplementationChanges.PostRange4 = vm.lblPostFlop4;
				// Copied last, so it is skipped if any earlier assignment throws.
				DalriRia.UtilityClasses.SettingsImplementationChanges.IsAllIn = vm.IsAllIn;


			}
			catch (Exception ex)
			{
				DalriRia.UtilityClasses.ModCommon.TraceLog("Error Gamesetting-SaveGameSettings " + ex.Message.ToString());
			}
		}
	}
}

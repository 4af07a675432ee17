/*
 * Shows a popup that either tells the user a new app version exists or says the service is under
 * maintenance, chosen by the string passed to the constructor. On Android the update button opens
 * an APK download address, then logs out, unsubscribes messages, asks a platform service to close
 * the app and closes the socket connection. On iOS it only opens the iOS download link. The
 * maintenance button runs the same shutdown steps without opening a link. Download progress
 * callbacks drive a progress bar and a percentage label, and the hardware back button is
 * swallowed.
 */
using System;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using DalriRia.Models;
using DalriRia.Views.ActionButton;
using TouchEffect.EventArgs;

namespace DalriRia.Views.CommanPages
{
	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UpdateAppVersion : Rg.Plugins.Popup.Pages.PopupPage
	{
		string FromCall = "";
		private IDownloader downloader;
		bool IsDownloadComplete;
		int Percentage;

		public UpdateAppVersion(string CallFrom)
		{
			// On iOS the downloader is never fetched and FromCall stays empty.
			if(Device.RuntimePlatform != "iOS"){
				downloader = DependencyService.Get<IDownloader>();
				FromCall = CallFrom;
			}
			
			InitializeComponent();

			FlowDirection = Localization.Current.FlowDirection;

			// Any value other than "UPDATE" or "MAINTANANCE" sets no message text and shows no
			// image here.
			if (CallFrom == "UPDATE") {
				if (Device.RuntimePlatform != "iOS")
				{
					if (SettingsImplementationChanges.Lang == "he") {
						lblMessage.Text = "ל-DalriRia יש גרסה חדשה, אנא עדכן אותה!";
					} else {
						lblMessage.Text = "DalriRia has a new version,Please update it!";
					}
					ImgUpdate.IsVisible = true;
					DownloadProgressBar.IsVisible= true;
					lblPercentage.IsVisible = true;
				}
				else if (ModCommon.IsIOSApproved)
				{
					if (SettingsImplementationChanges.Lang == "he") {
						lblMessage.Text = "ל-DalriRia יש גרסה חדשה, אנא עדכן אותה!";
					} else {
						lblMessage.Text = "DalriRia has a new version,Please update it!";
					}

					ImgUpdate.IsVisible = true;
				}
			}
			else if (CallFrom == "MAINTANANCE")
			{
				if (SettingsImplementationChanges.Lang == "he") {
					lblMessage.Text = "DalriRia נמצא תחת תחזוקה!";
				} else {
					lblMessage.Text = "DalriRia is under maintanance!";
				}


				ImgMaintanance.IsVisible = true;
			}

		}
	async void OnBtnUpdatePopup(VisualElement sender, TouchCompletedEventArgs args)
		{
			try {
				ShowActivityIndicator(true);
				ImgUpdate.IsEnabled = false;
				// On a platform that is neither Android nor iOS nothing else happens, and
				// ImgUpdate stays disabled because only the catch block re-enables it.
				if (Device.RuntimePlatform == "Android")
				{
					var uri = new Uri(string.Concat(ModCommon.UpdateURL,"/DalriRia.apk"));
					openURL(uri.ToString());

					// A logout failure is only logged, so the app is still closed afterwards.
					try
					{

						await App.objMainUserViewModel.SendLogout();
						ModCommon.UnsubscribeMessage();
					}
					catch (Exception ex)
					{
						ModCommon.TraceLog(string.Format("ERROR UpdateAppVersion OnBtnYes MESSAGE : {0} ,STACK TRACE : {1}", ex.Message, ex.StackTrace));
					}

					Device.BeginInvokeOnMainThread(() =>
					{
						// app is closed when this runs
						ICloseApplication closer = DependencyService.Get<ICloseApplication>();
						if (closer != null)
						{
							closer.closeApplication();
						}
					});
					// This is called right after the close is queued, not after the queued
					// delegate has run.
					App.objMainUserViewModel.CloseSocketConnection();
				}
				else if (Device.RuntimePlatform == "iOS")
				{
					var uri = new Uri(ModCommon.IOSDownloadLink);
					openURL(uri.ToString());

				}
			} catch (Exception Ex){
				ModCommon.TraceLog("Error AppUpdate_OnBtnUpdatePopup" + Ex.Message);
				ShowActivityIndicator(false);
			}
		}

		async void OnBtnMaintanance(VisualElement sender, TouchCompletedEventArgs args)
		{
			try
			{


				try
				{

					await App.objMainUserViewModel.SendLogout();
					ModCommon.UnsubscribeMessage();
				}
				catch (Exception ex)
				{
					ModCommon.TraceLog(string.Format("ERROR UpdateAppVersion OnBtnYes MESSAGE : {0} ,STACK TRACE : {1}", ex.Message, ex.StackTrace));
				}

				Device.BeginInvokeOnMainThread(() =>
				{
					// app is closed when this runs
					ICloseApplication closer = DependencyService.Get<ICloseApplication>();
					if (closer != null)
					{
						closer.closeApplication();
					}
				});
				App.objMainUserViewModel.CloseSocketConnection();

			}
			catch (Exception Ex)
			{
				ModCommon.TraceLog("Error AppUpdate_OnBtnUpdatePopup" + Ex.Message);
			}
		}

		void OnBtnCanclePopup(VisualElement sender, TouchCompletedEventArgs args)
		{
			try
			{
				// PopAsync is only called when a popup is on the stack, and its task is not
				// awaited.
				if (PopupNavigation.Instance.PopupStack.Count > 0)
				{
					
				PopupNavigation.Instance.PopAsync(true);
				}
			}
			catch (Exception Ex)
			{
				ModCommon.TraceLog("Error AppUpdate_OnBtnCanclePopup" + Ex.Message);
			}
		}

		void openURL(string url)
		{
			try
			{
				Device.OpenUri(new Uri(url));
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error AppUpdate_openURL " + ex.Message);
				// Rethrowing lets the caller's catch log the error again and re-enable ImgUpdate.
				throw;
			}
		}

		protected override bool OnBackButtonPressed()
		{
			// Returning true marks the back press as handled, so the popup stays open.
			return true;
		}

		void OnFileDownloaded(object sender, DownloadEventArgs e)
		{
			if (e.FileSaved)
			{
				ShowActivityIndicator(false);
			}
			if (!e.FileSaved)
			{
				ShowActivityIndicator(false);
			}
		}
		void OnProgressValueChanged(object sender, ProgressEventArgs e)
		{

			try
			{
				DownloadProgressBar.Progress = e.ProgressP;
				// The progress bar takes a fraction from 0 to 1, so ProgressP 0.457 becomes 45.7,
				// and Convert.ToInt32 rounds that to 46.
				Percentage =  Convert.ToInt32((e.ProgressP * 100));
				// Values at or above 100 are clamped: 1.004 gives 100, which hides the update
				// image and marks the download complete.
				if (Percentage >= 100)
				{
					ImgUpdate.IsVisible = false;
					IsDownloadComplete = true;
					Percentage = 100;
				}

					lblPercentage.Text = Percentage.ToString() + " %";
			} catch(Exception ex){
			}
		}


		public void ShowActivityIndicator(Boolean IsShow)
		{
			try
			{
				// Passing true has no effect here; only false re-enables ImgUpdate.
				if (!IsShow)
				{
					ImgUpdate.IsEnabled = true;
				}



			}
			catch (Exception ex)
			{

			}
		}
	}
}

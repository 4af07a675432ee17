/*
 * Quick-action handlers for the cashier page, all working through the shared vm field. A size
 * check rejects a file more than twice maxSizeInBytes and shows a translated message both in the
 * view model and as a toast. A tap handler reads the touch parameter string and either sets a
 * preset deposit amount, resets the redeem state or fetches the cash-out amount. The email change
 * and disappearing events pass straight through.
 */
using RoundedBoxView.Forms.Plugin.Abstractions;
using System;
using DalriRia.LanguageHelpers;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Cashier;
using TouchEffect.EventArgs;
using Xamarin.Forms;

namespace DalriRia.Views.Cashier
{
    /// <summary>
    /// This is to display the cashier information to user.
    /// </summary>
    public partial class CashierHomePage : ContentPage
    {
        /// <summary>
        /// Whether a file of this size may be uploaded (above the limit a message shows).
        /// </summary>
        /// <param name="legnth">Pass the actual file size</param>
        /// <returns></returns>
        public bool IsFileSizeAllowed(double legnth)
        {
            bool IsFileUpload = true;
            try
            {

                if (legnth >= maxSizeInBytes)
                {
                    // The ratio is rounded to two decimals by formatting and parsing back. With a
                    // size of 2.5 × maxSizeInBytes it becomes 2.5 and the file is rejected, while
                    // exactly 2 × passes because only values above 2 fail.
                    double fsize = Convert.ToDouble(string.Format("{0:##.##}", (legnth / maxSizeInBytes)));
                    if (fsize > 2)
                    {
                        IsFileUpload = false;
                        vm.WithdrawMsg = App.translateExtension.TranslateTextValue("toastMsgSelDoc2MB").ToString();
                        vm.IsShowWithdrawMsg = true;
                        CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgSelDoc2MB").ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // When an error is caught here, the method still returns true.
                ModCommon.TraceLog("Error Cashier-GetFileSize " + ex.Message.ToString());
            }
            return IsFileUpload;
        }

        /// <summary>
        /// This is to handle the tap event on buttons.
        /// </summary>
        /// <param name="sender">Pass the object of sender.</param>
        /// <param name="args">It includes the type of action been performed.</param>
        async void OnQuickActionClick(object sender, EventArgs args)
        {
            try
            {
                
                // If args is not a TouchCompletedEventArgs, reading Parameter throws, and the
                // outer catch logs it.
                var eventArgs = args as TouchCompletedEventArgs;
                if (Convert.ToString(eventArgs.Parameter) == "5000" || Convert.ToString(eventArgs.Parameter) == "10000" || Convert.ToString(eventArgs.Parameter) == "25000" || Convert.ToString(eventArgs.Parameter) == "50000" || Convert.ToString(eventArgs.Parameter) == "100000")
                {
                    // The preset amount is stored as the same string that came from the tap.
                    vm.DepositAmount = Convert.ToString(eventArgs.Parameter);
                }
                else if(Convert.ToString(eventArgs.Parameter) == "REDEEMVIPPOINTS")
                {
                    vm.IsAllowRedeem = false;
                    vm.WithdrawMsg = "";
                    vm.IsShowWithdrawMsg = false;
                }
                else if (Convert.ToString(eventArgs.Parameter) == "OnBtnWITHDRAW")
                {
                    try
                    {
                        // Any earlier message is hidden before the cash-out amount is fetched.
                        vm.WithdrawMsg = "";
                        vm.IsShowWithdrawMsg = false;
                        await vm.GetCashOutAmount();
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error Cashier-ONBTNWITHDRAWClick " + ex.Message.ToString());
                    }
                }
            }
            catch(Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-OnQuickActionClick " + ex.Message.ToString());
            }
        }

        async void OnChangeEmailId(object sender, EventArgs e)
        {
            await vm.ChangeEmailAddress();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}

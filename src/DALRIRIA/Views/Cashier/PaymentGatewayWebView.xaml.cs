/*
 * Shows a payment page inside a hybrid web view and reacts to pipe-delimited messages that the
 * page's script sends back through MakePayment, which the constructor registers with the web view.
 * A "TransID" message posts the transaction ids to the UpdateTransaction API. A "success" or
 * "failure" message hides the web view and fills a five-row details list on the main thread. The
 * IsSuccess flag set there decides whether the close button raises PopupClose before popping this
 * modal page, while the hardware back button opens a confirmation popup whose close callback pops
 * the page.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;
using DalriRia.WebCall;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentGatewayWebView : ContentPage
    {
        /// <summary>
        /// Confirmation popup opened by the back button, kept so that a second back press while it
        /// is open is swallowed instead of stacking another popup.
        /// </summary>
        ClosePaymentGatewayPopup ObjClosePaymentPage = null;
        ObservableCollection<PaymentGateWayStatus> ObjPaymentStatus = new ObservableCollection<PaymentGateWayStatus>();
        /// <summary>
        /// Written only by the success and failure branches of MakePayment and read by
        /// OnBtnClosePage.
        /// </summary>
        bool IsSuccess = false;
        /// <summary>
        /// Flips on every cell appearance to stripe the rows; it is never reset, so a refilled list
        /// continues the pattern from wherever the last row left it.
        /// </summary>
        bool IsRowEven = false;

        public PaymentGatewayWebView(PayGatewayDetails vm)
        {
            try
            {
                BindingContext = vm;
                InitializeComponent();


                // The same vm serves as the binding context and as the web view's payment details.
                hybridWebView.objPayGatewayDetails = vm;
                // From here on, each message the page's script sends arrives at MakePayment as one
                // string.
                hybridWebView.RegisterAction(MakePayment);
            }
            catch (Exception er)
            {
                // Constructor failures are only logged, so the page can still be shown partly set
                // up.
                ModCommon.TraceLog("PaymentGatewayWebView : " + er.Message);
            }
        }

        //call from java script
        public async void MakePayment(string response)
        {
            try
            {
                // Result messages carry status at [0], order id [1], payment id [2], amount [3]
                // and display text [5]; "success|O1|P9|100|x|Paid" lists Order Id O1, Payment Id
                // P9, Amount 100 and shows "Paid".
                var ObjGatewayResponse = response.Split('|');
                var ObjResp = new OnSuccesCall { Message = ObjGatewayResponse[0] };



                // "TransID" is matched case-sensitively after trimming, while the success and
                // failure checks below ignore case.
                if (ObjResp.Message.Trim() == "TransID")
                {
                    // Field order differs from the result layout: here index 1 is the transaction
                    // id and index 2 the order id.
                    var objUpdateTxnId = new UpdatePayUTxnid
                    {
                        OrderId = ObjGatewayResponse[2],
                        TxnId = ObjGatewayResponse[1],
                        hash = ObjGatewayResponse[3],
                    };
                    // Awaited, so a failing call or bad JSON lands in the outer catch below.
                    JsonConvert.DeserializeObject<PayGatewayDetails>(await WebServiceCall.GetDataFromAPI("UpdateTransaction", objUpdateTxnId));
                }
                else if (ObjResp.Message.Trim().ToLower() == "success")
                {
                    // Posted to the main thread, so this block runs after MakePayment has
                    // returned; its errors, including a message with too few fields, are caught by
                    // the inner try, not the outer one.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            IsSuccess = true;
                            hybridWebView.IsVisible = false;
                            GrdPaymentDetails.IsVisible = true;

                            BoxTransMsg.BackgroundColor = Color.FromHex("#95B75D");
                            lblTransMsg.Text = ObjGatewayResponse[5];
                            // Cleared first so that a repeated result message replaces the rows
                            // instead of appending a second set.
                            ObjPaymentStatus.Clear();

                            //filling transaction info
                            //for table
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Order Id",
                                Values = ObjGatewayResponse[1]
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Payment Id",
                                Values = ObjGatewayResponse[2]
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Amount",
                                Values = ObjGatewayResponse[3]
                            });
                            // Time is the device's local clock when the result arrives, not a
                            // value from the gateway.
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Date And Time",
                                Values = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt")
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Status",
                                Values = ObjGatewayResponse[0]
                            });

                            // Reassigns the same collection instance each time; the list follows
                            // later Add and Clear calls through the observable collection.
                            List_PaymentDetails.ItemsSource = ObjPaymentStatus;
                        }
                        catch (Exception er)
                        {
                            ModCommon.TraceLog("PaymentGatewayWebView MakePayment - OnSuccess : " + er.Message);
                        }
                    });
                }
                else if (ObjResp.Message.Trim().ToLower() == "failure")
                {
                    // Same layout as the success branch, but with a different colour and IsSuccess
                    // reset to false, so closing afterwards does not raise PopupClose.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            IsSuccess = false;
                            hybridWebView.IsVisible = false;
                            GrdPaymentDetails.IsVisible = true;

                            BoxTransMsg.BackgroundColor = Color.FromHex("#b64645");
                            lblTransMsg.Text = ObjGatewayResponse[5];
                            ObjPaymentStatus.Clear();

                            //filling transaction info
                            //for table
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Order Id",
                                Values = ObjGatewayResponse[1]
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Payment Id",
                                Values = ObjGatewayResponse[2]
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Amount",
                                Values = ObjGatewayResponse[3]
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Date And Time",
                                Values = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt")
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Status",
                                Values = ObjGatewayResponse[0]
                            });

                            List_PaymentDetails.ItemsSource = ObjPaymentStatus;
                        }
                        catch (Exception er)
                        {
                            ModCommon.TraceLog("PaymentGatewayWebView MakePayment - OnFailure : " + er.Message);
                        }
                    });
                }
            }
            catch (Exception er)
            {
                // Catches split-index and API errors from the TransID branch; the two posted
                // blocks report through their own catches.
                ModCommon.TraceLog("PaymentGatewayWebView MakePayment : " + er.Message);
            }
        }

        /// <summary>
        /// Paints each row as it appears, alternating two background colours.
        /// </summary>
        private void Cell_OnAppearing(object sender, EventArgs e)
        {
            try
            {
                var ViewCell = (ViewCell)sender;
                if (ViewCell.View != null)
                {
                    if (IsRowEven)
                        ViewCell.View.BackgroundColor = Color.FromHex("#262632");
                    else
                        ViewCell.View.BackgroundColor = Color.FromHex("#292D33");
                }
                // Toggled even when the cell has no view, so such a cell still takes a stripe
                // slot.
                IsRowEven = !IsRowEven;
            }
            catch (Exception)
            { }
        }

        private void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                var _item = e.Item as PaymentGateWayStatus;
            }
            catch (Exception er)
            {
                ModCommon.TraceLog("Error PaymentGatewayWebView-Handle_ItemTapped " + er.Message.ToString());
            }

        }
        /// <summary>
        /// Raised only when the page is closed after a success result.
        /// </summary>
        public event PopupCloseDelegate PopupClose;

        private async void OnBtnClosePage(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // A failure or unfinished payment closes silently without notifying subscribers.
                if (IsSuccess)
                {
                    PopupClose?.Invoke();
                }
                // The page is popped in every case, whatever the result.
                await Navigation.PopModalAsync();

            }
            catch (Exception er)
            {
                ModCommon.TraceLog("PaymentGatewayWebView OnBtnConfirmPopup : " + er.Message);
            }
        }

        /// <summary>
        /// Always returns true, which blocks the default back navigation; the page leaves only
        /// through the close button or the confirmation popup's callback.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                if (ObjClosePaymentPage != null)
                {
                    // While the earlier popup reports itself open, the press is consumed without
                    // doing anything.
                    if (ObjClosePaymentPage.IsPageOpen)
                        return true;
                }

                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // A fresh popup is created on each allowed press, and this page's close
                        // handler is attached to it.
                        ObjClosePaymentPage = new ClosePaymentGatewayPopup();
                        ObjClosePaymentPage.PopupClose += PopupCloseCommand;
                        // Marked open before the push, so a back press that arrives during the
                        // push is already ignored.
                        ObjClosePaymentPage.IsPageOpen = true;
                        await PopupNavigation.Instance.PushAsync(ObjClosePaymentPage);
                    }
                    catch (Exception er)
                    {
                        ModCommon.TraceLog("Error PaymentGatewayWebView-OnBackButtonPressed[INNER] " + er.Message.ToString());

                    }
                });
            }
            catch (Exception er)
            {
                ModCommon.TraceLog("Error PaymentGatewayWebView-OnBackButtonPressed " + er.Message.ToString());

            }

            return true;
        }

        private async Task PopupCloseCommand()
        {
            try
            {
                // Pops this modal page without animation once the confirmation popup signals
                // close.
                await Navigation.PopModalAsync(false);
            }
            catch (Exception er)
            {
                ModCommon.TraceLog("Error PaymentGatewayWebView-PopupCloseCommand " + er.Message.ToString());

            }
        }

        /// <summary>
        /// One row of the result list: a label in HeaderName and its text in Values.
        /// </summary>
        public class PaymentGateWayStatus : ChangePropertyClass
        {
            public string HeaderName { get; set; }
            public string Values { get; set; }
        }
    }
}

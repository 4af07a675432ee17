/*
 * Tests of the cashier screens, driven through the text device. Each test opens CashierHomePage as
 * a modal page, then taps, types and picks. It then checks the screen, the popup stack, the
 * server's stored player data and the calls the server received. Each test snapshots the server's
 * Data in its constructor and puts it back in Dispose, after AppTest's own cleanup, so changes to
 * balances, banks and requests do not reach other tests. Calls only sees calls counted after the
 * test object was built. Shows keeps everything the screen has displayed, so a toast that has
 * already gone still counts.
 */
using System;
using System.IO;
using System.Linq;
using DalriRia.UtilityClasses;
using DalriRia.Views.Cashier;
using DalriRia.Views.CommanPages;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace DalriRia.Tests
{
    public class CashierTests : AppTest
    {
        readonly JObject saved;
        /// <summary>
        /// Field initializers run before the AppTest constructor, so the calls made during this
        /// test's own sign-in are counted after this point.
        /// </summary>
        readonly int callsBefore = Server.ReceivedCalls.Length;
        string seen = "";

        public CashierTests()
        {
            // A deep copy, so later changes to the live objects do not reach the snapshot.
            lock (Server.Data)
                saved = (JObject)Server.Data.DeepClone();
        }

        public override void Dispose()
        {
            base.Dispose();
            // Each saved top-level property is replaced by a fresh copy, so the snapshot stays
            // untouched; top-level properties a test added are kept.
            lock (Server.Data)
                foreach (var p in saved.Properties())
                    Server.Data[p.Name] = p.Value.DeepClone();
        }

        JObject Player => Server.FindPlayer("Dalia");

        /// <summary>A device command; what the screens showed (toasts included) is kept for Shows.</summary>
        string Do(string command)
        {
            string screen = Device.Execute(command);
            seen += screen;
            return screen;
        }

        /// <summary>
        /// Every poll appends the current screen to seen, so the text may have appeared at any
        /// point since the test began, even before this call.
        /// </summary>
        bool Shows(string text) => Device.WaitFor(() => (seen += Device.Show()).Contains(text));
        PopupPage Top => PopupNavigation.Instance.PopupStack.LastOrDefault();
        /// <summary>
        /// Each recorded call starts with its method name and a tab; adding the tab keeps one
        /// method name from matching a longer one that begins with it.
        /// </summary>
        string[] Calls(string method) => Server.ReceivedCalls.Skip(callsBefore).Where(c => c.StartsWith(method + "\t")).ToArray();

        /// <summary>Opens the cashier as the home lobby's deposit button does, once its server data is in.</summary>
        CashierHomePage Open()
        {
            var page = new CashierHomePage("DEPOSIT");
            App.MainPage.Navigation.PushModalAsync(page);
            // Opening counts as done once the withdraw bank list has one child and the deposit
            // history's transaction id is on screen.
            Assert.True(Device.WaitFor(() => page.FindByName<StackLayout>("StackLayoutWithdrawBank").Children.Count == 1 && Device.Show().Contains("PAYU-88121")));
            return page;
        }

        [Fact]
        public void OpensOnTheDepositTabWithTheServersHistory()
        {
            var page = Open();
            string screen = Device.Show();
            Assert.Contains("StackLayout #Deposit", screen);
            Assert.DoesNotContain("#WithdrawMoney", screen);
            Assert.Equal(1, page.FindByName<BoxView>("DepositBox").Opacity);
            Assert.Contains("Label \"1,500\"", screen);
            Assert.Contains("Label \"PAYU-88121\"", screen);
        }

        [Fact]
        public void DepositAtAGatewayIsPaidAndShowsItsReceipt()
        {
            var cashier = Open();
            Do("tap 5000");
            Do("tap ImgPayTM");
            Do("tap BtnDeposit");
            Assert.IsType<PaymentGatewayWebView>(Device.TopPage);
            Assert.True(Shows("PayTM: pay 5000 for order ORD1001"));

            Do("tap Pay");
            Assert.True(Shows("Label #lblTransMsg \"Payment successful\""));
            string receipt = Device.Show();
            Assert.Contains("\": ORD1001\"", receipt);
            Assert.Contains("\": TXN1001\"", receipt);
            Assert.Contains("\": 5000\"", receipt);
            // The balance starts at 2500.5 (the value the next test checks after a failed
            // payment), so paying 5000 makes 7500.5.
            Assert.True(Device.WaitFor(() => (double)Player["RealChips"] == 7500.5));

            Do("tap ImgClosePage");
            Assert.Same(cashier, Device.TopPage);
            // Closing the gateway page returns to the same cashier instance, which shows the
            // deposit's transaction id and the new balance; the view model's PlayerChip has been
            // updated too.
            Assert.True(Shows("Deposit reference: TXN1001"));
            Assert.Contains("Balance: 7,500.5", Device.Show());
            Assert.Equal(7500.5, App.objMainUserViewModel.PlayerChip);
        }

        [Fact]
        public void DepositRulesAndTheGatewayPagesWays()
        {
            Open();
            // Zero is refused with a message that is on screen at once; 50 is refused as below the
            // smallest deposit of 100, found by waiting.
            Do("type txtDepositAmount 0");
            Do("tap BtnDeposit");
            Assert.Contains("Enter the amount to deposit", Device.Show());
            Do("type txtDepositAmount 50");
            Do("tap ImgPayUMoney");
            Do("tap BtnDeposit");
            Assert.True(Shows("The smallest deposit is 100"));

            // failure shows the red banner and pays nothing; back asks before closing
            Do("type txtDepositAmount 300");
            Do("tap BtnDeposit");
            var gateway = Assert.IsType<PaymentGatewayWebView>(Device.TopPage);
            Assert.True(Shows("PayUMoney: pay 300"));
            Do("tap Cancel payment");
            Assert.True(Device.WaitFor(() => gateway.FindByName<BoxView>("BoxTransMsg").BackgroundColor.Equals(Color.FromHex("#b64645"))));
            // 2500.5 is the balance the test began with, so the failed 300 was not credited.
            Assert.Equal(2500.5, (double)Player["RealChips"]);
            Do("back");
            Assert.IsType<ClosePaymentGatewayPopup>(Top);
            Do("tap BtnNo");
            Assert.Same(gateway, Device.TopPage);
            Do("back");
            Do("tap BtnYes");
            Assert.IsType<CashierHomePage>(Device.TopPage);

            // no gateway chosen: the site's deposit page, where the player chooses
            var cashier = (CashierHomePage)Device.TopPage;
            ((DalriRia.ViewModels.Cashier.CashierViewModel)cashier.BindingContext).PaymentGatewayType = null;
            Do("tap BtnDeposit");
            Assert.True(Device.WaitFor(() => Top is DepositWebView && Top.FindByName<WebView>("Browser").Source is UrlWebViewSource));
            Assert.Equal(ModCommon.BaseURL + "/app/deposit.asp?amount=300", Top.FindByName<WebView>("Browser").Source.ToString());
        }

        [Fact]
        public void WithdrawToASavedBankIsSentAfterTheConditionsAreConfirmed()
        {
            Open();
            Do("tap WITHDRAW");
            // A saved bank's account is shown as soon as the withdraw tab opens, before any pick.
            Assert.Contains("Account: 50100234567", Device.Show());
            Do("type txtWithdrawAmount 1000");
            Do("tap BtnWithdraw");
            Assert.True(Device.WaitFor(() => Top is WithdrawConfirmPopup));
            Do("tap BtnYes");
            // 2500.5 less the 1000 withdrawn leaves 1,500.5, and WithdrawRequests grows from the
            // one pending request to two.
            Assert.True(Shows("Available: 1,500.5"));
            Assert.Null(Top);
            Assert.IsType<CashierHomePage>(Device.TopPage);
            Assert.Equal(2, Server.Data["WithdrawRequests"].Count());
            Assert.Contains("\"AccountNo\":\"50100234567\"", Calls("SubmitWithdrawRequest").Single());
            Assert.Equal(1500.5, App.objMainUserViewModel.PlayerChip);
        }

        [Fact]
        public void EachBankPickerSetsItsOwnValues()
        {
            Open();
            Do("tap WITHDRAW");
            // Picking in StackLayoutBank leaves the withdraw account unchanged; only the pick in
            // StackLayoutWithdrawBank switches it, and that bank's id, 2, is what
            // GetWithdrawConditions receives.
            Do("pick StackLayoutBank State Bank of India");
            Assert.Contains("Account: 50100234567", Device.Show());
            Do("tap ImgSelectBank");
            Do("pick StackLayoutWithdrawBank State Bank of India-Not Verified");
            Assert.Contains("Account: 30211456789", Device.Show());
            Do("type txtWithdrawAmount 600");
            Do("tap BtnWithdraw");
            // 600 passes the 500 minimum, so the conditions are requested from the server.
            Assert.True(Device.WaitFor(() => Calls("GetWithdrawConditions").Length == 1));
            Assert.Contains("\"BankID\":\"2\"", Calls("GetWithdrawConditions").Single());
        }

        [Fact]
        public void WithdrawRulesRefuseWithTheirMessage()
        {
            Open();
            Do("tap WITHDRAW");
            Do("type txtWithdrawAmount 200");
            Do("tap BtnWithdraw");
            Assert.True(Shows("[toast] The smallest withdraw is 500"));

            // cancelling the confirmation closes only the popup
            Do("type txtWithdrawAmount 600");
            Do("tap BtnWithdraw");
            Assert.True(Device.WaitFor(() => Top is WithdrawConfirmPopup));
            Do("tap BtnNo");
            Assert.Null(Top);
            Assert.IsType<CashierHomePage>(Device.TopPage);
            Assert.Empty(Calls("SubmitWithdrawRequest"));
        }

        [Fact]
        public void PendingRequestIsCancelledAfterConfirmationAndTheWithdrawTabRefreshes()
        {
            Open();
            Do("tap WITHDRAW");
            Do("tap BtnPendingRequest");
            Assert.IsType<CancelWithdrawRequest>(Top);
            Assert.Contains("Label \"Pending\"", Device.Show());
            // The cancel icon opens a ConfirmationPage over the CancelWithdrawRequest popup; only
            // ImgYes sends CancelPendingRequest.
            Do("tap Icon_CancelPendingReq.png");
            Assert.IsType<ConfirmationPage>(Top);
            Do("tap ImgYes");

            // Both popups close and the withdraw tab reloads without its pending list.
            Assert.True(Device.WaitFor(() => Top == null && !Device.Show().Contains("Pending Requests")));
            Assert.Contains("\"RequestId\":1,\"TransactionId\":\"W1001\",\"NickName\":\"Dalia\"", Calls("CancelPendingRequest").Single());
            Assert.Empty(Server.Data["WithdrawRequests"]);
            // The pending 700 (the dashboard's pending withdraw) is returned: 2500.5 + 700 =
            // 3200.5.
            Assert.Equal(3200.5, (double)Player["RealChips"]);
            Assert.True(Shows("Available: 3,200.5"));
        }

        [Fact]
        public void CancellingARequestTheServerNoLongerHasSaysSomethingWentWrong()
        {
            Open();
            Do("tap WITHDRAW");
            Do("tap BtnPendingRequest");
            lock (Server.Data)
                ((JArray)Server.Data["WithdrawRequests"]).Clear();
            Do("tap Icon_CancelPendingReq.png");
            Do("tap ImgYes");
            Assert.True(Shows("[toast] Something went wrong"));
            Assert.IsType<CancelWithdrawRequest>(Top);

            // an answer that is no JSON: the same, and the popup is no longer busy
            var cancel = Server.Methods["CancelPendingRequest"];
            // Server.Methods is shared by all tests, so the replaced answer is put back in finally
            // even if an assertion fails.
            Server.Methods["CancelPendingRequest"] = f => new JRaw("Service Unavailable");
            try
            {
                // Emptied so the earlier toast cannot satisfy the next Shows.
                seen = "";
                Do("tap Icon_CancelPendingReq.png");
                Do("tap ImgYes");
                Assert.True(Shows("[toast] Something went wrong"));
                Assert.False(Assert.IsType<CancelWithdrawRequest>(Top).IsInProcess);
            }
            finally
            {
                Server.Methods["CancelPendingRequest"] = cancel;
            }
        }

        [Fact]
        public void DashboardShowsTheServersBalancesAndHistory()
        {
            // Set before Open, so the dashboard's first load already reads 275.
            lock (Server.Data)
                Player["TourneyChips"] = 275;
            Open();
            Do("tap DASHBOARD");
            Assert.True(Shows("Tournament chips: 275"));
            string screen = Device.Show();
            // Amounts are shown with thousands separators: 2500.5 appears as 2,500.5.
            Assert.Contains("Balance: 2,500.5", screen);
            Assert.Contains("Total deposit: 5,000", screen);
            Assert.Contains("Pending withdraw: 700", screen);
            Assert.Contains("Label \"DASHBOARD\"", screen);
        }

        [Fact]
        public void EmailIsChangedOnTheServerAndAWrongOneRefused()
        {
            Open();
            Do("tap E-MAIL");
            Assert.Contains("Current e-mail: dalia@example.com", Device.Show());
            // An address with no @ is refused before any call reaches the server.
            Do("type txtNewEmail dalia.example.com");
            Do("tap BtnChangeEmail");
            Assert.Contains("Enter a valid e-mail address", Device.Show());
            Assert.Empty(Calls("ChangeEmailAddress"));

            Do("type txtNewEmail dalia@poker.example");
            Do("tap BtnChangeEmail");
            Assert.True(Shows("Current e-mail: dalia@poker.example"));
            Assert.Equal("dalia@poker.example", (string)Player["UserEmailID"]);
            Assert.Equal("dalia@poker.example", App.objMainUserViewModel.UserEmailID);
        }

        [Fact]
        public void VIPPointsAreRedeemedForChipsAboveTheSmallestRedeem()
        {
            Open();
            Do("tap REDEEM");
            // 40 points redeem for 20 chips, taking 2500.5 to 2520.5; with 0 points left, a second
            // redeem is refused below the 10-point minimum.
            Assert.Contains("VIP Points: 40", Device.Show());
            Do("tap BtnRedeem");
            Assert.True(Shows("VIP Points: 0"));
            Assert.Equal(2520.5, (double)Player["RealChips"]);

            Do("tap BtnRedeem");
            Assert.True(Shows("You need at least 10 VIP points"));
        }

        [Fact]
        public void BankIsAddedWithItsDocumentAndAtOnceInTheWithdrawPickerAndABigDocumentRefused()
        {
            Open();
            Do("tap WITHDRAW");
            // A 3 MB file is over the 2 MB limit; as the newest picture, it is the one the cropper
            // takes.
            TakePicture(new byte[3 * 1024 * 1024]);
            Do("tap ImgBankDoc");
            Assert.True(Shows("[toast] Select a document of up to 2 MB"));

            string picture = TakePicture(new byte[2000]);
            Do("tap ImgBankDoc");
            Do("tap ImgSelectBank");
            Do("pick StackLayoutBank ICICI Bank");
            Do("type txtAccountNo 77889900");
            // The chosen document's file name is on screen before the bank is added.
            Assert.Contains(Path.GetFileName(picture), Device.Show());
            Do("tap BtnAddBank");

            // Two banks existed, so a count of three means the new one was stored; its BankID 3
            // comes from the ICICI Bank pick.
            Assert.True(Device.WaitFor(() => Server.Data["PlayerBanks"].Count() == 3));
            var bank = Server.Data["PlayerBanks"].Last();
            Assert.Equal("3", (string)bank["BankID"]);
            Assert.Equal("77889900", (string)bank["AccountNumber"]);
            Assert.Equal(Path.GetFileName(picture), (string)bank["DocumentName"]);
            // The document is sent as the Base64 of the file's bytes.
            Assert.Contains("\"Document\":\"" + Convert.ToBase64String(new byte[2000]) + "\"", Calls("AddBank").Single());
            // A second GetAllBanks call means the bank list was fetched again after adding, so the
            // new bank can be picked in the withdraw picker at once.
            Assert.True(Device.WaitFor(() => Calls("GetAllBanks").Length == 2));
            Assert.Contains("Account: 77889900", Do("pick StackLayoutWithdrawBank ICICI Bank-Not Verified"));
        }

        [Fact]
        public void KycDocumentsAndNumbersAreSubmitted()
        {
            Open();
            Do("tap KYC");
            Assert.Contains("KYC: Not submitted", Device.Show());
            Do("tap BtnUploadKYC");
            Assert.IsType<UploadKYCDocument>(Top);
            // One picture serves both document slots, since each tap takes the newest picture.
            TakePicture(new byte[1000]);
            Do("tap KYCDocument1");
            Do("tap KYCDocument2");
            // ABCDE123 is refused as a PAN number and keeps the upload popup open; ABCDE1234F is
            // accepted later.
            Do("type lblPanNo ABCDE123");
            Do("type lblAdharNo 1234 5678");
            Assert.Contains("NativeEntry #lblAdharNo (Aadhaar No.)", Device.Show());
            Do("type lblAdharNo 123456789012");
            Do("tap LblSubmitButton");
            Assert.True(Shows("The PAN number is not valid"));
            Assert.IsType<UploadKYCDocument>(Top);

            Do("type lblPanNo ABCDE1234F");
            var upload = Server.Methods["UploadKYCDocument"];
            // A non-JSON answer to the upload gives a toast and hides the loader, leaving the
            // popup ready to submit again; the original method is restored in finally.
            Server.Methods["UploadKYCDocument"] = f => new JRaw("Service Unavailable");
            try
            {
                Do("tap LblSubmitButton");
                Assert.True(Shows("[toast] Something went wrong"));
                Assert.False(Top.FindByName<ActivityIndicator>("LoginPageLoder").IsVisible);
            }
            finally
            {
                Server.Methods["UploadKYCDocument"] = upload;
            }
            Do("tap LblSubmitButton");
            // On success the popup closes and the KYC tab shows Submitted, and the server's KYC
            // record holds the typed PAN number.
            Assert.True(Device.WaitFor(() => Top == null && Device.Show().Contains("KYC: Submitted")));
            Assert.Equal("ABCDE1234F", (string)Player["KYC"]["PANCardNumber"]);
            Assert.Equal("Rian", (string)Player["KYC"]["LastName"]);
        }

        [Fact]
        public void HeaderIconsOpenTheirTabsOrSayComingSoon()
        {
            Open();
            // CHIPS BUY only shows a toast; MANAGEMENT opens the profile tab, the bell icon opens
            // the notification popup, and the menu icon leaves the cashier for the main page.
            Assert.Contains("[toast] Coming soon", Do("tap CHIPS BUY"));
            Do("tap MANAGEMENT");
            Assert.Contains("StackLayout #Profile", Device.Show());
            Do("tap notifications.png");
            Assert.IsType<NotificationBaners>(Top);
            Assert.True(Device.WaitFor(() => Top.FindByName<WebView>("WV_AppNotifications").Source is UrlWebViewSource));
            PopupNavigation.Instance.PopAsync();
            Do("tap menu_icon.png");
            Assert.True(App.MainPage == Device.TopPage);
        }
    }
}

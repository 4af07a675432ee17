/*
 * Holds the cashier screen's state as bindable properties and fills it from named web-service
 * methods, each reached through Call, which parses the JSON answer and turns an Error field or an
 * unreadable answer into a shown message and a null result. Every request names the player by
 * NickName, the signed-in e-mail. GetBanksAndPendingRequests is the wide refresh: dashboard
 * balances, saved banks with the first one preselected, the bank catalogue and pending
 * withdrawals. Withdraw and add-bank call it again on success, and the deposit reference calls
 * GetDashboard, so balances follow the server. A withdraw takes two steps, GetCashOutAmount for
 * the server's conditions and OnSubmitWithdrawMoney for the request. The page gets results back
 * through the ShowWithdrawConditions and ShowWithdrawBanks callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using DalriRia.Views.Menu;
using DalriRia.WebCall;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace DalriRia.ViewModels.Cashier
{
    /// <summary>
    /// The cashier: deposit, withdraw, pending requests, dashboard and history, e-mail, redeem, banks and KYC, from the web service
    /// </summary>
    public class CashierViewModel : ChangePropertyClass
    {
        string withdrawMsg, tabTitle, oldEmailId, newEmailId, playerFirstName, playerLastName, paymentGatewayType, bankDocPathName, depositAmount, withdrawAmount,
            addBankSelBankName, addBankAccountNo, withdrawSelBankName, withdrawAccountNo, panCardNumber, adharCardNumber, kycStatus;
        /// <summary>
        /// Only isAllowDeposit starts true; withdraw and redeem stay off until something sets them.
        /// </summary>
        bool isShowWithdrawMsg, isEnabledWithdrawtextbox, isAllowWithdraw, isEnablePage, isAllowRedeem, isAllowDeposit = true, isPendingReqTransExists, isShowLoadrPage;
        double availableCredit, vipPoints, tourneyChips, totalDeposit, totalWithdrawal, pendingWithdraw;
        GridLength cashWExplblRowHeight;
        /// <summary>
        /// A placeholder image shown until a bank document is picked.
        /// </summary>
        ImageSource bankDocImg = "AddFiles.png";

        public CashierViewModel()
        {
            // The command named for the cashier runs GetHistory, the transaction list, not the
            // dashboard.
            RunGetCashierCommand = new Command(async () => await GetHistory());
            RedeemCommand = new Command(async () => await RedeemVIPPoints());
            AddBankCommand = new Command(async () => await AddBank());
        }

        public string WithdrawMsg { get => withdrawMsg; set => SetProperty(ref withdrawMsg, value); }
        public string TabTitle { get => tabTitle; set => SetProperty(ref tabTitle, value); }
        public string OldEmailId { get => oldEmailId; set => SetProperty(ref oldEmailId, value); }
        public string NewEmailId { get => newEmailId; set => SetProperty(ref newEmailId, value); }
        public string PlayerFirstName { get => playerFirstName; set => SetProperty(ref playerFirstName, value); }
        public string PlayerLastName { get => playerLastName; set => SetProperty(ref playerLastName, value); }
        public string PaymentGatewayType { get => paymentGatewayType; set => SetProperty(ref paymentGatewayType, value); }
        public string BankDocPathName { get => bankDocPathName; set => SetProperty(ref bankDocPathName, value); }
        public string DepositAmount { get => depositAmount; set => SetProperty(ref depositAmount, value); }
        public string WithdrawAmount { get => withdrawAmount; set => SetProperty(ref withdrawAmount, value); }
        public string AddBankSelBankName { get => addBankSelBankName; set => SetProperty(ref addBankSelBankName, value); }
        public string AddBankSelBankID { get; set; }
        public string AddBankAccountNo { get => addBankAccountNo; set => SetProperty(ref addBankAccountNo, value); }
        public string WithdrawSelBankName { get => withdrawSelBankName; set => SetProperty(ref withdrawSelBankName, value); }
        public string WithdrawSelBankID { get; set; }
        public string WithdrawAccountNo { get => withdrawAccountNo; set => SetProperty(ref withdrawAccountNo, value); }
        public string WithdrawDocumentID { get; set; }
        public string PANCardNumber { get => panCardNumber; set => SetProperty(ref panCardNumber, value); }
        public string AdharCardNumber { get => adharCardNumber; set => SetProperty(ref adharCardNumber, value); }
        public string KYCStatus { get => kycStatus; set => SetProperty(ref kycStatus, value); }
        public string KYCNote => "Upload clear pictures of your PAN card and Aadhaar card. The names must be those on the bank account.";
        public string CashierLogo => "logo.png";

        public bool IsShowWithdrawMsg { get => isShowWithdrawMsg; set => SetProperty(ref isShowWithdrawMsg, value); }
        public bool IsEnabledWithdrawtextbox { get => isEnabledWithdrawtextbox; set => SetProperty(ref isEnabledWithdrawtextbox, value); }
        public bool IsAllowWithdraw { get => isAllowWithdraw; set => SetProperty(ref isAllowWithdraw, value); }
        public bool IsEnablePage { get => isEnablePage; set => SetProperty(ref isEnablePage, value); }
        public bool IsAllowRedeem { get => isAllowRedeem; set => SetProperty(ref isAllowRedeem, value); }
        public bool IsAllowDeposit { get => isAllowDeposit; set => SetProperty(ref isAllowDeposit, value); }
        public bool IsPendingReqTransExists { get => isPendingReqTransExists; set => SetProperty(ref isPendingReqTransExists, value); }
        public bool IsShowLoadrPage { get => isShowLoadrPage; set => SetProperty(ref isShowLoadrPage, value); }

        /// <summary>
        /// The all-banks picker's arrow is up (it was tapped to open the picker)
        /// </summary>
        public bool DroupDownStatus { get; set; }

        public double AvailableCredit { get => availableCredit; set => SetProperty(ref availableCredit, value); }
        public double VIPPoints { get => vipPoints; set => SetProperty(ref vipPoints, value); }
        public double TourneyChips { get => tourneyChips; set => SetProperty(ref tourneyChips, value); }
        public double TotalDeposit { get => totalDeposit; set => SetProperty(ref totalDeposit, value); }
        public double TotalWithdrawal { get => totalWithdrawal; set => SetProperty(ref totalWithdrawal, value); }
        public double PendingWithdraw { get => pendingWithdraw; set => SetProperty(ref pendingWithdraw, value); }
        public GridLength CashWExplblRowHeight { get => cashWExplblRowHeight; set => SetProperty(ref cashWExplblRowHeight, value); }
        public ImageSource BankDocImg { get => bankDocImg; set => SetProperty(ref bankDocImg, value); }
        public byte[] BankDocImageArray { get; set; }
        public byte[] PanDocImageArray { get; set; }
        public byte[] AdharDocImageArray { get; set; }

        public PlayerPendingTransactions ObjPendingWithdrawTrans { get; set; }

        /// <summary>
        /// The saved banks as "Name;account;status", and their details
        /// </summary>
        public List<string> WithdrawBanksList { get; set; }
        public List<ItemDataSource> WithdrawBanks { get; set; }
        public ObservableCollection<BankDetails> AllBanksList { get; set; }

        /// <summary>
        /// The transaction history
        /// </summary>
        public ObservableCollection<CashierTransaction> ItemsSource { get; } = new ObservableCollection<CashierTransaction>();
        public ICommand RunGetCashierCommand { get; }
        public ICommand RedeemCommand { get; }
        public ICommand AddBankCommand { get; }

        /// <summary>
        /// The page shows the server's reckoning of a withdraw for confirmation
        /// </summary>
        public Action<WithdrawConditionsData> ShowWithdrawConditions { get; set; }

        /// <summary>
        /// The page shows the saved banks in its withdraw picker each time they are loaded
        /// </summary>
        public Action<List<string>> ShowWithdrawBanks { get; set; }

        /// <summary>
        /// The e-mail goes out under the name NickName in every request, so changing UserEmailID in
        /// ChangeEmailAddress does not change what later calls send.
        /// </summary>
        static string NickName => App.objMainUserViewModel.UserEmail;

        /// <summary>
        /// Calls the web service; an answer with an Error shows it and gives null
        /// </summary>
        async Task<JToken> Call(string method, object filter)
        {
            string result = await WebServiceCall.GetDataFromAPI(method, filter);
            JToken answer = null;
            try
            {
                // An empty or missing answer stays null and is later reported as the translated
                // "something went wrong" text.
                answer = string.IsNullOrEmpty(result) ? null : JToken.Parse(result);
            }
            catch (JsonReaderException ex)
            {
                // Only JSON parse errors are caught here; anything thrown by GetDataFromAPI itself
                // leaves Call and reaches the caller.
                ModCommon.TraceLog("Error CashierViewModel-" + method + " " + ex.Message);
            }
            // An Error field is looked for only when the answer is a JSON object; an array answer,
            // such as a bank list, has no such lookup and is returned as it is. A missing Error
            // key casts to null, which counts as success.
            string error = answer == null ? App.translateExtension.TranslateTextValue("toastMsgSomethingWentWrong") : (string)(answer as JObject)?["Error"];
            if (error != null)
            {
                // The error fills the withdraw message area whatever the call was, so a failed
                // history or e-mail call also shows there.
                WithdrawMsg = error;
                IsShowWithdrawMsg = true;
                CustomToast.LongMessage(error);
                return null;
            }
            return answer;
        }

        void ShowMessage(string message)
        {
            WithdrawMsg = message;
            IsShowWithdrawMsg = true;
            CustomToast.LongMessage(message);
        }

        /// <summary>
        /// The balances, saved banks, all banks and pending withdraw requests
        /// </summary>
        public async Task GetBanksAndPendingRequests()
        {
            try
            {
                // The calls run one after another and each Call null result only skips its own
                // block, but an exception from any of them, such as a field that will not convert,
                // stops the remaining calls and lands in the catch below.
                await GetDashboard();
                var banks = await Call("GetPlayerBanks", new { NickName });
                if (banks != null)
                {
                    WithdrawBanks = banks.ToObject<List<ItemDataSource>>();
                    // Each saved bank becomes one picker line; for example BankName "State Bank",
                    // AccountNumber "1234" and Status "Verified" give "State Bank;1234;Verified",
                    // and a missing field leaves an empty segment.
                    WithdrawBanksList = banks.Select(b => (string)b["BankName"] + ";" + (string)b["AccountNumber"] + ";" + (string)b["Status"]).ToList();
                    ShowWithdrawBanks?.Invoke(WithdrawBanksList);
                    if (WithdrawBanks.Count > 0)
                    {
                        // Preselecting index 0 fills the withdraw fields from the first bank,
                        // overwriting the player's names as well. With no saved banks the earlier
                        // selection values are left unchanged.
                        GetValueDependOnSelectedDropDownIndex(new List<int> { 0 });
                    }
                }
                var allBanks = await Call("GetAllBanks", new { });
                if (allBanks != null)
                {
                    AllBanksList = allBanks.ToObject<ObservableCollection<BankDetails>>();
                }
                var pending = await Call("GetPendingWithdrawRequest", new { NickName });
                if (pending != null)
                {
                    ObjPendingWithdrawTrans = new PlayerPendingTransactions { ObjPendingTransactions = pending.ToObject<List<PendingTransList>>() };
                    // The pending flag is only updated when the call succeeds; a failed call keeps
                    // the previous value.
                    IsPendingReqTransExists = ObjPendingWithdrawTrans.ObjPendingTransactions.Count > 0;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel-GetBanksAndPendingRequests " + ex.Message);
            }
        }

        public void GetValueDependOnSelectedDropDownIndex(List<int> LstIndex)
        {
            try
            {
                // Only the first index of the list is used. A null bank list or an index past its
                // end throws, is logged, and leaves every withdraw field as it was.
                var bank = WithdrawBanks[LstIndex[0]];
                PlayerFirstName = bank.FirstName;
                PlayerLastName = bank.LastName;
                WithdrawAccountNo = bank.AccountNumber;
                WithdrawSelBankID = bank.BankID;
                WithdrawSelBankName = bank.BankName;
                WithdrawDocumentID = bank.DocumentID;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel-GetValueDependOnSelectedDropDownIndex " + ex.Message);
            }
        }

        /// <summary>
        /// Asks the server what a withdraw of the amount gives, for the player to confirm
        /// </summary>
        public async Task GetCashOutAmount()
        {
            // While OnSubmitWithdrawMoney is running IsAllowWithdraw is false, so a second
            // confirmation cannot start during a submit.
            if (!IsAllowWithdraw)
            {
                return;
            }
            // TryParse uses the device culture; for example "250" passes, while "0", "-5", "abc"
            // or no chosen bank show the message and send nothing.
            if (!double.TryParse(WithdrawAmount, out double amount) || amount <= 0 || WithdrawSelBankID == null)
            {
                ShowMessage("Choose a bank and enter the amount to withdraw");
                return;
            }
            var conditions = await Call("GetWithdrawConditions", new { NickName, Amount = amount, BankID = WithdrawSelBankID });
            if (conditions != null)
            {
                // The server's answer is passed on unchanged; with no page callback set nothing is
                // shown.
                ShowWithdrawConditions?.Invoke(conditions.ToObject<WithdrawConditionsData>());
            }
        }

        public async Task OnSubmitWithdrawMoney()
        {
            try
            {
                // Cleared before the request and set back at the end, after the catch, so
                // withdrawing is re-enabled even when the call throws.
                IsAllowWithdraw = false;
                var result = await Call("SubmitWithdrawRequest", new { NickName, Amount = Convert.ToDouble(WithdrawAmount), BankID = WithdrawSelBankID, AccountNo = WithdrawAccountNo, DocumentID = WithdrawDocumentID, IPAddress = ModCommon.MyIPAddress });
                if (result != null)
                {
                    // The server's new real-chip balance updates both this screen and the shared
                    // user model.
                    App.objMainUserViewModel.PlayerChip = AvailableCredit = (double)result["RealChips"];
                    ShowMessage("Withdraw request " + (string)result["TransId"] + " of " + WithdrawAmount + " sent");
                    // The amount is cleared before the refresh, so a second submit cannot reuse
                    // it.
                    WithdrawAmount = "";
                    await GetBanksAndPendingRequests();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel-OnSubmitWithdrawMoney " + ex.Message);
            }
            IsAllowWithdraw = true;
        }

        /// <summary>
        /// Creates the deposit order at the chosen gateway (with no gateway, the site's deposit page); null when refused
        /// </summary>
        public async Task<PayGatewayDetails> GetPayGatewayDetails()
        {
            // Returns null without calling the server when the amount is blank, not a number, zero
            // or negative; PaymentGatewayType is sent as it stands, even when empty.
            if (!double.TryParse(DepositAmount, out double amount) || amount <= 0)
            {
                ShowMessage("Enter the amount to deposit");
                return null;
            }
            var order = await Call("DepositMoney", new { NickName, Amount = amount, PaymentGatewayType });
            return order?.ToObject<PayGatewayDetails>();
        }

        /// <summary>
        /// After a payment: the reference of the last deposit, and the new balance
        /// </summary>
        public async Task GetRefrenceId()
        {
            var result = await Call("GetRefrenceId", new { NickName });
            if (result != null)
            {
                // Only the balances are refreshed afterwards, not the bank or pending lists.
                ShowMessage("Deposit reference: " + (string)result["REFERENCE"]);
                await GetDashboard();
            }
        }

        /// <summary>
        /// Balances, totals and the KYC state
        /// </summary>
        public async Task GetDashboard()
        {
            var result = await Call("GetDashboard", new { NickName });
            if (result != null)
            {
                // The chained assignment gives AvailableCredit the server value first, then copies
                // it to the shared PlayerChip. A field that cannot convert to double throws here,
                // out of this method.
                App.objMainUserViewModel.PlayerChip = AvailableCredit = (double)result["RealChips"];
                TourneyChips = (double)result["TourneyChips"];
                VIPPoints = (double)result["VIPChips"];
                TotalDeposit = (double)result["TotalDeposit"];
                TotalWithdrawal = (double)result["TotalWithdrawal"];
                PendingWithdraw = (double)result["PendingWithdraw"];
                KYCStatus = (string)result["KYCStatus"];
            }
        }

        public async Task GetHistory()
        {
            var result = await Call("GetTransactionHistory", new { NickName });
            if (result != null)
            {
                // The list is cleared only once a good answer arrives, so a failed call keeps the
                // history already shown.
                ItemsSource.Clear();
                foreach (var item in result.ToObject<List<CashierTransaction>>())
                {
                    ItemsSource.Add(item);
                }
            }
        }

        public async Task ChangeEmailAddress()
        {
            // The only local check is a non-blank value containing "@"; for example "a@b" passes
            // and the server judges the rest.
            if (string.IsNullOrWhiteSpace(NewEmailId) || !NewEmailId.Contains("@"))
            {
                ShowMessage("Enter a valid e-mail address");
                return;
            }
            var result = await Call("ChangeEmailAddress", new { NickName, OldEmailId, NewEmailId });
            if (result != null)
            {
                // After success the old address becomes the new one, so the next change starts
                // from it.
                App.objMainUserViewModel.UserEmailID = OldEmailId = NewEmailId;
                NewEmailId = "";
                ShowMessage("E-mail changed");
            }
        }

        /// <summary>
        /// Turns the VIP points into chips
        /// </summary>
        public async Task RedeemVIPPoints()
        {
            // No local check on the points; the server decides, and its Result text is shown as
            // the message.
            var result = await Call("RedeemVIPPoints", new { NickName });
            if (result != null)
            {
                App.objMainUserViewModel.PlayerChip = AvailableCredit = (double)result["RealChips"];
                VIPPoints = (double)result["VIPChips"];
                ShowMessage((string)result["Result"]);
            }
        }

        public async Task AddBank()
        {
            // The names are sent as they stand and are not checked here, unlike the bank, account
            // number and document.
            if (AddBankSelBankID == null || string.IsNullOrWhiteSpace(AddBankAccountNo) || BankDocImageArray == null || string.IsNullOrEmpty(BankDocPathName))
            {
                ShowMessage("Choose the bank, enter the account number and add its document");
                return;
            }
            // The document image travels as base64 text inside the request.
            var result = await Call("AddBank", new { NickName, BankID = AddBankSelBankID, BankName = AddBankSelBankName, AccountNo = AddBankAccountNo, FirstName = PlayerFirstName, LastName = PlayerLastName, DocumentName = BankDocPathName, Document = Convert.ToBase64String(BankDocImageArray) });
            if (result != null)
            {
                ShowMessage("Bank account added: awaiting verification");
                AddBankAccountNo = "";
                // The refresh selects the first saved bank again, so the withdraw fields and the
                // player's names may change after adding a bank.
                await GetBanksAndPendingRequests();
            }
        }

        /// <summary>
        /// Sends both KYC documents with the PAN and Aadhaar numbers and the names; true when the server took them
        /// </summary>
        public async Task<bool> UploadKYCDocument()
        {
            // These checks give a toast only; unlike ShowMessage they leave the withdraw message
            // area untouched.
            if (PanDocImageArray == null || AdharDocImageArray == null || string.IsNullOrWhiteSpace(PANCardNumber) || string.IsNullOrWhiteSpace(AdharCardNumber)
                || string.IsNullOrWhiteSpace(PlayerFirstName) || string.IsNullOrWhiteSpace(PlayerLastName))
            {
                CustomToast.LongMessage("Add both documents and fill in every field");
                return false;
            }
            // The loader covers just the upload call and is hidden before the answer is read.
            IsShowLoadrPage = true;
            var result = await Call("UploadKYCDocument", new { NickName, PANCardNumber, AdharCardNumber, FirstName = PlayerFirstName, LastName = PlayerLastName,
                PanDocument = Convert.ToBase64String(PanDocImageArray), AdharDocument = Convert.ToBase64String(AdharDocImageArray) });
            IsShowLoadrPage = false;
            if (result != null)
            {
                // The server's KYC status replaces the shown one; a refused upload keeps the old
                // status.
                KYCStatus = (string)result["KYCStatus"];
                CustomToast.LongMessage("KYC documents sent");
            }
            return result != null;
        }
    }
}

#pragma warning disable 1591

namespace DalriRia.Droid {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("DalriRia.Droid.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AcceptPrivacy {
            get {
                return ResourceManager.GetString("AcceptPrivacy", resourceCulture);
            }
        }
        
        internal static string Addon {
            get {
                return ResourceManager.GetString("Addon", resourceCulture);
            }
        }
        
        internal static string AddOnBonus {
            get {
                return ResourceManager.GetString("AddOnBonus", resourceCulture);
            }
        }
        
        internal static string AddonChips {
            get {
                return ResourceManager.GetString("AddonChips", resourceCulture);
            }
        }
        
        internal static string AddOnCost {
            get {
                return ResourceManager.GetString("AddOnCost", resourceCulture);
            }
        }
        
        internal static string AddonFees {
            get {
                return ResourceManager.GetString("AddonFees", resourceCulture);
            }
        }
        
        internal static string AlertMessage {
            get {
                return ResourceManager.GetString("AlertMessage", resourceCulture);
            }
        }
        
        internal static string AvgStack {
            get {
                return ResourceManager.GetString("AvgStack", resourceCulture);
            }
        }
        
        internal static string BankDetails {
            get {
                return ResourceManager.GetString("BankDetails", resourceCulture);
            }
        }
        
        internal static string bLblWITHDRAW {
            get {
                return ResourceManager.GetString("bLblWITHDRAW", resourceCulture);
            }
        }
        
        internal static string BlindStuct {
            get {
                return ResourceManager.GetString("BlindStuct", resourceCulture);
            }
        }
        
        internal static string BlindUp {
            get {
                return ResourceManager.GetString("BlindUp", resourceCulture);
            }
        }
        
        internal static string Break {
            get {
                return ResourceManager.GetString("Break", resourceCulture);
            }
        }
        
        internal static string btnCollect {
            get {
                return ResourceManager.GetString("btnCollect", resourceCulture);
            }
        }
        
        internal static string BugLbl {
            get {
                return ResourceManager.GetString("BugLbl", resourceCulture);
            }
        }
        
        internal static string BuyIn {
            get {
                return ResourceManager.GetString("BuyIn", resourceCulture);
            }
        }
        
        internal static string chkAbuseLng {
            get {
                return ResourceManager.GetString("chkAbuseLng", resourceCulture);
            }
        }
        
        internal static string chkCheating {
            get {
                return ResourceManager.GetString("chkCheating", resourceCulture);
            }
        }
        
        internal static string chkChipDump {
            get {
                return ResourceManager.GetString("chkChipDump", resourceCulture);
            }
        }
        
        internal static string chkHS {
            get {
                return ResourceManager.GetString("chkHS", resourceCulture);
            }
        }
        
        internal static string chkRunTwice {
            get {
                return ResourceManager.GetString("chkRunTwice", resourceCulture);
            }
        }
        
        internal static string chkSitoutInNextHand {
            get {
                return ResourceManager.GetString("chkSitoutInNextHand", resourceCulture);
            }
        }
        
        internal static string ChooseFile {
            get {
                return ResourceManager.GetString("ChooseFile", resourceCulture);
            }
        }
        
        internal static string CLevel {
            get {
                return ResourceManager.GetString("CLevel", resourceCulture);
            }
        }
        
        internal static string Collect {
            get {
                return ResourceManager.GetString("Collect", resourceCulture);
            }
        }
        
        internal static string ConfirmNewPassP {
            get {
                return ResourceManager.GetString("ConfirmNewPassP", resourceCulture);
            }
        }
        
        internal static string DIAMOND {
            get {
                return ResourceManager.GetString("DIAMOND", resourceCulture);
            }
        }
        
        internal static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        internal static string EmailAddressP {
            get {
                return ResourceManager.GetString("EmailAddressP", resourceCulture);
            }
        }
        
        internal static string EmailorMobileNumP {
            get {
                return ResourceManager.GetString("EmailorMobileNumP", resourceCulture);
            }
        }
        
        internal static string EnterNewPassP {
            get {
                return ResourceManager.GetString("EnterNewPassP", resourceCulture);
            }
        }
        
        internal static string EnterOldPassP {
            get {
                return ResourceManager.GetString("EnterOldPassP", resourceCulture);
            }
        }
        
        internal static string EnterOTPlaceholder {
            get {
                return ResourceManager.GetString("EnterOTPlaceholder", resourceCulture);
            }
        }
        
        internal static string Entries {
            get {
                return ResourceManager.GetString("Entries", resourceCulture);
            }
        }
        
        internal static string Entrlbl {
            get {
                return ResourceManager.GetString("Entrlbl", resourceCulture);
            }
        }
        
        internal static string EntryAccountName {
            get {
                return ResourceManager.GetString("EntryAccountName", resourceCulture);
            }
        }
        
        internal static string EntryAccountNumber {
            get {
                return ResourceManager.GetString("EntryAccountNumber", resourceCulture);
            }
        }
        
        internal static string EntryBranch {
            get {
                return ResourceManager.GetString("EntryBranch", resourceCulture);
            }
        }
        
        internal static string EntryConpass {
            get {
                return ResourceManager.GetString("EntryConpass", resourceCulture);
            }
        }
        
        internal static string EntryCurrentPass {
            get {
                return ResourceManager.GetString("EntryCurrentPass", resourceCulture);
            }
        }
        
        internal static string EntryIFSC {
            get {
                return ResourceManager.GetString("EntryIFSC", resourceCulture);
            }
        }
        
        internal static string EntryNewpass {
            get {
                return ResourceManager.GetString("EntryNewpass", resourceCulture);
            }
        }
        
        internal static string EntryRange {
            get {
                return ResourceManager.GetString("EntryRange", resourceCulture);
            }
        }
        
        internal static string EntryUsrAddre {
            get {
                return ResourceManager.GetString("EntryUsrAddre", resourceCulture);
            }
        }
        
        internal static string EntryUsrcity {
            get {
                return ResourceManager.GetString("EntryUsrcity", resourceCulture);
            }
        }
        
        internal static string ForgotLogin {
            get {
                return ResourceManager.GetString("ForgotLogin", resourceCulture);
            }
        }
        
        internal static string GOLD {
            get {
                return ResourceManager.GetString("GOLD", resourceCulture);
            }
        }
        
        internal static string IsBounty {
            get {
                return ResourceManager.GetString("IsBounty", resourceCulture);
            }
        }
        
        internal static string IsBountyLbl {
            get {
                return ResourceManager.GetString("IsBountyLbl", resourceCulture);
            }
        }
        
        internal static string IsReConfirmNewpass {
            get {
                return ResourceManager.GetString("IsReConfirmNewpass", resourceCulture);
            }
        }
        
        internal static string IsTwiseRebuy {
            get {
                return ResourceManager.GetString("IsTwiseRebuy", resourceCulture);
            }
        }
        
        internal static string KYCMessageLbl {
            get {
                return ResourceManager.GetString("KYCMessageLbl", resourceCulture);
            }
        }
        
        internal static string KycNote1 {
            get {
                return ResourceManager.GetString("KycNote1", resourceCulture);
            }
        }
        
        internal static string KycNote2 {
            get {
                return ResourceManager.GetString("KycNote2", resourceCulture);
            }
        }
        
        internal static string KycNote3 {
            get {
                return ResourceManager.GetString("KycNote3", resourceCulture);
            }
        }
        
        internal static string KycNote4 {
            get {
                return ResourceManager.GetString("KycNote4", resourceCulture);
            }
        }
        
        internal static string KycNote5 {
            get {
                return ResourceManager.GetString("KycNote5", resourceCulture);
            }
        }
        
        internal static string KYCStausMessage {
            get {
                return ResourceManager.GetString("KYCStausMessage", resourceCulture);
            }
        }
        
        internal static string LanguageLbl {
            get {
                return ResourceManager.GetString("LanguageLbl", resourceCulture);
            }
        }
        
        internal static string Large {
            get {
                return ResourceManager.GetString("Large", resourceCulture);
            }
        }
        
        internal static string lbAnonyamsTable {
            get {
                return ResourceManager.GetString("lbAnonyamsTable", resourceCulture);
            }
        }
        
        internal static string lbl1X {
            get {
                return ResourceManager.GetString("lbl1X", resourceCulture);
            }
        }
        
        internal static string lbl2Players {
            get {
                return ResourceManager.GetString("lbl2Players", resourceCulture);
            }
        }
        
        internal static string lbl2X {
            get {
                return ResourceManager.GetString("lbl2X", resourceCulture);
            }
        }
        
        internal static string lbl4Players {
            get {
                return ResourceManager.GetString("lbl4Players", resourceCulture);
            }
        }
        
        internal static string lbl6Players {
            get {
                return ResourceManager.GetString("lbl6Players", resourceCulture);
            }
        }
        
        internal static string lbl8Players {
            get {
                return ResourceManager.GetString("lbl8Players", resourceCulture);
            }
        }
        
        internal static string lbl910Player {
            get {
                return ResourceManager.GetString("lbl910Player", resourceCulture);
            }
        }
        
        internal static string lblAccept {
            get {
                return ResourceManager.GetString("lblAccept", resourceCulture);
            }
        }
        
        internal static string lblAccountName {
            get {
                return ResourceManager.GetString("lblAccountName", resourceCulture);
            }
        }
        
        internal static string lblAccountNumber {
            get {
                return ResourceManager.GetString("lblAccountNumber", resourceCulture);
            }
        }
        
        internal static string lblActive {
            get {
                return ResourceManager.GetString("lblActive", resourceCulture);
            }
        }
        
        internal static string lblActiveMTT {
            get {
                return ResourceManager.GetString("lblActiveMTT", resourceCulture);
            }
        }
        
        internal static string lblActiveTable {
            get {
                return ResourceManager.GetString("lblActiveTable", resourceCulture);
            }
        }
        
        internal static string lblAcType {
            get {
                return ResourceManager.GetString("lblAcType", resourceCulture);
            }
        }
        
        internal static string lblAddBank {
            get {
                return ResourceManager.GetString("lblAddBank", resourceCulture);
            }
        }
        
        internal static string lblAddOn {
            get {
                return ResourceManager.GetString("lblAddOn", resourceCulture);
            }
        }
        
        internal static string lblAddOnText {
            get {
                return ResourceManager.GetString("lblAddOnText", resourceCulture);
            }
        }
        
        internal static string lblAdharNo {
            get {
                return ResourceManager.GetString("lblAdharNo", resourceCulture);
            }
        }
        
        internal static string lblAgent {
            get {
                return ResourceManager.GetString("lblAgent", resourceCulture);
            }
        }
        
        internal static string lblALLIN {
            get {
                return ResourceManager.GetString("lblALLIN", resourceCulture);
            }
        }
        
        internal static string lblAmount {
            get {
                return ResourceManager.GetString("lblAmount", resourceCulture);
            }
        }
        
        internal static string lblAnnounced {
            get {
                return ResourceManager.GetString("lblAnnounced", resourceCulture);
            }
        }
        
        internal static string lblAnte {
            get {
                return ResourceManager.GetString("lblAnte", resourceCulture);
            }
        }
        
        internal static string lblAutoAddOn {
            get {
                return ResourceManager.GetString("lblAutoAddOn", resourceCulture);
            }
        }
        
        internal static string lblAutolog {
            get {
                return ResourceManager.GetString("lblAutolog", resourceCulture);
            }
        }
        
        internal static string lblAutoMuck {
            get {
                return ResourceManager.GetString("lblAutoMuck", resourceCulture);
            }
        }
        
        internal static string lblAutoPostBlnd {
            get {
                return ResourceManager.GetString("lblAutoPostBlnd", resourceCulture);
            }
        }
        
        internal static string lblAutoReloadBtn {
            get {
                return ResourceManager.GetString("lblAutoReloadBtn", resourceCulture);
            }
        }
        
        internal static string lblAvailable {
            get {
                return ResourceManager.GetString("lblAvailable", resourceCulture);
            }
        }
        
        internal static string lblAvailCredit {
            get {
                return ResourceManager.GetString("lblAvailCredit", resourceCulture);
            }
        }
        
        internal static string lblAvgStck {
            get {
                return ResourceManager.GetString("lblAvgStck", resourceCulture);
            }
        }
        
        internal static string LblBack {
            get {
                return ResourceManager.GetString("LblBack", resourceCulture);
            }
        }
        
        internal static string lblBackcard {
            get {
                return ResourceManager.GetString("lblBackcard", resourceCulture);
            }
        }
        
        internal static string lblBadBeatsTables {
            get {
                return ResourceManager.GetString("lblBadBeatsTables", resourceCulture);
            }
        }
        
        internal static string lblBankDetails {
            get {
                return ResourceManager.GetString("lblBankDetails", resourceCulture);
            }
        }
        
        internal static string lblBankName {
            get {
                return ResourceManager.GetString("lblBankName", resourceCulture);
            }
        }
        
        internal static string lblBET {
            get {
                return ResourceManager.GetString("lblBET", resourceCulture);
            }
        }
        
        internal static string lblBetC {
            get {
                return ResourceManager.GetString("lblBetC", resourceCulture);
            }
        }
        
        internal static string lblBetCNotice {
            get {
                return ResourceManager.GetString("lblBetCNotice", resourceCulture);
            }
        }
        
        internal static string lblBetLimit {
            get {
                return ResourceManager.GetString("lblBetLimit", resourceCulture);
            }
        }
        
        internal static string lblBetThree {
            get {
                return ResourceManager.GetString("lblBetThree", resourceCulture);
            }
        }
        
        internal static string lblBetThreeNotice {
            get {
                return ResourceManager.GetString("lblBetThreeNotice", resourceCulture);
            }
        }
        
        internal static string lblBettingBar {
            get {
                return ResourceManager.GetString("lblBettingBar", resourceCulture);
            }
        }
        
        internal static string lblBigStck {
            get {
                return ResourceManager.GetString("lblBigStck", resourceCulture);
            }
        }
        
        internal static string lblBlkInvite {
            get {
                return ResourceManager.GetString("lblBlkInvite", resourceCulture);
            }
        }
        
        internal static string lblBodyMsg {
            get {
                return ResourceManager.GetString("lblBodyMsg", resourceCulture);
            }
        }
        
        internal static string LblBountyDescription {
            get {
                return ResourceManager.GetString("LblBountyDescription", resourceCulture);
            }
        }
        
        internal static string LblBountyFees {
            get {
                return ResourceManager.GetString("LblBountyFees", resourceCulture);
            }
        }
        
        internal static string LblBountyInfo {
            get {
                return ResourceManager.GetString("LblBountyInfo", resourceCulture);
            }
        }
        
        internal static string LblBountyPlayer {
            get {
                return ResourceManager.GetString("LblBountyPlayer", resourceCulture);
            }
        }
        
        internal static string LblBountyPool {
            get {
                return ResourceManager.GetString("LblBountyPool", resourceCulture);
            }
        }
        
        internal static string LblBountyType {
            get {
                return ResourceManager.GetString("LblBountyType", resourceCulture);
            }
        }
        
        internal static string lblBranch {
            get {
                return ResourceManager.GetString("lblBranch", resourceCulture);
            }
        }
        
        internal static string lblbtnBlinds {
            get {
                return ResourceManager.GetString("lblbtnBlinds", resourceCulture);
            }
        }
        
        internal static string lblBtnConfirm {
            get {
                return ResourceManager.GetString("lblBtnConfirm", resourceCulture);
            }
        }
        
        internal static string lblbtnPrize {
            get {
                return ResourceManager.GetString("lblbtnPrize", resourceCulture);
            }
        }
        
        internal static string lblbtnRanking {
            get {
                return ResourceManager.GetString("lblbtnRanking", resourceCulture);
            }
        }
        
        internal static string lblbtnTables {
            get {
                return ResourceManager.GetString("lblbtnTables", resourceCulture);
            }
        }
        
        internal static string lblButton1 {
            get {
                return ResourceManager.GetString("lblButton1", resourceCulture);
            }
        }
        
        internal static string lblButton2 {
            get {
                return ResourceManager.GetString("lblButton2", resourceCulture);
            }
        }
        
        internal static string lblButton3 {
            get {
                return ResourceManager.GetString("lblButton3", resourceCulture);
            }
        }
        
        internal static string lblButton4 {
            get {
                return ResourceManager.GetString("lblButton4", resourceCulture);
            }
        }
        
        internal static string lblBuyIn {
            get {
                return ResourceManager.GetString("lblBuyIn", resourceCulture);
            }
        }
        
        internal static string lblCALL {
            get {
                return ResourceManager.GetString("lblCALL", resourceCulture);
            }
        }
        
        internal static string lblCALLANY {
            get {
                return ResourceManager.GetString("lblCALLANY", resourceCulture);
            }
        }
        
        internal static string LblCancel {
            get {
                return ResourceManager.GetString("LblCancel", resourceCulture);
            }
        }
        
        internal static string lblCancelled {
            get {
                return ResourceManager.GetString("lblCancelled", resourceCulture);
            }
        }
        
        internal static string lblCancleRegis {
            get {
                return ResourceManager.GetString("lblCancleRegis", resourceCulture);
            }
        }
        
        internal static string lblCarerNoticeHeader {
            get {
                return ResourceManager.GetString("lblCarerNoticeHeader", resourceCulture);
            }
        }
        
        internal static string lblCash {
            get {
                return ResourceManager.GetString("lblCash", resourceCulture);
            }
        }
        
        internal static string lblCF {
            get {
                return ResourceManager.GetString("lblCF", resourceCulture);
            }
        }
        
        internal static string lblChangePass {
            get {
                return ResourceManager.GetString("lblChangePass", resourceCulture);
            }
        }
        
        internal static string lblchatheader {
            get {
                return ResourceManager.GetString("lblchatheader", resourceCulture);
            }
        }
        
        internal static string lblCHECK {
            get {
                return ResourceManager.GetString("lblCHECK", resourceCulture);
            }
        }
        
        internal static string lblCheckFold {
            get {
                return ResourceManager.GetString("lblCheckFold", resourceCulture);
            }
        }
        
        internal static string lblChips {
            get {
                return ResourceManager.GetString("lblChips", resourceCulture);
            }
        }
        
        internal static string lblChipstibeAdded {
            get {
                return ResourceManager.GetString("lblChipstibeAdded", resourceCulture);
            }
        }
        
        internal static string lblChipstobeAdded {
            get {
                return ResourceManager.GetString("lblChipstobeAdded", resourceCulture);
            }
        }
        
        internal static string lblchngpassnote1 {
            get {
                return ResourceManager.GetString("lblchngpassnote1", resourceCulture);
            }
        }
        
        internal static string lblchngpassnote2 {
            get {
                return ResourceManager.GetString("lblchngpassnote2", resourceCulture);
            }
        }
        
        internal static string lblchngpassnote3 {
            get {
                return ResourceManager.GetString("lblchngpassnote3", resourceCulture);
            }
        }
        
        internal static string lblCity {
            get {
                return ResourceManager.GetString("lblCity", resourceCulture);
            }
        }
        
        internal static string lblCloseAppHeader {
            get {
                return ResourceManager.GetString("lblCloseAppHeader", resourceCulture);
            }
        }
        
        internal static string lblClub {
            get {
                return ResourceManager.GetString("lblClub", resourceCulture);
            }
        }
        
        internal static string lblComplaintText {
            get {
                return ResourceManager.GetString("lblComplaintText", resourceCulture);
            }
        }
        
        internal static string lblConfirm {
            get {
                return ResourceManager.GetString("lblConfirm", resourceCulture);
            }
        }
        
        internal static string lblConfirmationBodyMsg {
            get {
                return ResourceManager.GetString("lblConfirmationBodyMsg", resourceCulture);
            }
        }
        
        internal static string lblConfirmLaguage {
            get {
                return ResourceManager.GetString("lblConfirmLaguage", resourceCulture);
            }
        }
        
        internal static string lblContactheader {
            get {
                return ResourceManager.GetString("lblContactheader", resourceCulture);
            }
        }
        
        internal static string lblCreditATable {
            get {
                return ResourceManager.GetString("lblCreditATable", resourceCulture);
            }
        }
        
        internal static string lblCredits {
            get {
                return ResourceManager.GetString("lblCredits", resourceCulture);
            }
        }
        
        internal static string lblCurrLevel {
            get {
                return ResourceManager.GetString("lblCurrLevel", resourceCulture);
            }
        }
        
        internal static string lblCustCredit {
            get {
                return ResourceManager.GetString("lblCustCredit", resourceCulture);
            }
        }
        
        internal static string lblDaily {
            get {
                return ResourceManager.GetString("lblDaily", resourceCulture);
            }
        }
        
        internal static string lblDashboard {
            get {
                return ResourceManager.GetString("lblDashboard", resourceCulture);
            }
        }
        
        internal static string lblDataTab {
            get {
                return ResourceManager.GetString("lblDataTab", resourceCulture);
            }
        }
        
        internal static string lblDate {
            get {
                return ResourceManager.GetString("lblDate", resourceCulture);
            }
        }
        
        internal static string lblDay {
            get {
                return ResourceManager.GetString("lblDay", resourceCulture);
            }
        }
        
        internal static string lblDealerchat {
            get {
                return ResourceManager.GetString("lblDealerchat", resourceCulture);
            }
        }
        
        internal static string lblDealerChating {
            get {
                return ResourceManager.GetString("lblDealerChating", resourceCulture);
            }
        }
        
        internal static string lblDefCredit {
            get {
                return ResourceManager.GetString("lblDefCredit", resourceCulture);
            }
        }
        
        internal static string lblDepoNote {
            get {
                return ResourceManager.GetString("lblDepoNote", resourceCulture);
            }
        }
        
        internal static string lblDeposit {
            get {
                return ResourceManager.GetString("lblDeposit", resourceCulture);
            }
        }
        
        internal static string LblDepositButton {
            get {
                return ResourceManager.GetString("LblDepositButton", resourceCulture);
            }
        }
        
        internal static string lblDepositNote1 {
            get {
                return ResourceManager.GetString("lblDepositNote1", resourceCulture);
            }
        }
        
        internal static string lblDepositNote10 {
            get {
                return ResourceManager.GetString("lblDepositNote10", resourceCulture);
            }
        }
        
        internal static string lblDepositNote11 {
            get {
                return ResourceManager.GetString("lblDepositNote11", resourceCulture);
            }
        }
        
        internal static string lblDepositNote2 {
            get {
                return ResourceManager.GetString("lblDepositNote2", resourceCulture);
            }
        }
        
        internal static string lblDepositNote3 {
            get {
                return ResourceManager.GetString("lblDepositNote3", resourceCulture);
            }
        }
        
        internal static string lblDepositNote4 {
            get {
                return ResourceManager.GetString("lblDepositNote4", resourceCulture);
            }
        }
        
        internal static string lblDepositNote5 {
            get {
                return ResourceManager.GetString("lblDepositNote5", resourceCulture);
            }
        }
        
        internal static string lblDepositNote6 {
            get {
                return ResourceManager.GetString("lblDepositNote6", resourceCulture);
            }
        }
        
        internal static string lblDepositNote7 {
            get {
                return ResourceManager.GetString("lblDepositNote7", resourceCulture);
            }
        }
        
        internal static string lblDepositNote8 {
            get {
                return ResourceManager.GetString("lblDepositNote8", resourceCulture);
            }
        }
        
        internal static string lblDepositNote9 {
            get {
                return ResourceManager.GetString("lblDepositNote9", resourceCulture);
            }
        }
        
        internal static string LblDescription {
            get {
                return ResourceManager.GetString("LblDescription", resourceCulture);
            }
        }
        
        internal static string lblDetailsTxt {
            get {
                return ResourceManager.GetString("lblDetailsTxt", resourceCulture);
            }
        }
        
        internal static string lblDisableEmo {
            get {
                return ResourceManager.GetString("lblDisableEmo", resourceCulture);
            }
        }
        
        internal static string lblEligibleBalance {
            get {
                return ResourceManager.GetString("lblEligibleBalance", resourceCulture);
            }
        }
        
        internal static string lblEnblspsrlnk {
            get {
                return ResourceManager.GetString("lblEnblspsrlnk", resourceCulture);
            }
        }
        
        internal static string lblEngLang {
            get {
                return ResourceManager.GetString("lblEngLang", resourceCulture);
            }
        }
        
        internal static string lblEnterAmount {
            get {
                return ResourceManager.GetString("lblEnterAmount", resourceCulture);
            }
        }
        
        internal static string lblEnterPassword {
            get {
                return ResourceManager.GetString("lblEnterPassword", resourceCulture);
            }
        }
        
        internal static string lblEntries {
            get {
                return ResourceManager.GetString("lblEntries", resourceCulture);
            }
        }
        
        internal static string lblExit {
            get {
                return ResourceManager.GetString("lblExit", resourceCulture);
            }
        }
        
        internal static string lblExitTable {
            get {
                return ResourceManager.GetString("lblExitTable", resourceCulture);
            }
        }
        
        internal static string lblFacecard {
            get {
                return ResourceManager.GetString("lblFacecard", resourceCulture);
            }
        }
        
        internal static string lblFairGame {
            get {
                return ResourceManager.GetString("lblFairGame", resourceCulture);
            }
        }
        
        internal static string lblfairgamenote1 {
            get {
                return ResourceManager.GetString("lblfairgamenote1", resourceCulture);
            }
        }
        
        internal static string lblfairgamenote10 {
            get {
                return ResourceManager.GetString("lblfairgamenote10", resourceCulture);
            }
        }
        
        internal static string lblfairgamenote11 {
            get {
                return ResourceManager.GetString("lblfairgamenote11", resourceCulture);
            }
        }
        
        internal static string lblfairgamenote12 {
            get {
                return ResourceManager.GetString("lblfairgamenote12", resourceCulture);
            }
        }
        
        internal static string lblfairgamenote2 {
            get {
                return ResourceManager.GetString("lblfairgamenote2", resourceCulture);
            }
        }
        
        internal static string lblfairgamenote3 {
            get {
                return ResourceManager.GetString("lblfairgamenote3", resourceCulture);
            }
        }
        
        internal static string lblfairgamenote4 {
            get {
                return ResourceManager.GetString("lblfairgamenote4", resourceCulture);
            }
        }
        
        internal static string lblfairgamenote5 {
            get {
                return ResourceManager.GetString("lblfairgamenote5", resourceCulture);
            }
        }
        
        internal static string lblfairgamenote6 {
            get {
                return ResourceManager.GetString("lblfairgamenote6", resourceCulture);
            }
        }
        
        internal static string lblfairgamenote7 {
            get {
                return ResourceManager.GetString("lblfairgamenote7", resourceCulture);
            }
        }
        
        internal static string lblfairgamenote8 {
            get {
                return ResourceManager.GetString("lblfairgamenote8", resourceCulture);
            }
        }
        
        internal static string lblfairgamenote9 {
            get {
                return ResourceManager.GetString("lblfairgamenote9", resourceCulture);
            }
        }
        
        internal static string lblFeddbkRcrd {
            get {
                return ResourceManager.GetString("lblFeddbkRcrd", resourceCulture);
            }
        }
        
        internal static string lblFeedback {
            get {
                return ResourceManager.GetString("lblFeedback", resourceCulture);
            }
        }
        
        internal static string lblFeedBackText {
            get {
                return ResourceManager.GetString("lblFeedBackText", resourceCulture);
            }
        }
        
        internal static string LblFillBankDetails {
            get {
                return ResourceManager.GetString("LblFillBankDetails", resourceCulture);
            }
        }
        
        internal static string lblFinished {
            get {
                return ResourceManager.GetString("lblFinished", resourceCulture);
            }
        }
        
        internal static string lblFirstAddBank {
            get {
                return ResourceManager.GetString("lblFirstAddBank", resourceCulture);
            }
        }
        
        internal static string lblFirstAddBankReq {
            get {
                return ResourceManager.GetString("lblFirstAddBankReq", resourceCulture);
            }
        }
        
        internal static string lblFirstName {
            get {
                return ResourceManager.GetString("lblFirstName", resourceCulture);
            }
        }
        
        internal static string lblFish {
            get {
                return ResourceManager.GetString("lblFish", resourceCulture);
            }
        }
        
        internal static string lblFlopSeen {
            get {
                return ResourceManager.GetString("lblFlopSeen", resourceCulture);
            }
        }
        
        internal static string lblFOLD {
            get {
                return ResourceManager.GetString("lblFOLD", resourceCulture);
            }
        }
        
        internal static string lblFoldAnyBetBtn {
            get {
                return ResourceManager.GetString("lblFoldAnyBetBtn", resourceCulture);
            }
        }
        
        internal static string lblfont {
            get {
                return ResourceManager.GetString("lblfont", resourceCulture);
            }
        }
        
        internal static string lblfontsize {
            get {
                return ResourceManager.GetString("lblfontsize", resourceCulture);
            }
        }
        
        internal static string lblForgotLogin {
            get {
                return ResourceManager.GetString("lblForgotLogin", resourceCulture);
            }
        }
        
        internal static string lblFreeRoll {
            get {
                return ResourceManager.GetString("lblFreeRoll", resourceCulture);
            }
        }
        
        internal static string lblGameDetail {
            get {
                return ResourceManager.GetString("lblGameDetail", resourceCulture);
            }
        }
        
        internal static string lblGameInfoNote {
            get {
                return ResourceManager.GetString("lblGameInfoNote", resourceCulture);
            }
        }
        
        internal static string lblGameLobbyNoDataFound {
            get {
                return ResourceManager.GetString("lblGameLobbyNoDataFound", resourceCulture);
            }
        }
        
        internal static string lblGameSett {
            get {
                return ResourceManager.GetString("lblGameSett", resourceCulture);
            }
        }
        
        internal static string lblgameSettNote {
            get {
                return ResourceManager.GetString("lblgameSettNote", resourceCulture);
            }
        }
        
        internal static string lblGameSpeed {
            get {
                return ResourceManager.GetString("lblGameSpeed", resourceCulture);
            }
        }
        
        internal static string lblGameTable {
            get {
                return ResourceManager.GetString("lblGameTable", resourceCulture);
            }
        }
        
        internal static string LblGameTableSetting {
            get {
                return ResourceManager.GetString("LblGameTableSetting", resourceCulture);
            }
        }
        
        internal static string lblGameType {
            get {
                return ResourceManager.GetString("lblGameType", resourceCulture);
            }
        }
        
        internal static string lblGameTypeFilter {
            get {
                return ResourceManager.GetString("lblGameTypeFilter", resourceCulture);
            }
        }
        
        internal static string lblGnrlSettHeader {
            get {
                return ResourceManager.GetString("lblGnrlSettHeader", resourceCulture);
            }
        }
        
        internal static string lblGoCash {
            get {
                return ResourceManager.GetString("lblGoCash", resourceCulture);
            }
        }
        
        internal static string lblGurananted {
            get {
                return ResourceManager.GetString("lblGurananted", resourceCulture);
            }
        }
        
        internal static string lblHandDeailt {
            get {
                return ResourceManager.GetString("lblHandDeailt", resourceCulture);
            }
        }
        
        internal static string lblHandDetails {
            get {
                return ResourceManager.GetString("lblHandDetails", resourceCulture);
            }
        }
        
        internal static string lblHandHistory {
            get {
                return ResourceManager.GetString("lblHandHistory", resourceCulture);
            }
        }
        
        internal static string lblHandsPlayed {
            get {
                return ResourceManager.GetString("lblHandsPlayed", resourceCulture);
            }
        }
        
        internal static string lblHideEmptyTables {
            get {
                return ResourceManager.GetString("lblHideEmptyTables", resourceCulture);
            }
        }
        
        internal static string lblHideEmptyTournies {
            get {
                return ResourceManager.GetString("lblHideEmptyTournies", resourceCulture);
            }
        }
        
        internal static string lblHideFullTables {
            get {
                return ResourceManager.GetString("lblHideFullTables", resourceCulture);
            }
        }
        
        internal static string lblHideFullTournies {
            get {
                return ResourceManager.GetString("lblHideFullTournies", resourceCulture);
            }
        }
        
        internal static string lblHigh {
            get {
                return ResourceManager.GetString("lblHigh", resourceCulture);
            }
        }
        
        internal static string lblHinLang {
            get {
                return ResourceManager.GetString("lblHinLang", resourceCulture);
            }
        }
        
        internal static string lblHistory {
            get {
                return ResourceManager.GetString("lblHistory", resourceCulture);
            }
        }
        
        internal static string lblHomeLobbyLeaderboard {
            get {
                return ResourceManager.GetString("lblHomeLobbyLeaderboard", resourceCulture);
            }
        }
        
        internal static string lblHomeLobbyPromotions {
            get {
                return ResourceManager.GetString("lblHomeLobbyPromotions", resourceCulture);
            }
        }
        
        internal static string lblHomeLobbyTourney {
            get {
                return ResourceManager.GetString("lblHomeLobbyTourney", resourceCulture);
            }
        }
        
        internal static string lblIcmPayoutTable {
            get {
                return ResourceManager.GetString("lblIcmPayoutTable", resourceCulture);
            }
        }
        
        internal static string lblIFSCCode {
            get {
                return ResourceManager.GetString("lblIFSCCode", resourceCulture);
            }
        }
        
        internal static string lblInstaMojo {
            get {
                return ResourceManager.GetString("lblInstaMojo", resourceCulture);
            }
        }
        
        internal static string lblInviteFriends {
            get {
                return ResourceManager.GetString("lblInviteFriends", resourceCulture);
            }
        }
        
        internal static string lblJoin {
            get {
                return ResourceManager.GetString("lblJoin", resourceCulture);
            }
        }
        
        internal static string lblKYC {
            get {
                return ResourceManager.GetString("lblKYC", resourceCulture);
            }
        }
        
        internal static string LblKYCButton {
            get {
                return ResourceManager.GetString("LblKYCButton", resourceCulture);
            }
        }
        
        internal static string lblKYCDoc {
            get {
                return ResourceManager.GetString("lblKYCDoc", resourceCulture);
            }
        }
        
        internal static string lblKYCDocument {
            get {
                return ResourceManager.GetString("lblKYCDocument", resourceCulture);
            }
        }
        
        internal static string lblkycomplete {
            get {
                return ResourceManager.GetString("lblkycomplete", resourceCulture);
            }
        }
        
        internal static string lblKycPopup {
            get {
                return ResourceManager.GetString("lblKycPopup", resourceCulture);
            }
        }
        
        internal static string lblLabel2 {
            get {
                return ResourceManager.GetString("lblLabel2", resourceCulture);
            }
        }
        
        internal static string lblLabel3 {
            get {
                return ResourceManager.GetString("lblLabel3", resourceCulture);
            }
        }
        
        internal static string lblLabel4 {
            get {
                return ResourceManager.GetString("lblLabel4", resourceCulture);
            }
        }
        
        internal static string LblLanguageNote {
            get {
                return ResourceManager.GetString("LblLanguageNote", resourceCulture);
            }
        }
        
        internal static string lblLastHand {
            get {
                return ResourceManager.GetString("lblLastHand", resourceCulture);
            }
        }
        
        internal static string lblLastName {
            get {
                return ResourceManager.GetString("lblLastName", resourceCulture);
            }
        }
        
        internal static string lblLateReg {
            get {
                return ResourceManager.GetString("lblLateReg", resourceCulture);
            }
        }
        
        internal static string lblLateRegistration {
            get {
                return ResourceManager.GetString("lblLateRegistration", resourceCulture);
            }
        }
        
        internal static string lbllevel {
            get {
                return ResourceManager.GetString("lbllevel", resourceCulture);
            }
        }
        
        internal static string lblLimit {
            get {
                return ResourceManager.GetString("lblLimit", resourceCulture);
            }
        }
        
        internal static string lblLimitFilter {
            get {
                return ResourceManager.GetString("lblLimitFilter", resourceCulture);
            }
        }
        
        internal static string lblLoading {
            get {
                return ResourceManager.GetString("lblLoading", resourceCulture);
            }
        }
        
        internal static string lbllogout {
            get {
                return ResourceManager.GetString("lbllogout", resourceCulture);
            }
        }
        
        internal static string lbllogout1 {
            get {
                return ResourceManager.GetString("lbllogout1", resourceCulture);
            }
        }
        
        internal static string lblLogoutBodyMsg {
            get {
                return ResourceManager.GetString("lblLogoutBodyMsg", resourceCulture);
            }
        }
        
        internal static string lbllogoutconsider {
            get {
                return ResourceManager.GetString("lbllogoutconsider", resourceCulture);
            }
        }
        
        internal static string lblLogoutPopupHeader {
            get {
                return ResourceManager.GetString("lblLogoutPopupHeader", resourceCulture);
            }
        }
        
        internal static string lblLow {
            get {
                return ResourceManager.GetString("lblLow", resourceCulture);
            }
        }
        
        internal static string lblMasterVol {
            get {
                return ResourceManager.GetString("lblMasterVol", resourceCulture);
            }
        }
        
        internal static string lblmaxbank {
            get {
                return ResourceManager.GetString("lblmaxbank", resourceCulture);
            }
        }
        
        internal static string lblMaxbankList {
            get {
                return ResourceManager.GetString("lblMaxbankList", resourceCulture);
            }
        }
        
        internal static string lblMaxLimit {
            get {
                return ResourceManager.GetString("lblMaxLimit", resourceCulture);
            }
        }
        
        internal static string lblMaxpertable {
            get {
                return ResourceManager.GetString("lblMaxpertable", resourceCulture);
            }
        }
        
        internal static string lblMedium {
            get {
                return ResourceManager.GetString("lblMedium", resourceCulture);
            }
        }
        
        internal static string lblMemberSince {
            get {
                return ResourceManager.GetString("lblMemberSince", resourceCulture);
            }
        }
        
        internal static string lblMicro {
            get {
                return ResourceManager.GetString("lblMicro", resourceCulture);
            }
        }
        
        internal static string lblMinLimit {
            get {
                return ResourceManager.GetString("lblMinLimit", resourceCulture);
            }
        }
        
        internal static string lblMonth {
            get {
                return ResourceManager.GetString("lblMonth", resourceCulture);
            }
        }
        
        internal static string lblMuckPostBlind {
            get {
                return ResourceManager.GetString("lblMuckPostBlind", resourceCulture);
            }
        }
        
        internal static string lblMuteAll {
            get {
                return ResourceManager.GetString("lblMuteAll", resourceCulture);
            }
        }
        
        internal static string lblMuteAlllBtn {
            get {
                return ResourceManager.GetString("lblMuteAlllBtn", resourceCulture);
            }
        }
        
        internal static string lblMuteEmoji {
            get {
                return ResourceManager.GetString("lblMuteEmoji", resourceCulture);
            }
        }
        
        internal static string lblMutePlayer {
            get {
                return ResourceManager.GetString("lblMutePlayer", resourceCulture);
            }
        }
        
        internal static string lblMyAccount {
            get {
                return ResourceManager.GetString("lblMyAccount", resourceCulture);
            }
        }
        
        internal static string lblMyRank {
            get {
                return ResourceManager.GetString("lblMyRank", resourceCulture);
            }
        }
        
        internal static string lblName {
            get {
                return ResourceManager.GetString("lblName", resourceCulture);
            }
        }
        
        internal static string lblNationalID {
            get {
                return ResourceManager.GetString("lblNationalID", resourceCulture);
            }
        }
        
        internal static string lblNickname {
            get {
                return ResourceManager.GetString("lblNickname", resourceCulture);
            }
        }
        
        internal static string lblniknamenote1 {
            get {
                return ResourceManager.GetString("lblniknamenote1", resourceCulture);
            }
        }
        
        internal static string lblniknamenote2 {
            get {
                return ResourceManager.GetString("lblniknamenote2", resourceCulture);
            }
        }
        
        internal static string lblniknamenote3 {
            get {
                return ResourceManager.GetString("lblniknamenote3", resourceCulture);
            }
        }
        
        internal static string lblNo {
            get {
                return ResourceManager.GetString("lblNo", resourceCulture);
            }
        }
        
        internal static string LblNo1 {
            get {
                return ResourceManager.GetString("LblNo1", resourceCulture);
            }
        }
        
        internal static string lblNoHands {
            get {
                return ResourceManager.GetString("lblNoHands", resourceCulture);
            }
        }
        
        internal static string lblNoHandsPlayed {
            get {
                return ResourceManager.GetString("lblNoHandsPlayed", resourceCulture);
            }
        }
        
        internal static string lblNoInternet {
            get {
                return ResourceManager.GetString("lblNoInternet", resourceCulture);
            }
        }
        
        internal static string lblNonGuaranted {
            get {
                return ResourceManager.GetString("lblNonGuaranted", resourceCulture);
            }
        }
        
        internal static string lblNormal {
            get {
                return ResourceManager.GetString("lblNormal", resourceCulture);
            }
        }
        
        internal static string lblNote {
            get {
                return ResourceManager.GetString("lblNote", resourceCulture);
            }
        }
        
        internal static string lblNotice {
            get {
                return ResourceManager.GetString("lblNotice", resourceCulture);
            }
        }
        
        internal static string lblNoticeHdr {
            get {
                return ResourceManager.GetString("lblNoticeHdr", resourceCulture);
            }
        }
        
        internal static string lblNoTicketFound1 {
            get {
                return ResourceManager.GetString("lblNoTicketFound1", resourceCulture);
            }
        }
        
        internal static string lblNotifiHeader {
            get {
                return ResourceManager.GetString("lblNotifiHeader", resourceCulture);
            }
        }
        
        internal static string lblNotLimit {
            get {
                return ResourceManager.GetString("lblNotLimit", resourceCulture);
            }
        }
        
        internal static string lblNxtlvl {
            get {
                return ResourceManager.GetString("lblNxtlvl", resourceCulture);
            }
        }
        
        internal static string lblOK {
            get {
                return ResourceManager.GetString("lblOK", resourceCulture);
            }
        }
        
        internal static string lblOmaha {
            get {
                return ResourceManager.GetString("lblOmaha", resourceCulture);
            }
        }
        
        internal static string lblOmahaRIT {
            get {
                return ResourceManager.GetString("lblOmahaRIT", resourceCulture);
            }
        }
        
        internal static string lblOnBB {
            get {
                return ResourceManager.GetString("lblOnBB", resourceCulture);
            }
        }
        
        internal static string lblOnSB {
            get {
                return ResourceManager.GetString("lblOnSB", resourceCulture);
            }
        }
        
        internal static string lblOthers {
            get {
                return ResourceManager.GetString("lblOthers", resourceCulture);
            }
        }
        
        internal static string lblOverall {
            get {
                return ResourceManager.GetString("lblOverall", resourceCulture);
            }
        }
        
        internal static string lblPanNo {
            get {
                return ResourceManager.GetString("lblPanNo", resourceCulture);
            }
        }
        
        internal static string lblPANNumber {
            get {
                return ResourceManager.GetString("lblPANNumber", resourceCulture);
            }
        }
        
        internal static string lblPasaporte {
            get {
                return ResourceManager.GetString("lblPasaporte", resourceCulture);
            }
        }
        
        internal static string LblPayCash {
            get {
                return ResourceManager.GetString("LblPayCash", resourceCulture);
            }
        }
        
        internal static string lblpayGatewayNote {
            get {
                return ResourceManager.GetString("lblpayGatewayNote", resourceCulture);
            }
        }
        
        internal static string lblPaymentGateway1 {
            get {
                return ResourceManager.GetString("lblPaymentGateway1", resourceCulture);
            }
        }
        
        internal static string lblPaymentGateway2 {
            get {
                return ResourceManager.GetString("lblPaymentGateway2", resourceCulture);
            }
        }
        
        internal static string lblPaymentPopupBodyMsg {
            get {
                return ResourceManager.GetString("lblPaymentPopupBodyMsg", resourceCulture);
            }
        }
        
        internal static string lblPaymentPopupCloseNo {
            get {
                return ResourceManager.GetString("lblPaymentPopupCloseNo", resourceCulture);
            }
        }
        
        internal static string lblPaymentPopupCloseYes {
            get {
                return ResourceManager.GetString("lblPaymentPopupCloseYes", resourceCulture);
            }
        }
        
        internal static string lblPayoutS {
            get {
                return ResourceManager.GetString("lblPayoutS", resourceCulture);
            }
        }
        
        internal static string lblPayTM {
            get {
                return ResourceManager.GetString("lblPayTM", resourceCulture);
            }
        }
        
        internal static string lblPFR {
            get {
                return ResourceManager.GetString("lblPFR", resourceCulture);
            }
        }
        
        internal static string lblPFRNotice {
            get {
                return ResourceManager.GetString("lblPFRNotice", resourceCulture);
            }
        }
        
        internal static string lblPlayerchat {
            get {
                return ResourceManager.GetString("lblPlayerchat", resourceCulture);
            }
        }
        
        internal static string lblPlayerChating {
            get {
                return ResourceManager.GetString("lblPlayerChating", resourceCulture);
            }
        }
        
        internal static string lblPlayers {
            get {
                return ResourceManager.GetString("lblPlayers", resourceCulture);
            }
        }
        
        internal static string lblPLO5RIT {
            get {
                return ResourceManager.GetString("lblPLO5RIT", resourceCulture);
            }
        }
        
        internal static string lblPLO6RIT {
            get {
                return ResourceManager.GetString("lblPLO6RIT", resourceCulture);
            }
        }
        
        internal static string lblPLO7RIT {
            get {
                return ResourceManager.GetString("lblPLO7RIT", resourceCulture);
            }
        }
        
        internal static string lblPokerEmail {
            get {
                return ResourceManager.GetString("lblPokerEmail", resourceCulture);
            }
        }
        
        internal static string lblPokerFb {
            get {
                return ResourceManager.GetString("lblPokerFb", resourceCulture);
            }
        }
        
        internal static string lblPokerTitle {
            get {
                return ResourceManager.GetString("lblPokerTitle", resourceCulture);
            }
        }
        
        internal static string lblPokertwitter {
            get {
                return ResourceManager.GetString("lblPokertwitter", resourceCulture);
            }
        }
        
        internal static string lblPopTbl {
            get {
                return ResourceManager.GetString("lblPopTbl", resourceCulture);
            }
        }
        
        internal static string lblPopupNote {
            get {
                return ResourceManager.GetString("lblPopupNote", resourceCulture);
            }
        }
        
        internal static string lblPopuppg {
            get {
                return ResourceManager.GetString("lblPopuppg", resourceCulture);
            }
        }
        
        internal static string lblPostFlop {
            get {
                return ResourceManager.GetString("lblPostFlop", resourceCulture);
            }
        }
        
        internal static string lblPotLimit {
            get {
                return ResourceManager.GetString("lblPotLimit", resourceCulture);
            }
        }
        
        internal static string lblPPoints {
            get {
                return ResourceManager.GetString("lblPPoints", resourceCulture);
            }
        }
        
        internal static string lblPpool {
            get {
                return ResourceManager.GetString("lblPpool", resourceCulture);
            }
        }
        
        internal static string lblPreFlop {
            get {
                return ResourceManager.GetString("lblPreFlop", resourceCulture);
            }
        }
        
        internal static string lblPrivateTable {
            get {
                return ResourceManager.GetString("lblPrivateTable", resourceCulture);
            }
        }
        
        internal static string lblPrivateTournies {
            get {
                return ResourceManager.GetString("lblPrivateTournies", resourceCulture);
            }
        }
        
        internal static string lblPromoCode {
            get {
                return ResourceManager.GetString("lblPromoCode", resourceCulture);
            }
        }
        
        internal static string lblPromos {
            get {
                return ResourceManager.GetString("lblPromos", resourceCulture);
            }
        }
        
        internal static string lblPrvcyPolicy {
            get {
                return ResourceManager.GetString("lblPrvcyPolicy", resourceCulture);
            }
        }
        
        internal static string lblRAISE {
            get {
                return ResourceManager.GetString("lblRAISE", resourceCulture);
            }
        }
        
        internal static string lblRake {
            get {
                return ResourceManager.GetString("lblRake", resourceCulture);
            }
        }
        
        internal static string lblRakeCap {
            get {
                return ResourceManager.GetString("lblRakeCap", resourceCulture);
            }
        }
        
        internal static string lblRanking {
            get {
                return ResourceManager.GetString("lblRanking", resourceCulture);
            }
        }
        
        internal static string lblRealBonus {
            get {
                return ResourceManager.GetString("lblRealBonus", resourceCulture);
            }
        }
        
        internal static string lblRealTimeResult {
            get {
                return ResourceManager.GetString("lblRealTimeResult", resourceCulture);
            }
        }
        
        internal static string lblRebuy {
            get {
                return ResourceManager.GetString("lblRebuy", resourceCulture);
            }
        }
        
        internal static string lblRebuy1 {
            get {
                return ResourceManager.GetString("lblRebuy1", resourceCulture);
            }
        }
        
        internal static string lblRebuy2 {
            get {
                return ResourceManager.GetString("lblRebuy2", resourceCulture);
            }
        }
        
        internal static string lblRebuyCost {
            get {
                return ResourceManager.GetString("lblRebuyCost", resourceCulture);
            }
        }
        
        internal static string lblRebuyEnd {
            get {
                return ResourceManager.GetString("lblRebuyEnd", resourceCulture);
            }
        }
        
        internal static string lblRebuyEndAfter {
            get {
                return ResourceManager.GetString("lblRebuyEndAfter", resourceCulture);
            }
        }
        
        internal static string lblRebuyThreshold {
            get {
                return ResourceManager.GetString("lblRebuyThreshold", resourceCulture);
            }
        }
        
        internal static string lblRedeem {
            get {
                return ResourceManager.GetString("lblRedeem", resourceCulture);
            }
        }
        
        internal static string lblReentry {
            get {
                return ResourceManager.GetString("lblReentry", resourceCulture);
            }
        }
        
        internal static string lblRegistering {
            get {
                return ResourceManager.GetString("lblRegistering", resourceCulture);
            }
        }
        
        internal static string lblReject {
            get {
                return ResourceManager.GetString("lblReject", resourceCulture);
            }
        }
        
        internal static string lblRemainPlayer {
            get {
                return ResourceManager.GetString("lblRemainPlayer", resourceCulture);
            }
        }
        
        internal static string lblRemember {
            get {
                return ResourceManager.GetString("lblRemember", resourceCulture);
            }
        }
        
        internal static string lblReplayer {
            get {
                return ResourceManager.GetString("lblReplayer", resourceCulture);
            }
        }
        
        internal static string lblReportTab {
            get {
                return ResourceManager.GetString("lblReportTab", resourceCulture);
            }
        }
        
        internal static string LblReportText {
            get {
                return ResourceManager.GetString("LblReportText", resourceCulture);
            }
        }
        
        internal static string lblRequestDate {
            get {
                return ResourceManager.GetString("lblRequestDate", resourceCulture);
            }
        }
        
        internal static string lblResetAll {
            get {
                return ResourceManager.GetString("lblResetAll", resourceCulture);
            }
        }
        
        internal static string lblRestartAppHeader {
            get {
                return ResourceManager.GetString("lblRestartAppHeader", resourceCulture);
            }
        }
        
        internal static string lblRewardHeader {
            get {
                return ResourceManager.GetString("lblRewardHeader", resourceCulture);
            }
        }
        
        internal static string lblRichMan {
            get {
                return ResourceManager.GetString("lblRichMan", resourceCulture);
            }
        }
        
        internal static string lblROI {
            get {
                return ResourceManager.GetString("lblROI", resourceCulture);
            }
        }
        
        internal static string lblRunn {
            get {
                return ResourceManager.GetString("lblRunn", resourceCulture);
            }
        }
        
        internal static string lblRunning {
            get {
                return ResourceManager.GetString("lblRunning", resourceCulture);
            }
        }
        
        internal static string lblSaintPoints {
            get {
                return ResourceManager.GetString("lblSaintPoints", resourceCulture);
            }
        }
        
        internal static string Lblsave {
            get {
                return ResourceManager.GetString("Lblsave", resourceCulture);
            }
        }
        
        internal static string lblSaveButton {
            get {
                return ResourceManager.GetString("lblSaveButton", resourceCulture);
            }
        }
        
        internal static string lblSelectBank {
            get {
                return ResourceManager.GetString("lblSelectBank", resourceCulture);
            }
        }
        
        internal static string lblSend {
            get {
                return ResourceManager.GetString("lblSend", resourceCulture);
            }
        }
        
        internal static string lblSendFeedbkheader {
            get {
                return ResourceManager.GetString("lblSendFeedbkheader", resourceCulture);
            }
        }
        
        internal static string lblSettings {
            get {
                return ResourceManager.GetString("lblSettings", resourceCulture);
            }
        }
        
        internal static string lblShowAllIn {
            get {
                return ResourceManager.GetString("lblShowAllIn", resourceCulture);
            }
        }
        
        internal static string lblSIGN {
            get {
                return ResourceManager.GetString("lblSIGN", resourceCulture);
            }
        }
        
        internal static string lblSIGN1 {
            get {
                return ResourceManager.GetString("lblSIGN1", resourceCulture);
            }
        }
        
        internal static string lblsignupscess {
            get {
                return ResourceManager.GetString("lblsignupscess", resourceCulture);
            }
        }
        
        internal static string lblSitMaxLimit {
            get {
                return ResourceManager.GetString("lblSitMaxLimit", resourceCulture);
            }
        }
        
        internal static string lblSitMinLimit {
            get {
                return ResourceManager.GetString("lblSitMinLimit", resourceCulture);
            }
        }
        
        internal static string lblSmallStck {
            get {
                return ResourceManager.GetString("lblSmallStck", resourceCulture);
            }
        }
        
        internal static string lblSounSettHedr {
            get {
                return ResourceManager.GetString("lblSounSettHedr", resourceCulture);
            }
        }
        
        internal static string lblStakes {
            get {
                return ResourceManager.GetString("lblStakes", resourceCulture);
            }
        }
        
        internal static string lblStarddleBtn {
            get {
                return ResourceManager.GetString("lblStarddleBtn", resourceCulture);
            }
        }
        
        internal static string lblStat {
            get {
                return ResourceManager.GetString("lblStat", resourceCulture);
            }
        }
        
        internal static string lblStatus {
            get {
                return ResourceManager.GetString("lblStatus", resourceCulture);
            }
        }
        
        internal static string lblSubmit {
            get {
                return ResourceManager.GetString("lblSubmit", resourceCulture);
            }
        }
        
        internal static string LblSubmitButton {
            get {
                return ResourceManager.GetString("LblSubmitButton", resourceCulture);
            }
        }
        
        internal static string lblSuperTurbo {
            get {
                return ResourceManager.GetString("lblSuperTurbo", resourceCulture);
            }
        }
        
        internal static string lblSurname {
            get {
                return ResourceManager.GetString("lblSurname", resourceCulture);
            }
        }
        
        internal static string lbltable {
            get {
                return ResourceManager.GetString("lbltable", resourceCulture);
            }
        }
        
        internal static string lblTableId {
            get {
                return ResourceManager.GetString("lblTableId", resourceCulture);
            }
        }
        
        internal static string lblTableName {
            get {
                return ResourceManager.GetString("lblTableName", resourceCulture);
            }
        }
        
        internal static string lblTag {
            get {
                return ResourceManager.GetString("lblTag", resourceCulture);
            }
        }
        
        internal static string lblTagText {
            get {
                return ResourceManager.GetString("lblTagText", resourceCulture);
            }
        }
        
        internal static string lblTermsServ {
            get {
                return ResourceManager.GetString("lblTermsServ", resourceCulture);
            }
        }
        
        internal static string lblTexas {
            get {
                return ResourceManager.GetString("lblTexas", resourceCulture);
            }
        }
        
        internal static string lblTexasRIT {
            get {
                return ResourceManager.GetString("lblTexasRIT", resourceCulture);
            }
        }
        
        internal static string lblThanks {
            get {
                return ResourceManager.GetString("lblThanks", resourceCulture);
            }
        }
        
        internal static string lblThemeSettHdr {
            get {
                return ResourceManager.GetString("lblThemeSettHdr", resourceCulture);
            }
        }
        
        internal static string lblTicket {
            get {
                return ResourceManager.GetString("lblTicket", resourceCulture);
            }
        }
        
        internal static string lblTips {
            get {
                return ResourceManager.GetString("lblTips", resourceCulture);
            }
        }
        
        internal static string lblTotalBin {
            get {
                return ResourceManager.GetString("lblTotalBin", resourceCulture);
            }
        }
        
        internal static string lblTotalCredit {
            get {
                return ResourceManager.GetString("lblTotalCredit", resourceCulture);
            }
        }
        
        internal static string lblTotalFold {
            get {
                return ResourceManager.GetString("lblTotalFold", resourceCulture);
            }
        }
        
        internal static string lblTotalGames {
            get {
                return ResourceManager.GetString("lblTotalGames", resourceCulture);
            }
        }
        
        internal static string lblTotalHands {
            get {
                return ResourceManager.GetString("lblTotalHands", resourceCulture);
            }
        }
        
        internal static string lblTotalPotWon {
            get {
                return ResourceManager.GetString("lblTotalPotWon", resourceCulture);
            }
        }
        
        internal static string lblTotalRebuys {
            get {
                return ResourceManager.GetString("lblTotalRebuys", resourceCulture);
            }
        }
        
        internal static string lblTourChips {
            get {
                return ResourceManager.GetString("lblTourChips", resourceCulture);
            }
        }
        
        internal static string lblTourInstuction {
            get {
                return ResourceManager.GetString("lblTourInstuction", resourceCulture);
            }
        }
        
        internal static string LblTournamentID {
            get {
                return ResourceManager.GetString("LblTournamentID", resourceCulture);
            }
        }
        
        internal static string lblTournamentInformation {
            get {
                return ResourceManager.GetString("lblTournamentInformation", resourceCulture);
            }
        }
        
        internal static string lblTournamentList {
            get {
                return ResourceManager.GetString("lblTournamentList", resourceCulture);
            }
        }
        
        internal static string lblTournaments {
            get {
                return ResourceManager.GetString("lblTournaments", resourceCulture);
            }
        }
        
        internal static string lblTourneyChips {
            get {
                return ResourceManager.GetString("lblTourneyChips", resourceCulture);
            }
        }
        
        internal static string LblTournyChips {
            get {
                return ResourceManager.GetString("LblTournyChips", resourceCulture);
            }
        }
        
        internal static string lblTourType {
            get {
                return ResourceManager.GetString("lblTourType", resourceCulture);
            }
        }
        
        internal static string lblTurbo {
            get {
                return ResourceManager.GetString("lblTurbo", resourceCulture);
            }
        }
        
        internal static string lblType {
            get {
                return ResourceManager.GetString("lblType", resourceCulture);
            }
        }
        
        internal static string lblTypeHere {
            get {
                return ResourceManager.GetString("lblTypeHere", resourceCulture);
            }
        }
        
        internal static string lblUploadBankDoc {
            get {
                return ResourceManager.GetString("lblUploadBankDoc", resourceCulture);
            }
        }
        
        internal static string lblUseComplaintHeader {
            get {
                return ResourceManager.GetString("lblUseComplaintHeader", resourceCulture);
            }
        }
        
        internal static string LblUseTickets {
            get {
                return ResourceManager.GetString("LblUseTickets", resourceCulture);
            }
        }
        
        internal static string lblUsrAddre {
            get {
                return ResourceManager.GetString("lblUsrAddre", resourceCulture);
            }
        }
        
        internal static string lblValidBankDetails {
            get {
                return ResourceManager.GetString("lblValidBankDetails", resourceCulture);
            }
        }
        
        internal static string lblVerificationCode {
            get {
                return ResourceManager.GetString("lblVerificationCode", resourceCulture);
            }
        }
        
        internal static string lblVerify {
            get {
                return ResourceManager.GetString("lblVerify", resourceCulture);
            }
        }
        
        internal static string lblVerifyE {
            get {
                return ResourceManager.GetString("lblVerifyE", resourceCulture);
            }
        }
        
        internal static string lblVerifyheader {
            get {
                return ResourceManager.GetString("lblVerifyheader", resourceCulture);
            }
        }
        
        internal static string lblversion {
            get {
                return ResourceManager.GetString("lblversion", resourceCulture);
            }
        }
        
        internal static string lblVibrationOnBtn {
            get {
                return ResourceManager.GetString("lblVibrationOnBtn", resourceCulture);
            }
        }
        
        internal static string lblVIPPoints {
            get {
                return ResourceManager.GetString("lblVIPPoints", resourceCulture);
            }
        }
        
        internal static string lblVPIP {
            get {
                return ResourceManager.GetString("lblVPIP", resourceCulture);
            }
        }
        
        internal static string lblVPIPNotice {
            get {
                return ResourceManager.GetString("lblVPIPNotice", resourceCulture);
            }
        }
        
        internal static string lblWAction {
            get {
                return ResourceManager.GetString("lblWAction", resourceCulture);
            }
        }
        
        internal static string lblWAmount {
            get {
                return ResourceManager.GetString("lblWAmount", resourceCulture);
            }
        }
        
        internal static string lblWarning {
            get {
                return ResourceManager.GetString("lblWarning", resourceCulture);
            }
        }
        
        internal static string lblWatcher {
            get {
                return ResourceManager.GetString("lblWatcher", resourceCulture);
            }
        }
        
        internal static string lblWeek {
            get {
                return ResourceManager.GetString("lblWeek", resourceCulture);
            }
        }
        
        internal static string lblWelcome {
            get {
                return ResourceManager.GetString("lblWelcome", resourceCulture);
            }
        }
        
        internal static string lblWinLoss {
            get {
                return ResourceManager.GetString("lblWinLoss", resourceCulture);
            }
        }
        
        internal static string lblWinner {
            get {
                return ResourceManager.GetString("lblWinner", resourceCulture);
            }
        }
        
        internal static string lblWinnings {
            get {
                return ResourceManager.GetString("lblWinnings", resourceCulture);
            }
        }
        
        internal static string lblWinText {
            get {
                return ResourceManager.GetString("lblWinText", resourceCulture);
            }
        }
        
        internal static string lblWithdraw {
            get {
                return ResourceManager.GetString("lblWithdraw", resourceCulture);
            }
        }
        
        internal static string lblWithdrawConfirmHeader {
            get {
                return ResourceManager.GetString("lblWithdrawConfirmHeader", resourceCulture);
            }
        }
        
        internal static string lblwithdrw1 {
            get {
                return ResourceManager.GetString("lblwithdrw1", resourceCulture);
            }
        }
        
        internal static string lblwithdrw2 {
            get {
                return ResourceManager.GetString("lblwithdrw2", resourceCulture);
            }
        }
        
        internal static string lblwithdrw3 {
            get {
                return ResourceManager.GetString("lblwithdrw3", resourceCulture);
            }
        }
        
        internal static string lblwithdrw4 {
            get {
                return ResourceManager.GetString("lblwithdrw4", resourceCulture);
            }
        }
        
        internal static string lblWSSD {
            get {
                return ResourceManager.GetString("lblWSSD", resourceCulture);
            }
        }
        
        internal static string lblWStatus {
            get {
                return ResourceManager.GetString("lblWStatus", resourceCulture);
            }
        }
        
        internal static string lblWTSD {
            get {
                return ResourceManager.GetString("lblWTSD", resourceCulture);
            }
        }
        
        internal static string lblWTSDNotice {
            get {
                return ResourceManager.GetString("lblWTSDNotice", resourceCulture);
            }
        }
        
        internal static string lblYes {
            get {
                return ResourceManager.GetString("lblYes", resourceCulture);
            }
        }
        
        internal static string LblYes1 {
            get {
                return ResourceManager.GetString("LblYes1", resourceCulture);
            }
        }
        
        internal static string lblYouDontHaveAnyTicket {
            get {
                return ResourceManager.GetString("lblYouDontHaveAnyTicket", resourceCulture);
            }
        }
        
        internal static string lblYourIP {
            get {
                return ResourceManager.GetString("lblYourIP", resourceCulture);
            }
        }
        
        internal static string LReg {
            get {
                return ResourceManager.GetString("LReg", resourceCulture);
            }
        }
        
        internal static string Medium {
            get {
                return ResourceManager.GetString("Medium", resourceCulture);
            }
        }
        
        internal static string MobileNumberP {
            get {
                return ResourceManager.GetString("MobileNumberP", resourceCulture);
            }
        }
        
        internal static string MuteAll {
            get {
                return ResourceManager.GetString("MuteAll", resourceCulture);
            }
        }
        
        internal static string NewPasswordP {
            get {
                return ResourceManager.GetString("NewPasswordP", resourceCulture);
            }
        }
        
        internal static string NextLevel {
            get {
                return ResourceManager.GetString("NextLevel", resourceCulture);
            }
        }
        
        internal static string Note11 {
            get {
                return ResourceManager.GetString("Note11", resourceCulture);
            }
        }
        
        internal static string Note12 {
            get {
                return ResourceManager.GetString("Note12", resourceCulture);
            }
        }
        
        internal static string Note13 {
            get {
                return ResourceManager.GetString("Note13", resourceCulture);
            }
        }
        
        internal static string Note15 {
            get {
                return ResourceManager.GetString("Note15", resourceCulture);
            }
        }
        
        internal static string Note8 {
            get {
                return ResourceManager.GetString("Note8", resourceCulture);
            }
        }
        
        internal static string OTP {
            get {
                return ResourceManager.GetString("OTP", resourceCulture);
            }
        }
        
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        internal static string PaymentLbl {
            get {
                return ResourceManager.GetString("PaymentLbl", resourceCulture);
            }
        }
        
        internal static string PColorNote {
            get {
                return ResourceManager.GetString("PColorNote", resourceCulture);
            }
        }
        
        internal static string PlacePaid {
            get {
                return ResourceManager.GetString("PlacePaid", resourceCulture);
            }
        }
        
        internal static string PricePool {
            get {
                return ResourceManager.GetString("PricePool", resourceCulture);
            }
        }
        
        internal static string Prize {
            get {
                return ResourceManager.GetString("Prize", resourceCulture);
            }
        }
        
        internal static string ProjectNameLbl {
            get {
                return ResourceManager.GetString("ProjectNameLbl", resourceCulture);
            }
        }
        
        internal static string PromoCode {
            get {
                return ResourceManager.GetString("PromoCode", resourceCulture);
            }
        }
        
        internal static string Ranking {
            get {
                return ResourceManager.GetString("Ranking", resourceCulture);
            }
        }
        
        internal static string RebuyChips {
            get {
                return ResourceManager.GetString("RebuyChips", resourceCulture);
            }
        }
        
        internal static string RebuyCost {
            get {
                return ResourceManager.GetString("RebuyCost", resourceCulture);
            }
        }
        
        internal static string RebuyFees {
            get {
                return ResourceManager.GetString("RebuyFees", resourceCulture);
            }
        }
        
        internal static string ReferID {
            get {
                return ResourceManager.GetString("ReferID", resourceCulture);
            }
        }
        
        internal static string RegisterMobileNo {
            get {
                return ResourceManager.GetString("RegisterMobileNo", resourceCulture);
            }
        }
        
        internal static string RegisterPassword {
            get {
                return ResourceManager.GetString("RegisterPassword", resourceCulture);
            }
        }
        
        internal static string RegisterUserName {
            get {
                return ResourceManager.GetString("RegisterUserName", resourceCulture);
            }
        }
        
        internal static string RegMobileNo {
            get {
                return ResourceManager.GetString("RegMobileNo", resourceCulture);
            }
        }
        
        internal static string RegPassword {
            get {
                return ResourceManager.GetString("RegPassword", resourceCulture);
            }
        }
        
        internal static string RegUserEmailId {
            get {
                return ResourceManager.GetString("RegUserEmailId", resourceCulture);
            }
        }
        
        internal static string RegUserName {
            get {
                return ResourceManager.GetString("RegUserName", resourceCulture);
            }
        }
        
        internal static string ResetAll {
            get {
                return ResourceManager.GetString("ResetAll", resourceCulture);
            }
        }
        
        internal static string ResetPasswordLbl {
            get {
                return ResourceManager.GetString("ResetPasswordLbl", resourceCulture);
            }
        }
        
        internal static string ResetPasswordLbl2 {
            get {
                return ResourceManager.GetString("ResetPasswordLbl2", resourceCulture);
            }
        }
        
        internal static string RewardsTxt {
            get {
                return ResourceManager.GetString("RewardsTxt", resourceCulture);
            }
        }
        
        internal static string Ruby {
            get {
                return ResourceManager.GetString("Ruby", resourceCulture);
            }
        }
        
        internal static string Score {
            get {
                return ResourceManager.GetString("Score", resourceCulture);
            }
        }
        
        internal static string Small {
            get {
                return ResourceManager.GetString("Small", resourceCulture);
            }
        }
        
        internal static string StatusMessage {
            get {
                return ResourceManager.GetString("StatusMessage", resourceCulture);
            }
        }
        
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        internal static string StrtChip {
            get {
                return ResourceManager.GetString("StrtChip", resourceCulture);
            }
        }
        
        internal static string SUBMIT {
            get {
                return ResourceManager.GetString("SUBMIT", resourceCulture);
            }
        }
        
        internal static string SuggestionLbl {
            get {
                return ResourceManager.GetString("SuggestionLbl", resourceCulture);
            }
        }
        
        internal static string TabActive {
            get {
                return ResourceManager.GetString("TabActive", resourceCulture);
            }
        }
        
        internal static string TabGames {
            get {
                return ResourceManager.GetString("TabGames", resourceCulture);
            }
        }
        
        internal static string TabHome {
            get {
                return ResourceManager.GetString("TabHome", resourceCulture);
            }
        }
        
        internal static string Tablelbl {
            get {
                return ResourceManager.GetString("Tablelbl", resourceCulture);
            }
        }
        
        internal static string TabProfile {
            get {
                return ResourceManager.GetString("TabProfile", resourceCulture);
            }
        }
        
        internal static string TabTourney {
            get {
                return ResourceManager.GetString("TabTourney", resourceCulture);
            }
        }
        
        internal static string Tips {
            get {
                return ResourceManager.GetString("Tips", resourceCulture);
            }
        }
        
        internal static string TotalAddon {
            get {
                return ResourceManager.GetString("TotalAddon", resourceCulture);
            }
        }
        
        internal static string TotalByin {
            get {
                return ResourceManager.GetString("TotalByin", resourceCulture);
            }
        }
        
        internal static string TotalRebuys {
            get {
                return ResourceManager.GetString("TotalRebuys", resourceCulture);
            }
        }
        
        internal static string TournamentFeesLbl {
            get {
                return ResourceManager.GetString("TournamentFeesLbl", resourceCulture);
            }
        }
        
        internal static string txtAccountHoldName {
            get {
                return ResourceManager.GetString("txtAccountHoldName", resourceCulture);
            }
        }
        
        internal static string txtAccountNumber {
            get {
                return ResourceManager.GetString("txtAccountNumber", resourceCulture);
            }
        }
        
        internal static string txtEmail_MobileNo {
            get {
                return ResourceManager.GetString("txtEmail_MobileNo", resourceCulture);
            }
        }
        
        internal static string txtNewPassword {
            get {
                return ResourceManager.GetString("txtNewPassword", resourceCulture);
            }
        }
        
        internal static string txtOTP {
            get {
                return ResourceManager.GetString("txtOTP", resourceCulture);
            }
        }
        
        internal static string Username {
            get {
                return ResourceManager.GetString("Username", resourceCulture);
            }
        }
        
        internal static string UserNewPassword {
            get {
                return ResourceManager.GetString("UserNewPassword", resourceCulture);
            }
        }
        
        internal static string VIP {
            get {
                return ResourceManager.GetString("VIP", resourceCulture);
            }
        }
        
        internal static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        internal static string AllAccessTypes {
            get {
                return ResourceManager.GetString("AllAccessTypes", resourceCulture);
            }
        }
        
        internal static string AMOUNT {
            get {
                return ResourceManager.GetString("AMOUNT", resourceCulture);
            }
        }
        
        internal static string CAN_I_HELP_YOU {
            get {
                return ResourceManager.GetString("CAN_I_HELP_YOU", resourceCulture);
            }
        }
        
        internal static string CHIPS_BUY {
            get {
                return ResourceManager.GetString("CHIPS_BUY", resourceCulture);
            }
        }
        
        internal static string CHIPS_EXCHANGE {
            get {
                return ResourceManager.GetString("CHIPS_EXCHANGE", resourceCulture);
            }
        }
        
        internal static string CHIPS_RETURN {
            get {
                return ResourceManager.GetString("CHIPS_RETURN", resourceCulture);
            }
        }
        
        internal static string CHIPS_RETURN_TABLE_MANAGE_PAGE {
            get {
                return ResourceManager.GetString("CHIPS_RETURN_TABLE_MANAGE_PAGE", resourceCulture);
            }
        }
        
        internal static string CHIP_BUY {
            get {
                return ResourceManager.GetString("CHIP_BUY", resourceCulture);
            }
        }
        
        internal static string CHIP_EXCHANGE {
            get {
                return ResourceManager.GetString("CHIP_EXCHANGE", resourceCulture);
            }
        }
        
        internal static string CHIP_EXCHANGE_TABLE_MANAGE_PAGE {
            get {
                return ResourceManager.GetString("CHIP_EXCHANGE_TABLE_MANAGE_PAGE", resourceCulture);
            }
        }
        
        internal static string DATE {
            get {
                return ResourceManager.GetString("DATE", resourceCulture);
            }
        }
        
        internal static string DEPOSIT {
            get {
                return ResourceManager.GetString("DEPOSIT", resourceCulture);
            }
        }
        
        internal static string DEPOSIT_MANAGE {
            get {
                return ResourceManager.GetString("DEPOSIT_MANAGE", resourceCulture);
            }
        }
        
        internal static string Fri {
            get {
                return ResourceManager.GetString("Fri", resourceCulture);
            }
        }
        
        internal static string lbl1Pot {
            get {
                return ResourceManager.GetString("lbl1Pot", resourceCulture);
            }
        }
        
        internal static string lbl2Pot {
            get {
                return ResourceManager.GetString("lbl2Pot", resourceCulture);
            }
        }
        
        internal static string lbl3Pot {
            get {
                return ResourceManager.GetString("lbl3Pot", resourceCulture);
            }
        }
        
        internal static string lblAll {
            get {
                return ResourceManager.GetString("lblAll", resourceCulture);
            }
        }
        
        internal static string lblAllow {
            get {
                return ResourceManager.GetString("lblAllow", resourceCulture);
            }
        }
        
        internal static string lblBigBlind {
            get {
                return ResourceManager.GetString("lblBigBlind", resourceCulture);
            }
        }
        
        internal static string lblBigO {
            get {
                return ResourceManager.GetString("lblBigO", resourceCulture);
            }
        }
        
        internal static string lblBlinds {
            get {
                return ResourceManager.GetString("lblBlinds", resourceCulture);
            }
        }
        
        internal static string lblCards {
            get {
                return ResourceManager.GetString("lblCards", resourceCulture);
            }
        }
        
        internal static string lblDalriRia {
            get {
                return ResourceManager.GetString("lblDalriRia", resourceCulture);
            }
        }
        
        internal static string lblDashboardCashier {
            get {
                return ResourceManager.GetString("lblDashboardCashier", resourceCulture);
            }
        }
        
        internal static string lblDisable {
            get {
                return ResourceManager.GetString("lblDisable", resourceCulture);
            }
        }
        
        internal static string lblDontAllow {
            get {
                return ResourceManager.GetString("lblDontAllow", resourceCulture);
            }
        }
        
        internal static string lblDragDownViewChang {
            get {
                return ResourceManager.GetString("lblDragDownViewChang", resourceCulture);
            }
        }
        
        internal static string lblGamePassProtected {
            get {
                return ResourceManager.GetString("lblGamePassProtected", resourceCulture);
            }
        }
        
        internal static string lblGlobalTournamentMTT {
            get {
                return ResourceManager.GetString("lblGlobalTournamentMTT", resourceCulture);
            }
        }
        
        internal static string lblGlobalTournamentSNG {
            get {
                return ResourceManager.GetString("lblGlobalTournamentSNG", resourceCulture);
            }
        }
        
        internal static string lblHand {
            get {
                return ResourceManager.GetString("lblHand", resourceCulture);
            }
        }
        
        internal static string lblHandReplayer {
            get {
                return ResourceManager.GetString("lblHandReplayer", resourceCulture);
            }
        }
        
        internal static string lblIamback {
            get {
                return ResourceManager.GetString("lblIamback", resourceCulture);
            }
        }
        
        internal static string lblJoinWaitList {
            get {
                return ResourceManager.GetString("lblJoinWaitList", resourceCulture);
            }
        }
        
        internal static string lblLarge {
            get {
                return ResourceManager.GetString("lblLarge", resourceCulture);
            }
        }
        
        internal static string lblLocPerRequired {
            get {
                return ResourceManager.GetString("lblLocPerRequired", resourceCulture);
            }
        }
        
        internal static string lblLost {
            get {
                return ResourceManager.GetString("lblLost", resourceCulture);
            }
        }
        
        internal static string lblMin {
            get {
                return ResourceManager.GetString("lblMin", resourceCulture);
            }
        }
        
        internal static string lblMuck {
            get {
                return ResourceManager.GetString("lblMuck", resourceCulture);
            }
        }
        
        internal static string lblNoTicketFound {
            get {
                return ResourceManager.GetString("lblNoTicketFound", resourceCulture);
            }
        }
        
        internal static string lblOfPot {
            get {
                return ResourceManager.GetString("lblOfPot", resourceCulture);
            }
        }
        
        internal static string lblOmahaHiLo {
            get {
                return ResourceManager.GetString("lblOmahaHiLo", resourceCulture);
            }
        }
        
        internal static string lblOpenSetting {
            get {
                return ResourceManager.GetString("lblOpenSetting", resourceCulture);
            }
        }
        
        internal static string lblPermissionDenied {
            get {
                return ResourceManager.GetString("lblPermissionDenied", resourceCulture);
            }
        }
        
        internal static string lblPostBB {
            get {
                return ResourceManager.GetString("lblPostBB", resourceCulture);
            }
        }
        
        internal static string lblPostBigBlind {
            get {
                return ResourceManager.GetString("lblPostBigBlind", resourceCulture);
            }
        }
        
        internal static string lblPostBlind {
            get {
                return ResourceManager.GetString("lblPostBlind", resourceCulture);
            }
        }
        
        internal static string lblPostMissedBlind {
            get {
                return ResourceManager.GetString("lblPostMissedBlind", resourceCulture);
            }
        }
        
        internal static string lblPostSB {
            get {
                return ResourceManager.GetString("lblPostSB", resourceCulture);
            }
        }
        
        internal static string lblPostSmallBlind {
            get {
                return ResourceManager.GetString("lblPostSmallBlind", resourceCulture);
            }
        }
        
        internal static string lblPot {
            get {
                return ResourceManager.GetString("lblPot", resourceCulture);
            }
        }
        
        internal static string lblRedeemCashier {
            get {
                return ResourceManager.GetString("lblRedeemCashier", resourceCulture);
            }
        }
        
        internal static string lblRegistered {
            get {
                return ResourceManager.GetString("lblRegistered", resourceCulture);
            }
        }
        
        internal static string lblSaveDocReject {
            get {
                return ResourceManager.GetString("lblSaveDocReject", resourceCulture);
            }
        }
        
        internal static string lblSaveNotValid {
            get {
                return ResourceManager.GetString("lblSaveNotValid", resourceCulture);
            }
        }
        
        internal static string lblSaveVerified {
            get {
                return ResourceManager.GetString("lblSaveVerified", resourceCulture);
            }
        }
        
        internal static string lblSearch {
            get {
                return ResourceManager.GetString("lblSearch", resourceCulture);
            }
        }
        
        internal static string lblShow {
            get {
                return ResourceManager.GetString("lblShow", resourceCulture);
            }
        }
        
        internal static string lblSitBack {
            get {
                return ResourceManager.GetString("lblSitBack", resourceCulture);
            }
        }
        
        internal static string lblSitOut {
            get {
                return ResourceManager.GetString("lblSitOut", resourceCulture);
            }
        }
        
        internal static string lblSmall {
            get {
                return ResourceManager.GetString("lblSmall", resourceCulture);
            }
        }
        
        internal static string lblStandup {
            get {
                return ResourceManager.GetString("lblStandup", resourceCulture);
            }
        }
        
        internal static string lblTexasHoldem {
            get {
                return ResourceManager.GetString("lblTexasHoldem", resourceCulture);
            }
        }
        
        internal static string lblTo {
            get {
                return ResourceManager.GetString("lblTo", resourceCulture);
            }
        }
        
        internal static string lblTurnOnLocationSer {
            get {
                return ResourceManager.GetString("lblTurnOnLocationSer", resourceCulture);
            }
        }
        
        internal static string lblUnJoin {
            get {
                return ResourceManager.GetString("lblUnJoin", resourceCulture);
            }
        }
        
        internal static string lblUpdate {
            get {
                return ResourceManager.GetString("lblUpdate", resourceCulture);
            }
        }
        
        internal static string lblWinners {
            get {
                return ResourceManager.GetString("lblWinners", resourceCulture);
            }
        }
        
        internal static string lblWithdrawCashier {
            get {
                return ResourceManager.GetString("lblWithdrawCashier", resourceCulture);
            }
        }
        
        internal static string lblWon {
            get {
                return ResourceManager.GetString("lblWon", resourceCulture);
            }
        }
        
        internal static string lblWRIT {
            get {
                return ResourceManager.GetString("lblWRIT", resourceCulture);
            }
        }
        
        internal static string MANAGEMENT {
            get {
                return ResourceManager.GetString("MANAGEMENT", resourceCulture);
            }
        }
        
        internal static string MANAGE_MAIN {
            get {
                return ResourceManager.GetString("MANAGE_MAIN", resourceCulture);
            }
        }
        
        internal static string MANAGE_MAINE {
            get {
                return ResourceManager.GetString("MANAGE_MAINE", resourceCulture);
            }
        }
        
        internal static string Mon {
            get {
                return ResourceManager.GetString("Mon", resourceCulture);
            }
        }
        
        internal static string REFERENCE {
            get {
                return ResourceManager.GetString("REFERENCE", resourceCulture);
            }
        }
        
        internal static string Sat {
            get {
                return ResourceManager.GetString("Sat", resourceCulture);
            }
        }
        
        internal static string Sun {
            get {
                return ResourceManager.GetString("Sun", resourceCulture);
            }
        }
        
        internal static string Thu {
            get {
                return ResourceManager.GetString("Thu", resourceCulture);
            }
        }
        
        internal static string toastMsgAlreadyRegTournament {
            get {
                return ResourceManager.GetString("toastMsgAlreadyRegTournament", resourceCulture);
            }
        }
        
        internal static string toastMsgBackcardSettingResetSucc {
            get {
                return ResourceManager.GetString("toastMsgBackcardSettingResetSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgChatSettingResetSucc {
            get {
                return ResourceManager.GetString("toastMsgChatSettingResetSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgChatSettingSavedSucc {
            get {
                return ResourceManager.GetString("toastMsgChatSettingSavedSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgChipsReloadSucc {
            get {
                return ResourceManager.GetString("toastMsgChipsReloadSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgComingSoon {
            get {
                return ResourceManager.GetString("toastMsgComingSoon", resourceCulture);
            }
        }
        
        internal static string toastMsgDontHaveTicketTournament {
            get {
                return ResourceManager.GetString("toastMsgDontHaveTicketTournament", resourceCulture);
            }
        }
        
        internal static string toastMsgEligibleWithdrawAmount {
            get {
                return ResourceManager.GetString("toastMsgEligibleWithdrawAmount", resourceCulture);
            }
        }
        
        internal static string toastMsgFacecardSettingResetSucc {
            get {
                return ResourceManager.GetString("toastMsgFacecardSettingResetSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgGameSettingSavedSucc {
            get {
                return ResourceManager.GetString("toastMsgGameSettingSavedSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgGameSettingSetSucc {
            get {
                return ResourceManager.GetString("toastMsgGameSettingSetSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgGeneralSettingResetSucc {
            get {
                return ResourceManager.GetString("toastMsgGeneralSettingResetSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgGeneralSettingSavedSucc {
            get {
                return ResourceManager.GetString("toastMsgGeneralSettingSavedSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgHands {
            get {
                return ResourceManager.GetString("toastMsgHands", resourceCulture);
            }
        }
        
        internal static string toastMsgInValidPass {
            get {
                return ResourceManager.GetString("toastMsgInValidPass", resourceCulture);
            }
        }
        
        internal static string toastMsgNeedGPSService {
            get {
                return ResourceManager.GetString("toastMsgNeedGPSService", resourceCulture);
            }
        }
        
        internal static string toastMsgNickNameUpdateSucc {
            get {
                return ResourceManager.GetString("toastMsgNickNameUpdateSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgNotEnoughBalanceReg {
            get {
                return ResourceManager.GetString("toastMsgNotEnoughBalanceReg", resourceCulture);
            }
        }
        
        internal static string toastMsgNotEnoughChipsForAddOn {
            get {
                return ResourceManager.GetString("toastMsgNotEnoughChipsForAddOn", resourceCulture);
            }
        }
        
        internal static string toastMsgNotEnoughChipsReg {
            get {
                return ResourceManager.GetString("toastMsgNotEnoughChipsReg", resourceCulture);
            }
        }
        
        internal static string toastMsgNotEnoughVIPPointsReg {
            get {
                return ResourceManager.GetString("toastMsgNotEnoughVIPPointsReg", resourceCulture);
            }
        }
        
        internal static string toastMsgSelDoc2MB {
            get {
                return ResourceManager.GetString("toastMsgSelDoc2MB", resourceCulture);
            }
        }
        
        internal static string toastMsgSelTournamentJoin {
            get {
                return ResourceManager.GetString("toastMsgSelTournamentJoin", resourceCulture);
            }
        }
        
        internal static string toastMsgSomethingWentWrong {
            get {
                return ResourceManager.GetString("toastMsgSomethingWentWrong", resourceCulture);
            }
        }
        
        internal static string toastMsgSoundSettingResetSucc {
            get {
                return ResourceManager.GetString("toastMsgSoundSettingResetSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgSoundSettingSavedSucc {
            get {
                return ResourceManager.GetString("toastMsgSoundSettingSavedSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgTableAtFirst {
            get {
                return ResourceManager.GetString("toastMsgTableAtFirst", resourceCulture);
            }
        }
        
        internal static string toastMsgTableSettingResetSucc {
            get {
                return ResourceManager.GetString("toastMsgTableSettingResetSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgThemeSettingResetSucc {
            get {
                return ResourceManager.GetString("toastMsgThemeSettingResetSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgThemeSettingSavedSucc {
            get {
                return ResourceManager.GetString("toastMsgThemeSettingSavedSucc", resourceCulture);
            }
        }
        
        internal static string toastMsgWithdrawReqCancel {
            get {
                return ResourceManager.GetString("toastMsgWithdrawReqCancel", resourceCulture);
            }
        }
        
        internal static string toastMsgYouPay {
            get {
                return ResourceManager.GetString("toastMsgYouPay", resourceCulture);
            }
        }
        
        internal static string Tue {
            get {
                return ResourceManager.GetString("Tue", resourceCulture);
            }
        }
        
        internal static string TYPE {
            get {
                return ResourceManager.GetString("TYPE", resourceCulture);
            }
        }
        
        internal static string Wed {
            get {
                return ResourceManager.GetString("Wed", resourceCulture);
            }
        }
        
        internal static string WITHDRAW {
            get {
                return ResourceManager.GetString("WITHDRAW", resourceCulture);
            }
        }
        
        internal static string WITHDRAW_MANAGE {
            get {
                return ResourceManager.GetString("WITHDRAW_MANAGE", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591

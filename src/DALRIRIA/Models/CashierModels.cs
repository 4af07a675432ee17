using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DalriRia.Models
{
    /// <summary>
    /// Base of the classes whose changes the views follow
    /// </summary>
    public class ChangePropertyClass : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// The server's reckoning of a withdraw request before it is sent
    /// </summary>
    public class WithdrawConditionsData
    {
        public double WithdrawAmount { get; set; }
        public double ActualWithdraw { get; set; }
        public double WagerCharge { get; set; }
        public double AccumWagere { get; set; }
        public double ExpectedVIPPoint { get; set; }
        public double AccumVIP { get; set; }
        public double TDSAmount { get; set; }
        public double TotalWithdrawal { get; set; }
        public double TotalDeposit { get; set; }
    }

    /// <summary>
    /// A bank the player can add an account of
    /// </summary>
    public class BankDetails
    {
        public string DisplayString { get; set; }
        public string Value { get; set; }
    }

    public class PlayerPendingTransactions
    {
        public List<PendingTransList> ObjPendingTransactions { get; set; }
    }

    /// <summary>
    /// A withdraw request not paid out yet
    /// </summary>
    public class PendingTransList
    {
        public int RequestId { get; set; }
        public string TransId { get; set; }
        public string WithdrawDate { get; set; }
        public double Amount { get; set; }
        public string Status { get; set; }
    }

    public class CancelPendingRequestFilter
    {
        public int SkinId { get; set; }
        public int RequestId { get; set; }
        public string TransactionId { get; set; }
        public string NickName { get; set; }
        public string IPAddress { get; set; }
    }

    /// <summary>
    /// A deposit order at the payment gateway
    /// </summary>
    public class PayGatewayDetails
    {
        public string OrderId { get; set; }
        public double Amount { get; set; }
        public string PaymentGatewayType { get; set; }
        public string PaymentUrl { get; set; }
    }

    public class OnSuccesCall
    {
        public string Message { get; set; }
    }

    public class UpdatePayUTxnid
    {
        public string OrderId { get; set; }
        public string TxnId { get; set; }
        public string hash { get; set; }
    }

    /// <summary>
    /// A row of the cashier's transaction history
    /// </summary>
    public class CashierTransaction
    {
        public string TYPE { get; set; }
        public double Amount { get; set; }
        public string DATE { get; set; }
        public string REFERENCE { get; set; }
    }
}

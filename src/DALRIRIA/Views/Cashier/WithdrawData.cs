/*
 * Holds one pair of display strings, a key and its value.
 */
namespace DalriRia.Views.Cashier
{
    public class WithdrawData
    {
        public string DisplayKey { get; set; }
        public string DisplayValue { get; set; }
    }
}

using Xamarin.Forms;

namespace DalriRia.Views.GameTables
{
    public class MultiGameTable : ContentPage
    {
        readonly ObjInvokeGameTable objInvokeGameTable;

        public MultiGameTable(ObjInvokeGameTable objInvokeGameTable)
        {
            this.objInvokeGameTable = objInvokeGameTable;
            Title = "Tables";
        }
    }
}

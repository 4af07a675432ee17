using System.Net.Http;
using DalriRia.Framework;
using DalriRia.ModelClasses.Model;
using DalriRia.NativeControls;
using DalriRia.UtilityClasses;
using DalriRia.ViewControllers;
using DalriRia.Views.CommanPages;
using DalriRia.Views.Menu;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CashierHomePage : ContentPage
    {
    }
}

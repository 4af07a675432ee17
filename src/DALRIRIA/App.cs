using Xamarin.Forms;
using DalriRia.Views.Lobby;

namespace DalriRia
{
    public partial class App : Application
    {
        public App()
        {
            MainPage = new MainTabPage();
        }
    }
}

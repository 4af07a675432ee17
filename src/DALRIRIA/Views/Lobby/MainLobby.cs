using Xamarin.Forms;

namespace DalriRia.Views.Lobby
{
    public class MainLobby : ContentPage
    {
        public MainLobby()
        {
            Title = "Lobby";
        }
    }
}

using System;
using Rg.Plugins.Popup;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;

namespace DalriRia.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewTourneyLobby : ContentPage, IDisposable
    {
    }
}

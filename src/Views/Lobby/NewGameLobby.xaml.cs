using System;
using DalriRia.Languages;
using DalriRia.Services;
using DalriRia.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Lobby
{
    public partial class NewGameLobby : ContentPage, IDisposable
    {
    }
}

using System;
using Rg.Plugins.Popup.Extensions;
using DalriRia.Controls.Toast;
using DalriRia.Core.Models;
using DalriRia.Models;
using DalriRia.Models.Application;
using DalriRia.Services;
using DalriRia.Services.Application;
using DalriRia.Services.UI.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerHandHistory : Rg.Plugins.Popup.Pages.PopupPage, IDisposable
    {
    }
}

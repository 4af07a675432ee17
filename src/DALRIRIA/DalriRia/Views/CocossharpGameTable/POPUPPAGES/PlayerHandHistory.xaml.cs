using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using DalriRia.LanguageHelpers;
using DalriRia.ViewModels.CocossharpGameTable;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerHandHistory : PopupPage
    {
        public PlayerHandHistory()
        {
            InitializeComponent();
        }
    }
}

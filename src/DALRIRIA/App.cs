using Xamarin.Forms;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels;
using DalriRia.Views.Lobby;

namespace DalriRia
{
    public partial class App : Application
    {
        public static MainUserViewModel objMainUserViewModel;

        public App()
        {
            objMainUserViewModel = new MainUserViewModel();
            MainPage = new MainTabPage();
        }

        /// <summary>
        /// The login screen is not part of this code: the player named in the settings signs in
        /// </summary>
        protected override async void OnStart()
        {
            if (await objMainUserViewModel.SignIn(SettingsImplementationChanges.UserName, SettingsImplementationChanges.Password))
            {
                MessagingCenter.Send(this, "LoadValuesAfterLogin");
            }
            else
            {
                ModCommon.TraceLog("Error App-OnStart sign-in failed for " + SettingsImplementationChanges.UserName);
            }
        }
    }
}

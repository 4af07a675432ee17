/*
 * Hosts the lobby and a multi-table game view as two tabs, switching between them on a
 * "ShowTableGameTable" message and turning the back button into a close-app popup.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;



using DalriRia.UtilityClasses;

using DalriRia.Views.GameTables;

namespace DalriRia.Views.Lobby
{
    public class MainTabPage : TabbedPage
    {
        public MainTabPage()
        {
            // Stored on ModCommon before the tab is built, so the tab and other code share one
            // table object.
            ModCommon.ImplemultiTable = new ObjInvokeGameTable();
            this.Children.Add(new MainLobby());
            this.Children.Add(new MultiGameTable(ModCommon.ImplemultiTable));
            this.CurrentPage = this.Children[0];

            MessagingCenter.Subscribe<App, bool>(Application.Current, "ShowTableGameTable", (sender, isGameTable) =>
                 {
                     ShowGameTable(isGameTable);
                 });
        }

        protected override bool OnBackButtonPressed()
        {
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new CommanPages.CloseApplicationPopup());
            // True marks the back press as handled, so the app stays open behind the popup.
            return true;
        }

        void ShowGameTable(bool isGameTable)
        {
            try
            {
                if (isGameTable)
                {
                    // Index 1 is the game-table tab because of the add order in the constructor.
                    this.CurrentPage = this.Children[1];
                }
                else
                {
                    this.CurrentPage = this.Children[0];
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobby-OpenTableFromActive " + ex.Message);
            }
        }
    }
}

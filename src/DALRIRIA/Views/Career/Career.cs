/*
 * Code-behind of the career page. It binds a CareerViewModel and writes into lblDateRange the last
 * seven days, today included. It gives each list row a template that holds this page. Tapping the
 * header shows CareerMenu, the notice opens a CareerNotice popup, and OnClubTap handles the menu's
 * ClubItemClicked.
 */
using System;
using System.Globalization;
using DalriRia.Models;
using DalriRia.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace DalriRia.Views.Career
{
    /// <summary>
    /// The player's career (from the real-money menu): pick a game type, then the last week's sessions, statistics and balance chart
    /// </summary>
    public partial class Career
    {
        CareerViewModel vm = new CareerViewModel();
        CareerTabData ObjCarrerTabData;
        DateTime EndDate = DateTime.Today;
        DateTime StartDate = DateTime.Today.AddDays(-6);

        public Career()
        {
            // BindingContext is set before InitializeComponent, so bindings find the view model as
            // the controls are built.
            BindingContext = vm;
            InitializeComponent();
            lblDateRange.Text = StartDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + " - " + EndDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            LobbyGameHandList.ItemTemplate = new DataTemplate(new CareerRowTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            CareerMenu.ClubItemClicked += OnClubTap;
        }

        private void OnHeaderTap(object sender, EventArgs args)
        {
            CareerMenu.IsVisible = true;
        }

        private async void OnNoticeTap(object sender, EventArgs args)
        {
            await PopupNavigation.Instance.PushAsync(new CareerNotice());
        }

        private sealed partial class CareerRowTemplate
        {
            internal object[] parentValues;
        }
    }
}

using System;
using System.Reflection;
using Xamarin.Forms;

namespace DalriRia.Views.Lobby
{
    /// <summary>
    /// The lobby pages' bar (their ControlTemplate "NavigationBarTemplate"): menu, nickname and chips, cashier,
    /// rewards and notifications; a tap runs the page's handler of the name in the item's ClassId
    /// </summary>
    public partial class NavigationBar : ContentView
    {
        public NavigationBar()
        {
            InitializeComponent();
            App.objMainUserViewModel.PropertyChanged += (sender, e) => ShowPlayer();
            ShowPlayer();
        }

        private void ShowPlayer()
        {
            lblNickname.Text = App.objMainUserViewModel.UserEmail;
            lblChips.Text = App.objMainUserViewModel.PlayerChipDisplay;
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            foreach (var item in new View[] { ImgCashier, ImgGift, ImgBell })
            {
                item.IsVisible = PageHandler(item.ClassId) != null;
            }
        }

        private MethodInfo PageHandler(string name)
        {
            return Parent?.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        private void OnMenuTapped(object sender, EventArgs e)
        {
            MessagingCenter.Send((App)Application.Current, "SetMenuOptionTabActive");
        }

        private void OnPageHandlerTapped(object sender, EventArgs e)
        {
            PageHandler(((Element)sender).ClassId)?.Invoke(Parent, new[] { sender, e });
        }
    }
}

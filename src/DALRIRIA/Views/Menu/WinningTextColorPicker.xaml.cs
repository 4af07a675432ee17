/*
 * Shows a grid of colour choices loaded through a profile view model and reports the tapped colour
 * to subscribers. The constructor binds the view model and starts the load; each tap clears every
 * item's ImageOpacity2 mark, marks the tapped one, stores its BackColor as SelectedThemeColor and
 * raises WinningColorCommand with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WinningTextColorPicker : ContentView
    {
        public event WinningTextColorCommandDelegate WinningColorCommand;
        ProfilePageViewModel vm = new ProfilePageViewModel();
        public WinningTextColorPicker()
        {
            BindingContext = vm;
            InitializeComponent();
            GetWTColorList();
        }

        /// <summary>
        /// The constructor does not await this, so the grid has no items until
        /// ShowWinningTextColorList completes; the list is read from vm only afterwards.
        /// </summary>
        public async void GetWTColorList()
        {
            await vm.ShowWinningTextColorList();
            ColorItemList.FlowItemsSource = vm._ChooseWinningTextColor;
        }

        private void ColorItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;

                ColorTapped(e.Item);
            }
            catch (Exception err)
            {
                ModCommon.TraceLog("Error WinningTextColorPicker-ItemTapped " + err.Message.ToString());
            }
        }

        void ColorTapped(Object tappedColor)
        {
            try
            {
                foreach (ProfilePageViewModel.AllSoundType item in vm._ChooseWinningTextColor)
                {
                    item.ImageOpacity2 = 0;
                }
                ((dynamic)tappedColor).ImageOpacity2 = 1;
                List<string> selectedIds = vm._ChooseWinningTextColor.Where(x => x.ImageOpacity2 == 1).Select(x => x.SoundID).ToList();
                List<string> selectedColorCodes = vm._ChooseWinningTextColor.Where(x => x.ImageOpacity2 == 1).Select(x => x.BackColor).ToList();
                // The list is empty when the tapped object is not an item of
                // _ChooseWinningTextColor, and then no event is raised.
                if (selectedIds.Count > 0)
                {
                    vm.SelectedThemeColor = selectedColorCodes[0];
                    WinningColorCommand?.Invoke(vm.SelectedThemeColor);
                }
            }
            catch (Exception err)
            {
                ModCommon.TraceLog("Error WinningTextColorPicker-BankListItemTapped " + err.Message.ToString());
            }
        }
    }
}

/*
 * Lets the user change a nickname in a popup: it puts the current user's email into a new profile
 * view model, starts loading a cost message into it and binds it to the page. The popup closes
 * itself with a toast when the view model raises SaveNickName. Typed text is limited to 12
 * letters, digits or underscores.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using DalriRia.ViewModels.Profile;
using DalriRia.UtilityClasses;

namespace DalriRia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeNicknamePopup : PopupPage
    {
        ProfilePageViewModel vm = new ProfilePageViewModel();
        public ChangeNicknamePopup()
        {
            vm.Obj_NickName = App.objMainUserViewModel.UserEmail;
            // This async void call is not awaited, so the constructor carries on and the cost
            // message reaches the view model later.
            ShowCountCostFromDB();
            this.BindingContext = vm;
            vm.SaveNickName += () =>
            {
                OnNickNameCreatedSuccessfully();
            };
            InitializeComponent();
        }
        private void OnBtnClosePopup(object sender , EventArgs args)
        {
            try
            {
                // Pops only when a popup is open, so closing with an empty stack does nothing.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception )
            {

            }
        }
        private async void OnNickNameCreatedSuccessfully()
        {
            CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgNickNameUpdateSucc").ToString());
            try
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    await PopupNavigation.Instance.PopAsync(true);                    
                }

            }
            catch (Exception )
            {
                
            }
        }
        private void UserName_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                if(e.NewTextValue != null)
                {
                    // Typing a 13th character cuts the text back to its first 12 with Remove(12),
                    // which raises this handler again.
                    if(e.NewTextValue.Length > 12)
                    {
                        UserName.Text = UserName.Text.Remove(12);
                    }
                    Regex rgx = new Regex(@"^[a-zA-Z0-9_]+$");
                    // Empty text is allowed so the field can be cleared; any other character
                    // reverts the field, e.g. typing "ab-" restores "ab".
                    if (e.NewTextValue.Length > 0)
                    {
                        if (!rgx.IsMatch(e.NewTextValue))
                        {
                            UserName.Text = e.OldTextValue;
                        }
                    }
                }                
                
            }
            catch (Exception ex)
            {

                ModCommon.TraceLog("Error ChangeNickName-GetVerificationCode " + ex.Message.ToString());
                return;
            }
        }
        public async void ShowCountCostFromDB()
        {
            try
            {
                var changeCount = await vm.ShowChangeCount();
                vm.ShowCostMessage = changeCount.CostMessage;
            }
            catch (Exception ex)
            {

                ModCommon.TraceLog("Error ChangeNickName-ShowCountCostFromDB " + ex.Message.ToString());
                return;
            }

        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back button to its default handling.
            return false;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clearing Content drops the controls once hidden, so reopening needs a new instance.
            Content = null;
        }
    }
}

/*
 * Shows a popup that asks for a table password, compares what the user typed (bound through the
 * view model) with the password given at construction, and reports the outcome to subscribers of
 * ProtectedTableCommand. Close and cancel both report false. OK reports true only on an exact
 * match; otherwise it clears the entry and shows a translated toast. The hardware back button is
 * consumed, and each handler logs exceptions through ModCommon.TraceLog.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Lobby;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordProtectedPanel : PopupPage
    {
        /// <summary>
        /// Serves as the BindingContext, so its Password holds the text the user enters, which
        /// OnBtnOK reads.
        /// </summary>
        GameLobbyViewModel vm = new GameLobbyViewModel();
        string _Password;
        #region We have created our events here

        public event ProtectedTableCommandDelegate ProtectedTableCommand;

        #endregion

        /// <summary>
        /// The dynamic argument is converted to string when stored, so a non-string value throws at
        /// runtime here.
        /// </summary>
        public PasswordProtectedPanel(dynamic tablePassword)
        {
            _Password = tablePassword;
            BindingContext = vm;
            InitializeComponent();
            this.FlowDirection = Xamarin.Forms.Localization.Current.FlowDirection;
        }

        #region "Private Methods"

        private async void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                ProtectedTableCommand?.Invoke(false);
                // PopAsync runs only when a popup is on the stack.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    await PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PasswordProtectedPanel OnBtnClosePopup" + ex.Message);
            }
        }

        private void OnTapPass(object sender, EventArgs args)
        {
            try
            {
                // When EyeOn is hidden, the text is currently shown, so this branch masks it and
                // shows EyeOn; the else branch does the reverse.
                if (EyeOn.Opacity == 0)
                {
                    EyeOn.Opacity = 1;
                    EyeOff.Opacity = 0;

                    Password.IsPassword = true;
                }
                else
                {
                    EyeOn.Opacity = 0;
                    EyeOff.Opacity = 1;

                    Password.IsPassword = false;
                }
                // Puts the caret at the end of the entered text after toggling; skipped when
                // nothing has been typed.
                if (Password.Text != null)
                {
                    Password.CursorPosition = Password.Text.Length;
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PasswordProtectedPanel OnTapPass" + ex.Message);
            }
        }

        // event handlers for the Closing popup page
        private async void OnBtnCanclePopup(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {

                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                  await  PopupNavigation.Instance.PopAsync(true);
                }
                ProtectedTableCommand?.Invoke(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PasswordProtectedPanel OnBtnFoldPopup" + ex.Message);
            }
        }

        private async void OnBtnOK(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // The string == operator compares ordinally and is case-sensitive, so the typed
                // text must match exactly.
                if (vm.Password == _Password)
                {
                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                    {
                       await  PopupNavigation.Instance.PopAsync(true);
                    }
                    // Raised after the popup is popped, whereas OnBtnClosePopup raises its event
                    // before popping.
                    ProtectedTableCommand?.Invoke(true);
                }
                else
                {
                    // Clears the entry so the user retypes, and leaves the popup open.
                    vm.Password = "";
                    CustomToast.LongMessage(App.translateExtension.TranslateTextValue("toastMsgInValidPass").ToString());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PasswordProtectedPanel OnBtnFoldPopup" + ex.Message);
            }
        }
        /// <summary>
        /// Returning true consumes the back press, so the popup closes only through its buttons.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
        #endregion
    }
}

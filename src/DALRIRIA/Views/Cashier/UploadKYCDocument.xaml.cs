/*
 * A popup that collects two document pictures into the shared CashierViewModel through
 * PickDocument: PanDocImageArray from KYCDocument1 and AdharDocImageArray from KYCDocument2. Each
 * picture can be cleared again. Submit calls the view model's UploadKYCDocument and closes the
 * popup only when that returns true; ClosePopup removes the page and raises PopupClose.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DalriRia.NativeControls;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Cashier;
using DalriRia.Views.CocossharpGameTable.POPUPPAGES;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Cashier
{
    /// <summary>
    /// KYC: the PAN card and Aadhaar card pictures, their numbers and the player's names, sent to the server
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UploadKYCDocument : PopupPage
    {
        public bool IsPageOpen = false;
        CashierViewModel vm;

        public event PopupCloseDelegate PopupClose;

        public UploadKYCDocument(CashierViewModel cashierViewModel)
        {
            vm = cashierViewModel;
            // a new popup starts with what it shows: no documents
            vm.PanDocImageArray = vm.AdharDocImageArray = null;
            BindingContext = vm;
            InitializeComponent();
        }

        private async void OnBtnClosePopup(object sender, EventArgs args)
        {
            await ClosePopup();
        }

        // A document's picture: its image shows it, its bytes go to the server
        private void PickDocument(Image image, Action<byte[]> setBytes)
        {
            // The try covers only building and showing the cropper; Success runs later, so an
            // error inside it is not caught here.
            try
            {
                new ImageCropper
                {
                    AspectRatioX = 0,
                    AspectRatioY = 0,
                    Success = (imageFile) => Device.BeginInvokeOnMainThread(() =>
                    {
                        image.Source = ImageSource.FromFile(imageFile);
                        setBytes(System.IO.File.ReadAllBytes(imageFile));
                    })
                }.Show(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error UploadKYCDocument-PickDocument " + ex.Message);
            }
        }

        private void OnImageClick(object sender, EventArgs args)
        {
            PickDocument(KYCDocument1, bytes => vm.PanDocImageArray = bytes);
        }

        private void OnDelete1Click(object sender, EventArgs args)
        {
            // Resetting to the AddFiles image and nulling the bytes returns the slot to the empty
            // state the constructor leaves it in.
            KYCDocument1.Source = "AddFiles";
            vm.PanDocImageArray = null;
        }

        private void OnKYCDocument2(object sender, EventArgs args)
        {
            PickDocument(KYCDocument2, bytes => vm.AdharDocImageArray = bytes);
        }

        private void OnDelete2Click(object sender, EventArgs args)
        {
            KYCDocument2.Source = "AddFiles";
            vm.AdharDocImageArray = null;
        }

        private async void OnSubmitButton(object sender, EventArgs args)
        {
            // A false result leaves the popup open with its pictures.
            if (await vm.UploadKYCDocument())
            {
                await ClosePopup();
            }
        }

        public async Task ClosePopup()
        {
            try
            {
                // The stack check lets ClosePopup run twice, for example from submit and the close
                // button, without removing a page that is already gone; PopupClose is raised
                // either way.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                {
                    await PopupNavigation.Instance.RemovePageAsync(this);
                }
                PopupClose?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error UploadKYCDocument-ClosePopup " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // IsPageOpen is only cleared here; nothing in this file sets it to true.
            IsPageOpen = false;
        }
    }
}

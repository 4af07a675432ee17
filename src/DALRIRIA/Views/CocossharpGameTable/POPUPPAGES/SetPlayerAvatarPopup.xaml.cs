/*
 * Lets the player change their avatar, either by tapping one of the default avatars or by
 * supplying a camera photo or gallery image, and passes the choice to a ProfilePageViewModel. A
 * tapped default avatar's Key becomes the view model's AvatarName and is saved. A photo goes
 * through ImageCropper, whose Success callback passes the file path to UploadPlayerAvatar, which
 * loads the bytes into the view model and uploads them on the main thread. On iOS the popup closes
 * before the picker opens; on Android it closes after the picker call completes. Failures in the
 * picker, upload, save and close paths are caught and logged through ModCommon.TraceLog rather
 * than rethrown.
 */
using DLToolkit.Forms.Controls;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DalriRia.NativeControls;
using DalriRia.UtilityClasses;
using DalriRia.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetPlayerAvatarPopup : PopupPage
    {
        public object objEmoji;
        public bool IsPageOpen = false;
        /// <summary>
        /// The one view model instance serves as the binding context and also receives both
        /// uploaded image bytes and saved avatar names, so they all act on the same profile state.
        /// </summary>
        ProfilePageViewModel vm =new ProfilePageViewModel();
        public SetPlayerAvatarPopup()
        {
            // The binding context is set before InitializeComponent so that bindings declared in
            // the XAML resolve against vm.
            BindingContext = vm;
            InitializeComponent();
        }

        #region[ == APPERANCE == ]
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The list is rebuilt from AnimationCLS.ObjDefaultAvatar each time the popup appears,
            // and is then scrolled back to the first item without animation.
            DefaultAvatarList.FlowItemsSource = AnimationCLS.ObjDefaultAvatar.ToList();
            DefaultAvatarList.FlowScrollTo(0,ScrollToPosition.Start ,false);
        }
        #endregion

        #region[ == PAGE LAYOUT AND EVENTS == ]

        #region[ == ADD RESULT IMAGE FROM EVENT == ]
        async void OnCameraIcon(object sender, EventArgs args)
        {
            try
            {
                // The two platform checks are separate ifs, so on any runtime other than iOS or
                // Android, tapping the icon does nothing.
                if (Device.RuntimePlatform == "iOS")
                {
                    try
                    {
                        // On iOS the popup is dismissed before the camera is shown; the Android
                        // path shows the camera first and closes afterwards.
                        await ClosePopup();
                        using (var imgCropper = new ImageCropper())
                        {
                            await imgCropper.ShowCamera(this);
                            imgCropper.Success = (imageFile) =>
                            {
                                ModCommon.TraceLog("SetPlayerAvatarPopup" +"- " +"From OnCameraIcon ");
                                UploadPlayerAvatar(imageFile);                            
                            };
                            
                        }
                    }
                    catch (Exception ex)
                    {
                        // This inner catch tags its log entry with INNER so that iOS picker
                        // failures can be told apart from errors caught by the outer handler.
                        ModCommon.TraceLog("Error SetPlayerAvatarPopup" + "-" + "OnCameraIcon[INNER] " + ex.Message + ex.StackTrace);
                    }
                }
                if (Device.RuntimePlatform == "Android")
                {
                    this.OpenCameraAndroid();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup" + "-" + "OnCameraIcon " + ex.Message + ex.StackTrace);
            }
        }

        async void OnGallaryIcon(object sender, EventArgs args)
        {
            try
            {
                if (Device.RuntimePlatform == "iOS")
                {
                    try
                    {
                        await ClosePopup();
                        using (var imgCropper = new ImageCropper())
                        {
                            await imgCropper.ShowGallary(this);
                            imgCropper.Success = (imageFile) =>
                            {
                                ModCommon.TraceLog("SetPlayerAvatarPopup" +"- " +"From OnGallaryIcon ");
                                UploadPlayerAvatar(imageFile);                            
                            };                            
                        }
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error SetPlayerAvatarPopup" + "-" + "OnGallaryIcon[INNER] " + ex.Message + ex.StackTrace);
                    }
                }
                if (Device.RuntimePlatform == "Android")
                {
                    this.OpenGalleryAndroid();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup" + "-" + "OnGallaryIcon " + ex.Message + ex.StackTrace);
            }
        }

       private async void OpenCameraAndroid()
        {
            try
            {
                // The Success callback is attached in the object initializer, so it is already in
                // place when ShowCamera starts.
                await new ImageCropper() { Success = (imageFile) =>
                {
                    ModCommon.TraceLog("SetPlayerAvatarPopup"+"- "+"From OpenCameraAndroid ");                
                    UploadPlayerAvatar(imageFile);
                }}.ShowCamera(this);
                // The popup is closed only after ShowCamera's task completes, so it stays on the
                // stack while the camera is in use.
                await ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup"+"-"+"OpenCameraAndroid " + ex.Message + ex.StackTrace);
            }
        }

        private async void OpenGalleryAndroid()
        {
            try
            {
                await new ImageCropper()
                {
                    Success = (imageFile) =>
                    {
                        ModCommon.TraceLog("SetPlayerAvatarPopup"+"- "+"From OpenGalleryAndroid ");
                        UploadPlayerAvatar(imageFile);
                    }
                }.ShowGallary(this);
                await ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup"+"-"+"OpenGalleryAndroid " + ex.Message + ex.StackTrace);
            }
        }

        public void UploadPlayerAvatar(string FileImage)
        {
            try
            {
                // The read and upload run on the main thread. Exceptions raised inside this queued
                // lambda do not reach the outer catch, which is why the lambda has its own try
                // block.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // The entire file is read into memory before UploadProfileImage is called,
                        // which sends whatever ImageArray holds.
                        vm.ImageArray = File.ReadAllBytes(FileImage);
                        await vm.UploadProfileImage();
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error SetPlayerAvatarPopup" + "-" + "UploadPlayerAvatar[INNER] " + ex.Message + ex.StackTrace);
                    }
                });
            }
            catch (Exception ex)
            {
                // This outer catch only sees failures that occur while the work is being queued.
                ModCommon.TraceLog("Error SetPlayerAvatarPopup"+"-"+"UploadPlayerAvatar " + ex.Message + ex.StackTrace);
            }
        }
        #endregion

        #region[== CLOSE POPUP ==]
        async void OnBtnClosePopup(object sender, EventArgs args)
        {
            await ClosePopup();
        }
        #endregion

        #region[== DEFAULT AVATAR TAPPED ==]
        private async void Handle_DefaultAvatarItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Key is looked up at runtime on whatever object the list item is. An item without
                // Key throws, the error is logged, and the popup stays open.
                dynamic item = e.Item;
                vm.AvatarName = Convert.ToString(item.Key);
                // Saving happens before closing, so a failed save skips ClosePopup and leaves the
                // popup visible.
                await vm.SavePlayerAvatar();
                await ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup"+"-"+"Handle_DefaultAvatarItemTapped " + ex.Message + ex.StackTrace);
            }
        }
        #endregion

        public async Task ClosePopup()
        {
            try
            {
                // This pops whichever popup is on top of the stack, and skips PopAsync entirely
                // when the stack is empty.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-ClosePopup " + ex.Message + ex.StackTrace);
            }
        }
        #endregion

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The flag is cleared whenever the page leaves the screen, however it was closed.
            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false reports the back press as not handled by this page, so the default
            // back handling applies.
            return false;
        }
    }
}

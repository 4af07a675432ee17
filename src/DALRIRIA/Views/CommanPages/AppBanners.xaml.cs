/*
 * Shows a web banner inside the WebView named Browser. The CallFrom bindable property chooses
 * between the top and the bottom banner. Both the constructor and each change of CallFrom call
 * LoadContent. LoadContent shows a blank dark page, waits one second, then points Browser at a URL
 * built from ModCommon.BaseURL.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DalriRia.UtilityClasses;
using System.Threading.Tasks;
namespace DalriRia.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppBanners : ContentView
    {
        /// <summary>
        /// The default of "TopBanner" never raises OnCallFromChanged, so the constructor has to
        /// load that default itself.
        /// </summary>
        public static readonly BindableProperty CallFromProperty =
          BindableProperty.Create("CallFrom", typeof(string), typeof(AppBanners), "TopBanner", BindingMode.TwoWay, null, propertyChanged: OnCallFromChanged);
        public event FromCallChangeEvent CallChange;

        /// <summary>
        /// This source and htmlSource are created once and reused, and LoadContent switches Browser
        /// between them.
        /// </summary>
        UrlWebViewSource liveSource;
        HtmlWebViewSource htmlSource;

        public bool IsPageOpen;

        public AppBanners()
        {
            InitializeComponent();

            liveSource = new UrlWebViewSource();
            htmlSource = new HtmlWebViewSource();
            // Fills the view with a near-black page while the live banner is pending.
            htmlSource.Html = "<html><body bgcolor=\"#0A0A0A\"></body></html>";
            
            if (this.ClassId== "TopBanner")
            {
                CallFrom = "TopBanner";
            }          
            LoadContent(CallFrom);
        }

        public string CallFrom
        {
            get { return (string)GetValue(CallFromProperty); }
            set { SetValue(CallFromProperty, value); }
        }

        private static void OnCallFromChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((AppBanners)bindable).LoadContent((string)newValue);
        }

        /// <summary>
        /// As async void, callers cannot await it. A value other than the two banner names leaves
        /// Browser unchanged.
        /// </summary>
        public async void LoadContent(string CallFrom)
        {
            try
            {
                if (CallFrom == "TopBanner")
                {
                    liveSource.Url = ModCommon.IsPlayMoneyUser == true ? ModCommon.BaseURL + "/APP/mobile/topbanner-ios.asp" : ModCommon.BaseURL + "/APP/mobile/topbanner-android.asp";
                    // Setting the blank page first makes the later assignment of liveSource a real
                    // change of Source, even when liveSource was already showing.
                    Browser.Source = htmlSource;
                    await Task.Delay(1000);
                    Browser.Source = liveSource;
                }
                else if (CallFrom == "BottomBanner")
                {
                    liveSource.Url = ModCommon.IsPlayMoneyUser == true ? ModCommon.BaseURL + "/APP/mobile/topbanner-ios.asp" : ModCommon.BaseURL + "/APP/mobile/bottombanner-android.asp";
                    Browser.Source = htmlSource;
                    await Task.Delay(1000);
                    Browser.Source = liveSource;
                }
               
            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than rethrown.
                ModCommon.TraceLog("Error  AppBannersWebView LoadContent " + ex.Message.ToString() + ex.StackTrace);
            }
           
        }
    }
}

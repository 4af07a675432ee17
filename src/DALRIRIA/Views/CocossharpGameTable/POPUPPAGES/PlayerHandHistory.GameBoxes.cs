/*
 * Builds a dimmed popup and, on screens wider than 720, enlarges its four game boxes to fixed
 * sizes.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class PlayerHandHistory : PopupPage, IDisposable
    {
        public PlayerHandHistory(params object[] parentValues)
        {
            // Must run first, because it creates the named boxes that are resized below.
            InitializeComponent();
            // The ARGB hex gives partially transparent black behind the popup.
            BackgroundColor = Color.FromHex("#CC000000");
            // The width is in physical pixels, so dense small screens may also pass this check.
            if (DeviceDisplay.ScreenMetrics.Width > 720)
            {
                holdemBox.WidthRequest = 800;
                holdemBox.HeightRequest = 800;
                TournamentBox.WidthRequest = 800;
                TournamentBox.HeightRequest = 800;
                SpinBox.WidthRequest = 700;
                SpinBox.HeightRequest = 700;
                CashBox.WidthRequest = 700;
                CashBox.HeightRequest = 700;
            }
        }
    }
}

// The phone platform's part (what MainActivity does on Android): Forms.Init, LoadApplication(new App()), on the text device.
using System;
using DalriRia.Models;
using Xamarin.Forms;
using Xamarin.Forms.Platform;

[assembly: Dependency(typeof(DalriRia.Host.CloseApplication))]
[assembly: Dependency(typeof(DalriRia.Host.GPSPermission))]
[assembly: Dependency(typeof(DalriRia.Host.ExtendedViewService))]

namespace DalriRia.Host
{
    public static class Program
    {
        public static readonly TextDevice Device = new TextDevice();

        public static void Main()
        {
            Forms.Init();
            Device.LoadApplication(new App());
            Device.Run(Console.In, Console.Out);
        }
    }

    /// <summary>The platform's way to close the app: the device stops.</summary>
    public class CloseApplication : ICloseApplication
    {
        public void closeApplication()
        {
            Program.Device.Quit();
        }
    }

    /// <summary>The platform's location switch: the device says it is on.</summary>
    public class GPSPermission : IGPSPermission
    {
        public void EnableGPS()
        {
            TextDevice.Toast("(device) location service turned on");
        }
    }

    /// <summary>The platform's status bar and the colour behind it: the text device has none.</summary>
    public class ExtendedViewService : IExtendedViewService
    {
        public void ExtendedBackgroundColor(Color color)
        {
        }

        public void StatusBarHiddenStatus(Hidden status)
        {
        }
    }
}

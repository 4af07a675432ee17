// The phone platform's part (what MainActivity does on Android): Forms.Init, LoadApplication(new App()), on the text device.
using System;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Platform;

[assembly: Dependency(typeof(DalriRia.Host.CloseApplication))]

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
}

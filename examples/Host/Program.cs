// The phone platform's part (what MainActivity does on Android): Forms.Init, LoadApplication(new App()), on the text device.
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform;

namespace DalriRia.Host
{
    public static class Program
    {
        public static void Main()
        {
            Forms.Init();
            var device = new TextDevice();
            device.LoadApplication(new App());
            device.Run(Console.In, Console.Out);
        }
    }
}

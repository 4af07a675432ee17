using System;

namespace DalriRia.Models
{
    /// <summary>Ends the program; the platform registers its implementation with DependencyService.</summary>
    public interface ICloseApplication
    {
        void closeApplication();
    }

    /// <summary>Turns the device's location service on; the platform registers its implementation.</summary>
    public interface IGPSPermission
    {
        void EnableGPS();
    }

    /// <summary>Downloads the app's update; the platform registers its implementation.</summary>
    public interface IDownloader
    {
    }

    public class DownloadEventArgs : EventArgs
    {
        public bool FileSaved { get; set; }
    }

    public class ProgressEventArgs : EventArgs
    {
        public double ProgressP { get; set; }
    }
}

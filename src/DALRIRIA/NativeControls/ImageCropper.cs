using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DalriRia.NativeControls
{
    /// <summary>
    /// Takes a picture from the phone's camera or gallery and hands its file to Success.
    /// No camera here: the device's pictures folder stands for both, its newest image being the one taken or picked; with none, nothing is picked.
    /// </summary>
    public class ImageCropper : IDisposable
    {
        static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png" };

        public int AspectRatioX { get; set; }
        public int AspectRatioY { get; set; }
        public Action<string> Success { get; set; }

        public Task Show(Page page) => Pick();

        public Task ShowCamera(Page page) => Pick();

        public Task ShowGallary(Page page) => Pick();

        Task Pick()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            var file = Directory.Exists(folder)
                ? new DirectoryInfo(folder).GetFiles().Where(f => ImageExtensions.Contains(f.Extension.ToLowerInvariant())).OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault()
                : null;
            if (file != null)
                Success?.Invoke(file.FullName);
            return Task.CompletedTask;
        }

        public void Dispose()
        {
        }
    }
}

using Xamarin.Forms;

namespace DalriRia.Views.Lobby
{
    /// <summary>
    /// The cash lobby's table view, sized like the table background; knows the lobby page it is on
    /// </summary>
    public class GLTViewControl : ContentView
    {
        public ContentPage ParentPage { get; set; }
    }
}

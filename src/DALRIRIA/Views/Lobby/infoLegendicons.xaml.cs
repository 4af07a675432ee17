/*
 * A Xamarin.Forms content view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRen.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class infoLegendicons : ContentView
    {
        public infoLegendicons()
        {
            // Builds the XAML-declared children, so none of them exist before this call.
            InitializeComponent();
        }
    }
}

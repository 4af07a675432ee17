/*
 * Code-behind for a view cell that loads its layout from compiled XAML in its constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.CustomCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IncomingViewCell : ViewCell
    {
        public IncomingViewCell()
        {
            InitializeComponent();
        }
    }
}

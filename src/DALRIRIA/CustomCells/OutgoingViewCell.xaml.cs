/*
 * A list cell whose whole layout comes from its paired XAML markup, compiled at build time.
 */
namespace DalriRia.CustomCells {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class OutgoingViewCell : global::Xamarin.Forms.ViewCell {
        public OutgoingViewCell() {
            // Builds the cell's view from that markup, so the cell stays empty without this call.
            InitializeComponent();
        }
    }
}

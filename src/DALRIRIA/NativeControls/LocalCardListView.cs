using Xamarin.Forms;

namespace DalriRia.NativeControls
{
    /// <summary>A list view with the platform's card look and refresh styles.</summary>
    public class LocalCardListView : ListView
    {
        public bool CanRefresh { get; set; }
        public bool UseYouTubeStyle { get; set; }
        public bool AddMore { get; set; }

        /// <summary>Remakes the rows from the items.</summary>
        public void Refresh()
        {
            var items = ItemsSource;
            ItemsSource = null;
            ItemsSource = items;
        }

        /// <summary>Headless: there is no layout pass to resume.</summary>
        public void ResumeLayout()
        {
        }
    }
}

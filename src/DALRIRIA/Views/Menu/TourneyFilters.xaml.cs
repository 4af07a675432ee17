using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DalriRia.Views.Menu
{
    /// <summary>
    /// The tournament lobby's filter panel: the tournament types to keep (none keeps all)
    /// </summary>
    public partial class TourneyFilters : ContentView
    {
        public event EventHandler ItemClicked_Reset;

        public TourneyFilters()
        {
            InitializeComponent();
        }

        public List<string> TourneyTypes => new[] { TypeFreeroll, TypeBounty }.Where(c => c.IsChecked).Select(c => c.CheckID).ToList();

        private void OnResetTapped(object sender, EventArgs e)
        {
            TypeFreeroll.IsChecked = TypeBounty.IsChecked = false;
            ItemClicked_Reset?.Invoke(this, EventArgs.Empty);
        }
    }
}

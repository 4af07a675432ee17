using System.Linq;
using LanmeRen.Views.Lobby;
using Xamarin.Forms;
using Xunit;

namespace DalriRia.Tests
{
    public class InfoLegendTests : AppTest
    {
        [Fact]
        public void LegendBuildsFromItsXaml()
        {
            var legend = new infoLegendicons();

            var grid = legend.FindByName<Grid>("MainLobbyAllFilters");
            Assert.Equal(11, grid.RowDefinitions.Count);
            var labels = grid.Children.OfType<Label>().Select(l => l.Text).ToList();
            Assert.Contains("ICON LEGEND", labels);
            Assert.Contains("Bounty", labels);
            var bounty = grid.Children.OfType<Image>().Single(i => i.Source.ToString() == "Icon_Bounty");
            Assert.Equal(8, Grid.GetRow(bounty));
        }
    }
}

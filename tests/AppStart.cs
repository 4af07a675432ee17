using System.Linq;
using DalriRia;
using DalriRia.Views.GameTables;
using DalriRia.Views.Lobby;
using Xamarin.Forms;
using Xamarin.Forms.Platform;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalriRia.Tests
{
    /// <summary>Starts the program as the host does: Forms.Init, LoadApplication(new App()) on the text device.</summary>
    public abstract class AppTest
    {
        protected readonly TextDevice Device = new TextDevice();
        protected readonly App App;

        protected AppTest()
        {
            Forms.Init();
            App = new App();
            Device.LoadApplication(App);
        }
    }

    public class AppStartTests : AppTest
    {
        [Fact]
        public void StartShowsTheLobbyTabAndTheTableMessageSwitchesTabs()
        {
            var tabs = Assert.IsType<MainTabPage>(App.MainPage);
            Assert.IsType<MainLobby>(tabs.Children[0]);
            Assert.IsType<MultiGameTable>(tabs.Children[1]);
            Assert.Same(tabs.Children[0], tabs.CurrentPage);

            MessagingCenter.Send(App, "ShowTableGameTable", true);
            Assert.Same(tabs.Children[1], tabs.CurrentPage);
            Assert.Contains("[Tables]", Device.Show());

            MessagingCenter.Send(App, "ShowTableGameTable", false);
            Assert.Same(tabs.Children[0], tabs.CurrentPage);
        }
    }
}

using Xamarin.Forms;

namespace DalriRia.Views.Games
{
    /// <summary>
    /// The list of games (src/ never describes its content): a plain page that opens and closes
    /// </summary>
    public class GameListview : ContentPage
    {
        public GameListview()
        {
            Title = "Games";
        }
    }
}

using Xamarin.Forms;

namespace DalriRia.Views.Games
{
    /// <summary>
    /// The list of games: a plain page that opens and closes
    /// </summary>
    public class GameListview : ContentPage
    {
        /// <summary>
        /// Only sets the title. The page defines no content of its own.
        /// </summary>
        public GameListview()
        {
            Title = "Games";
        }
    }
}

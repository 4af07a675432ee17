/*
 * A Xamarin.Forms view that lists game types from the shared ModCommon.ObjGameTypeList and passes
 * item taps on to subscribers through OnSelectGameType. When that shared list is still null, it is
 * loaded through ModCommon.GetGameList. Assigning lstGameTypeDetail replaces the shared list and
 * rebinds the ListView. Row selection is cleared as soon as it happens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DalriRia.Models;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameTypeList : ContentView
    {
        /// <summary>
        /// The cell tapped most recently, kept so its background can be reset on the next tap.
        /// </summary>
        ViewCell lastCell;

        object TapData;
        public GameTypeList()
        {
            InitializeComponent();
            ShowGameList();

            ListGameType.ItemSelected += (sender, e) =>
            {
                // Setting SelectedItem to null raises ItemSelected again with both values null, so
                // this check stops the handler from repeating.
                if (ListGameType.SelectedItem != null || e.SelectedItem != null)
                {
                    ((ListView)sender).SelectedItem = null;
                }
            };

        }


        void ViewCell_Tapped(object sender, EventArgs e)
        {

            if (lastCell != null)
            {
                lastCell.View.BackgroundColor = Color.Transparent;
            }
            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                viewCell.View.BackgroundColor = Color.Transparent;
                lastCell = viewCell;
            }
        }

        /// <summary>
        /// The game types to choose from, in parts (the hand replayer's)
        /// </summary>
        public List<List<GameTypeSelectableLblClass>> lstGameTypeDetail
        {
            set
            {
                // Flattens the parts in order, so parts of 2 and 3 items give a list of 5. Each
                // item is cast to GameList, and any other type throws InvalidCastException. The
                // result replaces the shared ModCommon list.
                ModCommon.ObjGameTypeList = new GameListDetails { ObjGameListDetails = value.SelectMany(part => part).Cast<GameList>().ToList() };
                ListGameType.ItemsSource = ModCommon.ObjGameTypeList.ObjGameListDetails;
            }
        }

        public delegate void SelectedGameTypeDelegate(object sender, ItemTappedEventArgs e);
        public event SelectedGameTypeDelegate OnSelectGameType;
        /// <summary>
        /// Fetches the list only while the shared copy is null, and reuses it on later calls.
        /// Errors are logged instead of thrown.
        /// </summary>
        public async Task ShowGameList()
        {
            try
            {
                if (ModCommon.ObjGameTypeList == null)
                {
                    await ModCommon.GetGameList();
                }

                ListGameType.ItemsSource = ModCommon.ObjGameTypeList.ObjGameListDetails;


              
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowSettingList : " + ex.Message);
            }

        }


        void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                // Taps with no item are ignored. Other taps are passed on to subscribers
                // unchanged.
                if (e.Item == null)
                    return;
                GameList objitem = (GameList)e.Item;
                OnSelectGameType(sender, e);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Visualizer-Handle_ItemTapped " + ex.Message);
            }
        }

    }


}

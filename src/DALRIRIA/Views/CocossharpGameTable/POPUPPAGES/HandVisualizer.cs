/*
 * A popup that lists each hand in HandsHistory.lstHandVisualizerDetail as a heading and its
 * history text, in a scrolling column. It clears App.IsHandVisualizeOpen when it closes.
 */
using System.Linq;
using DalriRia.Hands;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace DalriRia.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>
    /// The hand replayer: the hands chosen (HandsHistory.lstHandVisualizerDetail), each with its history
    /// </summary>
    public class HandVisualizer : PopupPage
    {
        public HandVisualizer(int gameType)
        {
            var hands = new StackLayout();
            // ToList copies the list first, so changes to it during the loop do not break the
            // enumeration.
            foreach (var hand in HandsHistory.lstHandVisualizerDetail.ToList())
            {
                hands.Children.Add(new Label { Text = "Hand " + hand.GameId, TextColor = Color.White });
                hands.Children.Add(new Label { Text = hand.History, TextColor = Color.White });
            }
            Content = new ScrollView { Content = hands };
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.IsHandVisualizeOpen = false;
        }
    }
}

/*
 * A Xamarin.Forms menu view that acts as a single-choice selector over twelve game-type buttons
 * and reports each choice to its owner through the ClubItemClicked event. Each button is a pair of
 * stacked images, a plain one and one whose name ends in "1", and the view shows the "1" image
 * when that entry is selected and the plain one otherwise. Each click handler marks its own pair
 * selected, resets every other pair to plain, and then raises the event with a fixed string key.
 * The MTT and SNG pairs are only ever reset here, since no handler in this class selects them.
 */
using System;
using Xamarin.Forms;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareerMainMenu : ContentView
    {
        /// <summary>
        /// Raised at the end of every click handler with a string key naming the chosen entry. It
        /// is invoked without a null check, so a handler must be attached before any item can be
        /// clicked.
        /// </summary>
        public event CareerMenuDelegate ClubItemClicked;

        public CareerMainMenu()
        {
            // Must run first, because it creates the named XAML elements (RB_*, LobbyMenu,
            // GlobalMenu) that the following lines and every handler touch.
            InitializeComponent();
            // Mirrors the current localization's layout direction, so right-to-left languages lay
            // the menu out mirrored.
            FlowDirection = Localization.Current.FlowDirection;
            // Binds the XAML to this view itself, so any bindings in the markup resolve against
            // this class's own properties.
            BindingContext = this;
            // Starts with the lobby menu shown and the global menu hidden; nothing in this class
            // switches them later.
            LobbyMenu.IsVisible = true;
            GlobalMenu.IsVisible = false;
        }

        /// <summary>
        /// Selects the Texas cash game entry and reports "CashGameTexas".
        /// </summary>
        void OnCashGameTexasClick(object sender, EventArgs args)
        {
            // The "1" image at exactly 0 means this entry is not selected yet. Only the literals 0
            // and 1 are assigned in this class, so the exact comparison holds as long as nothing
            // else sets fractional values.
            if (RB_TexasImageLB1.Opacity == 0D)
            {
                // Shows the selected image and hides the plain one, so the pair swaps in place.
                RB_TexasImageLB1.Opacity = 1D;
                RB_TexasImageLB.Opacity = 0D;

                // Every other pair goes back to plain, which keeps exactly one entry highlighted.
                // For example, if Omaha was selected, its "1" image drops to 0 and its plain image
                // returns to 1.
                RB_OmahaImageLB.Opacity = 1D;
                RB_OmahaImageLB1.Opacity = 0D;

                RB_MTTGTImage.Opacity = 1D;
                RB_MTTGTImage1.Opacity = 0D;

                RB_SNGGTImage.Opacity = 1D;
                RB_SNGGTImage1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_ORIT.Opacity = 1D;
                RB_ORIT1.Opacity = 0D;

                RB_O5Card.Opacity = 1D;
                RB_O5Card1.Opacity = 0D;

                RB_ORIT5Card.Opacity = 1D;
                RB_ORIT5Card1.Opacity = 0D;

                RB_O6Card.Opacity = 1D;
                RB_O6Card1.Opacity = 0D;

                RB_ORIT6Card.Opacity = 1D;
                RB_ORIT6Card1.Opacity = 0D;

                RB_O7Card.Opacity = 1D;
                RB_O7Card1.Opacity = 0D;

                RB_ORIT7Card.Opacity = 1D;
                RB_ORIT7Card1.Opacity = 0D;
            }

            // Raised even when the entry was already selected and the block above was skipped, so
            // clicking the same item twice reports it twice.
            ClubItemClicked("CashGameTexas");
        }

        /// <summary>
        /// Selects the Omaha cash game entry and resets all other pairs. For example, with Texas
        /// selected, a click here finds RB_OmahaImageLB1 at 0, swaps Omaha to its selected image,
        /// returns Texas to plain and raises "CashGameOmaha".
        /// </summary>
        void OnCashGameOmahaClick(object sender, EventArgs args)
        {
            // The swap is skipped if Omaha is already selected, so a repeat click changes nothing
            // on screen.
            if (RB_OmahaImageLB1.Opacity == 0D)
            {
                RB_OmahaImageLB1.Opacity = 1D;
                RB_OmahaImageLB.Opacity = 0D;

                RB_TexasImageLB.Opacity = 1D;
                RB_TexasImageLB1.Opacity = 0D;

                RB_MTTGTImage.Opacity = 1D;
                RB_MTTGTImage1.Opacity = 0D;

                RB_SNGGTImage.Opacity = 1D;
                RB_SNGGTImage1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_ORIT.Opacity = 1D;
                RB_ORIT1.Opacity = 0D;

                RB_O5Card.Opacity = 1D;
                RB_O5Card1.Opacity = 0D;

                RB_ORIT5Card.Opacity = 1D;
                RB_ORIT5Card1.Opacity = 0D;

                RB_O6Card.Opacity = 1D;
                RB_O6Card1.Opacity = 0D;

                RB_ORIT6Card.Opacity = 1D;
                RB_ORIT6Card1.Opacity = 0D;

                RB_O7Card.Opacity = 1D;
                RB_O7Card1.Opacity = 0D;

                RB_ORIT7Card.Opacity = 1D;
                RB_ORIT7Card1.Opacity = 0D;
            }

            // Whether or not the highlight changed, the owner still receives the key.
            ClubItemClicked("CashGameOmaha");
        }

        /// <summary>
        /// Selects the TRIT entry and resets every other pair.
        /// </summary>
        void OnCashGameTexasRITClick(object sender, EventArgs args)
        {
            // The guard and the reset list follow the same pattern as the Texas handler, but here
            // TRIT is the pair that gets selected.
            if (RB_TRIT1.Opacity == 0D)
            {
                RB_TRIT.Opacity = 0D;
                RB_TRIT1.Opacity = 1D;

                RB_OmahaImageLB.Opacity = 1D;
                RB_OmahaImageLB1.Opacity = 0D;

                RB_TexasImageLB.Opacity = 1D;
                RB_TexasImageLB1.Opacity = 0D;

                RB_MTTGTImage.Opacity = 1D;
                RB_MTTGTImage1.Opacity = 0D;

                RB_SNGGTImage.Opacity = 1D;
                RB_SNGGTImage1.Opacity = 0D;

                RB_ORIT.Opacity = 1D;
                RB_ORIT1.Opacity = 0D;

                RB_O5Card.Opacity = 1D;
                RB_O5Card1.Opacity = 0D;

                RB_ORIT5Card.Opacity = 1D;
                RB_ORIT5Card1.Opacity = 0D;

                RB_O6Card.Opacity = 1D;
                RB_O6Card1.Opacity = 0D;

                RB_ORIT6Card.Opacity = 1D;
                RB_ORIT6Card1.Opacity = 0D;

                RB_O7Card.Opacity = 1D;
                RB_O7Card1.Opacity = 0D;

                RB_ORIT7Card.Opacity = 1D;
                RB_ORIT7Card1.Opacity = 0D;
            }

            // The key sent is exactly "CashGameTexasRTI", and any subscriber comparing keys must
            // match that spelling.
            ClubItemClicked("CashGameTexasRTI");
        }

        /// <summary>
        /// Selects the ORIT entry and resets every other pair, including TRIT, which is reset twice
        /// with the same values.
        /// </summary>
        void OnCashGameOmahaRITClick(object sender, EventArgs args)
        {
            // Skips the swap when ORIT is already selected.
            if (RB_ORIT1.Opacity == 0D)
            {
                RB_ORIT.Opacity = 0D;
                RB_ORIT1.Opacity = 1D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_OmahaImageLB.Opacity = 1D;
                RB_OmahaImageLB1.Opacity = 0D;

                RB_TexasImageLB.Opacity = 1D;
                RB_TexasImageLB1.Opacity = 0D;

                RB_MTTGTImage.Opacity = 1D;
                RB_MTTGTImage1.Opacity = 0D;

                RB_SNGGTImage.Opacity = 1D;
                RB_SNGGTImage1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_O5Card.Opacity = 1D;
                RB_O5Card1.Opacity = 0D;

                RB_ORIT5Card.Opacity = 1D;
                RB_ORIT5Card1.Opacity = 0D;

                RB_O6Card.Opacity = 1D;
                RB_O6Card1.Opacity = 0D;

                RB_ORIT6Card.Opacity = 1D;
                RB_ORIT6Card1.Opacity = 0D;

                RB_O7Card.Opacity = 1D;
                RB_O7Card1.Opacity = 0D;

                RB_ORIT7Card.Opacity = 1D;
                RB_ORIT7Card1.Opacity = 0D;
            }

            // The subscriber receives "CashGameOmahaRTI", again with the RTI ordering of letters.
            ClubItemClicked("CashGameOmahaRTI");
        }

        /// <summary>
        /// Selects the O5Card entry, then resets the other five- to seven-card pairs along with the
        /// four top entries and the two TRIT/ORIT entries.
        /// </summary>
        void OnCashGameOmaha5CardClick(object sender, EventArgs args)
        {
            // As in every handler, only the "1" image of this pair is checked. The plain image is
            // assumed to be its opposite.
            if (RB_O5Card1.Opacity == 0D)
            {
                RB_O5Card.Opacity = 0D;
                RB_O5Card1.Opacity = 1D;

                RB_ORIT5Card.Opacity = 1D;
                RB_ORIT5Card1.Opacity = 0D;

                RB_ORIT.Opacity = 1D;
                RB_ORIT1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_OmahaImageLB.Opacity = 1D;
                RB_OmahaImageLB1.Opacity = 0D;

                RB_TexasImageLB.Opacity = 1D;
                RB_TexasImageLB1.Opacity = 0D;

                RB_MTTGTImage.Opacity = 1D;
                RB_MTTGTImage1.Opacity = 0D;

                RB_SNGGTImage.Opacity = 1D;
                RB_SNGGTImage1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_O6Card.Opacity = 1D;
                RB_O6Card1.Opacity = 0D;

                RB_ORIT6Card.Opacity = 1D;
                RB_ORIT6Card1.Opacity = 0D;

                RB_O7Card.Opacity = 1D;
                RB_O7Card1.Opacity = 0D;

                RB_ORIT7Card.Opacity = 1D;
                RB_ORIT7Card1.Opacity = 0D;
            }

            // The key is "CashGameOmaha5Card".
            ClubItemClicked("CashGameOmaha5Card");
        }

        /// <summary>
        /// Selects the ORIT5Card entry and resets its O5Card sibling along with all other pairs.
        /// </summary>
        void OnCashGameOmahaRIT5CardClick(object sender, EventArgs args)
        {
            // Skips the swap when this entry is already selected.
            if (RB_ORIT5Card1.Opacity == 0D)
            {
                RB_ORIT5Card.Opacity = 0D;
                RB_ORIT5Card1.Opacity = 1D;

                RB_O5Card.Opacity = 1D;
                RB_O5Card1.Opacity = 0D;

                RB_ORIT.Opacity = 1D;
                RB_ORIT1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_OmahaImageLB.Opacity = 1D;
                RB_OmahaImageLB1.Opacity = 0D;

                RB_TexasImageLB.Opacity = 1D;
                RB_TexasImageLB1.Opacity = 0D;

                RB_MTTGTImage.Opacity = 1D;
                RB_MTTGTImage1.Opacity = 0D;

                RB_SNGGTImage.Opacity = 1D;
                RB_SNGGTImage1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_O6Card.Opacity = 1D;
                RB_O6Card1.Opacity = 0D;

                RB_ORIT6Card.Opacity = 1D;
                RB_ORIT6Card1.Opacity = 0D;

                RB_O7Card.Opacity = 1D;
                RB_O7Card1.Opacity = 0D;

                RB_ORIT7Card.Opacity = 1D;
                RB_ORIT7Card1.Opacity = 0D;
            }

            // This key uses the RIT spelling, "CashGameOmahaRIT5Card", unlike the two RTI keys
            // above.
            ClubItemClicked("CashGameOmahaRIT5Card");
        }

        /// <summary>
        /// Selects the O6Card entry and resets every other pair.
        /// </summary>
        void OnCashGameOmaha6CardClick(object sender, EventArgs args)
        {
            if (RB_O6Card1.Opacity == 0D)
            {
                RB_O6Card.Opacity = 0D;
                RB_O6Card1.Opacity = 1D;

                RB_ORIT6Card.Opacity = 1D;
                RB_ORIT6Card1.Opacity = 0D;

                RB_O5Card.Opacity = 1D;
                RB_O5Card1.Opacity = 0D;

                RB_ORIT5Card.Opacity = 1D;
                RB_ORIT5Card1.Opacity = 0D;

                RB_ORIT.Opacity = 1D;
                RB_ORIT1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_OmahaImageLB.Opacity = 1D;
                RB_OmahaImageLB1.Opacity = 0D;

                RB_TexasImageLB.Opacity = 1D;
                RB_TexasImageLB1.Opacity = 0D;

                RB_MTTGTImage.Opacity = 1D;
                RB_MTTGTImage1.Opacity = 0D;

                RB_SNGGTImage.Opacity = 1D;
                RB_SNGGTImage1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_O7Card.Opacity = 1D;
                RB_O7Card1.Opacity = 0D;

                RB_ORIT7Card.Opacity = 1D;
                RB_ORIT7Card1.Opacity = 0D;
            }

            // The key is "CashGameOmaha6Card".
            ClubItemClicked("CashGameOmaha6Card");
        }

        /// <summary>
        /// Selects the ORIT6Card entry and resets every other pair, including its O6Card sibling.
        /// </summary>
        void OnCashGameOmahaRIT6CardClick(object sender, EventArgs args)
        {
            if (RB_ORIT6Card1.Opacity == 0D)
            {
                RB_ORIT6Card.Opacity = 0D;
                RB_ORIT6Card1.Opacity = 1D;

                RB_O6Card.Opacity = 1D;
                RB_O6Card1.Opacity = 0D;

                RB_O5Card.Opacity = 1D;
                RB_O5Card1.Opacity = 0D;

                RB_ORIT5Card.Opacity = 1D;
                RB_ORIT5Card1.Opacity = 0D;

                RB_ORIT.Opacity = 1D;
                RB_ORIT1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_OmahaImageLB.Opacity = 1D;
                RB_OmahaImageLB1.Opacity = 0D;

                RB_TexasImageLB.Opacity = 1D;
                RB_TexasImageLB1.Opacity = 0D;

                RB_MTTGTImage.Opacity = 1D;
                RB_MTTGTImage1.Opacity = 0D;

                RB_SNGGTImage.Opacity = 1D;
                RB_SNGGTImage1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_O7Card.Opacity = 1D;
                RB_O7Card1.Opacity = 0D;

                RB_ORIT7Card.Opacity = 1D;
                RB_ORIT7Card1.Opacity = 0D;
            }

            // The key is "CashGameOmahaRIT6Card".
            ClubItemClicked("CashGameOmahaRIT6Card");
        }

        /// <summary>
        /// Selects the O7Card entry and resets every other pair.
        /// </summary>
        void OnCashGameOmaha7CardClick(object sender, EventArgs args)
        {
            if (RB_O7Card1.Opacity == 0D)
            {
                RB_O7Card.Opacity = 0D;
                RB_O7Card1.Opacity = 1D;

                RB_ORIT7Card.Opacity = 1D;
                RB_ORIT7Card1.Opacity = 0D;

                RB_O6Card.Opacity = 1D;
                RB_O6Card1.Opacity = 0D;

                RB_ORIT6Card.Opacity = 1D;
                RB_ORIT6Card1.Opacity = 0D;

                RB_O5Card.Opacity = 1D;
                RB_O5Card1.Opacity = 0D;

                RB_ORIT5Card.Opacity = 1D;
                RB_ORIT5Card1.Opacity = 0D;

                RB_ORIT.Opacity = 1D;
                RB_ORIT1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_OmahaImageLB.Opacity = 1D;
                RB_OmahaImageLB1.Opacity = 0D;

                RB_TexasImageLB.Opacity = 1D;
                RB_TexasImageLB1.Opacity = 0D;

                RB_MTTGTImage.Opacity = 1D;
                RB_MTTGTImage1.Opacity = 0D;

                RB_SNGGTImage.Opacity = 1D;
                RB_SNGGTImage1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;
            }

            // The key is "CashGameOmaha7Card".
            ClubItemClicked("CashGameOmaha7Card");
        }

        /// <summary>
        /// Selects the ORIT7Card entry, the last of the twelve pairs, and resets the other eleven.
        /// </summary>
        void OnCashGameOmahaRIT7CardClick(object sender, EventArgs args)
        {
            // Skips the swap when ORIT7Card is already selected.
            if (RB_ORIT7Card1.Opacity == 0D)
            {
                RB_ORIT7Card.Opacity = 0D;
                RB_ORIT7Card1.Opacity = 1D;

                RB_O7Card.Opacity = 1D;
                RB_O7Card1.Opacity = 0D;

                RB_O6Card.Opacity = 1D;
                RB_O6Card1.Opacity = 0D;

                RB_ORIT6Card.Opacity = 1D;
                RB_ORIT6Card1.Opacity = 0D;

                RB_O5Card.Opacity = 1D;
                RB_O5Card1.Opacity = 0D;

                RB_ORIT5Card.Opacity = 1D;
                RB_ORIT5Card1.Opacity = 0D;

                RB_ORIT.Opacity = 1D;
                RB_ORIT1.Opacity = 0D;

                RB_TRIT.Opacity = 1D;
                RB_TRIT1.Opacity = 0D;

                RB_OmahaImageLB.Opacity = 1D;
                RB_OmahaImageLB1.Opacity = 0D;

                RB_TexasImageLB.Opacity = 1D;
                RB_TexasImageLB1.Opacity = 0D;

                RB_MTTGTImage.Opacity = 1D;
                RB_MTTGTImage1.Opacity = 0D;

                RB_SNGGTImage.Opacity = 1D;
                RB_SNGGTImage1.Opacity = 0D;
            }

            // The key is "CashGameOmahaRIT7Card". As in every handler, the event fires whether or
            // not the highlight changed.
            ClubItemClicked("CashGameOmahaRIT7Card");
        }
    }
}

/*
 * A drop-down list view shows a list of ItemDataSource entries and marks the tapped one as
 * selected, matching entries by their Value string. The list is reloaded from the ItemDataSource
 * property whenever the binding context changes, and again after each tap. A tap raises
 * ListItemClicked with the original sender and tap arguments.
 */
using System;
using System.Collections.Generic;
using DalriRia.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DalriRia.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DropDownMenu : ContentView
    {
        private System.Reflection.PropertyInfo[] ItemList;
        private object TapData;
        public event EventHandler ListItemClicked;
        public List<ItemDataSource> ItemDataSource { get; set; }

        public int SelectedIndex = -1;
        public DropDownMenu()
        {
            try
            {
                InitializeComponent();

                // ItemDataSource is normally still null here, since it is set only after
                // construction.
                BindingContext = ItemDataSource;
                // Subscribed after the assignment above, so that assignment does not run the
                // handler.
                BindingContextChanged += OnBindingContextChenge;

            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Any exception is caught and logged, so a tap never propagates an error to the caller.
        /// </summary>
        void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;

                ItemDataSource SelectedItem = (ItemDataSource)e.Item;

                // Every entry's flag is cleared, then each entry whose Value equals the tapped one
                // is set, so duplicates are all marked: for Values A, B, B, tapping either B
                // selects both.
                foreach (ItemDataSource ItemFromArr in (List<ItemDataSource>)ListItems.ItemsSource)
                {
                    ItemFromArr.IsSelected = false;
                    if (ItemFromArr.Value == SelectedItem.Value)
                    {
                        SelectedItem.IsSelected = true;
                        ItemFromArr.IsSelected = true;

                    }

                }

                foreach (ItemDataSource ItemFromArr in ItemDataSource)
                {
                    ItemFromArr.IsSelected = false;
                    if (ItemFromArr.Value == SelectedItem.Value)
                    {
                        SelectedItem.IsSelected = true;
                        ItemFromArr.IsSelected = true;

                    }

                }

                // ItemDataSource raises no change notifications, so the source is cleared and
                // reassigned to make the list redraw with the new IsSelected flags.
                ListItems.ItemsSource = null;
                ListItems.ItemsSource = ItemDataSource;

                ListItemClicked(sender, e);

            }
            catch (System.Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error DropDownMenu-Handle_ItemTapped " + ex.Message.ToString());
            }
        }

        private void OnBindingContextChenge(object sender, EventArgs e)
        {
            try
            {
                // This loads the ItemDataSource property rather than the new binding context
                // itself.
                ListItems.ItemsSource = ItemDataSource;
            }
            catch (Exception)
            { }
            System.Console.WriteLine("BindingContext changed");
        }

    }
    public class ItemDataSource
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string AccountNumber { get; set; }
        public string BankID { get; set; }
        public string BankName { get; set; }
        public string DocumentID { get; set; }
        public string DisplayString { get; set; }
        public string Value { get; set; }
        public bool IsSelected { get; set; }

    }
}

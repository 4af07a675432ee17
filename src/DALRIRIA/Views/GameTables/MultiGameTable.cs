/*
 * Hosts every open game table in one page: all table views sit in a single Grid and only the
 * current one is visible, with a horizontal row of name labels above them for switching. Tables
 * arrive through ObjInvokeGameTable's OnOpenGameTable event, moved onto the main thread, and leave
 * through the "CloseTableFromActiveList" message, which carries a table key.
 * ModCommon.ActiveGameList, keyed by TableKey, is the shared record of what is open. The tab
 * labels and hosted views are kept at matching positions, so a close can remove both at one index.
 * ModCommon.IsGameTableOpen follows whether the page is on screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalriRia.UtilityClasses;
using Xamarin.Forms;

namespace DalriRia.Views.GameTables
{
    /// <summary>
    /// The table tab: the open tables (ModCommon.ActiveGameList), one shown at a time, their names to switch between them
    /// </summary>
    public class MultiGameTable : ContentPage
    {
        readonly ObjInvokeGameTable objInvokeGameTable;
        /// <summary>
        /// One label per hosted table, in the same order as TableHost's children; CloseGameTable
        /// relies on that order to remove a tab and its view at one index.
        /// </summary>
        readonly StackLayout TableTabs = new StackLayout { Orientation = StackOrientation.Horizontal };
        /// <summary>
        /// Every table view shares the same cell, so ShowTable's IsVisible toggling decides which
        /// single table is seen.
        /// </summary>
        readonly Grid TableHost = new Grid();

        public MultiGameTable(ObjInvokeGameTable objInvokeGameTable)
        {
            this.objInvokeGameTable = objInvokeGameTable;
            Title = "Tables";
            // Starts false; only OnAppearing sets it true.
            ModCommon.IsGameTableOpen = false;
            Content = new StackLayout { Children = { TableTabs, TableHost } };
            objInvokeGameTable.OnOpenGameTable += tableData => Device.BeginInvokeOnMainThread(() => OpenGameTable(tableData));
            MessagingCenter.Subscribe<App, string>(Application.Current, "CloseTableFromActiveList", (sender, tableKey) => CloseGameTable(tableKey));
        }

        public GameTable CurrentTable { get; private set; }

        IEnumerable<GameTable> Tables => ModCommon.ActiveGameList.Values.OfType<GameTable>();

        /// <summary>
        /// Shows the table if it is open, else opens it and joins it on the server
        /// </summary>
        async void OpenGameTable(object tableData)
        {
            try
            {
                // The table is built before the lookup because its view model supplies the key; if
                // that key is already open, the new instance is disposed and the existing one is
                // shown instead.
                var table = new GameTable(tableData);
                if (ModCommon.ActiveGameList.TryGetValue(table.vm.TableKey, out object open))
                {
                    table.Dispose();
                    ShowTable((GameTable)open);
                    return;
                }
                ModCommon.ActiveGameList[table.vm.TableKey] = table;
                TableHost.Children.Add(table.Content);
                var tab = new Label { Text = table.Title, TextColor = Color.White, Margin = new Thickness(5) };
                var tap = new TapGestureRecognizer();
                tap.Tapped += (sender, e) => ShowTable(table);
                tab.GestureRecognizers.Add(tap);
                TableTabs.Children.Add(tab);
                ShowTable(table);
                // Joining happens after the view is already shown; because this is async void, the
                // catch below is the only place a failed join surfaces, and it is only logged.
                await table.vm.JoinTable();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MultiGameTable-OpenGameTable " + ex.Message);
            }
        }

        void ShowTable(GameTable table)
        {
            CurrentTable = table;
            foreach (var open in Tables)
            {
                open.Content.IsVisible = open == table;
            }
        }

        /// <summary>
        /// Closes the table (CLOSETABLE) and takes it off the active list, and the Active Tables page reloads; the next one shows, or the lobby when none is left
        /// </summary>
        void CloseGameTable(string tableKey)
        {
            try
            {
                // A key that is unknown, or whose view is not hosted on this page, is ignored.
                if (!ModCommon.ActiveGameList.TryGetValue(tableKey, out object open) || !TableHost.Children.Contains(((GameTable)open).Content))
                {
                    return;
                }
                var table = (GameTable)open;
                // Removed from the list first, so Tables below no longer yields this table and
                // cannot show it again.
                ModCommon.ActiveGameList.Remove(tableKey);
                int index = TableHost.Children.IndexOf(table.Content);
                // Tab and view share this index only because OpenGameTable appends to both lists
                // together.
                TableHost.Children.RemoveAt(index);
                TableTabs.Children.RemoveAt(index);
                table.CloseTable();
                MessagingCenter.Send((App)Application.Current, "ActiveTableListAndCount");
                if (Tables.Any())
                {
                    ShowTable(Tables.First());
                }
                else
                {
                    // With no table left, CurrentTable is cleared and the app is told to hide the
                    // table view.
                    CurrentTable = null;
                    MessagingCenter.Send((App)Application.Current, "ShowTableGameTable", false);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MultiGameTable-CloseGameTable " + ex.Message);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ModCommon.IsGameTableOpen = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ModCommon.IsGameTableOpen = false;
        }
    }
}

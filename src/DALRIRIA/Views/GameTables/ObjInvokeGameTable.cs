using System;

namespace DalriRia.Views.GameTables
{
    /// <summary>
    /// The lobbies' way to the table tab: a table to open
    /// </summary>
    public class ObjInvokeGameTable
    {
        public event Action<object> OnOpenGameTable;

        /// <summary>
        /// Opens the table (a cash table's lobby row, or a tournament table with Tournamentid and tableid), or shows it if it is open
        /// </summary>
        public void NotifyMultiGameTableControl(object tableData)
        {
            OnOpenGameTable?.Invoke(tableData);
        }
    }
}

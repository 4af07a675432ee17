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
        /// The table the lobby last handed over to open or bring to the front
        /// </summary>
        public object LastTableRequest { get; private set; }

        /// <summary>
        /// Opens the table (a cash table's lobby row, or a tournament table with Tournamentid and tableid), or shows it if it is open
        /// </summary>
        public void NotifyMultiGameTableControl(object tableData)
        {
            LastTableRequest = tableData;
            OnOpenGameTable?.Invoke(tableData);
        }
    }
}

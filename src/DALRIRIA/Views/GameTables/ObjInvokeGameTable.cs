using System;
using DalriRia.UtilityClasses;

namespace DalriRia.Views.GameTables
{
    public class ObjInvokeGameTable
    {
        /// <summary>
        /// The table the lobby last handed over to open or bring to the front
        /// </summary>
        public object LastTableRequest { get; private set; }

        /// <summary>
        /// Opens the table handed over, once: the open tables are kept by "Tournamentid-tableid" for a tournament table, else by table id
        /// </summary>
        public void NotifyMultiGameTableControl(object tableData)
        {
            LastTableRequest = tableData;
            object Get(string name) => tableData?.GetType().GetProperty(name)?.GetValue(tableData);
            object tournament = Get("Tournamentid");
            object table = Get("tableid") ?? Get("TableID");
            if (table == null)
            {
                return;
            }
            string key = tournament != null && Convert.ToInt32(tournament) != 0 ? tournament + "-" + table : table.ToString();
            if (!ModCommon.ActiveGameList.ContainsKey(key))
            {
                ModCommon.ActiveGameList[key] = tableData;
            }
        }
    }
}

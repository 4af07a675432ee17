using System;
using DalriRia.Views.GameTables;

namespace DalriRia.UtilityClasses
{
    public static class ModCommon
    {
        public static ObjInvokeGameTable ImplemultiTable { get; set; }

        public static bool IsPlayMoneyUser { get; set; }

        public static string BaseURL => SettingsImplementationChanges.BaseURL;

        public static void TraceLog(string message)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + message);
        }
    }
}

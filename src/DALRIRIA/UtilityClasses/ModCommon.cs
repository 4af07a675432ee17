using System;
using DalriRia.Views.GameTables;

namespace DalriRia.UtilityClasses
{
    public static class ModCommon
    {
        public static ObjInvokeGameTable ImplemultiTable { get; set; }

        public static void TraceLog(string message)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + message);
        }
    }
}

namespace DalriRia.Views.GameTables
{
    public class ObjInvokeGameTable
    {
    }
}

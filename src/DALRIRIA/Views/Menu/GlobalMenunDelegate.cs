/*
 * A delegate for handlers that receive one bool, IsClick.
 */
namespace DalriRia.Views.Menu
{
    public delegate void GlobalMenunDelegate(bool IsClick);
}

/*
 * A delegate for handlers that receive a menu name string.
 */
namespace DalriRia.Views.Menu
{
    public delegate void CareerMenuDelegate(string strMenuName);
}

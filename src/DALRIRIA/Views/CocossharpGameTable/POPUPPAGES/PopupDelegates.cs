/*
 * Delegate types for closing popups asynchronously and for passing their command fields.
 */
using System.Threading.Tasks;

namespace DalriRia.Views.CocossharpGameTable.POPUPPAGES
{
    public delegate Task PopupCloseDelegate();

    public delegate void PopupCommandDelegate(params string[] command);
}

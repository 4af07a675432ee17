/*
 * Delegate types for popup close, GPS disallow and call-source change events.
 */
namespace DalriRia.Views.CommanPages
{
    public delegate void PopupCloseEvent();

    public delegate void GpsDisallowClickEvent(string command);

    public delegate void FromCallChangeEvent(string CallFrom);
}

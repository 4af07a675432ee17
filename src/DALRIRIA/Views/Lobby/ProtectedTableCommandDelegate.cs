/*
 * A delegate for handlers that take one bool, IsPasswordOK, and return a Task to await.
 */
using System.Threading.Tasks;

namespace DalriRia.Views.Lobby
{
    public delegate Task ProtectedTableCommandDelegate(bool IsPasswordOK);
}

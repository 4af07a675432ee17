using System;
using System.Linq;
using System.Threading.Tasks;

namespace DalriRia.Views.GameTables
{
    /// <summary>
    /// One command for the table: the first field of a server line (or a command of the client's own, NETWORKCOUNT, CLEARTABLE) and the fields after it
    /// </summary>
    public class CmdEventArgs : EventArgs
    {
        public CmdEventArgs(int index, string command, string[] objCommandDetails)
        {
            this.index = index;
            this.command = command;
            this.objCommandDetails = objCommandDetails;
        }

        public int index { get; }

        public string command { get; }

        public string[] objCommandDetails { get; }
    }

    /// <summary>
    /// The table's commands as its player controls (pre-play buttons, action panel) receive them
    /// </summary>
    public class BaseGameTable
    {
        /// <summary>
        /// Each handler returns a Task. Invoking the multicast delegate directly would give back
        /// only the last handler's Task.
        /// </summary>
        public event Func<CmdEventArgs, Task> UpdatePlayerControl;

        /// <summary>
        /// With no subscribers this completes at once.
        /// </summary>
        public async Task UpdatePlayerControls(CmdEventArgs e)
        {
            if (UpdatePlayerControl != null)
            {
                // Handlers start in subscription order, each running synchronously up to its first
                // await. The whole call completes only when every handler has finished. If several
                // fail, awaiting rethrows the first of their exceptions.
                await Task.WhenAll(UpdatePlayerControl.GetInvocationList().Cast<Func<CmdEventArgs, Task>>().Select(handler => handler(e)));
            }
        }
    }

    /// <summary>
    /// The panel the action control shows, as the server asks for it (ACTIONPANEL line)
    /// </summary>
    public enum GameActionPanel
    {
        /// <summary>
        /// HIDEPANEL is CSTActionControl's default and matches none of its layouts, so every panel
        /// is hidden. CSTActionControl binds each layout with a converter parameter spelled like a
        /// member here, so renaming a member breaks that binding.
        /// </summary>
        HIDEPANEL,
        IAMBACKPANEL,
        SITBACKPANEL,
        WININGPANEL,
        SHOWMUCKPANEL,
        RITPANEL,
        POSTSBBLINDPANEL,
        POSTBBBLINDPANEL,
        POSTMISSBLINDPANEL,
        POSTMISBBLINDPANEL,
        JOINWAITLISTPANEL,
        INVITEFRIENDPANEL,
        WAITRANKPANEL,
        /// <summary>
        /// ADDONPANEL and REUBUYPANEL have no layout in CSTActionControl. Setting either one hides
        /// every panel there, and they still start its 10 s auto-hide.
        /// </summary>
        ADDONPANEL,
        REUBUYPANEL
    }
}

/*
 * Shows a confirmation popup for closing a game table. OK raises PopupCommand with the single
 * argument "CLOSETABLE", then hides the view through a one-millisecond named animation whose
 * callback sets IsVisible to false. Exceptions in either step are caught and trace-logged.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DalriRia.UtilityClasses;

namespace DalriRia.Views.GameTables.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CloseGameTableView : ContentView
    {
        public event DalriRia.Views.CocossharpGameTable.POPUPPAGES.PopupCommandDelegate PopupCommand;

        public CloseGameTableView()
        {
            InitializeComponent();
        }

        void OnBtnOK(object sender, EventArgs args)
        {
            try
            {
                // If the subscriber throws, ClosePopup is skipped and the view stays visible.
                PopupCommand?.Invoke(new string[] { "CLOSETABLE" });
                ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CloseGameTableView OnBtnClosePopup " + ex.Message + ex.StackTrace);
            }
        }

        public void ClosePopup()
        {
            try
            {
                // The callback ignores the interpolated value v, so the view hides on the first
                // tick.
                this.Animate("HIDECLOSEGAMETABLEVIEW", v => 
                {
                    this.IsVisible = false;
                }, 0, 1, 1, 1, Easing.Linear);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CloseGameTableView-ClosePopup " + ex.Message);
            }
        }
    }
}

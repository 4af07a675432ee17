/*
 * Holds the filters of a career report and, after GetCareerTabData, the six statistics the server
 * sent back. The filter properties must be set before the call, since it sends them as they stand.
 * Only HeaderText raises PropertyChanged; the statistic setters raise nothing, so a bound view
 * does not see new values by itself.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using DalriRia.Models;
using DalriRia.ViewModels.Lobby;

namespace DalriRia.ViewModels
{
    /// <summary>
    /// The player's career: the game type and dates asked for, and the statistics the server answers (per cent)
    /// </summary>
    public class CareerViewModel : INotifyPropertyChanged
    {
        private string headerText;

        public event PropertyChangedEventHandler PropertyChanged;

        public string HeaderText
        {
            get { return headerText; }
            set
            {
                headerText = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HeaderText)));
            }
        }

        public string FilterMainType { get; set; }
        public string FilterSubType { get; set; }
        public string TournamentType { get; set; }
        public string RptStartDate { get; set; }
        public string RptEndDate { get; set; }

        /// <summary>
        /// "D" daily
        /// </summary>
        public string ReportType { get; set; } = "D";

        public double Career_ProgressVPIP { get; private set; }
        public double Career_ProgressPFR { get; private set; }
        public double Career_ProgressWTSD { get; private set; }
        public double Career_ProgressWSSD { get; private set; }
        public double Career_ProgressBET3 { get; private set; }
        public double Career_ProgressCBET { get; private set; }
        /// <summary>
        /// The Career_ names are a second set of read-only views on the same six values, not
        /// separate state.
        /// </summary>
        public double Career_VIPI => Career_ProgressVPIP;
        public double Career_PFR => Career_ProgressPFR;
        public double Career_WTSD => Career_ProgressWTSD;
        public double Career_WSSD => Career_ProgressWSSD;
        public double Career_BET3 => Career_ProgressBET3;
        public double Career_CBET => Career_ProgressCBET;

        public async Task<CareerTabData> GetCareerTabData()
        {
            // UserName is filled from the signed-in user's email; the other fields go under their
            // own property names.
            var data = await GameLobbyViewModel.Call<CareerTabData>("GetCareerTabData", new { UserName = App.objMainUserViewModel.UserEmail, FilterMainType, FilterSubType, TournamentType, RptStartDate, RptEndDate, ReportType });
            // A null answer leaves the previous values in place, and the null is still returned to
            // the caller.
            if (data != null)
            {
                Career_ProgressVPIP = data.VPIP;
                Career_ProgressPFR = data.PFR;
                Career_ProgressWTSD = data.WTSD;
                Career_ProgressWSSD = data.WSSD;
                Career_ProgressBET3 = data.BET3;
                Career_ProgressCBET = data.CBET;
            }
            return data;
        }
    }
}

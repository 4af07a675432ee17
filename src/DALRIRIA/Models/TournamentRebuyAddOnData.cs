namespace DalriRia.Models
{
    /// <summary>
    /// A tournament's rebuy or add-on offer, as the table's server line gives it
    /// </summary>
    public class TournamentRebuyAddOnData
    {
        /// <summary>
        /// "Rebuy" or "Add on"
        /// </summary>
        public string HeaderText { get; set; }

        /// <summary>
        /// Seconds left to decide
        /// </summary>
        public string TotalTime { get; set; }

        public bool IsTwiseRebuy { get; set; }

        public bool IsDeactivateRebuy { get; set; }

        public double EligibleBalance { get; set; }

        public string RubuyCost { get; set; }

        public string ChipsToAdded { get; set; }

        public string TotalRebuys { get; set; }

        public string AddOnChips { get; set; }

        public string AddOnAmount { get; set; }
    }
}

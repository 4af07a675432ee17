namespace DalriRia.StateObjects
{
    /// <summary>The hand replayer's filter: dates (MM/dd/yyyy) and game type</summary>
    public static class clsVisualizerFilter
    {
        public static string StartDate { get; set; }
        public static string EndDate { get; set; }
        public static int GameTypeValue { get; set; }
        public static string GameTypeName { get; set; }
    }

    /// <summary>Where the replayer starts: its card position and scale</summary>
    public static class SetVisualizerCallingAPIDetail
    {
        public static int GetIndex { get; set; }
        public static double GetNextToCardKindXAxis { get; set; }
        public static double GetSelectedToCardKindXAxis { get; set; }
        public static bool GetEnableLeftToRightScroll { get; set; }
        public static double GetScaleSize { get; set; }
    }

    /// <summary>The player whose hands the replayer shows</summary>
    public static class HandReplayerParams
    {
        public static int UserId { get; set; }
        public static bool DisplayHandReplayer { get; set; }
    }

    public static class SelectHandType
    {
        public static bool NotInitParam { get; set; }
    }

    /// <summary>The replayer's scale on a tablet</summary>
    public class HandVisualizerBGSize
    {
        public double TabScaleSize { get; set; } = 0.5d;
    }
}

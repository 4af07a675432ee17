using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DalriRia.Models;

namespace DalriRia.Hands
{
    /// <summary>A hand's history as the server sent it (decrypted)</summary>
    public class HandHistoryAPIDetail
    {
        public long GameId { get; set; }
        public string History { get; set; }
    }

    /// <summary>A hand the replayer shows</summary>
    public class HandVisualizerDetail
    {
        public long GameId { get; set; }
        public int GameType { get; set; }
        public string History { get; set; }
        public int UserId { get; set; }
    }

    public class HandsHistory
    {
        public static string HandType { get; set; }
        public static List<HandVisualizerDetail> lstHandVisualizerDetail { get; set; } = new List<HandVisualizerDetail>();
        public static int ReplayerPlayerUserId { get; set; }
        public List<HandHistoryAPIDetail> lstHistoryAPIDetail { get; set; }
    }

    public static class HandHistoryVisualizerExtension
    {
        /// <summary>The hands for the replayer, of the game type chosen, for the user of the attributes</summary>
        public static Task<IEnumerable<HandVisualizerDetail>> GetHandVisualizer(List<HandHistoryAPIDetail> histories, int gameType, Atributes attributes)
        {
            return Task.FromResult(histories.Select(h => new HandVisualizerDetail { GameId = h.GameId, GameType = gameType, History = h.History, UserId = attributes.UserId }));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using DalriRia.Hands;
using DalriRia.Models;
using DalriRia.StateObjects;
using DalriRia.UtilityClasses;
using DalriRia.WebCall;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DalriRia.Services.Enums
{
    public class Enums
    {
        public enum UserType
        {
            Player,
            Aoa
        }

        /// <summary>The game types of the hand replayer; Allhands is no game type chosen</summary>
        public enum Choice
        {
            Allhands,
            TexasHoldem,
            Omaha
        }
    }
}

namespace DalriRia.Services
{
    /// <summary>The data the app keeps once it has them from the server (each key is the server method that gives it)</summary>
    public enum CacheKeys
    {
        GameTypeMaster,
        UserType
    }

    /// <summary>The status of the last call of the gateway</summary>
    public static class ServerResponse
    {
        public static HttpStatusCode Code { get; set; }
    }

    /// <summary>The server's hand statistics</summary>
    public class GatewayService
    {
        /// <summary>The hands of the last search, the ones the replayer shows</summary>
        public static StatsGameDetailResult LastSearch { get; private set; }

        /// <summary>The players' hands of the filter's game type and dates (of the won / lost / all filter in HandsHistory.HandType); null on error</summary>
        public async Task<StatsGameDetailResult> StatsGameDetail(RequestStatsGameDetail request)
        {
            string result = await WebServiceCall.GetDataFromAPI("StatsGameDetail", new { request.GameTypeValue, request.SDateFrom, request.SDateTill, HandsHistory.HandType, App.objMainUserViewModel.UserId });
            ServerResponse.Code = string.IsNullOrEmpty(result) ? HttpStatusCode.InternalServerError : HttpStatusCode.OK;
            return LastSearch = string.IsNullOrEmpty(result) ? null : JsonConvert.DeserializeObject<StatsGameDetailResult>(result);
        }
    }

    /// <summary>Server data asked once, then kept</summary>
    public class DataCache
    {
        private readonly Dictionary<CacheKeys, JToken> cache = new Dictionary<CacheKeys, JToken>();

        public async Task<IReadOnlyList<T>> GetReadOnlyListDataFromCache<T>(CacheKeys key)
        {
            return (await Load(key)).ToObject<List<T>>();
        }

        public async Task<object> GetData(CacheKeys key)
        {
            return (await Load(key)).ToObject<int>();
        }

        private async Task<JToken> Load(CacheKeys key)
        {
            JToken value;
            if (!cache.TryGetValue(key, out value))
            {
                value = JToken.Parse(await WebServiceCall.GetDataFromAPI(key.ToString(), new { App.objMainUserViewModel.UserId }));
                cache[key] = value;
            }
            return value;
        }
    }

    /// <summary>The app's local tables of rows, by row type, in the shared or the player's own store</summary>
    public class DbSingleton
    {
        private readonly Dictionary<Tuple<Type, bool>, List<object>> tables = new Dictionary<Tuple<Type, bool>, List<object>>();

        private List<object> Table<T>(bool isShared)
        {
            var key = Tuple.Create(typeof(T), isShared);
            if (!tables.ContainsKey(key))
            {
                tables[key] = new List<object>();
            }
            return tables[key];
        }

        /// <summary>Adds the rows; a row equal to one kept replaces it</summary>
        public Task InsertOrReplaceAllDataAsync<T>(List<T> rows, bool isShared)
        {
            lock (tables)
            {
                var table = Table<T>(isShared);
                foreach (var row in rows)
                {
                    string json = JsonConvert.SerializeObject(row);
                    table.RemoveAll(r => JsonConvert.SerializeObject(r) == json);
                    table.Add(row);
                }
            }
            return Task.CompletedTask;
        }

        public Task InsertOrReplaceDataAsync<T>(T row, bool isShared)
        {
            return InsertOrReplaceAllDataAsync(new List<T> { row }, isShared);
        }

        public Task<List<T>> GetTableDataAsync<T>(bool isShared)
        {
            lock (tables)
            {
                return Task.FromResult(Table<T>(isShared).Cast<T>().ToList());
            }
        }

        public Task GenLogFile(string message)
        {
            ModCommon.TraceLog("Error " + message);
            return Task.CompletedTask;
        }
    }

    public class Service
    {
        /// <summary>The saved hand histories (Utils.SaveHandVisualizer) of the last search's hands, of the replayer's player (HandReplayerParams.UserId) when IsUserHands</summary>
        public static async Task<HandsHistory> GetHandsHistoryResult(bool IsUserHands)
        {
            var userGames = GatewayService.LastSearch?.UserGame ?? new List<UserGameHistory>();
            var gameIds = userGames.Where(g => !IsUserHands || g.UserID == HandReplayerParams.UserId).Select(g => g.GameIdCol).ToList();
            var histories = await App.DbSingletonStatic.GetTableDataAsync<HandHistoryAPIDetail>(false);
            return new HandsHistory { lstHistoryAPIDetail = histories.Where(h => gameIds.Contains(h.GameId)).ToList() };
        }

        /// <summary>How many images the name gives: 1 for a name or an address, 0 for none</summary>
        public static int CheckImageCount(string image)
        {
            return string.IsNullOrWhiteSpace(image) ? 0 : 1;
        }
    }

    public static class GetServiceData
    {
        /// <summary>The replayer's filter gets the default dates (the last 7 days) where none is set</summary>
        public static void GetStatsGameDetailParam()
        {
            clsVisualizerFilter.StartDate = clsVisualizerFilter.StartDate ?? DateTime.Now.AddDays(-7).ToString("MM/dd/yyyy");
            clsVisualizerFilter.EndDate = clsVisualizerFilter.EndDate ?? DateTime.Now.ToString("MM/dd/yyyy");
            SelectHandType.NotInitParam = true;
        }
    }
}

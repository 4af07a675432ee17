using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using DalriRia.UtilityClasses;
using Newtonsoft.Json;

namespace DalriRia.WebCall
{
    /// <summary>
    /// Calls of the operator's web service
    /// </summary>
    public class WebServiceCall
    {
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// Posts the filter as JSON to ModCommon.BaseURL/method and returns the JSON answer ("" on error)
        /// </summary>
        /// <param name="method"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static async Task<string> GetDataFromAPI(string method, object filter)
        {
            string result = string.Empty;
            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(filter), Encoding.UTF8, "application/json");
                var response = await client.PostAsync(ModCommon.BaseURL + "/" + method, content);
                response.EnsureSuccessStatusCode();
                result = await response.Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WebServiceCall-GetDataFromAPI " + ex.Message);
            }
            return result;
        }
    }
}

using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MxWebHelper
{
    /// <summary>
    /// Posts a JSON object to a web service and reads its JSON reply. The services answer in the
    /// body, also when they refuse (their own fields say so), so a JSON body is returned whatever
    /// the HTTP status; a reply that is not a JSON object throws HttpRequestException.
    /// </summary>
    public class HttpClientHelper
    {
        private static readonly HttpClient Client_ = new HttpClient();

        /// <summary>
        /// Blocking form, for callers that run it on a worker thread.
        /// </summary>
        public JObject SendPost(JObject json, string url)
        {
            return SendPost3(json, url);
        }

        public static async Task<JObject> SendPost2(JObject json, string url)
        {
            var content = new StringContent(json.ToString(Formatting.None), Encoding.UTF8, "application/json");
            using (HttpResponseMessage response = await Client_.PostAsync(url, content).ConfigureAwait(false))
            {
                string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                try
                {
                    return JObject.Parse(body);
                }
                catch (JsonReaderException)
                {
                    throw new HttpRequestException("no JSON reply from " + url + " (HTTP "
                        + (int)response.StatusCode + " " + response.ReasonPhrase + ")");
                }
            }
        }

        /// <summary>
        /// Blocking form of SendPost2; errors come out as they are, not wrapped.
        /// </summary>
        public static JObject SendPost3(JObject json, string url)
        {
            return SendPost2(json, url).GetAwaiter().GetResult();
        }
    }
}

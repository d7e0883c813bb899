using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace MxCommon
{
    /// <summary>
    /// Client of a REST resource at one endpoint URL: items of T are sent to it as JSON.
    /// </summary>
    public class RestfulApiHelper<T>
    {
        private static readonly HttpClient Client_ = new HttpClient();

        public RestfulApiHelper(string endPoint)
        {
            EndPoint_ = endPoint;
        }

        public string EndPoint_ { get; private set; }

        /// <summary>
        /// True when the endpoint answers a GET with a success status; false when it answers
        /// otherwise, cannot be reached, or is no valid URL.
        /// </summary>
        public bool Alive()
        {
            try
            {
                using (HttpResponseMessage response = Client_.GetAsync(EndPoint_).ConfigureAwait(false).GetAwaiter().GetResult())
                {
                    return response.IsSuccessStatusCode;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// POSTs the item as JSON to the endpoint; a reply that is no success throws
        /// HttpRequestException.
        /// </summary>
        public void Insert(T item)
        {
            var content = new StringContent(JsonConvert.SerializeObject(item), Encoding.UTF8, "application/json");
            using (HttpResponseMessage response = Client_.PostAsync(EndPoint_, content).ConfigureAwait(false).GetAwaiter().GetResult())
            {
                response.EnsureSuccessStatusCode();
            }
        }
    }
}

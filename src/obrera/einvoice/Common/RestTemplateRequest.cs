using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace obrera.einvoice.Common
{
    public static class RestTemplateRequest
    {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// POSTs the JSON body with the given headers (Authorization: Bearer ...). A failed call
        /// keeps HttpStatusCode 0 and its error in Message; an answer that does not parse leaves
        /// ResultData null and puts the parse error in Message.
        /// </summary>
        public static async Task<RestResult<T>> Post<T>(string url, string json, Dictionary<string, string> headers = null)
        {
            RestResult<T> result = new RestResult<T>();
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url))
                {
                    request.Content = new StringContent(json ?? "", Encoding.UTF8, "application/json");
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> header in headers)
                        {
                            request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                    using (HttpResponseMessage response = await Client.SendAsync(request))
                    {
                        result.HttpStatusCode = response.StatusCode;
                        result.Message = response.ReasonPhrase;
                        string content = await response.Content.ReadAsStringAsync();
                        try
                        {
                            result.ResultData = JsonConvert.DeserializeObject<T>(content);
                        }
                        catch (JsonException ex)
                        {
                            result.Message = ex.Message;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;
        }
    }
}

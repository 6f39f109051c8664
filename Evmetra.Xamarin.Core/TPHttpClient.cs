/*
 * Sends one synchronous JSON POST to the URL given at construction and turns the reply body into T
 * with Json.NET. The model is serialized to UTF-8 and written to the request stream, which is
 * closed before the response is requested. The reply is then read whole and deserialized. Network
 * errors, timeouts and bad JSON reach the caller as exceptions.
 */
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Evmetra.Xamarin.Core
{
    /// <summary>
    /// Posts a model as JSON to one URL and reads the JSON reply; any failure throws.
    /// </summary>
    public class TPHttpClient
    {
        private readonly string url;
        private readonly int timeOut;

        /// <param name="timeOut">毫秒</param>
        public TPHttpClient(string url, int timeOut)
        {
            this.url = url;
            this.timeOut = timeOut;
        }

        public T PostJsonRequest<T>(object model)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";
            // HttpWebRequest.Timeout is in milliseconds and applies to both GetRequestStream and
            // GetResponse, so 5000 gives each five seconds.
            request.Timeout = timeOut;
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(model));
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            // GetResponse throws WebException for a non-success HTTP status, so an error reply
            // never reaches deserialization.
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
            }
        }
    }
}

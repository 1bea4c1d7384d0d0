// Stand-in for the client side of the WCF Web API preview, which no registry serves:
// only the members this client calls. The framework's HttpClientHandler does the HTTP, Newtonsoft.Json the JSON.
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace System.Net.Http
{
    public class HttpClient : HttpMessageInvoker
    {
        private readonly Uri baseAddress;

        public HttpClient(Uri baseAddress) : base(new HttpClientHandler())
        {
            this.baseAddress = baseAddress;
            DefaultRequestHeaders = new HttpRequestMessage().Headers;
        }

        public HttpRequestHeaders DefaultRequestHeaders { get; private set; }

        public HttpResponseMessage Get(string uri)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(baseAddress, uri)));
        }

        public HttpResponseMessage Send(HttpRequestMessage request)
        {
            foreach (var header in DefaultRequestHeaders)
            {
                request.Headers.Add(header.Key, header.Value);
            }
            return SendAsync(request, CancellationToken.None).Result;
        }
    }

    public static class HttpContentExtensions
    {
        public static T ReadAs<T>(this HttpContent content)
        {
            return JsonConvert.DeserializeObject<T>(content.ReadAsStringAsync().Result);
        }
    }
}

namespace Microsoft.ApplicationServer.Http
{
    public class ObjectContent<T> : StringContent
    {
        /// <summary>
        /// Serializes the value as JSON whatever mediaType says, which only labels the content,
        /// whereas the preview's ObjectContent chose a formatter by media type.
        /// </summary>
        public ObjectContent(T value, string mediaType) : base(JsonConvert.SerializeObject(value), Encoding.UTF8, mediaType) { }
    }
}

// Stand-in for RestSharp.Portable.WebRequest's RestClient (package not served): real HTTP through
// HttpClient and Newtonsoft.Json. When API_BASE_URL is set, every request goes to that scheme, host
// and port instead of BaseUrl's, keeping the path and query.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace RestSharp.Portable.WebRequest
{
    public class RestClient : IRestClient
    {
        /// <summary>
        /// One HttpClient for every instance; it is safe for concurrent requests.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

        public Uri BaseUrl { get; set; }

        public async Task<IRestResponse<T>> Execute<T>(IRestRequest request)
        {
            var uri = BuildUri(request.Resource);
            // Any method other than POST is sent as GET here, while RestSharp sends the request's
            // own method.
            using (var message = new HttpRequestMessage(request.Method == Method.POST ? HttpMethod.Post : HttpMethod.Get, uri))
            {
                message.Headers.Accept.ParseAdd("application/json");
                foreach (var header in request.Parameters.Where(p => p.Type == ParameterType.HttpHeader))
                {
                    message.Headers.TryAddWithoutValidation(header.Name, header.Value?.ToString());
                }
                message.Content = BuildContent(request);

                HttpResponseMessage response;
                try
                {
                    response = await _httpClient.SendAsync(message).ConfigureAwait(false);
                }
                catch (HttpRequestException e)
                {
                    throw new WebException(e.Message, e, WebExceptionStatus.ConnectFailure, null);
                }

                using (response)
                {
                    var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        var description = response.ReasonPhrase ?? response.StatusCode.ToString();
                        throw new WebException(
                            $"The remote server returned an error: ({(int)response.StatusCode}) {description}.",
                            null, WebExceptionStatus.ProtocolError, new HttpErrorResponse());
                    }
                    return new RestResponse<T>(Deserialize<T>(content));
                }
            }
        }

        private Uri BuildUri(string resource)
        {
            var builder = new UriBuilder(BaseUrl.ToString().TrimEnd('/') + "/" + resource.TrimStart('/'));
            var apiBaseUrl = Environment.GetEnvironmentVariable("API_BASE_URL");
            if (!string.IsNullOrEmpty(apiBaseUrl))
            {
                var target = new Uri(apiBaseUrl);
                builder.Scheme = target.Scheme;
                builder.Host = target.Host;
                builder.Port = target.Port;
            }
            return builder.Uri;
        }

        private static HttpContent BuildContent(IRestRequest request)
        {
            var body = request.Parameters.Find(ParameterType.RequestBody, "body").FirstOrDefault();
            if (body != null)
            {
                return new StringContent(JsonConvert.SerializeObject(body.Value), Encoding.UTF8, "application/json");
            }
            var form = request.Parameters.Where(p => p.Type == ParameterType.GetOrPost).ToList();
            if (request.Method == Method.POST && form.Any())
            {
                return new FormUrlEncodedContent(form.Select(p => new KeyValuePair<string, string>(p.Name, p.Value?.ToString())));
            }
            // The GetOrPost parameters of a non-POST request are dropped here, because BuildUri
            // adds no query string. RestSharp puts them in the query string instead.
            return null;
        }

        private static T Deserialize<T>(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(content);
        }
    }
}

// Stand-in for RestSharp.Portable's IRestClient (package not served): the client members the app uses.
using System;
using System.Threading.Tasks;

namespace RestSharp.Portable
{
    public interface IRestClient
    {
        Uri BaseUrl { get; set; }

        /// <summary>
        /// Throws System.Net.WebException for a non-2xx answer (Response set, message with the code)
        /// and when the server cannot be reached (Response null).
        /// </summary>
        Task<IRestResponse<T>> Execute<T>(IRestRequest request);
    }
}

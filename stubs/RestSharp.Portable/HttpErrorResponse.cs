// Stand-in for the HttpWebResponse that RestSharp.Portable.WebRequest attaches to a WebException
// (package not served): the status of a non-2xx answer.
using System;
using System.Net;

namespace RestSharp.Portable
{
    public class HttpErrorResponse : WebResponse
    {
        private readonly Uri _responseUri;

        public HttpErrorResponse(Uri responseUri, HttpStatusCode statusCode, string statusDescription)
        {
            _responseUri = responseUri;
            StatusCode = statusCode;
            StatusDescription = statusDescription;
        }

        public HttpStatusCode StatusCode { get; }

        public string StatusDescription { get; }

        public override Uri ResponseUri => _responseUri;
    }
}

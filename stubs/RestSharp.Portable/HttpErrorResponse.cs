// Stand-in for the HttpWebResponse that RestSharp.Portable.WebRequest attaches to a WebException
// (package not served): it marks that a non-2xx answer came back; the status is in the message.
using System.Net;

namespace RestSharp.Portable
{
    public class HttpErrorResponse : WebResponse
    {
    }
}

// Stand-in for RestSharp.Portable's Method enum (package not served): the HTTP verbs the app uses.
namespace RestSharp.Portable
{
    public enum Method
    {
        GET,
        POST
    }
}

// Stand-in for RestSharp.Portable's ParameterType enum (package not served).
namespace RestSharp.Portable
{
    public enum ParameterType
    {
        GetOrPost,
        RequestBody,
        HttpHeader
    }
}

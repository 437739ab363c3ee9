// Stand-in for RestSharp.Portable's RestResponse<T> (package not served).
namespace RestSharp.Portable
{
    public class RestResponse<T> : IRestResponse<T>
    {
        public RestResponse(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }
}

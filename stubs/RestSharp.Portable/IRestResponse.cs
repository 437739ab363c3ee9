// Stand-in for RestSharp.Portable's IRestResponse<T> (package not served): the deserialised answer.
namespace RestSharp.Portable
{
    public interface IRestResponse<T>
    {
        T Data { get; }
    }
}

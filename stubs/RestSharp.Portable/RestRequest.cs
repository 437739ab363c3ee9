// Stand-in for RestSharp.Portable's RestRequest (package not served): a resource relative to the client's BaseUrl.
namespace RestSharp.Portable
{
    public class RestRequest : IRestRequest
    {
        public RestRequest(string resource) : this(resource, Method.GET)
        {
        }

        public RestRequest(string resource, Method method)
        {
            Resource = resource;
            Method = method;
            Parameters = new ParameterCollection();
        }

        public string Resource { get; }

        public Method Method { get; }

        public ParameterCollection Parameters { get; }

        public IRestRequest AddBody(object obj)
        {
            Parameters.AddOrReplace(new Parameter { Name = "body", Value = obj, Type = ParameterType.RequestBody });
            return this;
        }

        public IRestRequest AddParameter(string name, object value)
        {
            Parameters.Add(new Parameter { Name = name, Value = value, Type = ParameterType.GetOrPost });
            return this;
        }

        public IRestRequest AddHeader(string name, string value)
        {
            Parameters.AddOrReplace(new Parameter { Name = name, Value = value, Type = ParameterType.HttpHeader });
            return this;
        }
    }
}

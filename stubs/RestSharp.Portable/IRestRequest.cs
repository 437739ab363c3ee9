// Stand-in for RestSharp.Portable's IRestRequest (package not served): the request members the app uses.
namespace RestSharp.Portable
{
    public interface IRestRequest
    {
        string Resource { get; }

        Method Method { get; }

        ParameterCollection Parameters { get; }

        /// <summary>
        /// Sends the object as the JSON body; the parameter is named "body".
        /// </summary>
        IRestRequest AddBody(object obj);

        /// <summary>
        /// On a POST without a body the parameters are sent as a url-encoded form.
        /// </summary>
        IRestRequest AddParameter(string name, object value);

        /// <summary>
        /// A second call with the same name replaces the value.
        /// </summary>
        IRestRequest AddHeader(string name, string value);
    }
}

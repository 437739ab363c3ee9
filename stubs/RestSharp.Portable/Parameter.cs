// Stand-in for RestSharp.Portable's Parameter (package not served): one name/value of a request.
using Newtonsoft.Json;

namespace RestSharp.Portable
{
    public class Parameter
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public ParameterType Type { get; set; }

        /// <summary>
        /// The request body is shown as the JSON that is sent, so logs carry it.
        /// </summary>
        public override string ToString()
        {
            return Type == ParameterType.RequestBody ? JsonConvert.SerializeObject(Value) : $"{Name}={Value}";
        }
    }
}

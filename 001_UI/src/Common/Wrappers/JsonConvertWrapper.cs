/*
 * Exposes Newtonsoft.Json serialization, with default settings, through an IJsonConvertWrapper
 * instance method.
 */
using Newtonsoft.Json;

namespace UI.Common.Wrappers
{
    public class JsonConvertWrapper : IJsonConvertWrapper
    {
        public string Serialize(object target)
        {
            return JsonConvert.SerializeObject(target);
        }
    }
}

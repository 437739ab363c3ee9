// Stand-in for RestSharp.Portable's ParameterCollection (package not served): a request's parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RestSharp.Portable
{
    public class ParameterCollection : IEnumerable<Parameter>
    {
        private readonly List<Parameter> _parameters = new List<Parameter>();

        public IEnumerable<Parameter> Find(ParameterType type, string name)
        {
            return _parameters.Where(p => p.Type == type && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        public void Add(Parameter parameter)
        {
            _parameters.Add(parameter);
        }

        /// <summary>
        /// Removes the parameters of the same type and name first, so the new value replaces them.
        /// </summary>
        public void AddOrReplace(Parameter parameter)
        {
            _parameters.RemoveAll(p => p.Type == parameter.Type && string.Equals(p.Name, parameter.Name, StringComparison.OrdinalIgnoreCase));
            _parameters.Add(parameter);
        }

        public IEnumerator<Parameter> GetEnumerator()
        {
            return _parameters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

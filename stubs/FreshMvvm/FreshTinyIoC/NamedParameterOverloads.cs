// Stand-in for FreshTinyIoC's NamedParameterOverloads (FreshMvvm package, not served): the overloads handed to a factory.
using System.Collections.Generic;

namespace FreshTinyIoC
{
    public sealed class NamedParameterOverloads : Dictionary<string, object>
    {
    }
}

// Stand-in for FreshTinyIoC's registrations (FreshMvvm package, not served): how one registered service is made.
using System;

namespace FreshTinyIoC
{
    internal sealed class Registration
    {
        public Type ImplementationType;
        public object Instance;
        public Func<FreshTinyIoCContainer, NamedParameterOverloads, object> Factory;
        public bool IsSingleton;

        public object GetObject(FreshTinyIoCContainer container)
        {
            if (Factory != null)
            {
                // A factory always gets new, empty overloads here, never the named parameters
                // passed to Resolve as in TinyIoC.
                return Factory(container, new NamedParameterOverloads());
            }
            if (ImplementationType == null)
            {
                return Instance;
            }
            if (!IsSingleton)
            {
                return container.Construct(ImplementationType);
            }
            return Instance ?? (Instance = container.Construct(ImplementationType));
        }
    }
}

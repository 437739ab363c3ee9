// Stand-in for FreshTinyIoC's container (FreshMvvm package, not served): the one IoC container of the app,
// also reached as FreshMvvm.FreshIOC.Container. A registration under the same type and name replaces the
// earlier one; unregistered concrete classes are built on the fly through their greediest satisfiable
// constructor; IEnumerable<T> resolves every registration of T.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FreshTinyIoC
{
    public sealed class FreshTinyIoCContainer
    {
        public static FreshTinyIoCContainer Current { get; } = new FreshTinyIoCContainer();

        private readonly Dictionary<(Type, string), Registration> _registrations = new Dictionary<(Type, string), Registration>();
        private readonly object _lock = new object();

        public RegisterOptions Register<TRegister, TImplementation>()
            where TRegister : class
            where TImplementation : class, TRegister
        {
            // The registration leaves IsSingleton false, so each resolve constructs a new
            // TImplementation. TinyIoC instead defaults to a singleton when TRegister is an
            // interface or abstract class.
            return Add(typeof(TRegister), string.Empty, new Registration { ImplementationType = typeof(TImplementation) });
        }

        public RegisterOptions Register<TRegister>(TRegister instance) where TRegister : class
        {
            return Register(instance, string.Empty);
        }

        public RegisterOptions Register<TRegister>(TRegister instance, string name) where TRegister : class
        {
            return Add(typeof(TRegister), name, new Registration { Instance = instance });
        }

        /// <summary>The factory runs on every resolve, so each resolve gets a new object.</summary>
        public RegisterOptions Register<TRegister>(Func<FreshTinyIoCContainer, NamedParameterOverloads, TRegister> factory)
            where TRegister : class
        {
            return Add(typeof(TRegister), string.Empty, new Registration { Factory = (c, o) => factory(c, o) });
        }

        /// <summary>Each type is registered under its own name, so all of them resolve as IEnumerable&lt;TRegister&gt;.</summary>
        public void RegisterMultiple<TRegister>(IEnumerable<Type> implementationTypes)
        {
            foreach (var type in implementationTypes)
            {
                Add(typeof(TRegister), type.FullName, new Registration { ImplementationType = type });
            }
        }

        public T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T), string.Empty);
        }

        public T Resolve<T>(string name) where T : class
        {
            return (T)Resolve(typeof(T), name);
        }

        public object Resolve(Type type)
        {
            return Resolve(type, string.Empty);
        }

        private RegisterOptions Add(Type type, string name, Registration registration)
        {
            lock (_lock)
            {
                _registrations[(type, name)] = registration;
            }
            return new RegisterOptions(registration);
        }

        private object Resolve(Type type, string name)
        {
            Registration registration;
            lock (_lock)
            {
                _registrations.TryGetValue((type, name), out registration);
            }
            if (registration != null)
            {
                return registration.GetObject(this);
            }
            if (name == string.Empty && IsEnumerable(type))
            {
                return ResolveAll(type.GetGenericArguments()[0]);
            }
            if (name == string.Empty && IsConstructible(type))
            {
                return Construct(type);
            }
            // A failure throws InvalidOperationException here, where TinyIoC throws its own
            // resolution exception type.
            throw new InvalidOperationException($"Cannot resolve {type.FullName}" + (name == string.Empty ? "" : $" named '{name}'"));
        }

        private Array ResolveAll(Type type)
        {
            List<Registration> registrations;
            lock (_lock)
            {
                registrations = _registrations.Where(r => r.Key.Item1 == type).Select(r => r.Value).ToList();
            }
            var all = Array.CreateInstance(type, registrations.Count);
            for (var i = 0; i < registrations.Count; i++)
            {
                all.SetValue(registrations[i].GetObject(this), i);
            }
            return all;
        }

        internal object Construct(Type type)
        {
            var constructor = type.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p.ParameterType)));
            if (constructor == null)
            {
                throw new InvalidOperationException($"No constructor of {type.FullName} can be satisfied");
            }
            return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType, string.Empty)).ToArray());
        }

        private bool CanResolve(Type type)
        {
            lock (_lock)
            {
                if (_registrations.ContainsKey((type, string.Empty)))
                {
                    return true;
                }
            }
            return IsEnumerable(type)
                || IsConstructible(type) && type.GetConstructors().Any(c => c.GetParameters().All(p => CanResolve(p.ParameterType)));
        }

        private static bool IsEnumerable(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>);
        }

        private static bool IsConstructible(Type type)
        {
            // Delegates are never built here, so an unregistered Func<T> dependency cannot be
            // resolved, while TinyIoC supplies Func<T> automatically as a factory for T.
            return type.IsClass && !type.IsAbstract && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type);
        }
    }
}

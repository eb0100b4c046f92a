// Stand-in for MvvmCross 8 (not served here): IoC container with constructor injection, (lazy) singletons and type registration by convention.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using MvvmCross.Exceptions;

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        bool CanResolve<T>() where T : class;
        bool CanResolve(Type type);
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool TryResolve<T>(out T resolved) where T : class;
        bool TryResolve(Type type, out object resolved);

        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;
        void RegisterSingleton(Type tInterface, object theObject);
        void RegisterSingleton(Type tInterface, Func<object> theConstructor);
        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class;
        void RegisterType(Type tFrom, Type tTo);
        void RegisterType(Type t, Func<object> constructor);
        void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface;
        void LazyConstructAndRegisterSingleton(Type tInterface, Type tType);

        T IoCConstruct<T>() where T : class;
        object IoCConstruct(Type type);
    }

    /// <summary>
    /// This stub has no options and no child containers, both of which MvvmCross's container
    /// offers.
    /// </summary>
    public class MvxIoCProvider : IMvxIoCProvider
    {
        private readonly Dictionary<Type, Func<object>> resolvers = new Dictionary<Type, Func<object>>();

        /// <summary>Creates a fresh, empty provider and makes it Mvx.IoCProvider.</summary>
        public static IMvxIoCProvider Initialize()
        {
            // Every call replaces Mvx.IoCProvider with a new, empty provider, whereas MvvmCross's
            // Initialize hands back the provider already set up when there is one.
            var provider = new MvxIoCProvider();
            Mvx.IoCProvider = provider;
            return provider;
        }

        public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

        public bool CanResolve(Type type)
        {
            lock (resolvers)
                return resolvers.ContainsKey(type);
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (!TryResolve(type, out var resolved))
                throw new MvxIoCResolveException($"Failed to resolve type {type.FullName}");
            return resolved;
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            var found = TryResolve(typeof(T), out var value);
            resolved = (T)value;
            return found;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Func<object> resolver;
            lock (resolvers)
                resolvers.TryGetValue(type, out resolver);
            // Built outside the lock: a constructor may resolve its own dependencies.
            resolved = resolver?.Invoke();
            return resolver != null;
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class => RegisterSingleton(typeof(TInterface), theObject);

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class => RegisterSingleton(typeof(TInterface), () => theConstructor());

        public void RegisterSingleton(Type tInterface, object theObject) => Register(tInterface, () => theObject);

        /// <summary>The constructor runs on the first resolve; that instance is returned from then on.</summary>
        public void RegisterSingleton(Type tInterface, Func<object> theConstructor) => Register(tInterface, new LazySingleton(theConstructor).Get);

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom => RegisterType(typeof(TFrom), typeof(TTo));

        public void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class => Register(typeof(TInterface), () => constructor());

        public void RegisterType(Type tFrom, Type tTo) => Register(tFrom, () => IoCConstruct(tTo));

        public void RegisterType(Type t, Func<object> constructor) => Register(t, constructor);

        public void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => LazyConstructAndRegisterSingleton(typeof(TInterface), typeof(TType));

        public void LazyConstructAndRegisterSingleton(Type tInterface, Type tType) => RegisterSingleton(tInterface, () => IoCConstruct(tType));

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        /// <summary>
        /// Uses the public constructor with the most parameters that can all be resolved (a parameter with a default value
        /// may stay unresolved).
        /// </summary>
        public object IoCConstruct(Type type)
        {
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length);
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                if (!parameters.All(p => CanResolve(p.ParameterType) || p.HasDefaultValue))
                    continue;
                var arguments = parameters.Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue).ToArray();
                try
                {
                    return constructor.Invoke(arguments);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            throw new MvxIoCResolveException($"Failed to construct {type.FullName}: no public constructor whose parameters can all be resolved");
        }

        private void Register(Type type, Func<object> resolver)
        {
            lock (resolvers)
                resolvers[type] = resolver;
        }
    }

    /// <summary>Builds its instance once, on the first Get.</summary>
    internal sealed class LazySingleton
    {
        private readonly Func<object> factory;
        private object instance;
        private bool building;

        public LazySingleton(Func<object> factory) => this.factory = factory;

        public object Get()
        {
            lock (this)
            {
                if (instance != null)
                    return instance;
                if (building)
                    throw new MvxIoCResolveException("Circular dependency while building a lazy singleton");
                building = true;
                try
                {
                    instance = factory();
                }
                finally
                {
                    building = false;
                }
                return instance;
            }
        }
    }

    public static class MvxTypeExtensions
    {
        public class ServiceTypeAndImplementationTypePair
        {
            public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
            {
                ServiceTypes = serviceTypes;
                ImplementationType = implementationType;
            }

            public List<Type> ServiceTypes { get; }
            public Type ImplementationType { get; }
        }

        /// <summary>Non-abstract classes of the assembly that have a public instance constructor.</summary>
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
            => assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && t.GetConstructors(BindingFlags.Public | BindingFlags.Instance).Any());

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith) => types.Where(t => t.Name.EndsWith(endingWith));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
            => types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));

        /// <summary>One lazily built instance per class, registered under each of its service types.</summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            var ioc = Mvx.IoCProvider;
            foreach (var pair in pairs)
            {
                var implementationType = pair.ImplementationType;
                var single = new LazySingleton(() => ioc.IoCConstruct(implementationType));
                foreach (var serviceType in pair.ServiceTypes)
                    ioc.RegisterSingleton(serviceType, single.Get);
            }
        }
    }

    /// <summary>Named only by the app's linker-include list; it injects nothing.</summary>
    public class MvxPropertyInjector
    {
    }
}

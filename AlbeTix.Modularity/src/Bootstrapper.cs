// ***********************************************************************
// Assembly         : AlbeTix.Modularity
// File           : Bootstrapper.cs
// ***********************************************************************
// <summary>
//   Bootstrapper
// </summary>
// ***********************************************************************
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AlbeTix.Common;
using Autofac;

namespace AlbeTix.Modularity
{
    /// <seealso cref="AlbeTix.Common.IBootstrapper" />
    public class Bootstrapper : IBootstrapper
    {
        private readonly IAplLogger _logger;
        private readonly IServiceRegistry _serviceRegistry;
        private readonly IResourceLoader _resourceLoader;

        /// <summary>
        /// Types in this set are never registered, whatever attributes they carry. Matching is by
        /// exact Type, so a base or derived class is not excluded along with it.
        /// </summary>
        private readonly HashSet<Type> _exclusions;
        public Bootstrapper(IAplLogger logger, IServiceRegistry serviceRegistry, IResourceLoader resourceLoader, params Type[] exclusions)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _serviceRegistry = serviceRegistry ?? throw new ArgumentNullException(nameof(serviceRegistry));
            _resourceLoader = resourceLoader ?? throw new ArgumentNullException(nameof(resourceLoader));
            // Calling the constructor with no exclusions gives an empty set.
            _exclusions = new HashSet<Type>(exclusions);
        }

        /// <summary>
        /// Registers the pre start up.
        /// </summary>
        public void RegisterPreStartUp(Assembly[] requiredAssemblies)
        {
            _logger.Trace("Registering and Building PreStartUp . . . ");

            //Load required assemblies
            LoadRequiredAssemblies(requiredAssemblies);

            // AplAssemblies keeps loaded assemblies whose full name starts with AlbeTix or
            // BrideTo. ToList fixes that set now, after the required assemblies were loaded,
            // rather than when the registration callback enumerates it.
            var assemblies = ReflectionUtils.AplAssemblies()
                .ToList();

            // The logger and this bootstrapper are registered as instances, so anything resolving
            // IAplLogger or IBootstrapper receives these very objects.
            _serviceRegistry.Register(containerBuilder =>
            {
                //MemoryBoundedLogger
                containerBuilder
                    .RegisterInstance(_logger)
                    .As<IAplLogger>();

                //Register Bootstrapper
                containerBuilder
                    .RegisterInstance(this)
                    .As<IBootstrapper>();

                foreach (var assembly in assemblies)
                {
                    // No version details are passed here, so FilterOut excludes nothing at this
                    // stage.
                    RegisterAssemblyTypes(containerBuilder, assembly, null);
                }
            });

            // Resources are loaded after the registration call. A failing assembly is logged and
            // the remaining ones still load.
            LoadResources(assemblies);
        }

        /// <summary>
        /// Registers types and loads resources for a caller-chosen list, with the same per-assembly
        /// rules as RegisterPreStartUp. It loads no assemblies and does not add the logger or
        /// bootstrapper.
        /// </summary>
        public void RegisterAssemblies(List<Assembly> assemblies)
        {
            _serviceRegistry.Register(containerBuilder =>
            {
                foreach (var assembly in assemblies)
                {
                    RegisterAssemblyTypes(containerBuilder, assembly, null);
                }
            });

            LoadResources(assemblies);
        }
        
        /// <summary>
        /// Registers the instance.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="instance">The instance.</param>
        public void RegisterInstance<T>(object instance)
        {
            // instance must not be null, since its type name is read for this trace. It is
            // registered only under T, not under its own class.
            _logger.Trace("Registering instance for Type " + instance.GetType().Name);

            _serviceRegistry.Register(containerBuilder => containerBuilder
                .RegisterInstance(instance)
                .As<T>());
        }

        /// <summary>
        /// Loads the required assemblies.
        /// </summary>
        /// <param name="requiredAssemblies"></param>

        private void LoadRequiredAssemblies(Assembly[] requiredAssemblies)
        {
            _logger.Trace("Loading Required PreStartUp assemblies");

            // Loads the logger's own assembly by full name, then each required assembly by its
            // name. Load failures are not caught here and leave RegisterPreStartUp.
            Assembly.Load(typeof(AplMemoryBoundLogger).Assembly.FullName);

            //Load .net assemblies in case something new appeared for the new version of .net

            foreach (var assembly in requiredAssemblies)
            {
                Assembly.Load(assembly.GetName());
            }

            _logger.Trace("Finished loading required assemblies");
        }
        
        public void RegisterPluginsAndFeatures(ICustomVersionDetails customVersionDetails)
        {
            _logger.Trace("Registering and Building Plugins and Features");

            // Discovery, loading and registration all run inside the callback handed to the
            // registry.
            _serviceRegistry.Register(containerBuilder =>
            {
                //keeps track of files we've loaded so we don't load them twice
                //technically plugin features could cause another plugin to load but that is an architectural error
                var allProcessedAssemblies = new HashSet<Assembly>();

                //load by file because we can have multiple files in the folder
                var pluginFeatures = EnumerateAndLoadAssemblies()
                    .ToList();

                // Repeats until an enumeration finds no unprocessed assembly. For example, round
                // one handles A and B. If the loader then brings in C, round two handles only C,
                // and a round that finds nothing new ends the loop.
                while (pluginFeatures.Count > 0)
                {
                    foreach (var assembly in pluginFeatures)
                    {
                        // For each assembly, resources are loaded before its types are registered.
                        // The set keeps a later round from handling the same assembly again.
                        LoadResources(assembly);
                        RegisterAssemblyTypes(containerBuilder, assembly, customVersionDetails);
                        allProcessedAssemblies.Add(assembly);
                    }

                    // Each call runs the plugin loader again, so assemblies that become loadable
                    // after earlier rounds are picked up.
                    pluginFeatures = EnumerateAndLoadAssemblies()
                        .Where(re => !allProcessedAssemblies.Contains(re))
                        .ToList();
                }
            });

            _logger.Trace("Finished Registering and Building Plugins and Features");
        }

        /// <summary>
        /// Enumerates the and load assemblies.
        /// </summary>
        /// <returns>List if Assemblies</returns>
        private IEnumerable<Assembly> EnumerateAndLoadAssemblies()
        {
            // AplAssemblies reads the AppDomain list before PluginAssemblies runs. Assemblies
            // loaded by this call therefore appear only through the second part.
            return ReflectionUtils.AplAssemblies()
                .Concat(PluginAssemblies());
        }

        private IEnumerable<Assembly> PluginAssemblies()
        {
            var loadedAssemblies = new List<Assembly>();
            var loader = new PluginLoader(_logger);

            // Collects every assembly the runtime reports while the loader runs, including
            // non-plugin dependencies. These then go through resource loading and type
            // registration too.
            void ah(object sender, AssemblyLoadEventArgs args)
            {
                loadedAssemblies.Add(args.LoadedAssembly);
            }
            AppDomain.CurrentDomain.AssemblyLoad += ah;
            loader.Load();
            // Unsubscribing stops later loads from being collected. PluginLoader.Load catches and
            // logs its own errors, so this line is reached after a failed load as well.
            AppDomain.CurrentDomain.AssemblyLoad -= ah;
            return loadedAssemblies;
        }

        /// <summary>
        /// Loads the resources.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        private void LoadResources(Assembly assembly)
        {
            try
            {
                _resourceLoader.LoadAssemblyResources(assembly);
            }
            catch (Exception ex)
            {
                // Resource errors are logged with the stack trace and swallowed, so one bad
                // assembly does not stop the others.
                _logger.Error(ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads the resources.
        /// </summary>
        /// <param name="assemblies">The assemblies.</param>
        private void LoadResources(IEnumerable<Assembly> assemblies)
        {
            foreach (var assembly in assemblies)
            {
                LoadResources(assembly);
            }
        }


        private void RegisterAssemblyTypes(ContainerBuilder containerBuilder, Assembly assembly, ICustomVersionDetails customVersionDetails)
        {
            //skip interop and test feature assemblies
            if (assembly.FullName.StartsWith("BrideTo.Features.", StringComparison.InvariantCultureIgnoreCase)
                || assembly.FullName.StartsWith("AlbeTix.Features.", StringComparison.InvariantCultureIgnoreCase))
            {
                // Only feature assemblies reach this check, matched by a case-insensitive prefix.
                // The .Interop and .Test test is case-sensitive and searches the whole full name,
                // so a name like AlbeTix.Features.Foo.Tests is skipped too.
                if (assembly.FullName.Contains(".Interop") || assembly.FullName.Contains(".Test"))
                {
                    return;
                }
            }

            _logger.Trace("Registering types for '" + assembly.FullName + "'");

            // Stays empty if GetTypes fails, in which case no type from this assembly is
            // registered.
            var assemblyTypes = Type.EmptyTypes;
            try
            {
                assemblyTypes = assembly.GetTypes()
                    .Where(t => !t.IsInterface && !t.IsAbstract)
                    .ToArray();
            }
            catch (ReflectionTypeLoadException e)
            {
                _logger.Error("Unable to load types. Message: " + e.Message);
                if (e.LoaderExceptions != null)
                {
                    foreach (var loaderException in e.LoaderExceptions)
                    {
                        if (loaderException != null)
                        {
                            _logger.Error("Loader exception: " + loaderException.Message);
                        }
                    }
                }
            }

            // Interfaces and abstract classes were already dropped. This removes the caller's
            // exclusions.
            foreach (var concreteType in assemblyTypes.Where(t => !_exclusions.Contains(t)))
            {
                RegisterAsAttribute registerAsAttribute;
                try
                {
                    //2023-06-06 PRO-12598 when changing from net6 to net7 Autofac InstancePerLifetimeScope and InstancePerDependency registered interfaces and classes
                    //as well as the concrete classes which prevented us from resolving the class from interface... this left two instances in memory for each registration.
                    //Oddly this only is a problem in VS and not in the release of net7,but we didn't experience the problem in net6.  Changing to register as self here and when resolving by value
                    //allowed us to still only have one instance in memory, 
                        
                    //see FeatureScopeExtensions.cs TryResolveServicePerFeature and
                    //AplExecutionContext ResolveFunctionImplFor 
                    
                    var classAttributes = concreteType.GetCustomAttributes(typeof(RegisterAsAttribute), true)
                        .OfType<RegisterAsAttribute>()
                        .ToArray();

                    //gets attributes for all interfaces
                    var interfaceAttributes = concreteType.GetInterfaces()
                        .SelectMany(ifaceType =>
                            ifaceType.GetCustomAttributes(typeof(RegisterAsAttribute), true)
                                .OfType<RegisterAsAttribute>())
                        .ToArray();

                    // SingleOrDefault gives null when neither the class nor any of its interfaces
                    // carries RegisterAs, and throws when more than one does. That exception is
                    // caught below, logged, and the type skipped. Example: a class that is marked
                    // itself and also implements a marked interface is not registered.
                    registerAsAttribute = classAttributes.Concat(interfaceAttributes).SingleOrDefault();
                }
                catch (Exception e)
                {
                    _logger.Error("Unable to inspect '" + concreteType.FullName + "' for registration. Message: " + e.Message);
                    continue;
                }

                // Types without the attribute, or whose short name is in the version's exclusion
                // list, are skipped.
                if (registerAsAttribute != null && !FilterOut(concreteType, customVersionDetails))
                {
                    if (registerAsAttribute.IsGeneric)
                    {
                        // For an open generic class this returns the class itself. A non-generic
                        // class marked IsGeneric throws here, outside the try, and the exception
                        // leaves this method.
                        var genericType = concreteType.GetGenericTypeDefinition();
                        var  registration = containerBuilder.RegisterGeneric(genericType);
                                
                            // Every registration exposes the concrete type itself plus the
                            // attribute's extra service types. ExternallyOwned stops Autofac from
                            // disposing the instances it creates.
                            registration
                            .AsSelf()
                            .ExternallyOwned()
                            .As(registerAsAttribute.AdditionalRegistrations);
                        
                        if (registerAsAttribute.AsImplementedInterfaces)
                        {
                            registration.AsImplementedInterfaces();
                        }

                        // PerWorkspace maps to one instance per Autofac lifetime scope. An unknown
                        // Lifespan value throws and leaves this method, so later types in the
                        // assembly are not registered.
                        switch (registerAsAttribute.Lifespan)
                        {
                            case Lifespan.Singleton:
                                registration.SingleInstance();
                                break;
                            case Lifespan.InstancePerDependency:
                                registration.InstancePerDependency();
                                break;
                            case Lifespan.PerWorkspace:
                                registration.InstancePerLifetimeScope();
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                    else
                    {
                        // Same steps as the generic branch, using the concrete type directly.
                        var registration = containerBuilder.RegisterType(concreteType);
                            registration
                            .AsSelf()
                            .ExternallyOwned()
                            .As(registerAsAttribute.AdditionalRegistrations);

                        if (registerAsAttribute.AsImplementedInterfaces)
                        {
                            registration.AsImplementedInterfaces();
                        }

                        switch (registerAsAttribute.Lifespan)
                        {
                            case Lifespan.Singleton:
                                registration.SingleInstance();
                                break;
                            case Lifespan.InstancePerDependency:
                                registration.InstancePerDependency();
                                break;
                            case Lifespan.PerWorkspace:
                                registration.InstancePerLifetimeScope();
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                }
            }
        }

        private bool FilterOut(Type concreteType, ICustomVersionDetails customVersionDetails)
        {
            if (customVersionDetails != null)
            {
                // Name carries no namespace, so an excluded name drops every class with that name
                // in any namespace.
                if (customVersionDetails.ExcludedTypeNames.Contains(concreteType.Name))
                {
                    return true;
                }
            }

            return false;
        }
    }

}

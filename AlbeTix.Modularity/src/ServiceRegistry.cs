/*
 * Holds Autofac registrations as a stack of lifetime scopes and resolves services from the newest
 * one. The first Register call builds the root container, which also exposes this registry as
 * IServiceLocator. Each later call opens a child of the current top scope and pushes it, so
 * earlier registrations stay visible and a newer registration of the same service wins. The typed
 * helpers wrap Register, and the Type overloads take their service mapping from a single
 * [RegisterAs] attribute.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlbeTix.Modularity
{
    internal sealed class ServiceRegistry : IServiceRegistry
    {
        /// <summary>
        /// The top entry is used for resolution, and each entry is a child of the one beneath it
        /// except the root at the bottom.
        /// </summary>
        private readonly Stack <ILifetimeScope> _scopes;

        public ServiceRegistry()
        {
            _scopes = new Stack <ILifetimeScope>();
        }

        /// <summary>
        /// Stack.Peek throws InvalidOperationException if nothing has been registered yet, because
        /// no scope exists.
        /// </summary>
        public TService Resolve<TService>() => _scopes.Peek().Resolve <TService>();
        
        public void Register<TService>(object service)
        {
            Register(containerBuilder => containerBuilder.RegisterInstance(service)
                .As <TService> ());
        }

        public void RegisterAsTransient <TService>(object service)
        {
            Register(containerBuilder => containerBuilder.RegisterInstance(service)
                .As <TService> ()
                .InstancePerDependency());
        }

        public void RegisterAsSingleton <TService>(object service)
        {
            Register(containerBuilder => containerBuilder.RegisterInstance(service)
                .As <TService> ()
                .SingleInstance());
        }

        private static Common.RegisterAsAttribute RegistrationFor(Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof (type));
            // Collects the attribute from the type, including inherited copies, and from every
            // interface it implements; a class and its interface both marked give two entries and
            // fail below.
            var registrations = type
                .GetCustomAttributes(typeof(Common.RegisterAsAttribute), true)
                .OfType <Common.RegisterAsAttribute> ()
                .Concat(type.GetInterfaces().SelectMany(ifaceType => ifaceType
                    .GetCustomAttributes(typeof(Common.RegisterAsAttribute), true)
                    .OfType <Common.RegisterAsAttribute> ()))
                .ToArray();
            if (registrations.Length == 0)
                throw new InvalidOperationException($"Cannot register {type.FullName}: it has no [RegisterAs] " +
                    $"attribute and neither do its interfaces.");
            if (registrations.Length > 1)
                throw new InvalidOperationException($"Cannot register {type.FullName}: [RegisterAs] appears " +
                    $"{registrations.Length} times across the type and its interfaces; exactly one is required.");
            return registrations[0];
        }

        public void RegisterAsTransient <TService>(Type type)
        {
            // The type is validated before Register, so a bad type throws without building or
            // pushing any scope.
            var registration = RegistrationFor(type);
            Register(containerBuilder =>
            {
                var builder = containerBuilder.RegisterType(type);
                // With ExternallyOwned, Autofac does not dispose these instances when a scope
                // ends; the type is always exposed as itself plus the attribute's extra service
                // types.
                builder.ExternallyOwned()
                    .AsSelf()
                    .As(registration.AdditionalRegistrations);
                if (registration.AsImplementedInterfaces)
                    builder.AsImplementedInterfaces();
                builder.InstancePerDependency();
            });
        }

        public void RegisterAsSingleton <TService>(Type type)
        {
            var registration = RegistrationFor(type);
            Register(containerBuilder =>
            {
                var builder = containerBuilder.RegisterType(type);
                builder.ExternallyOwned()
                    .AsSelf()
                    .As(registration.AdditionalRegistrations);
                if (registration.AsImplementedInterfaces)
                    builder.AsImplementedInterfaces();
                builder.SingleInstance();
            });
        }

        public void Register(Action<ContainerBuilder> registrations)
        {
            // Only the first call builds a root container, and only the root registers this
            // registry; child scopes inherit it.
            if (_scopes.Count == 0)
            {
                var containerBuilder = new ContainerBuilder();
                containerBuilder.RegisterInstance(this)
                    .As<AlbeTix.Common.IServiceLocator>();
                registrations.Invoke(containerBuilder);
                var scope = containerBuilder.Build();
                _scopes.Push(scope);
            }
            else
            {
                var parentScope = _scopes.Peek();
                // The child sees all parent registrations, and its own take precedence when the
                // same service is resolved.
                var scope = parentScope.BeginLifetimeScope(registrations);
                _scopes.Push(scope);
            }
        }
    }
}

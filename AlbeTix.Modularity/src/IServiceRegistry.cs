/*
 * Extends the service locator with a way to add Autofac registrations.
 */
using System;
using Autofac;

namespace AlbeTix.Modularity
{
    public interface IServiceRegistry : Common.IServiceLocator
    {
        void Register(Action<ContainerBuilder> registrations);
    }
}

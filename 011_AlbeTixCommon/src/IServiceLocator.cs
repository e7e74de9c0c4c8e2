using System;

namespace AlbeTix.Common
{
    /// <summary>
    /// Singleton is the zero value, so it is the default of an unset Lifespan field.
    /// </summary>
    public enum Lifespan
    {
        Singleton,
        Transient
    }

    public interface IServiceLocator
    {
        TService Resolve<TService>();
        void Register<TService>(object service);
        void RegisterAsTransient<TService>(object service);
        void RegisterAsSingleton<TService>(object service);
        void RegisterAsTransient<TService>(Type type);
        void RegisterAsSingleton<TService>(Type type);
    }
}

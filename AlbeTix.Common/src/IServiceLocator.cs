using System;

namespace AlbeTix.Common
{
    /// <summary>
    /// Singleton is the zero value, so it is the default of an unset Lifespan field.
    /// </summary>
    public enum Lifespan
    {
        Singleton,
        Transient,
        /// <summary>
        /// Other names for Transient: a new instance for every request.
        /// </summary>
        InstancePerDependency = Transient,
        AlwaysNew = Transient,
        /// <summary>
        /// One instance per registry scope (workspace); Hierarchy is another name for it.
        /// </summary>
        PerWorkspace,
        Hierarchy = PerWorkspace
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

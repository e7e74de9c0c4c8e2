/*
 * Carries a class's registration settings: its lifespan, an optional persisted name, a generic
 * flag, extra types to register, and whether to register it as its implemented interfaces. Each
 * shorter constructor chains to the four-argument one.
 */
using System;

namespace AlbeTix.Common
{
    /// <summary>
    /// Applied at most once per class. The lifespan defaults to Singleton, and every other setting
    /// has a default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class RegisterAsAttribute : Attribute
    {
        public Lifespan Lifespan { get; }

        public string PersistedName { get; }

        public bool IsGeneric { get; }

        public Type[] AdditionalRegistrations { get; }

        /// <summary>
        /// Defaults to true; it can be changed only with a named argument, e.g.
        /// [RegisterAs(Lifespan.Transient, AsImplementedInterfaces = false)].
        /// </summary>
        public bool AsImplementedInterfaces { get; set; } = true;

        public RegisterAsAttribute(Lifespan lifespan, string persistedName, bool isGeneric, params Type[] additionalRegistrations)
        {
            Lifespan = lifespan;
            PersistedName = persistedName;
            IsGeneric = isGeneric;
            AdditionalRegistrations = additionalRegistrations;
        }

        public RegisterAsAttribute(Lifespan lifespan, bool isGeneric, params Type[] additionalRegistrations) : this(lifespan, null, isGeneric, additionalRegistrations)
        {
        }

        public RegisterAsAttribute(Lifespan lifespan, string persistedName, params Type[] additionalRegistrations) : this(lifespan, persistedName, false, additionalRegistrations)
        {
        }

        /// <summary>
        /// With no arguments, the params array is empty rather than null, so [RegisterAs] yields
        /// Singleton, a null name, not generic and no extra types.
        /// </summary>
        public RegisterAsAttribute(Lifespan lifespan = Lifespan.Singleton, params Type[] additionalRegistrations) : this(lifespan, null, false, additionalRegistrations)
        {
        }
    }
}

/*
 * Process-wide holder for one IServiceLocator. SetInstance must run before Instance is read, and a
 * later call replaces the stored locator.
 */
using System;

namespace AlbeTix.Common.Modularity
{
    public static class ServiceLocator
    {
        private static IServiceLocator _instance;
        public static IServiceLocator Instance
        {
            get
            {
                if (_instance == null)
                {
                    // A read before SetInstance, or after SetInstance(null), ends here.
                    throw new NullReferenceException("The ServiceLocator has not been initialized");
                }
                return _instance;
            }
        }

        public static void SetInstance(IServiceLocator locator)
        {
            _instance = locator;
        }
    }
}

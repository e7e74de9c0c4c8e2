/*
 * OptionalComponentCatalog names this class as the fake for the Cse component, so
 * RegistrationSourceLine emits typeof(CseToolsFake) when ⎕CSE is excluded. Unlike the other tool
 * fakes here, it is registered with Lifespan.Transient. Cse, and both accessors of CSelf and CArg,
 * call NonceError.Throw, while the option properties only hold values.
 */
using BrideTo.Data;
using BrideTo.Base;
using Microsoft.Extensions.Logging;
using AlbeTix.CseOptions;
using AlbeTix.Common;

namespace AlbeTix.Core.Interfaces.Fakes
{
    [RegisterAs(Lifespan.Transient)]
    public class CseToolsFake : ICseTools
    {
        /// <summary>
        /// Attach, OnWorkspaceCleared and Reset have empty bodies, so the engine can attach and
        /// reset this fake without error.
        /// </summary>
        public void Attach(ICseAplHost host)
        {
        }

        public Aval Cse(Aval left, Aval right)
        {
            NonceError.Throw();
            return null!;
        }

        public string CSelf
        {
            get
            {
                NonceError.Throw();
                return null;
            }
            set => NonceError.Throw();
        }

        public Aval CArg
        {
            get
            {
                NonceError.Throw();
                return null;
            }
            set => NonceError.Throw();
        }

        public CseObjectOptions CseObjectOptions { get; set; }

        public CseInstanceOptions DefaultCseInstanceOptions { get; set; }

        public ISchedulerProvider SchedulerProvider { get; set; } = null!;

        public void OnWorkspaceCleared()
        {
        }

        public void Reset()
        {
        }
    }
}

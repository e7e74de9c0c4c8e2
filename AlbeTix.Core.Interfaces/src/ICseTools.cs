/*
 * Declares the ⎕CSE tool surface, which the catalog resolves either to AlbeTix.Cse.CseTools or to
 * CseToolsFake. Attach supplies the ICseAplHost, and the rest are the Cse call, state and option
 * properties, and two no-argument hooks.
 */
using BrideTo.Data;
using BrideTo.Base;
using Microsoft.Extensions.Logging;
using AlbeTix.CseOptions;
using AlbeTix.Common;
namespace AlbeTix.Core.Interfaces
{
    public interface ICseTools
    {
        // Hands over the APL engine's surface (logger, evaluate/call/split and
        // string helpers).
        void Attach(ICseAplHost host);

        Aval Cse(Aval left, Aval right);

        string CSelf { get; set; }

        Aval CArg { get; set; }

        CseObjectOptions CseObjectOptions { get; set; }

        CseInstanceOptions DefaultCseInstanceOptions { get; set; }

        ISchedulerProvider SchedulerProvider { get; set; }

        void OnWorkspaceCleared();
        void Reset();
    }
}

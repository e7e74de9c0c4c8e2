/*
 * Settable output-buffering limits, registered as transient. The PropertyChanged event is declared
 * but never raised here, so listeners get no updates.
 */
using AlbeTix.Common.Session;
using System.ComponentModel;

namespace AlbeTix.Common.Fakes
{
    [RegisterAs(Lifespan.Transient)]
    public class AplOutputBuffering : IAplOutputBuffering
    {
        public int EventLimit { get; set; }

        public int LineLimit { get; set; }

        public int TimeLimit { get; set; }

        public int SampleCount { get; set; }

        public int SampleAge { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}

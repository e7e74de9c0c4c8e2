/*
 * Minimal function-key definition registered as transient. The Alt, Control and Shift flags have
 * no setter, so they always read false.
 */
using AlbeTix.Common.Session;

namespace AlbeTix.Common.Fakes
{
    [RegisterAs(Lifespan.Transient)]
    public class FakePfDefn : IPfDefn
    {
        public string pfAction { get; set; }

        public bool pfAlt { get; }

        public bool pfControl { get; }

        public int pfKeyNum { get; set; }

        public bool pfShift { get; }

        public PfKeyActionOption pfKeyActionOption { get; set; }
    }
}

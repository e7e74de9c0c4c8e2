/*
 * Small mutable value type holding two int fields and two byte fields.
 */
namespace BrideTo.Files
{
    internal struct Ut
    {
        public int cuno;
        public int cts;
        public byte res1;
        public byte flevel;
    }
}

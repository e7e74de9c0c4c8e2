namespace BrideTo.Core
{
    public partial class Prim
    {
        // Placeholder argument types of the code templates in Prim.Dispatch.cs (DFUNC, MFUNC,
        // _LEFTTYPE, _RIGHTTYPE); Gen replaces their names by real types, as it does RESTYPE.
        private enum LEFTTYPE { }
        private enum RIGHTTYPE { }
    }
}

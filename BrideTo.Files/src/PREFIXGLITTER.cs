/*
 * uint-backed enum holding zero for NoGlitter and one fixed nonzero pattern.
 */
namespace BrideTo.Files
{
    internal enum PREFIXGLITTER : uint
    {
        NoGlitter = 0x00000000,
        ComponentGlitter = 0xFFEEDD00
    }
}

/*
 * Open-mode values. DREAD and COMPAT both equal zero, and DNOR (0x30) equals DEXC ORed with DNOW.
 */
namespace BrideTo.Files
{
    public enum OPENBITS
    {
        COMPAT = 0x0000,
        DEXC = 0x0010,
        DNOW = 0x0020,
        DNOR = 0x0030,
        DNONE = 0x0040,
        DREAD = 0x0000,
        DWRITE = 0x0001,
        DRW = 0x0002
    }
}

/*
 * Read options, where zero means none and 1 selects READFLAG_SKIPMD5.
 */
namespace BrideTo.Files
{
    public enum READFLAGS
    {
        READFLAG_NONE = 0,
        READFLAG_SKIPMD5 = 1
    }
}

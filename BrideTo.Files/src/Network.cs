/*
 * Three-state enum where NotInit, at 255, stays distinct from No (0) and Yes (1).
 */
namespace BrideTo.Files
{
    internal enum Network
    {
        No = 0,
        Yes = 1,
        NotInit = 255
    }
}

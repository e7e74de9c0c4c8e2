namespace BrideTo.Data;

/// <summary>
/// Per item of a nested array being formatted: its rank, with the top bit marking simple
/// character or simple items, or uint.MaxValue for a nested item.
/// </summary>
internal class FmtRankMap
{
    private readonly uint[] _map;

    internal FmtRankMap(int nelm) => _map = new uint[nelm];

    internal uint this[int index]
    {
        get => _map[index];
        set => _map[index] = value;
    }

    /// <summary>
    /// The least gap that spaces item index from its neighbours: 0 for a nested item (it brings its
    /// own edge blanks), the rank for a marked character item, and one more than the stored value
    /// for an unmarked item, whose numbers need a blank beyond the one between their own values
    /// (a character item above rank two is stored as its rank less one).
    /// </summary>
    internal int xfrank(int index)
    {
        uint r = _map[index];
        return r == uint.MaxValue ? 0 : (r & 0x80000000U) != 0 ? (int)(r & 0x7FFFFFFFU) : (int)r + 1;
    }
}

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
    /// The rank that spaces item index from its neighbours: 0 for a nested item, else the rank
    /// without the mark bit.
    /// </summary>
    internal int xfrank(int index)
    {
        uint r = _map[index];
        return r == uint.MaxValue ? 0 : (int)(r & 0x7FFFFFFFU);
    }
}

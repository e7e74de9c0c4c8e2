/*
 * Holds the settings of one sort: range address and key string, orientation, header flag, an
 * ordered list of SortKey objects and a caller tag. SetRange derives both Address and RangeKey
 * from an IRange through 궂, and SortStateHistory.Find looks states up by that RangeKey. The
 * history keeps at most five states and calls Release on each one it drops, after which that
 * state's key list is null.
 */
using System.Collections.Generic;

using SpreadsheetGear;

namespace SpreadsheetGear
{

internal class SortState
{
    private object tag;
    private SortOrientation orientation;
    private List<SortKey> keys;
    private 皔 address;
    private string rangeKey;
    private bool hasHeaders;
    internal SortState() { orientation = SortOrientation.Rows; keys = new(); hasHeaders = false; address = default(皔); rangeKey = null; }

    internal static SortState Create(IRange range, SortOrientation orientation, bool hasHeaders, SortKey key)
    {
        SortState state = new SortState();
        state.SetRange(range);
        state.orientation = orientation;
        state.hasHeaders = hasHeaders;
        state.keys.Add(key);
        return state;
    }

    internal bool HasHeaders
    {
        get { return hasHeaders; }
        set { hasHeaders = value; }
    }

    internal List<SortKey> Keys
    {
        get { return keys; }
    }

    internal SortOrientation Orientation
    {
        get { return orientation; }
        set { orientation = value; }
    }

    internal 皔 Address
    {
        get { return address; }
    }

    internal string RangeKey
    {
        get { return rangeKey; }
    }

    internal object Tag
    {
        get { return tag; }
        set { tag = value; }
    }

    /// <summary>
    /// Appends a default key with the lowest key index not yet used: with keys 0, 1 and 3 present,
    /// the new key gets 2.
    /// </summary>
    internal SortKey AddKey()
    {
        SortKey key = CreateDefaultKey();
        key.Key = this.GetFreeKeyIndex();
        keys.Add(key);
        return key;
    }
    /// <summary>
    /// Builds new SortKey objects with the same Key, Order and DataOption in a new list, so edits
    /// to the copies leave this state's list alone.
    /// </summary>
    internal List<SortKey> CloneKeys()
    {
        List<SortKey> copy =
                new(keys.Count);
        for (int i = 0;  i < keys.Count; i++)
        {
            SortKey source = keys[i];
            SortKey clone =
                    new SortKey(source.Key, source.Order, source.DataOption);
            copy.Add(clone);
        }
        return copy;
    }
    internal SortKey CreateDefaultKey()
    {
        return new SortKey(0, SortOrder.Ascending, SortDataOption.Normal);
    }
    /// <summary>
    /// Afterwards Keys returns null, so AddKey, InsertKey and CloneKeys would throw on this
    /// instance; Address and Orientation are left as they were.
    /// </summary>
    internal void Release()
    {
        keys.Clear();
        keys.TrimExcess();
        keys = null;
        tag = null;
        rangeKey = null;
    }
    /// <summary>
    /// Unlike AddKey, the inserted key keeps Key 0 instead of taking a free index.
    /// </summary>
    internal SortKey InsertKey(int index)
    {
        SortKey key = CreateDefaultKey();
        keys.Insert(index, key);
        return key;
    }
    internal void SetRange(IRange range)
    {
        address = 궂.__nd4fe012e34da90638e4e5613(range);
        rangeKey = 궂.__nbc987b8a2ef6c371173c3c4c(range);
    }
    private int GetFreeKeyIndex()
    {
        int index = 0;
        // Probes upward from 0; each probe walks the whole key list, so the cost grows with the
        // square of the key count.
        for (; this.IsKeyUsed(index); index++) {}
        return index;
    }
    private bool IsKeyUsed(int index)
    {
        for (int i = 0;  i < keys.Count; i++)
        {
            if (keys[i].Key == index)
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// Ordered oldest to newest and capped at MaxCount.
/// </summary>
internal class SortStateHistory
{
    private const int MaxCount = 5;
    private 爂 owner;
    private LinkedList<SortState> states;
    internal SortStateHistory(爂 owner)
    {
        this.owner = owner;
        states = new LinkedList<SortState>();
    }
    /// <summary>
    /// A state already in the list is neither duplicated nor moved, so re-adding it does not
    /// refresh its position.
    /// </summary>
    internal void Add(SortState state)
    {
        if (!states.Contains(state))
        {
            states.AddLast(state);
            this.Trim();
        }
    }
    /// <summary>
    /// Walks from newest to oldest, so the latest state with an equal RangeKey wins; a null
    /// rangeKey matches a state whose RangeKey is null.
    /// </summary>
    internal SortState Find(string rangeKey)
    {
        for (LinkedListNode<SortState> node =
                    states.Last; node != null; node = node.Previous)
        {
            SortState state = node.Value;
            if (string.Equals(state.RangeKey, rangeKey))
            {
                return state;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Drops from the oldest end and releases each dropped state, so any caller still holding one
    /// sees its Keys become null.
    /// </summary>
    private void Trim()
    {
        while (states.Count > MaxCount)
        {
            states.First.Value.Release();
            states.RemoveFirst();
        }
    }

    [System.Diagnostics.Conditional("DEBUG")]
    private void Validate() { }
}

}

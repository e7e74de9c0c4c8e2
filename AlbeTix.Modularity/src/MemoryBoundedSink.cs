/*
 * Keeps the most recent log entries in a fixed ring buffer. Log formats the message and writes it
 * at nextIdx under a lock, advancing startIdx when the buffer is full. Snapshot copies the entries
 * from oldest to newest under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace AlbeTix.Modularity;

internal class MemoryBoundedSink : ISink
{
    private Entry[] buffer;
    private int startIdx = 0;
    private int nextIdx = 0;

    private object lockObject = new object();

    public MemoryBoundedSink(uint bufferedLength)
    {
        buffer = new Entry[bufferedLength];
    }

    private int Increment(int i)
    {
        if (++i == buffer.Length)
        {
            return 0;
        }
        return i;
    }

    public void Log(long entryNum, string format, params object[] args)
    {
        var ts = DateTime.UtcNow;
       var msg = args.Length != 0
           ? string.Format(CultureInfo.InvariantCulture, format, args)
           : format;
        lock (lockObject)
        {
            buffer[nextIdx].ThreadId = Thread.CurrentThread.ManagedThreadId;
            buffer[nextIdx].EntryNum = entryNum;
            buffer[nextIdx].Time = ts;
            buffer[nextIdx].Message  = msg;
            nextIdx = Increment(nextIdx);
            // Equal indexes mean empty, so a write that fills the buffer drops the oldest entry,
            // and at most length minus one entries are kept. With length 4, the fourth write moves
            // startIdx from 0 to 1, leaving three entries.
            if (startIdx == nextIdx)
            {
                startIdx = Increment(startIdx);
            }
        }
    }

    public IEnumerable<Entry> YieldSnapshot()
    {
        var i = startIdx;
        while (i != nextIdx)
        {
            yield return buffer[i];
            i = Increment(i);
        }
    }

    public Entry[] Snapshot()
    {
        lock (lockObject)
        {
            // ToArray finishes the lazy walk inside the lock, so no Log call can move the indexes
            // mid-copy.
            return YieldSnapshot().ToArray();
        }
    }
}

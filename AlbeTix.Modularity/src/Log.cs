/*
 * Declares a log entry record and a sink that logs numbered messages and returns snapshots.
 */
using System;

namespace AlbeTix.Modularity
{
    internal struct Entry
    {
        public int ThreadId;
        public long EntryNum;
        public DateTime Time;
        public string Message;
    }

    internal interface ISink
    {
        void Log(long entryNum, string format, params object[] args);

        Entry[] Snapshot();
    }
}

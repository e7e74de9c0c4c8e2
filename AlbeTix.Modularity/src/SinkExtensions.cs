/*
 * Renders log entries as text lines: timestamp, bracketed level, four-digit thread id and message.
 * The same format serves both the in-memory snapshot and the temp file.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlbeTix.Modularity;

internal static class SinkExtensions
{
    internal static string ToLine(DateTime time, string level, int threadId, string msg)
    {
        var timestamp = FormatDateTime(time);
        // Thread 7 prints as [0007].
        return $"{timestamp}[{level}] [{threadId:0000}] {msg}";
    }

    internal static IEnumerable<Rendered> ToLines(this Entry[] entries, string level)
    {
        return entries
            .Select(e => new Rendered { Num = e.EntryNum, Message = ToLine(e.Time, level, e.ThreadId, e.Message) });
    }

    // e.g. "[2026-01-07T18:09:33.123Z] " in UTC
    private static string FormatDateTime(DateTime time)
    {
        return time.ToString("[yyyy-MM-ddTHH:mm:ss.fffZ] ");
    }
}

// ***********************************************************************
// Assembly         : AlbeTix.Modularity
// File           : AplMemoryBoundLogger.cs
// ***********************************************************************
// <summary>
//   Logger
// </summary>
// ***********************************************************************
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using AlbeTix.Common;
using System.Diagnostics;
using System.Text;

namespace AlbeTix.Modularity
{
    /// <summary>
    ///   Discards data beyond a configurable limit resulting in bounded memory use and log snapshots of a configured size.
    /// </summary>
    public class AplMemoryBoundLogger : IAplLogger, IDisposable
    {
        /// <summary>
        /// Shared counter across all three sinks. Each Log call takes the next value, so entries
        /// from different severities can be put back in one overall order by TakeSnapshot.
        /// </summary>
        private long _entryNum;

        // Separate sinks for the severity-tagged lines produced by the public methods below.

        private readonly ISink _trace;
        private readonly ISink _info;
        private readonly ISink _error;

        const string traceLabel = "Trace";
        const string infoLabel = "Info";
        const string errorLabel = "Error";

        private readonly bool _logToTempFile;
        private readonly FileStream _stream;
        private readonly TextWriter _writer;

        public AplMemoryBoundLogger(bool logToTempFile, uint bufferLength = 20000)
        {
            _entryNum = 0;
            // With the default length of 20000, the sinks get 10000 trace, 20000 info and 4000
            // error slots. Integer division on uint drops any remainder.
            _trace = new MemoryBoundedSink(bufferLength / 2);
            _info  = new MemoryBoundedSink(bufferLength);
            _error = new MemoryBoundedSink(bufferLength / 5);
            _logToTempFile = logToTempFile;

            if (_logToTempFile)
            {
                string tmpPath = Path.GetTempPath();

                // Up to 10 attempts to create the file, in case the file is in use
                for (int i = 0; i < 10 && _stream == null; i++)
                {
                    // Tries APL64SysLog0.txt to APL64SysLog9.txt in turn. If the first two are
                    // locked by another process, logging goes to APL64SysLog2.txt.
                    var tmpFileName = $"APL64SysLog{i}.txt";
                    var fileName = Path.Combine(tmpPath, tmpFileName);

                    try
                    {
                        // FileMode.Create truncates an existing file, and FileShare.Read lets
                        // other processes read it while this logger writes. Only IOException is
                        // caught, so other failures, such as missing permission, leave the
                        // constructor.
                        _stream = File.Open(fileName, FileMode.Create, FileAccess.Write, FileShare.Read);
                    }
                    catch (IOException)
                    {
                        // In case the file is in use...continue
                        continue;
                    }

                    // Reached only when the open succeeded, because the catch skips it with
                    // continue. The non-null stream then ends the loop.
                    System.Diagnostics.Trace.WriteLine("Logging to file: " + fileName);
                }

                // If all ten names failed, no writer is made and LogToFile writes nothing, though
                // _logToTempFile stays true.
                if (_stream != null)
                {
                    var writer = new StreamWriter(_stream) { AutoFlush = true };
                    // Synchronized serialises writes from concurrent threads, and AutoFlush pushes
                    // each line to the file as it is written.
                    _writer = TextWriter.Synchronized(writer);
                }
            }
        }

        public void Dispose()
        {
            // The writer is disposed before the stream. A using block on a null field does
            // nothing, so this also runs when no file was opened.
            using (_writer) { }
            using (_stream) { }
        }

        /// <summary>
        /// Each level method writes to its own in-memory sink. When file logging is on, it formats
        /// the message again for the file under the same level label.
        /// </summary>
        public void Trace(string format, params object[] args)
        {
            Log(_trace, format, args);
            if (_logToTempFile)
            {
                LogToFile(traceLabel, format, args);
            }
        }

        public void Info(string format, params object[] args)
        {
            Log(_info, format, args);
            if (_logToTempFile)
            {
                LogToFile(infoLabel, format, args);
            }
        }

        public void Error(string format, params object[] args)
        {
            Log(_error, format, args);
            if (_logToTempFile)
            {
                LogToFile(errorLabel, format, args);
            }
        }

        public string TakeSnapshot()
        {
            var sb = new StringBuilder();
            // Each sink is copied under its own lock, one after another, so the three copies are
            // not taken at a single instant.
            var trace = _trace.Snapshot().ToLines(traceLabel);
            var info  = _info.Snapshot().ToLines(infoLabel);
            var error = _error.Snapshot().ToLines(errorLabel);
            // Merging on entry numbers interleaves the three severities back into logging order,
            // for example trace 1, error 2, info 3.
            foreach (var line in trace.Merge(info).Merge(error))
            {
                sb.AppendLine(line.Message);
            }
            return sb.ToString();
        }

        private void Log(ISink sink, string format, params object[] args)
        {
            // Interlocked keeps the number unique across threads. It is taken before the sink's
            // lock, so two threads can store their entries in the opposite order to their numbers.
            var entryNum = Interlocked.Increment(ref _entryNum);
            sink.Log(entryNum, format, args);
        }

        private void LogToFile(string level, string format, params object[] args)
        {
            // With no args the format is used as-is, so a message containing braces is not parsed
            // as a format string.
            var msg = args.Length != 0
                ? string.Format(CultureInfo.InvariantCulture, format, args)
                : format;

            // The timestamp here is taken at write time and is separate from the one the sink
            // records for the same call.
            _writer?.WriteLine(SinkExtensions.ToLine(DateTime.UtcNow, level, Thread.CurrentThread.ManagedThreadId, msg));
        }
    }
}

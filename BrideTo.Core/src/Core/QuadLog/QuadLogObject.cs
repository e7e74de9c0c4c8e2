using BrideTo.Data;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using System.Text;
using static System.Collections.Specialized.BitVector32;
using static System.Environment;

namespace BrideTo.Core.QuadLog {
   /// <summary>
   /// Backs ⎕log. Settings chosen by ⍺ are kept in fields and persist across calls, except when ⍺
   /// is omitted, which resets them to append-to-file only.
   /// </summary>
   internal class QuadLogObject {
      private Apl apl;
      private string CurrentLogFileName = "";

      private LogFileEntryActions LogFileEntryAction = LogFileEntryActions.Append;
      private bool ReturnCurrentLogFileName = false;
      private bool CloseCurrentLogFile = false;
      private bool NoLogEntriesMadeYet = true;

      private ILogger FileLogger = null!;
      private ILogger EventLogger = null!;

      private EventLogEntryActions EventLogEntryAction = EventLogEntryActions.Append;
      private EventSeverityCodes EventSeverityCode = EventSeverityCodes.Info;
      private int EventCategoryId = 0;
      private int EventId = 0;

      public string ApplicationName { get; set; }
      public string LogFilePath { get; set; }
      public string LogFileName { get; set; }

      // Logging with default settings
      //  - Apl.LogFilePath is the CommonApplicationData path + .Log\Debug
      //  - Apl.LogFileName is Debug-*.log
      //  - Apl.ApplicationName is the name of the base image executable


      private bool UserHasSetApplicationName = false;

      /// <summary>
      /// LogFileName is relative and holds a wildcard; LoggerService.LogOpen resolves it against
      /// LogFilePath and reports the real file name.
      /// </summary>
      public QuadLogObject(Apl _apl) {
         apl = _apl;
         LogFilePath = GetFolderPath
            (SpecialFolder.CommonApplicationData, SpecialFolderOption.Create);
         SetApplicationName();
         LogFileName = ".Log\\Debug\\Debug-*.log";
         CurrentLogFileName = "";
      }

      /// <summary>
      /// Re-run on every ⎕log call, but once the user sets APPLICATIONNAME through CONFIG it is
      /// never overwritten.
      /// </summary>
      private void SetApplicationName() {
         if (!UserHasSetApplicationName) {
            ApplicationName = apl.IsRunTime ? Path.GetFileNameWithoutExtension(GetCommandLineArgs()[0]) : apl.DevCap;
         }
      }

      public Aval QdLog(Aval? avLeft, Aval avRight) {
         SetApplicationName();

         if (avLeft != null) {
            switch (avLeft.Type) {
               case DT.Char:
               case DT.Zc:
               case DT.String:
                  // Spaces are removed and case ignored, so 'config', ' CONFIG ' and 'Con fig' all
                  // match.
                  switch (avLeft.GetString().ToUpper().Replace(" ", "")) {
                     /*
                      ⎕log Query current log configuration so the program can cache it and restore it
                      ⎕log config avLeft ::: config-prop-name                 ⎕log avRight ::: null or ''
                      ⎕log config avLeft ::: config-prop-name, config-prop-val
                      ⎕log config avLeft ::: (config-prop-name, ...) ⎕log avRight ::: ((config-prop-value, ...)
                      */
                     case "CONFIG":
                        string propName = "";
                        string propValue = "";
                        QuadLogGetConfigArgs(avRight, out propName, out propValue);
                        return QuadLogConfig(propName, propValue);

                     /*
                      Log return the name of the current log file for the application instance.

                      ⎕log ? ⍵                                  ⍞
                      '?'                                       Return last log file name
                      */
                     case "?":
                        // Turning off both file and event logging here means ⍵ is not logged; the
                        // call only returns the current log file name.
                        ReturnCurrentLogFileName = true;
                        EventLogEntryAction = EventLogEntryActions.NA;
                        LogFileEntryAction = LogFileEntryActions.NA;
                        break;

                     default:
                        throw new DomainError();
                  }
                  break;
               /*
               ⎕log (l e) ⍵   Process log file params, event log params and log entry ⍵
               l ::: 0, 1 or (action returnLogFileName closeLogFile)
               e ::: 0 or (action severity categoryId eventId)
               */
               case DT.Aval:
                  // ⍺ must be a 2-element vector (file params, event params); the file params are
                  // parsed first, so an error in them leaves the event settings unchanged.
                  if (!(avLeft.Rank == 1)) throw new RankError();
                  if (!(avLeft.Shape[0] == 2)) throw new LengthError();
                  ParseLogFileParams(avLeft.AvalValues[0]);
                  ParseOsEventLogParams(avLeft.AvalValues[1]);
                  break;

               default:
                  throw new DomainError();
            }

         } else {
            // If ⍺ is not specified (1) append data to the log file, (2) do not transfer the
            // log file name to ⍵ and (3) do not write data to the OS event log.
            // The functional effect is to log to a log file and produce no output, which is useful
            // in idioms that call ⎕log with nothing to the right of it as part of a completed
            // expression.
            LogFileEntryAction = LogFileEntryActions.Append;
            ReturnCurrentLogFileName = false;

            EventLogEntryAction = EventLogEntryActions.NA;
            EventSeverityCode = EventSeverityCodes.Info;
            EventCategoryId = 0;
            EventId = 0;
         }


         // Log the data in the ⍵ argument if either or both of the event log or file logging
         // has been selected.
         if ((EventLogEntryAction != EventLogEntryActions.NA) ||
            (LogFileEntryAction != LogFileEntryActions.NA)) {
            // Thorn gives the character form of ⍵, so any value can be logged.
            Aval avRight2D = Prim.Thorn(apl, null, avRight);

            if (avRight2D != null) {
               // Make a string representation of the data to be atored as an event or logged to a
               // log file. 
               bool rc = GetDataInfo(avRight2D, out int np, out int nr, out int nc);
               // GetDataInfo returns false for an empty array of rank 2 or more, so nothing is
               // logged for it; the event log is written before the file.
               if (rc) {
                  if (EventLogEntryAction != EventLogEntryActions.NA) ProcessOsEventLogParams(FormatEventData(avRight2D, np, nr, nc));
                  if (LogFileEntryAction != LogFileEntryActions.NA) ProcessProgrammerSpecifiedLogFileParams(FormatLogFileData(avRight2D, np, nr, nc));
               }
            }
         }

         // Output the path for the log file returned with the ⎕log ? query.
         return ReturnCurrentLogFileName ? Aval.MakeChars(CurrentLogFileName) : null;
      }

      private void ProcessProgrammerSpecifiedLogFileParams(string data) {
         // Open the log file.  
         // We need to open the log file if
         // (1) we haven't opened it yet (if FileLogger==null)
         // (2) we've been told to start a new session (new; s begines)
         if (FileLogger == null || LogFileEntryAction == LogFileEntryActions.New) {
            string fullPathToLogFile;
            FileLogger = apl.LoggerService.LogOpen(ApplicationName, LogFilePath, LogFileName, out fullPathToLogFile);
            CurrentLogFileName = fullPathToLogFile;
         }

         FileLogger.LogInformation(data);
      }

      private void ProcessOsEventLogParams(string data) {
         if (apl.OsInfo.IsWindows) {
            switch (EventLogEntryAction) {
               case EventLogEntryActions.Append:
                  // The event logger is created once and keeps the category id from that first
                  // time; later category ids are ignored until APPLICATIONNAME changes.
                  if (EventLogger == null) EventLogger = apl.LoggerService.CreateEventLogger(ApplicationName, EventCategoryId);
                  // The cast relies on EventSeverityCodes having the same values as LogLevel: Info
                  // 2 is Information, Fatal 5 is Critical.
                  EventLogger.Log((LogLevel)EventSeverityCode, EventId, data);
                  break;
               default: throw new DomainError();
            }
         } else if (apl.OsInfo.IsLinux) {
            throw new PlatformNotSupportedException();
         } else if (apl.OsInfo.IsMacOs) {
            throw new PlatformNotSupportedException();
         }
      }

      private void ParseLogFileParams(Aval avLeft0) {
         // ⎕log lleec ⍵ Process log file params, event log params and log entry ⍵
         // lleec ::: first element of ⍺
         //
         // APL Language Reference used
         // ⍺ is... int                                then...      LogFileEntryAction = int
         // ⍺ is... Char ⍴ 3 numeric enclosed in char  then...
         //                                             LogFileEntryAction = 1st
         //                                             Return... Aval.MakeChars('')!NA  
         //                                             NewLogSession = bool.2nd 
         //                                             CloseCurrLogFile = bool.3rd
         // Initialize for no file logging
         if (avLeft0 == Aval.Const(MC.MCZERO)) {
            LogFileEntryAction = LogFileEntryActions.NA;
            ReturnCurrentLogFileName = false;
            CloseCurrentLogFile = false;
            return;
         }

         // For append to immitate old action codes 0:no logging 1:log information to the log file
         if (avLeft0 == Aval.Const(MC.MCONE)) {
            LogFileEntryAction = LogFileEntryActions.Append;
            ReturnCurrentLogFileName = false;
            CloseCurrentLogFile = false;
            return;
         }

         // LogFileEntryAction ⎕log ⍵  First, validate the params
         if (avLeft0.Type != DT.Aval) throw new DomainError();
         if (avLeft0.Rank != 1) throw new RankError();
         if (avLeft0.Shape[0] != 3) throw new LengthError();
         // Parse the first argument of ⍺, namely FileEntryAction
         string avLogFileEntryAction = avLeft0.Pick(0).GetString();
         if (!Enum.TryParse(typeof(LogFileEntryActions), avLogFileEntryAction, true, out object? logFileEntryAction)) throw new DomainError();
         LogFileEntryAction = (LogFileEntryActions)logFileEntryAction!;
         ReturnCurrentLogFileName = avLeft0.Pick(1).GetBool();
         CloseCurrentLogFile = avLeft0.Pick(2).GetBool();
      }

      private void ParseOsEventLogParams(Aval avLeft1) {
         // ParseOsEventLogParams(Aval) 
         // ⎕log lleec ⍵ Process log file params, event log params and log entry ⍵
         // lleec ::: second element of ⍺
         //
         // APL Language Reference used
         // ⍺ is... int   then... OsEventLogEntryAction = int
         // ⍺ is... Char 'LEee'   validate the params
         //                       EventLogEntryAction = LEee.1st
         //                       EventSeverityCode   = 2nd
         //                       EventCategoryId     = 3rd
         //                       EventId             = 4th
         // Initialize for no OS event logging
         if (avLeft1 == Aval.Const(MC.MCZERO)) {
            EventLogEntryAction = EventLogEntryActions.NA;
            EventSeverityCode = EventSeverityCodes.Info;
            EventCategoryId = 0;
            EventId = 0;
            return;
         }

         // ⎕log ⍺ ⍵  First, validate the params
         if (avLeft1.Type != DT.Aval) throw new DomainError();
         if (avLeft1.Rank != 1) throw new RankError();
         if (avLeft1.Shape[0] != 4) throw new LengthError();
         // Parse the first argument of ⍺, namely OsEventLogEntryAction
         string avOsEventLogEntryAction = avLeft1.Pick(0).GetString();
         if (!Enum.TryParse(typeof(EventLogEntryActions), avOsEventLogEntryAction, true, out object? logEventLogEntryAction)) throw new DomainError();
         EventLogEntryAction = (EventLogEntryActions)logEventLogEntryAction!;
         // Parse remaining arguments of ⍺ only if we're actually using them
         if (EventLogEntryAction == EventLogEntryActions.NA) {
            EventSeverityCode = EventSeverityCodes.Info;
            EventCategoryId = 0;
            EventId = 0;
         } else {
            // Event severity code
            string avSeverityCode = avLeft1.Pick(1).GetString();
            if (!Enum.TryParse(typeof(EventSeverityCodes), avSeverityCode, true, out object? severityCode)) throw new DomainError();
            EventSeverityCode = (EventSeverityCodes)severityCode!;
            // Category and Event Ids
            EventCategoryId = avLeft1.Pick(2).GetInt();
            // Category and event ids must be non-negative.
            if (EventCategoryId < 0) throw new DomainError();
            EventId = avLeft1.Pick(3).GetInt();
            if (EventId < 0) throw new DomainError();
         }
      }

      private void QuadLogGetConfigArgs(Aval avRight, out string propName, out string propValue) {
         /*
         avRight ⍵ rules
         ⍵ ::: character scalar   propName  propValue=undef
             |   character vector ---"-----
         ⍵ ::: 1 or 2 El Vector of scalars or vectors of chars
             i.e "XXX"    "YYY   prop name prop val
                 (I(✴L))  (X( Y))
               ✴ means only allowed at the end of the description of a vector. 
         propName ::: either rav.StringValues[0] or rav.Pick[0]
         propValue ::: either rav.StringValues[1] (:Present) else null
         */
         propName = "";
         propValue = "";

         // Accepted ⍵: a name as char vector or string scalar, a 2-element string vector (name, value),
         // or a mixed vector whose first two items are name and value. A null or empty value means
         // query only.
         switch (avRight.Type) {
            case DT.Aval:
               // A mixed vector must have at least two items; items after the second are ignored.
               if (avRight.Rank != 1) throw new RankError();
               switch (avRight.Pick(0).Type) {
                  case DT.String:
                     if (avRight.Pick(0).Rank > 1) throw new RankError();
                     propName = avRight.Pick(0).StringValues[0];
                     break;

                  case DT.Char:
                  case DT.Zc:
                     if (avRight.Pick(0).Rank > 1) throw new RankError();
                     propName = avRight.Pick(0).GetString();
                     break;

                  default:
                     throw new DomainError();
               }
               switch (avRight.Pick(1).Type) {
                  case DT.String:
                     if (avRight.Pick(1).Rank > 1) throw new RankError();
                     propValue = avRight.Pick(1).StringValues[0];
                     break;

                  
                  case DT.Char:
                  case DT.Zc:
                     if (avRight.Pick(1).Rank > 1) throw new RankError();
                     propValue = avRight.Pick(1).GetString();
                     break;

                  default:
                     throw new DomainError();
               }
               break;

            case DT.String:
               switch (avRight.Rank) {
                  case 0:
                     propName = avRight.StringValues[0];
                     propValue = null;
                     break;

                  case 1:
                     if (avRight.Shape[0] != 2) throw new LengthError();
                     propName = avRight.StringValues[0];
                     propValue = avRight.StringValues[1];
                     break;

                  default:
                     throw new RankError();
               }
               break;

            case DT.Char:
            case DT.Zc:
               if (avRight.Rank > 1) throw new RankError();
               propName = avRight.GetString();
               propValue = null;
               break;

            default:
               throw new DomainError();
         }
      }

      private Aval QuadLogConfig(string propName, string propValue) {
         /// Changes to ApplicationName and LogFilePath will require a new log file.
         /// Changes to OsEventLogName and SourceName will require a new event object.
         string currValue;
         // Every case returns the value held before the change, so a program can save it and
         // restore it later with a second call.
         switch (propName.ToUpper()) {
            case "LOGFILEPATH":
               currValue = this.LogFilePath;
               if (!string.IsNullOrEmpty(propValue) && this.LogFilePath != propValue) {
                  this.LogFilePath = propValue;
                  // Clearing the logger and current file name makes the next logged entry open a
                  // new file under the new setting.
                  this.FileLogger = null!;
                  this.CurrentLogFileName = "";
               }
               break;

            case "LOGFILENAME":
               currValue = this.LogFileName;
               if (!string.IsNullOrEmpty(propValue) && this.LogFileName != propValue) {
                  this.LogFileName = propValue;
                  this.FileLogger = null!;
                  this.CurrentLogFileName = "";
               }
               break;

            case "APPLICATIONNAME":
               currValue = this.ApplicationName;
               if (!string.IsNullOrEmpty(propValue) && this.ApplicationName != propValue) {
                  this.ApplicationName = propValue;
                  this.UserHasSetApplicationName = true;
                  this.FileLogger = null!;
                  this.CurrentLogFileName = "";
                  // The application name is also the event source, so the event logger is rebuilt
                  // too.
                  this.EventLogger = null!;
               }
               break;

            case "CURRENTLOGFILENAME":
               currValue = this.CurrentLogFileName;
               break;

            default:
               throw new DomainError();
         }
         return Aval.MakeChars(currValue);
      }

      /// <summary>
      /// Normalises line ends to CRLF: "a\rb", "a\nb" and "a\r\nb" all become "a\r\nb"; a NUL char
      /// is written as '§'.
      /// </summary>
      private void CharOut(char[] s, StringBuilder sb) {
         int n = s.Length;
         int i = 0;
         while (i < n) {
            switch (s[i++]) {
               case '\r':
                  if (i < n && s[i] == '\n') {
                     i++;
                  }
                  sb.Append('\r');
                  sb.Append('\n');
                  break;

               case '\n':
                  sb.Append('\r');
                  sb.Append('\n');
                  break;

               case (char)0:
                  sb.Append('§');
                  break;

               default:
                  sb.Append(s[i - 1]);
                  break;
            }

         }
      }

      /// <summary>
      /// Splits a char array into np planes of nr rows by nc columns. For shape 2 3 4: nr=3, nc=4,
      /// np=24/12=2. Scalars give 1 by 1.
      /// </summary>
      private bool GetDataInfo(Aval data, out int np, out int nr, out int nc) {
         Debug.Assert(data.IsChar());
         int[] dims = data.Shape;
         int rank = data.Rank;
         nr = nc = 1;
         np = 1;
         switch (rank) {
            case 0:
               break;

            case 1:
               nc = dims[0];
               break;

            case 2:
               nr = dims[0];
               nc = dims[1];
               break;

            default:
               nc = dims[rank - 1];
               nr = dims[rank - 2];
               // A zero row or column count gives zero planes, avoiding division by zero.
               np = (nr * nc) == 0 ? 0 : data.Nelm / (nr * nc);
               break;
         }

         return (data.Nelm > 0) || (rank < 2);
      }

      private string FormatEventData(Aval data, int np, int nr, int nc) {
         /*
         Format data as multi-line text string for event log entry. Each plane of primary data
         will be separated from the next by two newline characters. Within planes, each row will be
         separated from the next by a single newline character. Trailing SPACEs are deleted, and
         newlines in the data are propagated to the event log entry.
         */
         StringBuilder s = new StringBuilder();

         // Size checked after each row, so the row that crosses the limit raises LIMIT ERROR and
         // nothing is written.
         const uint EventSizeLimit = 31900;

         int ndx = 0;
         for (int i = 0; i < np; i++) {
            if (i > 0) {
               s.Append("\r\n\r\n");
            }
            for (int j = 0; j < nr; j++) {
               if (j > 0) {
                  s.Append("\r\n");
               }

               int end = ndx + nc;
               switch (data.Type) {
                  case DT.Zc: {
                        byte[] v = data.ZcValues;
                        // Trailing blanks are cut per row; an all-blank row becomes empty but its
                        // separator is still written.
                        while (end > ndx && v[end - 1] == 32) {
                           end--;
                        }
                        byte[] row = new byte[end - ndx];
                        Array.Copy(v, ndx, row, 0, end - ndx);
                        CharOut(Chars.ToChar(row), s);
                     }
                     break;

                  case DT.Char: {
                        var v = data.CharValues;
                        while (end > ndx && v[end - 1] == ' ') {
                           end--;
                        }

                        char[] row = new char[end - ndx];
                        Array.Copy(v, ndx, row, 0, end - ndx);
                        CharOut(row, s);
                     }
                     break;

                  default:
                     DomainError.Throw();
                     break;
               }

               if (s.Length > EventSizeLimit) {
                  throw new LimitError($"Maximum event log entry size, {EventSizeLimit} characters, exceeded");
               }
               // ndx moves by the full nc, not the trimmed length, so the next row starts at the
               // right place.
               ndx += nc;
            }
         }

         return s.ToString();
      }

      private string FormatLogFileData(Aval data, int np, int nr, int nc) {
         /*
         Format data as multi-line text string for log file entry. Each plane of primary data
         will be separated from the next by two newline characters. Within planes, each row will be
         separated from the next by a single newline character. Trailing SPACEs are deleted.
         Data is preceded by a line containing the UTC date and time. Newlines in the data appear
         unchanged within the log file.
         */
         StringBuilder sb = new StringBuilder();

         // The timestamp header is written for Append and New, and for Update only on this
         // object's first entry.
         if ((LogFileEntryAction == LogFileEntryActions.Append) ||
            (LogFileEntryAction == LogFileEntryActions.New) ||
            (NoLogEntriesMadeYet)) {
            NoLogEntriesMadeYet = false;
            string s2 = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff");
            // Separators in the file use a lone CR, not CRLF as in the event log.
            sb.Append($"\r###{s2}###\r");
         }

         // Extract the data from the data argument and format it for the log file.
         // Block structure is lost.

         int ndx = 0;
         for (int i = 0; i < np; i++) {
            if (i > 0) {
               sb.Append("\r\r");
            }
            for (int j = 0; j < nr; j++) {
               if (j > 0) {
                  sb.Append("\r");
               }

               int end = ndx + nc;
               string text = null!;
               switch (data.Type) {
                  case DT.Zc: {
                        byte[] v = data.ZcValues;
                        while (end > ndx && v[end - 1] == 32) {
                           end--;
                        }
                        byte[] row = new byte[end - ndx];
                        Array.Copy(v, ndx, row, 0, end - ndx);
                        text = new string(Chars.ToChar(row));
                     }
                     break;

                  case DT.Char: {
                        var v = data.CharValues;
                        while (end > ndx && v[end - 1] == ' ') {
                           end--;
                        }

                        char[] row = new char[end - ndx];
                        Array.Copy(v, ndx, row, 0, end - ndx);
                        text = new string(row);
                     }
                     break;

                  default:
                     DomainError.Throw();
                     break;
               }

               sb.Append(text);
               ndx += nc;
            }
         }

         return (sb.ToString());
      }

      enum LogFileEntryActions {
         NA = 0,
         Append = 1,
         Update = 2,
         New = 3
      }
      enum EventLogEntryActions {
         NA = 0,
         Append = 1
      }

      enum EventSeverityCodes {
         // They follow the same order as the Microsoft.Extensions.Logging LogLevel codes
         Info = 2,
         Warn = 3,
         Error = 4,
         Fatal = 5
      }
   }
}

/*
 * Defines the interpreter's error types. AplError carries an E error number and an optional
 * formatted detail string, and most subclasses fix one number and an uppercase title such as "RANK
 * ERROR". FmtMsg formats more with args when args are given and appends it to the title after ":
 * ". SystemError instead builds its own message, which includes a trimmed stack trace. Most
 * classes also offer a static Throw that always throws but is typed Aval, and HostError records
 * host failure details in the exception's Data dictionary.
 */
using System;
using System.Text;

namespace BrideTo.Data
{
    /// <summary>
    /// Used as replacement for EXIT
    /// </summary>
    public class AplStopException : Exception
    {
        public AplStopException() : base()
        {

        }
    }

    /// <summary>
    /// This is the replacement class for TryCatchCtl
    /// </summary>
    public class AplError : Exception
    {
        // *** membership

        public E ErrNo { get; }
        /// <summary>
        /// Holds more after formatting with args, or the empty string when none was given; it is
        /// never null.
        /// </summary>
        public string More { get; }

        /// <summary>
        /// Uses E.GENERIC_ERROR with no detail, so Message is exactly msg.
        /// </summary>
        public AplError(string msg) : this(E.GENERIC_ERROR, msg, "")
        {
        }

        public AplError(string msg, Exception innerException) : this(E.GENERIC_ERROR, innerException, msg, "")
        {
        }
        /// <summary>
        /// Message comes from FmtMsg, which is evaluated before this body runs; the body repeats
        /// the same formatting to fill More. Example: msg "RANK ERROR", more "axis {0}" and args
        /// {2} give Message "RANK ERROR: axis 2" and More "axis 2".
        /// </summary>
        public AplError(E errNo, Exception innerException, string msg, string more = "", params object[] args) : base(FmtMsg(msg, more, args), innerException) // leave blank if more is unavailable
        {
            this.ErrNo = errNo;

            if (string.IsNullOrEmpty(more))
            {
                this.More = "";
            }
            else
            {
                // Formatting happens only when args are present, so a more string that contains
                // braces but no args is kept as written.
                if (args != null && args.Length > 0)
                    more = string.Format(more!, args);
                this.More = more;
                if (more.Length > 0)
                {
                    msg += ": " + more;
                }
            }
        }
        public AplError(E errNo, string msg, string more = "", params object[] args) : this(errNo, null, msg, more, args)
        {
        }
        private static string FmtMsg(string msg, string more = "", params object[] args)
        {
            if (!string.IsNullOrEmpty(more))
            {
                if (args.Length > 0)
                    more = string.Format(more!, args);
                // A detail that formats to nothing adds nothing, so the title stands alone instead
                // of ending in ": ".
                if (more.Length > 0)
                {
                    msg += ": " + more;
                }
            }
            return msg;
        }
    }

    /// <summary>
    /// Thrown when things in an eval are no longer consistent
    /// </summary>
    public class SystemError : AplError
    {
        /// <summary>
        /// The whole text, stack trace included, goes in msg and the base gets an empty more, so
        /// More stays empty and ErrNo is E.SYSTEM_ERROR.
        /// </summary>
        public SystemError(string more = "", params object[] args) : base(E.SYSTEM_ERROR, Message(null, more, args), "")
        {
        }
        public SystemError(Exception innerException, string more = "", params object[] args) : base(E.SYSTEM_ERROR, innerException, Message(innerException, more, args), "")
        {
        }
        /// <summary>
        /// Builds "SYSTEM ERROR", then ":" and the detail with no space between them, then a
        /// carriage return and a stack trace whose CRLF line ends have been turned into single CRs.
        /// </summary>
        private static string Message(Exception? exception, string more = "", params object[] args)
        {
            var msg = new StringBuilder();
            msg.Append("SYSTEM ERROR");

            if (args != null && args.Length > 0)
                more = string.Format(more!, args);
            if (!string.IsNullOrEmpty(more))
            {
                msg.Append(":" + more);
            }
            string stackTrace;
            if (exception != null)
            {
                // With an inner exception, its own stack trace is used, changed only in its line
                // endings.
                stackTrace = exception.StackTrace!.Replace("\r\n", "\r");
            }
            else
            {
                // Otherwise the current stack is used. It starts with frames inside this class, so
                // it is cut to begin at the first SystemError constructor frame, and that line is
                // then dropped too; a subclass such as DTError keeps its own constructor frame
                // below that point.
                stackTrace = Environment.StackTrace.Replace("\r\n", "\r");
                int pos1 = stackTrace.IndexOf("at BrideTo.Data.SystemError..ctor"); // first occurrence is there
                if (pos1 > 0)
                {
                    stackTrace = stackTrace.Substring(pos1);
                    pos1 = stackTrace.IndexOf('\r'); // find the next line
                    if (pos1 > 0)
                    {
                        stackTrace = stackTrace.Substring(pos1 + 1); // remove this constructor
                    }
                }
            }
            if (stackTrace != null)
            {
                // Frames after the first Executor.Run frame are dropped while that line itself is
                // kept; if no such frame exists, the whole trace is kept.
                int pos2 = stackTrace.IndexOf("at BrideTo.Core.Executor.Run()");
                if (pos2 > 0)
                {
                    pos2 = stackTrace.IndexOf('\r', pos2);
                    if (pos2 > 0)
                    {
                        stackTrace = stackTrace.Substring(0, pos2); // remove rest of stack trace
                    }
                }
                msg.Append("\r" + stackTrace);
            }
            return msg.ToString();
        }
        /// <summary>
        /// Typed Aval so a call can stand where a value is expected, as in return
        /// SystemError.Throw(); it always throws.
        /// </summary>
        public static Aval Throw()
        {
            throw new SystemError();
        }
        public static Aval Throw(string more)
        {
            throw new SystemError(more);
        }
    }
    /// <summary>
    /// Syntax error encountered during execution
    /// </summary>
    public class SyntaxError : AplError
    {
        /// <summary>
        /// Both constructors pass more and args through FmtMsg, so any detail appears after "SYNTAX
        /// ERROR: ".
        /// </summary>
        public SyntaxError(string more = "", params object[] args) : base(E.SYNTAX_ERROR, "SYNTAX ERROR", more, args)
        {
        }
        public SyntaxError(Exception innerException, string more = "", params object[] args) : base(E.SYNTAX_ERROR, innerException, "SYNTAX ERROR", more, args)
        {
        }

        public static Aval Throw()
        {
            throw new SyntaxError();
        }
    }
    /// <summary>
    /// Valence error encountered during execution
    /// </summary>
    public class ValenceError : AplError
    {
        /// <summary>
        /// Takes no format arguments, so more is used as written.
        /// </summary>
        public ValenceError(string more = "") : base(E.VALENCE_ERROR, "VALENCE ERROR", more)
        {
        }
        public static Aval Throw()
        {
            throw new ValenceError();
        }
    }
    /// <summary>
    /// Axis error
    /// </summary>
    public class AxisError : AplError
    {
        public AxisError(string more = "", params object[] args) : base(E.AXIS_ERROR, "AXIS ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new AxisError();
        }
    }
    /// <summary>
    /// Something is broken/incomplete in our implementation 
    /// </summary>
    public class NonceError : AplError
    {
        public NonceError(string more = "", params object[] args) : base(E.NONCE_ERROR, "NONCE ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new NonceError();
        }
        public static Aval Throw(string more)
        {
            throw new NonceError(more);
        }
    }
    /// <summary>
    /// Deprecated feature
    /// </summary>
    public class DeprecatedFeature : AplError
    {
        public DeprecatedFeature(string more = "", params object[] args) : base(E.DEPRECATED_FEATURE, "DEPRECATED FEATURE", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new DeprecatedFeature();
        }
        public static Aval Throw(string more)
        {
            throw new DeprecatedFeature(more);
        }
    }
    /// <summary>
    /// Evolution never completed
    /// </summary>
    public class EvolError : AplError
    {
        public EvolError(string more = "", params object[] args) : base(E.EVOL_ERROR, "EVOLUTION ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new EvolError();
        }
    }
    /// <summary>
    /// A unicode character was found where it should not be.
    /// </summary>
    public class DTError : SystemError
    {
        /// <summary>
        /// Builds its message the way SystemError does, so it reports E.SYSTEM_ERROR with a stack
        /// trace rather than a code of its own.
        /// </summary>
        public DTError(string more = "") : base(more)
        {
        }
        public static Aval Throw()
        {
            throw new DTError();
        }
    }
    /// <summary>
    /// Workspace full.
    /// </summary>
    public class WsFull : AplError
    {
        /// <summary>
        /// Created once, when the type is first initialized. Throw raises this same object every
        /// time instead of building a new one, so its message is always the bare "WS FULL".
        /// </summary>
        private static readonly WsFull TheWsFull = new WsFull();

        public WsFull(string more = "", params object[] args) : base(E.WS_FULL, "WS FULL", more, args)
        {
        }
        public static Aval Throw()
        {
            throw TheWsFull;
        }
    }
    /// <summary>
    /// Something is too large.
    /// </summary>
    public class LimitError : AplError
    {
        public LimitError(string more = "", params object[] args) : base(E.LIMIT_ERROR, "LIMIT ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new LimitError();
        }
    }
    /// <summary>
    /// Structure length error.
    /// </summary>
    public class LengthError : AplError
    {
        public LengthError(string more = "", params object[] args) : base(E.LENGTH_ERROR, "LENGTH ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new LengthError();
        }
    }
    /// <summary>
    /// Rank error.
    /// </summary>
    public class RankError : AplError
    {
        public RankError(string more = "", params object[] args) : base(E.RANK_ERROR, "RANK ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new RankError();
        }
    }
    /// <summary>
    /// Index error.
    /// </summary>
    public class IndexError : AplError
    {
        public IndexError(string more = "", params object[] args) : base(E.INDEX_ERROR, "INDEX ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new IndexError();
        }
    }
    /// <summary>
    /// Domain error.
    /// </summary>
    public class DomainError : AplError
    {
        public DomainError(string more = "", params object[] args) : base(E.DOMAIN_ERROR, "DOMAIN ERROR", more, args)
        {
        }
        /// <summary>
        /// Unlike most Throw helpers, this one passes detail text and format arguments through.
        /// </summary>
        public static Aval Throw(string more = "", params object[] args)
        {
            throw new DomainError(more, args);
        }
    }
    /// <summary>
    /// Value error.
    /// </summary>
    public class ValueError : AplError
    {
        public ValueError(string more = "", params object[] args) : base(E.VALUE_ERROR, "VALUE ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new ValueError();
        }
    }

    /// <summary>
    /// Shared Library Value error.
    /// </summary>
    public class SaValueError : AplError
    {
        /// <summary>
        /// Shares E.VALUE_ERROR with ValueError and differs only in its title, so code that
        /// switches on ErrNo cannot tell the two apart.
        /// </summary>
        public SaValueError(string more = "", params object[] args) : base(E.VALUE_ERROR, "⎕SA VALUE ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new SaValueError();
        }
    }
    /// <summary>
    /// Type check error.
    /// </summary>
    public class TypeCheckError : AplError
    {
        /// <summary>
        /// The full text is passed as msg with no more, so More is empty and the detail lives only
        /// in Message.
        /// </summary>
        public TypeCheckError(string name, string toBe) : base(E.TYPE_CHECK_ERROR, FormatMessage(name, toBe))
        {
        }

        /// <summary>
        /// Example: name "x" and toBe "scalar" give "TYPE CHECK ERROR: Expected 'x' to be a scalar;
        /// See )CHECK command documentation for details". A null or empty name leaves out the
        /// quoted part.
        /// </summary>
        static string FormatMessage(string name, string toBe)
        {
            var msg = new StringBuilder();
            msg.Append("TYPE CHECK ERROR: ");
            if (string.IsNullOrEmpty(name))
            {
                msg.Append($"Expected {toBe}");
            }
            else
            {
                msg.Append($"Expected '{name}' to be a {toBe}");
            }
            msg.Append("; See )CHECK command documentation for details");
            return msg.ToString();
        }
    }
    /// <summary>
    /// Definition error.
    /// </summary>
    public class DefnError : AplError
    {
        public DefnError(string more = "", params object[] args) : base(E.DEFN_ERROR, "DEFN ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new DefnError();
        }
    }
    /// <summary>
    /// Destination error.
    /// </summary>
    public class DestinationError : AplError
    {
        public DestinationError(string more = "", params object[] args) : base(E.DEST_ERROR, "DESTINATION ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new DestinationError();
        }
    }
    /// <summary>
    /// Sequence error.
    /// </summary>
    public class SequenceError : AplError
    {
        public SequenceError(string more = "", params object[] args) : base(E.SEQUENCE_ERROR, "SEQUENCE ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new SequenceError();
        }
    }
    /// <summary>
    /// SI damage error.
    /// </summary>
    public class SiDamage : AplError
    {
        public SiDamage(string more = "", params object[] args) : base(E.SI_DAMAGE, "SI DAMAGE", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new SiDamage();
        }
    }
    /// <summary>
    /// Conversion error.
    /// </summary>
    public class ConversionError : AplError
    {
        public ConversionError(string more = "", params object[] args) : base(E.CONVERSION_ERROR, "CONVERSION ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new ConversionError();
        }
    }
    /// <summary>
    /// ⎕NA error.
    /// </summary>
    public class NaError : AplError
    {
        public NaError(string more = "", params object[] args) : base(E.NA_ERROR, "⎕NA ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new NaError();
        }
    }
    /// <summary>
    /// Constant error.
    /// </summary>
    public class ConstError : AplError
    {
        public ConstError(string more = "", params object[] args) : base(E.CONSTANT_ERROR, "CONSTANT ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new ConstError();
        }
    }
    /// <summary>
    /// Function has a syntax error itself.
    /// </summary>
    public class OuterSyntaxError : AplError
    {
        /// <summary>
        /// FnErr holds the number given to the constructor and can still be set afterwards.
        /// </summary>
        public OuterSyntaxError(int fnErr, string more = "", params object[] args) : base(E.OSYNTAX_ERROR, "OUTER SYNTAX ERROR", more, args)
        {
            FnErr = fnErr;
        }

        public int FnErr { get; set; }
    }
    /// <summary>
    /// ⍎ uncaught error(s).
    /// </summary>
    public class UncaughtError : AplError
    {
        /// <summary>
        /// Fixed message with no detail; ErrNo is E.UNCAUGHT.
        /// </summary>
        public UncaughtError() : base(E.UNCAUGHT, "Uncaught error")
        {
        }
        public static Aval Throw()
        {
            throw new UncaughtError();
        }
    }
    /// <summary>
    /// Generic error
    /// </summary>
    public class GenericError : AplError
    {
        /// <summary>
        /// Lets the caller choose any error number and message; the one-argument form uses
        /// E.GENERIC_ERROR.
        /// </summary>
        public GenericError(E errNo, string errMsg) : base(errNo, errMsg)
        {
        }
        public GenericError(string ErrMsg) : base(E.GENERIC_ERROR, ErrMsg)
        {
        }
        public static Aval Throw(E errNo, string errMsg)
        {
            throw new GenericError(errNo, errMsg);
        }
    }

    public class Apl32Error : AplError
    {
        public Apl32Error(string more = "", params object[] args) : base(E.APL32_ERROR, "APL32 ERROR", more, args) { }
    }

    /// <summary>
    /// Reports the same E.APL32_ERROR number as Apl32Error, with a different fixed message.
    /// </summary>
    public class Apl32Damaged : AplError
    {
        public Apl32Damaged() : base(E.APL32_ERROR, "APL32 DAMAGED") { }
    }

    /// <summary>
    /// Insufficient memory to continue.
    /// </summary>
    public class InsuffmemError : AplError
    {
        public InsuffmemError(string more = "", params object[] args) : base(E.INSUFF_MEM, "INSUFFMEM ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new InsuffmemError();
        }
    }


    public class HostError : AplError
    {
        /// <summary>
        /// Message is copied from ex.Message under E.GENERIC_ERROR, and ex is not attached as the
        /// inner exception. Instead, prefix, id, ex.HResult and name go into Data under fixed keys.
        /// </summary>
        public HostError(string name, HostErrorNo id, System.Exception ex, string prefix = "HOST ERROR") : base(ex.Message)
        {
            this.Data.Add("Prefix", prefix);
            this.Data.Add("Id", id);
            this.Data.Add("HResult", ex.HResult);
            this.Data.Add("Name", name);
        }
    }

    public class WsHostError : HostError
    {
        public WsHostError(string name, HostErrorNo id, System.Exception ex) : base(name, id, ex, "HOST ERROR") { }
    }

    public class FxHostError : HostError
    {
        /// <summary>
        /// Differs from WsHostError only in the "XFHOST ERROR" prefix it stores in Data.
        /// </summary>
        public FxHostError(string name, HostErrorNo id, System.Exception ex) : base(name, id, ex, "XFHOST ERROR") { }
    }

    /// <summary>
    /// File argument error.
    /// </summary>
    public class FileArgumentError : AplError
    {
        /// <summary>
        /// This and the three file error types after it follow the common pattern, each with its
        /// own E code and title.
        /// </summary>
        public FileArgumentError(string more = "", params object[] args) : base(E.FARG_ERROR, "FILE ARGUMENT ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new FileArgumentError();
        }
    }
    /// <summary>
    /// File full error.
    /// </summary>
    public class FileFullError : AplError
    {
        public FileFullError(string more = "", params object[] args) : base(E.FFULL_ERROR, "FILE FULL ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new FileFullError();
        }
    }
    /// <summary>
    /// File index error.
    /// </summary>
    public class FileIndexError : AplError
    {
        public FileIndexError(string more = "", params object[] args) : base(E.FINDEX_ERROR, "FILE INDEX ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new FileIndexError();
        }
    }
    /// <summary>
    /// File reservation error.
    /// </summary>
    public class FileReservationError : AplError
    {
        public FileReservationError(string more = "", params object[] args) : base(E.FRES_ERROR, "FILE RESERVATION ERROR", more, args)
        {
        }
        public static Aval Throw()
        {
            throw new FileReservationError();
        }
    }
}

/*
 * Numbers a fixed set of constants from MC0RHO0 at 0 to ACV_4 at 38, so an array sized by MCNELM
 * has exactly one slot per counted entry. All names after MCNELM reuse earlier values.
 */
namespace BrideTo.Data {
    /// <summary>
    /// The members carry no explicit values, so each one's number is its position from zero and
    /// MCNELM equals the number of entries before it, 39.
    /// </summary>
    public enum MC {
        /// <summary>
        /// Being 0, MC0RHO0 is also the default of any unassigned MC field.
        /// </summary>
        MC0RHO0,
        MC0RHOC,
        MCE0RHO0,
        MC00RHO0,
        MC00RHOC,
        MCZERO,
        MCONE,
        MCTWO,
        MCNEGONE,
        MCNEGTWO,
        MCSPACE,
        MCXNOP,
        /// <summary>
        /// The CONT and GOT0 groups both run INIT, STOP, TRACE, STTR, so each GOT0 member is its
        /// CONT partner plus 4, e.g. MCX_STOP_GOT0 (17) minus MCX_STOP_CONT (13).
        /// </summary>
        MCX_INIT_CONT,
        MCX_STOP_CONT,
        MCX_TRACE_CONT,
        MCX_STTR_CONT,
        MCX_INIT_GOT0,
        MCX_STOP_GOT0,
        MCX_TRACE_GOT0,
        MCX_STTR_GOT0,
        MCQAV,
        MCQTCNL,
        MCQTCLF,
        MCQTCNUL,
        MCTHROWDM,
        MCSTAR,
        MCDM,
        MCCRLF,
        MC_SRC_STOP,
        MC_SRC_TRACE,
        MC_SRC_STTR,
        MC_NAN,
        MC_QA,
        MC_QD,
        MC_QL,
        MC_QAL,
        MC_WORDREPLA,
        MC_DBNULL,
        /// <summary>
        /// ACV_4 is 38; inserting any member above MCNELM raises MCNELM and shifts every later
        /// number.
        /// </summary>
        ACV_4,
        MCNELM,
        // Other names the parts use for the same constants (aliases; they add no entry).
        ZILDE = MC0RHO0, MC_NULL = MC0RHO0, EC = MC0RHO0, AbsValue0 = MC0RHO0, INDEFINITE = MC_DBNULL,
        /// <summary>
        /// Many names share 0 here, so Enum.GetName or ToString on value 0 may return any of them.
        /// </summary>
        Zilde = MC0RHO0, McZilde = MC0RHO0, EMPTY_NUMERIC_VECTOR = MC0RHO0, SINGLETON = MC0RHO0, NULL = MC0RHO0, Dqm0 = MC0RHO0, MsgNothing = MC0RHO0, MC_COMPLEXSTR = MC0RHO0, MC_REF_DICT = MC0RHO0,
        EMPTY_CHARACTER_VECTOR = MC0RHOC, EmptyCharVector = MC0RHOC, McEmptyChar = MC0RHOC, NILQUOTE = MC0RHOC, NILVEC = MC0RHOC, MC_ES = MC0RHOC, MCVDisplayW = MC0RHOC, APLOBJ = MC0RHOC,
        EmptyCharMatrix = MC00RHOC, BLANK = MC00RHOC, MC_DOMAIN = MC00RHOC, MC_VALENCE = MC00RHOC,
        ZERO = MCZERO, Zero = MCZERO, Mc0 = MCZERO, Int0 = MCZERO, IntegerZero = MCZERO, IMC0 = MCZERO, ACV_0 = MCZERO, Boolean0 = MCZERO, BLEAN0 = MCZERO, ALLOF = MCZERO, ACV_AMBIGUOUS = MCZERO, MC_NOUN_0 = MCZERO, MC_INT = MCZERO, NaInvalid = MCZERO, NaWsConflict = MCZERO,
        ONE = MCONE, Mc1 = MCONE, Int1 = MCONE, IMC1 = MCONE, ACV_1 = MCONE, BoolOne = MCONE, BLEAN1 = MCONE, ONEOF = MCONE, ACV_MONADIC = MCONE, MC_NOUN_1 = MCONE, F_PLUS = MCONE, NaOk = MCONE,
        SOMEOF = MCTWO, MNE = MCNEGONE, MN = MCNEGTWO, MC_BLANKSPACE = MCSPACE, MC_QUAD_AV = MCQAV, IBEAM = MCQAV, C1_NL = MCQTCNL, C1_LF = MCQTCLF, C1_NUL = MCQTCNUL,
        TEXT_CARRIAGE_RETURN_LINE_FEED = MCCRLF, ACV_NAN = MC_NAN, MC_AVU = MC_QA, D = MC_QD, MC_AVALPHA = MC_QAL, MC_ARC_WA2 = MC_DBNULL,
    }
}

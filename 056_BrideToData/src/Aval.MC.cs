namespace BrideTo.Data {
    /// <summary>
    /// The members carry no explicit values, so each one's number is its position from zero and
    /// MCNELM equals the number of entries before it, 38.
    /// </summary>
    public enum MC {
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
        /// MCNELM is the element count; new entries go before it.
        /// </summary>
        MCNELM,
    }
}

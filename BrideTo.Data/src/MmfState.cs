    /*
     * Numbers states from Empty (0) to TerminateCppAvail (8); the second set of names reuses those
     * values and adds no state.
     */
    using System.IO.Compression;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 0174

namespace BrideTo.Data {
    /// <summary>
    /// Simple state machine
    /// </summary>
    enum MmfState {
        Empty = 0,
        Command0,
        Command1,
        Command2,
        CommandDone,
        CommandError,
        Callback,
        CallbackDone,
        TerminateCppAvail,
        A32BufAvail = Empty, NoFuncAvail = Command0, Func1Avail = Command1, Func2Avail = Command2,
        QpxArgResAvail = CommandDone, QpxArgErrAvail = CommandError, QpxCbkRestAvail = Callback,
    }
}

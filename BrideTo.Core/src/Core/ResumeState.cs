using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// One pause point: the reason, whether it still has to run, and its data.
    /// </summary>
    internal class ResumeState
    {
        /// <summary>
        /// Why execution paused; selects how the resume is carried out.
        /// </summary>
        internal ResumeReason nResume;
        // set to true when resume state needs to be executed
        internal bool nPending;
        // prevent Aval garbage collecting while current code is being executed
        // for branch resumes a reference to continue Aval
        // for word/test/assign resumes a reference to the current Aval
        internal Aval pAnchor;
        // data for some breaks a integer argument e.g. reference to failure, start of error stack
        internal int nData;
        // second data argument
        internal int nData2;
        // data for some breaks a string argument e.g. reference to remembered :GoTo label
        internal string pString;
        // used to distinguish a % while execution comes from a :Hold
        // 1 = pause or ] pressed
        // 2 = primitive modifier like Each executed
        // 4 = reat level reached 0
        internal int nRunfinal;

        internal ResumeState()
        {
        }

        internal ResumeState(ResumeReason nResume, int nData, Aval pAnchor)
        {
            // Only this constructor marks the state pending; the other two leave nPending false
            // until set elsewhere.
            nPending = true;
            this.nResume = nResume;
            this.nData = nData;
            this.pAnchor = pAnchor;
        }

        internal ResumeState(ResumeReason nResume)
        {
            // Sets only the reason; nPending stays false, pAnchor null and nData zero.
            this.nResume = nResume;
        }

    }
}

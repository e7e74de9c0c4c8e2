/*
 * Gets and sets the CSelf string held by apl.CseTools. The niladic overload returns it as
 * characters, and the one-argument overload stores the argument's string value.
 */
using static BrideTo.Core.Q;

using AlbeTix.WreTools;

using BrideTo.Data;
using BrideTo.Base;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus
        (
            Q.CSELF,
            "CodeBy: Robin",
            "CodeBy: Sam",
            "CodeBy: Alex",
            "Done",
            "TestBy: Alex",
            "CheckBy: Alex",
            null, null, null
        )]
        static internal Aval CSELF(Apl apl)
        {
            return Aval.MakeChars(apl.CseTools.CSelf);
        }

        static internal void CSELF(Apl apl, Aval av)
        {
            try
            {
                apl.CseTools.CSelf = av.GetString();
            }
            catch
            {
                // Any failure in converting or storing the value is reported as a DomainError with
                // an empty message.
                throw new DomainError("");
            }
        }
    }
}

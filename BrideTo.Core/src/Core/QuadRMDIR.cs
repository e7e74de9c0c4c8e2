/*
 * Removes one directory named by a text argument of rank 0 or 1 and at most 1040 characters, after
 * Dltb processes the name with the path-case setting, and returns null. Any failure from
 * Directory.Delete is rethrown as a HostError.
 */
using System;
using System.IO;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.RMDIR, "CodeBy: Robin", "Done", "TestBy: Casey")]
        internal static Aval RMDIR(Apl apl, Aval avLeft, Aval avRight)
        {
            if (avRight.Rank is > 1)
            {
                throw new RankError("");
            }

            if (avRight.Type != DT.Char && avRight.Type != DT.Zc && avRight.Type != DT.String)
            {
                throw new DomainError("");
            }

            // Because && binds tighter than ||, non-String arguments are checked by element count
            // and every argument by string length.
            if (avRight.Type != DT.String && avRight.Nelm is > 1040 || avRight.GetString().Length is > 1040)
            {
                throw new LengthError("");
            }

             Dltb(ref avRight, apl.aplSysState.PathCase);

            string sFilePath = avRight.GetString();

            try
            {
                // Directory.Delete without the recursive flag removes only an empty directory; a
                // non-empty one throws and is reported as a HostError.
                Directory.Delete(sFilePath);
            }
            catch (Exception ex)
            {
                // ex is IOException or UnauthorizedAccessException
                throw new HostError("Directory.Delete", HostErrorNo.QRmdirErr1, ex, "HOST ERROR");
            }
            return null;
        }
    }
}

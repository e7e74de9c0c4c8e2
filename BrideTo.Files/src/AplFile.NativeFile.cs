/*
 * Checks the arguments of a native-file tie. ChkNative takes the tie numbers from the right
 * argument, requires one or two of them and a left argument of type DT.Zc with rank 0 or 1, then
 * passes that text to MkName. MkName returns the name trimmed of outer spaces, after rejecting
 * empty names, a last path part over 14 characters, characters above 127 and inner blanks. DErr
 * rethrows host failures as an open error.
 */
using System;
using System.Linq;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Files
{
    public enum ChkTieParam { NUNTIE = 1, FUNTIE, NATIVE, COMPONENT, COLOSSAL }
    public enum ExFlag { Trad, Ext, Short = Trad }

    public class NativeFile : AplFile
    {
        bool disposed;

        /// <summary>
        /// Sets the flag only on the first call, and every call still reaches the base class.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (!this.disposed) { this.disposed = true; }
            base.Dispose(disposing);
        }

        internal static String ChkNative(Aval left, Aval right, out Int32[] tienos)
        {
            tienos = ChkTieno(right, ChkTieParam.NATIVE);
            // A null result from ChkTieno ends the check early with a null name, before the left
            // argument is looked at.
            if (tienos == null) { return null; }
            Int32 n = tienos.Length;
            if (n < 1 || n > 2) { throw new LengthError("ChkNative: tienos.Length < 1 or > 2"); }
            if (left.Type != DT.Zc) { throw new DomainError("ChkNative: left.Type != Text"); }
            if (left.Rank > 1) { throw new RankError("ChkNative: left.Rank > 1"); }
            return MkName(left, 'n');
        }

        internal static String MkName(Aval arg, Char type)
        {
            Log.Assert(type == 'n', "MkName: type is not native");
            if (arg.Nelm == 0) { throw new FileArgumentError("MkName: arg.Nelm == 0"); }
            if (arg.Rank > 1) { throw new RankError("MkName: arg.Rank > 1"); }
            String str = arg.GetString().TrimEnd();
            if (str.Length == 0) { throw new FileArgumentError("MkName: str.Length == 0"); }
            Int32 cnt = 0; // Extract the file name from the path and check for length <= 14
            for (Int32 idx = str.Length - 1; 0 < idx; idx--) // Index 0 can never be something else that a drive character
            {
                // Counts characters back from the end to the last '/', '\\' or space, so
                // "C:\data\abcdefghijklmno" counts 15 and is rejected below.
                if (str[idx] == '/' || str[idx] == '\\' || str[idx] == ' ') { break; }
                cnt++;                
            }
            if (cnt > 14) { throw new FileArgumentError("MkName: Name longer than 14 char."); }
            str = str.TrimStart(); // Remove any prefix spaces from name
            cnt = 0; // Check name doesn't contain extended characters > 127 up to the first space
            Int32 idx1 = 0;
            while (true)
            {
                if (idx1 >= str.Length) { break; }
                if (str[idx1] == ' ') { break; }
                if (str[idx1] > 127) { throw new FileArgumentError("MkName: Extended character in file name."); }
                cnt++; idx1++;
            }
            // Trailing blanks were trimmed first, so a space followed by more text throws here, as
            // in "my file".
            while (true)
            {
                if (idx1 >= str.Length) { break; }
                if (str[idx1] != ' ') { throw new FileArgumentError("MkName: Space between characters in file name."); }
                idx1++;
            }
            return str;
        }

        /// <summary>
        /// Always throws, keeping the caught exception as the inner error.
        /// </summary>
        internal static void DErr(Exception ex)
        {
            throw new WsHostError("Open", HostErrorNo.DErr1, ex);
        }
    }
}

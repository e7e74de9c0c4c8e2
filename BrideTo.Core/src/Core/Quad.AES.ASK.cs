/*
 * Holds the implementations of ⎕A, ⎕ACBD, ⎕AES, ⎕AI, ⎕AL, ⎕ALX, ⎕ARBIN, ⎕ARBOUT, ⎕ASK and ⎕ASKEX,
 * with shared helpers: Def fills a Parser.qtab entry with delegates, the syn, val and axis
 * overloads raise errors for each call shape, and ParseScope turns a scope number into a depth on
 * the Si stack. ⎕AES encrypts and decrypts text with System.Security.Cryptography AES, using key
 * and IV bytes supplied by the caller. ⎕ASK reads one answer through apl.OnAsk. ⎕ASKEX calls ASK
 * in a loop and executes each answer until it yields a value or the user cancels. The two share
 * state on the Apl object (AskSource, AskErrPrefix, AskUserNote), and ASK resets AskSource after
 * each read, so ASKEX must set it again before every call.
 */
using AlbeTix.Common;
using BrideTo.Base;
using BrideTo.Data;
using BrideTo.Files;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using static BrideTo.Data.Aval;

#pragma warning disable IDE1006 // Naming Styles = Names should not be lowercase

namespace BrideTo.Core
{
    partial class Quad
    {
        #region Public Methods
        /// <summary>
        /// Each overload of syn, val and axis matches one delegate call shape: no argument, one
        /// value with no result, left and right, or left, right and axis. Each throws its error at
        /// once with an empty message.
        /// </summary>
        internal static Aval syn(Apl apl)
        { throw new SyntaxError(""); }
        internal static void syn(Apl apl, Aval av)
        { throw new SyntaxError(""); }
        internal static Aval syn(Apl apl, Aval avLeft, Aval avRight)
        { throw new SyntaxError(""); }
        internal static Aval syn(Apl apl, Aval avLeft, Aval avRight, Aval avAxis)
        { throw new SyntaxError(""); }
        internal static Aval val(Apl apl)
        { throw new ValenceError(""); }
        internal static void val(Apl apl, Aval av)
        { throw new ValenceError(""); }
        internal static Aval val(Apl apl, Aval avLeft, Aval avRight)
        { throw new ValenceError(""); }
        internal static Aval val(Apl apl, Aval avLeft, Aval avRight, Aval avAxis)
        { throw new ValenceError(""); }
        internal static Aval axis(Apl apl)
        { throw new AxisError(""); }
        internal static void axis(Apl apl, Aval av)
        { throw new AxisError(""); }
        internal static Aval axis(Apl apl, Aval avLeft, Aval avRight)
        { throw new AxisError(""); }
        internal static Aval axis(Apl apl, Aval avLeft, Aval avRight, Aval avAxis)
        { throw new AxisError(""); }

        /// <summary>
        /// Installs each delegate in fns into the table entry for qnum, choosing the slot by the
        /// delegate's type. Giving only a monadic or only a dyadic delegate fills the other valence
        /// with valMon or valDy. Unless an axis delegate is given, both axis slots get axisMonAx
        /// and axisDyAx, and giving one axis form fills the other with valMonAx or valDyAx.
        /// Duplicates and unknown types are checked only by Debug.Assert, so outside debug builds a
        /// later delegate of the same type replaces the earlier one and unknown arguments are
        /// skipped.
        /// </summary>
        internal static void Def(Q qnum, params object[] fns)
        {
            // Q values index Parser.qtab directly, so qnum must lie within the table.
            QDef qd = Parser.qtab[(int)qnum];
            bool gotMon = false, gotDy = false, gotAx = false, gotMonAx = false, gotDyAx = false, gotGet = false, gotSet = false, dirty = false, dirtyGS = false;
            // Order of fns matters only for defaults: the got flags stop a default from
            // overwriting a delegate given earlier, and a delegate given later replaces any
            // default set before it, so (dy, mon) and (mon, dy) end the same. A null or empty fns
            // leaves the entry unchanged.
            if ((fns != null) && (fns.Length != 0)) foreach (object o in fns)
                    if (o is Mon mon) { Debug.Assert(!gotMon, $"Quad.Def(Q.{qnum}) got duplicate Mon delegate"); gotMon = true; dirty = true; qd.Mon = mon; if (!gotDy) qd.Dy = valDy; if (!gotAx) { qd.MonAx = axisMonAx; qd.DyAx = axisDyAx; } }
                    else if (o is Dy dy) { Debug.Assert(!gotDy, $"Quad.Def(Q.{qnum}) got duplicate Dy delegate"); gotDy = true; dirty = true; qd.Dy = dy; if (!gotMon) qd.Mon = valMon; if (!gotAx) { qd.MonAx = axisMonAx; qd.DyAx = axisDyAx; } }
                    else if (o is MonAx monAx) { Debug.Assert(!gotMonAx, $"Quad.Def(Q.{qnum}) got duplicate MonAx delegate"); gotMonAx = gotAx = true; dirty = true; qd.MonAx = monAx; if (!gotDyAx) qd.DyAx = valDyAx; }
                    else if (o is DyAx dyAx) { Debug.Assert(!gotDyAx, $"Quad.Def(Q.{qnum}) got duplicate DyAx delegate"); gotDyAx = gotAx = true; dirty = true; qd.DyAx = dyAx; if (!gotMonAx) qd.MonAx = valMonAx; }
                    else if (o is Get getter) { Debug.Assert(!gotGet, $"Quad.Def(Q.{qnum}) got duplicate Get delegate"); gotGet = true; dirtyGS = true; qd.Get = getter; }
                    else if (o is Set setter) { Debug.Assert(!gotSet, $"Quad.Def(Q.{qnum}) got duplicate Set delegate"); gotSet = true; dirtyGS = true; qd.Set = setter; }
                    else if (o is Magic magic) { Debug.Assert(fns.Length == 1, $"Quad.Def(Q.{qnum}) the Magic delegate cannot be combined with others"); dirty = true; qd.Magic = magic; }
                    else if (o is UnLocDef unLoc) { Debug.Assert(qd.UnLocDef == null, $"Quad.Def(Q.{qnum}) got duplicate UnLocDef delegate"); qd.UnLocDef = unLoc; }
                    else if (o is CustomSym custom) { Debug.Assert(qd.CustomSym == null, $"Quad.Def(Q.{qnum}) got duplicate CustomSym delegate"); qd.CustomSym = custom; }
                    else Debug.Assert(false, $"Quad.Def(Q.{qnum}) unknown argument Type({o})");
        }

        /// <summary>
        /// The same table lookup as the installer above, for callers that only read an entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static QDef Def(Q qnum) => Parser.qtab[(int)qnum];

        /// <summary>
        /// Turns a scope count into a depth on the Si stack, with the top frame at depth 1. A
        /// positive scope counts only FNDEF frames. Zero or a negative scope counts every frame
        /// except FNIMM, FNCWPRIM, FNTEST and FNES frames, and a frame flagged SFCALLBK counts
        /// whatever its type. The result is the depth of the last counted frame reached, or 0 if
        /// none was counted.
        /// </summary>
        internal static int ParseScope(Apl apl, int scope)
        {
            // Both 1 and -1 mean the current scope and map to 0 without walking the stack.
            if (scope == 1 || scope == -1) return 0;
            bool ude;
            // The sign picks the mode and the magnitude becomes the number of frames still to
            // find: 3 and -3 both become 2. Zero becomes -1, which never reaches zero below, so
            // the walk runs to the first FNEOS frame or the bottom and returns the deepest counted
            // frame.
            if (ude = (scope <= 0)) scope = -scope - 1;
            else scope--;

            int index = 0, n = 0;

            for (Si si = apl.Si; si != null; si = si.PrevSi)
            {
                if (si.Type == SiType.FNEOS) break; // Ignore all functions after latent expression

                // n counts every frame passed, counted or not, so index is an absolute depth
                // rather than a count of matches.
                ++n;
                if (ude)
                {
                    if (!(si.Type == SiType.FNIMM || si.Type == SiType.FNCWPRIM || si.Type == SiType.FNTEST || si.Type == SiType.FNES)
                        || (si.Flags & SiFlags.SFCALLBK) != 0)
                    { index = n; scope--; }
                }
                else if (si.Type == SiType.FNDEF) { index = n; scope--; }
                // Example: scope 3 with frames FNIMM, FNDEF, FNDEF from the top counts depths 2
                // and 3 and reaches zero at 3, so 3 is returned. If the stack ended after depth 2,
                // 2 would be returned instead.
                if (scope == 0) break;
            }
            return index;
        }

        /// <summary>
        /// Reads an argument of one or two integers. One item is the value with scope index 0; two
        /// items are the scope then the value, with the scope resolved by the integer form above.
        /// For example (2 7) gives value 7 and the depth of the nearest FNDEF frame. Null yields
        /// value 0 and index 0, rank above 1 is a RANK ERROR, and any other length, empty included,
        /// is a LENGTH ERROR.
        /// </summary>
        internal static int ParseScope(Apl apl, Aval arg, out int value)
        {
            if (arg is null) { value = 0; return 0; }
            if (arg.Rank > 1) throw new RankError("");

            int n = arg.Nelm;
            if (n == 1) { value = arg.GetInt(); return 0; }

            if (n == 2) { int[] ints = arg.AsInt(); value = ints[1]; return ParseScope(apl, ints[0]); }

            throw new LengthError("");
        }

        /// <summary>
        /// Takes a single integer as the scope alone; null means the current scope, 0.
        /// </summary>
        internal static int ParseScope(Apl apl, Aval arg)
        {
            if (arg is null) return 0;
            int ints = arg.GetInt();
            return ParseScope(apl, ints);
        }
        #endregion
        #region Protected Methods
        protected static Aval CallMagicFunc(Apl apl, Aval left, Aval right, Q quad, string def)
        {
            return null;
        }
        #endregion
        // ========================================
        #region System Variables ⎕io⎕ml⎕wx⎕pp⎕pw

        /// <summary>
        /// Implementation of ⎕A aka ⎕AV
        /// </summary>
        /// 
        [DevStatus(Q.A, "CodeBy: Sam", "Done", "CheckBy: Lee", "TestBy: Kim", priority: 11)]
        internal static Aval A(Apl apl)
        {
            // Return the APL char set for the current ⎕AV & ⎕AVU
            return Aval.Const(MC.MC_QA);
        }

        /// <summary>
        /// Implementation of ⎕ACBD
        /// </summary>
        [DevStatus(Q.ACBD, "CodeBy: Sam", "Done", "CheckBy: Lee", "TestBy: Kim", priority: 9)]
        internal static Aval ACBD(Apl apl) => Aval.MakeChars(AppContext.BaseDirectory);

        /// <summary>
        /// Implementation of ⎕AES
        /// </summary>
        [DevStatus(Q.AES, "CodeBy: Sam", priority: 12)]
        internal static Aval AES(Apl apl, Aval avLeft, Aval avRight)
        {
            string actionWord = string.Empty;

            // A scalar or simple character vector is itself the action word, while a nested vector
            // gives it as item 0 and holds the operands in the later items. Any other type is a
            // DOMAIN ERROR and rank above 1 a RANK ERROR.
            switch (avRight.Rank)
            {
                case 0: //a "string"
                    actionWord = avRight.GetString();
                    break;
                case 1:
                    switch (avRight.Type)
                    {
                        case DT.Zc:
                        case DT.Char:
                            actionWord = avRight.GetString();
                            break;
                        case DT.String:
                        case DT.Aval:
                            actionWord = avRight.Pick(0).GetString();
                            break;
                        default:
                            throw new DomainError("⎕AES: right argument");
                    }
                    break;
                default:
                    throw new RankError("⎕AES: right argument");
            }

            const string EncryptString = "ENCRYPTSTRING";
            const string DecryptString = "DECRYPTSTRING";
            const string GetKeyAndIv = "GETKEYANDIV";
            const string Help = "?";
            const string HelpLong = "HELP";
            Aval result;

            // Matching ignores surrounding blanks and case, so ' encryptstring ' selects
            // EncryptString. Only the help and key actions work with a plain character vector,
            // since the other two need a three-item nested vector.
            switch (actionWord.Trim().ToUpperInvariant())
            {
                case HelpLong:
                case Help:
                    // Each OVER call stacks one more line under the previous ones, building a
                    // six-row character matrix.
                    result = new Aval("⎕AES Documentation Summary".ToCharArray());
                    result = OVER(apl, result, new Aval("string          ← ⎕AES 'DecryptString keyAndIv srcByte[]'".ToCharArray()));
                    result = OVER(apl, result, new Aval("byte[]          ← ⎕AES 'EncryptString keyAndIv srcText'".ToCharArray()));
                    result = OVER(apl, result, new Aval("(byte[] byte[]) ← ⎕AES 'GetKeyAndIv'".ToCharArray()));
                    result = OVER(apl, result, new Aval("CharMat         ← ⎕AES 'Help'".ToCharArray()));
                    result = OVER(apl, result, new Aval("CharMat         ← ⎕AES '?'".ToCharArray()));
                    break;

                case GetKeyAndIv:    // ⎕AES 'GetKeyAndIv'
                    // Aes.Create generates a random key and IV at its default sizes, 32 and 16
                    // bytes. They are returned as a two-item nested vector of byte vectors, the
                    // form EncryptString and DecryptString accept as their item 1.
                    using (var rijndael = System.Security.Cryptography.Aes.Create())
                    {
                        rijndael.GenerateKey();
                        rijndael.GenerateIV();

                        result = new(DT.Aval, 2);
                        result.UnPick(0, new Aval(rijndael.Key));
                        result.UnPick(1, new Aval(rijndael.IV));
                    }
                    break;

                case EncryptString:    // ⎕AES 'EncryptString (keyIv) textPlain'
                    {
                        // The right argument must be exactly (action (key iv) text), with
                        // non-empty key and IV bytes read through ZcValues and non-empty text. A
                        // key or IV of a length AES does not accept makes the property assignment
                        // below throw CryptographicException.
                        if (avRight.Rank != 1) throw new RankError("⎕AES: right argument");
                        if (avRight.Shape[0] != 3) throw new LengthError("⎕AES: right argument");
                        if (avRight.Pick(1).Type != DT.Aval) throw new DomainError("⎕AES: (key iv)");
                        if (avRight.Pick(1).Rank != 1) throw new RankError("⎕AES: (key iv)");
                        if (avRight.Pick(1).Shape[0] != 2) throw new LengthError("⎕AES: (key iv)");

                        var bytes = avRight.Pick(1).Pick(0).ZcValues;
                        if (bytes is null || bytes.Length == 0) throw new LengthError("⎕AES: right argument: key");
                        var key = bytes;

                        bytes = avRight.Pick(1).Pick(1).ZcValues;
                        if (bytes is null || bytes.Length == 0) throw new LengthError("⎕AES: right argument: iv");
                        var iv = bytes;

                        var srcString = avRight.Pick(2).GetString();
                        if (srcString is null || srcString.Length == 0) throw new LengthError("⎕AES: right argument: srcString");

                        // Encrypt to a Byte array
                        byte[] encrypted;
                        using (var rijndael = System.Security.Cryptography.Aes.Create())
                        {
                            rijndael.Key = key;
                            rijndael.IV = iv;
                            var encryptor = rijndael.CreateEncryptor(key, iv);

                            using var msEncrypt = new System.IO.MemoryStream();
                            using (var csEncrypt = new System.Security.Cryptography.CryptoStream(msEncrypt, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                            {
                                // The writer encodes the text as UTF-8, and disposing it flushes
                                // and closes the CryptoStream, which writes the final padded
                                // block. With the default CBC mode and PKCS7 padding, the output
                                // is the UTF-8 byte count rounded up to the next multiple of 16: 5
                                // bytes give 16, and exactly 16 give 32.
                                using (var swEncrypt = new System.IO.StreamWriter(csEncrypt)) { swEncrypt.Write(srcString); }
                                // ToArray still returns the bytes after the CryptoStream has
                                // closed the MemoryStream, and it is called only after the padded
                                // block is written.
                                encrypted = msEncrypt.ToArray();
                            }
                        }
                        result = new(encrypted);
                    }
                    break;

                case DecryptString:    // ⎕AES 'DecryptString (keyIv) textEncrypted'
                    {
                        if (avRight.Rank != 1) throw new RankError("⎕AES: right argument");
                        if (avRight.Shape[0] != 3) throw new LengthError("⎕AES: right argument");
                        if (avRight.Pick(1).Type != DT.Aval) throw new DomainError("⎕AES: (key iv)");
                        if (avRight.Pick(1).Rank != 1) throw new RankError("⎕AES: (key iv)");
                        if (avRight.Pick(1).Shape[0] != 2) throw new LengthError("⎕AES: (key iv)");

                        var bytes = avRight.Pick(1).Pick(0).ZcValues;
                        if (bytes is null || bytes.Length == 0) throw new LengthError("⎕AES: right argument: key");
                        var key = bytes;

                        bytes = avRight.Pick(1).Pick(1).ZcValues;
                        if (bytes is null || bytes.Length == 0) throw new LengthError("⎕AES: right argument: iv");
                        var iv = bytes;

                        // Unlike the key and IV, the source must be of type Zc, the type
                        // EncryptString returns; any other type is a DOMAIN ERROR.
                        if (avRight.Pick(2).Type != DT.Zc) throw new DomainError("⎕AES: srcBytes");
                        bytes = avRight.Pick(2).ZcValues;
                        if (bytes is null || bytes.Length == 0) throw new LengthError("⎕AES: right argument: srcBytes");
                        var encrypted = bytes;

                        // Decrypt src bytes to plain text
                        string plainText;
                        using (var rijndael = System.Security.Cryptography.Aes.Create())
                        {
                            rijndael.Key = key;
                            rijndael.IV = iv;
                            var decryptor = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV);

                            using var msDecrypt = new System.IO.MemoryStream(encrypted);
                            using (var csDecrypt = new System.Security.Cryptography.CryptoStream(msDecrypt, decryptor, System.Security.Cryptography.CryptoStreamMode.Read))
                            {
                                // The reader decodes the bytes as UTF-8 unless they begin with a
                                // byte order mark. A wrong key usually fails the padding check and
                                // throws CryptographicException from this read, while a wrong IV
                                // garbles only the first 16 bytes of text.
                                using (var srDecrypt = new System.IO.StreamReader(csDecrypt)) { plainText = srDecrypt.ReadToEnd(); }
                            }
                        }
                        result = new Aval(plainText);
                    }
                    break;

                default:
                    // Any other word, an empty one included, is a DOMAIN ERROR that quotes the
                    // word as given.
                    throw new DomainError("AES: Action unknown " + actionWord);
            }
            return result;
        }

        /// <summary>
        /// Implementation of ⎕AI
        /// </summary>
        [DevStatus(Q.AI, "CodeBy: Lee", "CodeBy: Sam", "TestBy: Sam", priority: 11)]

        /// <returns>
        /// An array of four numbers:
        /// [0] User number
        /// [1] Seconds since the session started
        /// [2] 0
        /// [3] 0
        /// </returns>
        internal static Aval AI(Apl apl)
        {
            // Both tick values are in milliseconds, so 2500 ticks since the start give 2.5
            // seconds; the fraction is kept, not rounded.
            double s_id = (Environment.TickCount - apl.StartTick) / 1000d;
            double[] z = { apl.aplSysState.UserNo, s_id, 0, 0 };
            return new Aval(z);
        }
        /// <summary>
        /// Implementation of ⎕AL
        /// </summary>
        [DevStatus(Q.AL, "CodeBy: Sam", "Done", "CheckBy: Lee", "TestBy: Kim", priority: 9)]
        internal static Aval AL(Apl apl)
        {
            return Aval.Const(MC.MC_QAL);
        }

        /// <summary>
        /// Implementation of ⎕ALX
        /// </summary>
        [DevStatus(Q.ALX, "CodeBy: Lee", "Done", "CheckBy: Max", "TestBy: Max", priority: 10)]
        internal static Aval ALX(Apl apl) => apl.QuadAlx;
        /// <summary>
        /// Any value not of rank 1, or of type String, is read through GetString and rebuilt as a
        /// character vector before it is stored. A rank-1 character vector is stored as it is, and
        /// the getter later returns whatever was stored.
        /// </summary>
        internal static void ALX(Apl apl, Aval av)
        {
            // Does the value have chars?
            av.CheckChars();

            if (av.Rank != 1 || av.Type == DT.String)
            {
                // Make string
                string s = av.GetString();
                av = Aval.MakeChars(s);
            }

            apl.QuadAlx = av;
        }

        /// <summary>
        /// Implementation of ⎕ARBIN
        /// </summary>
        [DevStatus(Q.ARBIN, "CodeBy: Lee", "Done", "TestBy: Sam", "CheckBy: Sam", priority: 9)]
        internal static Aval ARBIN(Apl apl, Aval left, Aval right)
        {
            // ⎕ARBIN and ⎕ARBOUT both raise DeprecatedFeature for any arguments.
            throw new DeprecatedFeature("⎕ARBIN");
        }

        /// <summary>
        /// Implementation of ⎕ARBOUT
        /// </summary>
        [DevStatus(Q.ARBOUT, "CodeBy: Lee", "Done", priority: 9)]
        internal static Aval ARBOUT(Apl apl, Aval left, Aval right) => throw new DeprecatedFeature("⎕ARBOUT");

        /// <summary>
        /// Implementation of ⎕ASK
        /// </summary>
        [DevStatus(Q.ASK, "CodeBy: Sam", priority: 11)]
        internal static Aval ASK(Apl apl, Aval left, Aval right)
        {
            // Make sure that error text is pointing to the right Quad
            apl.AskErrPrefix = "⎕ASK: ";
            // These checks run after the default is set, so the prefix for the current AskSource
            // replaces it; any other source keeps '⎕ASK: '.
            if (apl.AskSource == Apl.AskSources.Askex) apl.AskErrPrefix = "⎕ASKEX: ";
            if (apl.AskSource == Apl.AskSources.QuadInput) apl.AskErrPrefix = "Quad Input:";
            if (apl.AskSource == Apl.AskSources.QuoteQuadInput) apl.AskErrPrefix = "Quote-Quad Input:";

            // In a runtime session the call fails with a DOMAIN ERROR before any argument is read.
            if (apl.IsRunTime) throw new DomainError($"{apl.AskErrPrefix}Available only APL64 Developer version");

            string prompt = right.GetString();

            // Process default setting
            if (apl.AskSource == Apl.AskSources.QuadInput || apl.AskSource == Apl.AskSources.QuoteQuadInput)
            {
                // For ⎕ and ⍞ input the prompt from the right argument is replaced by the string
                // this call writes. When the call returns false, that string is the answer and is
                // returned at once as a Zc vector, without asking.
                if (!apl.GetQuadOrQuoteQuadInputDefaultResponse(out prompt)) //also modifies the prompt
                {
                    return new Aval(prompt.ToCharArray()).DemoteCharToZc(); ; //Default response is available
                }
            }

            string responseSample = "";
            string defaultResponse = "";
            // A simple character left argument is only the sample answer. A nested vector gives
            // the default from item 0 and the sample from item 1, so ('yes' 'yes or no') sets the
            // default to 'yes'. String or Aval scalars are read as the sample alone, higher ranks
            // are a RANK ERROR, and other types a DOMAIN ERROR.
            switch (left.Type)
            {
                case DT.Zc:
                case DT.Char:
                    responseSample = left.GetString();
                    break;

                case DT.String:
                    switch (left.Rank)
                    {
                        case 0: responseSample = left.GetString(); break;
                        case 1: defaultResponse = left.PickString(0); responseSample = left.PickString(1); break;
                        default: throw new RankError($"{apl.AskErrPrefix}Left argument rank > 1");
                    }
                    break;

                case DT.Aval:
                    switch (left.Rank)
                    {
                        case 0: responseSample = left.GetString(); break;
                        case 1: defaultResponse = left.Pick(0).GetString(); responseSample = left.Pick(1).GetString(); break;
                        default: throw new RankError($"{apl.AskErrPrefix}Left argument rank > 1");
                    }
                    break;

                default: throw new DomainError($"{apl.AskErrPrefix}Left argument data type");
            }

            // APL Ctrl codes are processed here
            bool alxTest = apl.AskSource != Apl.AskSources.QuadInput && apl.AskSource != Apl.AskSources.QuoteQuadInput;
            // alxTest is false only for ⎕ and ⍞ input. The pending AskUserNote goes to the host
            // together with the default, sample and prompt.
            Aval res = apl.OnAsk(defaultResponse, responseSample, prompt, AskUserNote, alxTest);
            // AskSource returns to Other before the answer is checked, so the next read starts in
            // plain ⎕ASK mode even when no answer came back.
            apl.AskSource = Apl.AskSources.Other;
            // A host that gives no answer (none subscribed, or its input ended) leaves nothing to return.
            if (res == null) throw new ValueError($"{apl.AskErrPrefix}No answer");
            return Demote(res); // Nice result
        }

        /// <summary>
        /// Implementation of ⎕ASKEX
        /// </summary>
        [DevStatus(Q.ASK, "CodeBy: Sam", priority: 9)]
        internal static Aval ASKEX(Apl apl, Aval left, Aval right)
        {
            bool retry = false;
            // expr starts as the prompt and is then overwritten by each answer, so a retry passes
            // the previous answer to ASK as its prompt.
            string expr = right.GetString();
            // The result always has two items: item 0 ends as the final text and item 1 as its
            // value, an error message or the cancel text.
            Aval res = new(DT.Aval, 2);   // this function always returns a two element nested vector to report success/failure
            do
            {
                // ASK resets AskSource on every read, so it is set again each round: a ⎕ input
                // session keeps QuadInput and anything else becomes Askex.
                apl.AskSource = apl.AskSource == Apl.AskSources.QuadInput ? Apl.AskSources.QuadInput : Apl.AskSources.Askex;

                apl.AskErrPrefix = apl.AskSource == Apl.AskSources.QuadInput ? "Quad Input: " : "⎕ASKEX: ";
                // The label is handed to the wait below through si => siFuncReason, naming the
                // source of the executed text.
                string siFuncReason = apl.AskSource == Apl.AskSources.QuadInput ? "[Quad Input]" : "[⎕ASKEX]";

                expr = ASK(apl, left, Aval.MakeChars(expr)).GetString();
                // The host reports a cancel with this exact text. Item 0 becomes 0, so the loop
                // ends.
                if (expr.Equals("User cancelled the query!", StringComparison.Ordinal))
                {
                    res.UnPick(0, new Aval(0));
                    res.UnPick(1, new Aval("User cancelled the query!".ToCharArray()));
                }
                else if (string.IsNullOrEmpty(expr.Trim()))
                {
                    // A blank answer sets item 0 to 1, which asks the question again.
                    res.UnPick(0, new Aval(1));
                    res.UnPick(1, Aval.MakeChars("Empty user-provided text"));
                }
                else
                {
                    // The context is captured before Wait so that the delegate executes the text
                    // in the task context that was active when ⎕ASKEX was called.
                    var context = apl.Executor.ActiveTask.Context;
                    apl.Executor.Wait(Who.User, Who.Any, IsDependent, delegate // allow user to do something while we wait
                    {
                        res.UnPick(0, new Aval(0));
                        // A text that gives no value (a system command) is a VALUE ERROR.
                        try { res.UnPick(1, apl.ExecRes(expr, Who.User, context) ?? throw new ValueError()); }
                        // A text whose evaluation fails is asked again, as an empty one is, its error shown below.
                        catch (GenericError e) { res.UnPick(0, new Aval(1)); res.UnPick(1, Aval.MakeChars(e.Message)); }
                    }, si => siFuncReason);
                    // After an error the message is written to the output before the question is
                    // asked again.
                    if (res.PickBool(0)) apl.OnOutput(res.Pick(1).GetString());
                }
                // The execute branch sets item 0 to 0 and item 1 to the value of the text, or 1 and its error.
                retry = res.PickBool(0);
            } while (retry);
            // Clearing the note keeps it from being passed to the next ASK.
            AskUserNote = "";
            // Item 0 is replaced by the final text, so a success gives (text value) and a cancel
            // gives the cancel text in both items.
            res.UnPick(0, Aval.MakeChars(expr));
            res = Demote(res);
            return res;

            // nested callback to determine which log entries are relevant to our 'wait' for this ⎕ASKEX
            bool IsDependent(Apl apl, Si si)
            {
                // Priorities 0..2 are the dependents
                return (si.Type == SiType.FNQCONTINUE || si.Type == SiType.FNQQCONTINUE || Executor.OutputLogEtx.IsDependent(si));
            }
        }
        #endregion
    }

}
#pragma warning restore IDE1006 // Naming Styles

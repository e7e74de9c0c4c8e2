/*
 * Defines external functions and properties from a text spec, parsed into a name, the declaration
 * text and, for the ext protocol, a dotted assembly, type and method path. NaCall runs the
 * definition by invoking a static .NET method found by reflection, whose delegate is cached after
 * the first call, or by executing an entry installed through the Apl A32 interface. Both
 * serialization forms store only Type, Flags, Timestamp and the spec text; after loading, a fixup
 * reattaches Apl and re-parses the spec without installing, so installation happens on the first
 * call.
 */
using BrideTo.Data;
using BrideTo.Data.Extensions;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace BrideTo.Core
{
    [Ser]
    [Serializable]
    internal class CodeBlockNa : CodeBlock, IAplSer, ISerializable, ISerFixup
    {
        #region Serialization
        protected CodeBlockNa(SerializationInfo info, StreamingContext context)
        {
            // The parsed names and cached delegate are not stored; Fixup rebuilds them later from
            // NaSpec.
            Type = (CodeBlockType)info.GetValue(nameof(Type), typeof(CodeBlockType));
            Flags = (FnFlags)info.GetValue(nameof(Flags), typeof(FnFlags));
            Timestamp = (DateTime)info.GetValue(nameof(Timestamp), typeof(DateTime));
            NaSpec = new StringBuilder(info.GetString(nameof(NaSpec)));
            AplSer.AddFixup(context, this);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(Type), Type);
            info.AddValue(nameof(Flags), Flags);
            info.AddValue(nameof(Timestamp), Timestamp);
            info.AddValue(nameof(NaSpec), NaSpec.ToString());
        }

        void IAplSer.Fixup(AplSer context, object data)
        {
            // Re-parses with install32 false, so loading makes no A32 definition; a block without
            // the External flag is rejected.
            Apl = (Apl)context.Apl;
            if (!Flags.HasFlag(FnFlags.External)) throw new SystemError($"{nameof(CodeBlockNa)}.Flags does not specify {nameof(FnFlags.External)}");
            NaDefine(new Aval(NaSpec.ToString()), false);
        }
        #endregion Serialization

        #region SerPorForged

        internal void Patch(Apl apl)
        {
            Apl = apl;
        }

        internal CodeBlockNa(Ser ser)
        {
            // Reads the same fields as the SerializationInfo form, and the fixup below rebuilds
            // the definition the same way.
            Type = (CodeBlockType)ser.GetInt32(nameof(Type));
            Flags = (FnFlags)ser.GetInt32(nameof(Flags));
            Timestamp = (DateTime)ser.GetValue(nameof(Timestamp), typeof(DateTime));
            NaSpec = new StringBuilder(ser.GetString(nameof(NaSpec)));
            ser.AddFixup(this);
        }

        internal void GetObjectData(Ser ser)
        {
            ser.AddInt32(nameof(Type), (Int32)Type);
            ser.AddInt32(nameof(Flags), (Int32)Flags);
            ser.AddValue(nameof(Timestamp), Timestamp);
            ser.AddValue(nameof(NaSpec), NaSpec.ToString());
        }

        void ISerFixup.Fixup(Ser ser, object data)
        {
            Apl = ser.Apl();
            if (!Flags.HasFlag(FnFlags.External)) throw new SystemError($"{nameof(CodeBlockNa)}.Flags does not specify {nameof(FnFlags.External)}");
            NaDefine(new Aval(NaSpec.ToString()), false);
        }

        #endregion SerPorForged

        internal CodeBlockNa(Apl apl) : base(apl)
        {
        }

        #region NA

        internal string NaType;
        internal string NaMethodName;
        internal string NaPath;
        internal NaDelegate NaMethod;
        internal Aval NaName { get; set; }
        internal StringBuilder NaSpec { get; set; }
        internal Aval NaDef { get; set; }
        internal Aval NaStx32 { get; set; }

        /// <summary>
        /// Shape a bound ext method must match: static, taking the context plus left and right
        /// arguments and returning Aval.
        /// </summary>
        public delegate Aval NaDelegate(IExtContext context, Aval left, Aval right);

        #endregion NA

        /// <summary>
        /// For a non-ext spec with install32 set, the definition is installed at once. A spec
        /// declared with ← becomes a locked external property, any other a function; a failed parse
        /// or install returns false before Type and Flags change.
        /// </summary>
        internal bool NaDefine(Aval left, bool install32)
        {
            if (!NaParseSpec(left)) return false;
            if (install32 && NaMethodName is null)
            {
                if (!NaInstall32()) return false;
            }
            Type = Kind == SymKind.Var ? CodeBlockType.Prop : CodeBlockType.Fn;
            Flags = FnFlags.Locked | FnFlags.External;
            return true;
        }

        /// <summary>
        /// The QNAdef result is kept only when it is a nonzero integer scalar; once kept, later
        /// calls return true without calling A32 again.
        /// </summary>
        internal bool NaInstall32()
        {
            if (NaStx32 is null)
            {
                if (Apl.StartA32().QuadCall(Q32.QNAdef, NaName, NaDef) is Aval av && av.Type == DT.Int && av.Rank == 0 && av.IntValues[0] != 0)
                {
                    NaStx32 = av;
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs a delegate already bound, binds an ext spec now by reflection, or else executes
        /// through A32. When MfEnabled, mfsubcall and mfsubrtn bracket the call, and the finally
        /// block runs mfsubrtn on every exit, including thrown errors.
        /// </summary>
        internal Aval NaCall(Aval left, Aval right)
        {
            try
            {
                if (Apl.MfEnabled) Apl.mfsubcall();

                // handle pre-formed delegate
                if (NaMethod is not null)
                {
                    try 
                    { 
                        return NaMethod(Apl.ExtContext, left, right); 
                    }
                    catch (AplError)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // AplError was rethrown unchanged above; any other exception becomes an
                        // NaError naming type, method, exception type and the message when it has
                        // one.
                        var m = ex.Message; 
                        if (string.IsNullOrEmpty(m)) throw new NaError($"{NaType}.{NaMethodName}: {ex.GetType()}");
                        throw new NaError($"{NaType}.{NaMethodName}: {ex.GetType()}: {ex.Message}");
                    }
                }

                // handle declaration of NA functions or operator
                if (NaMethodName is not null)
                {
                    Assembly assembly;
                    try
                    {
                        // Dynamically load the assembly,  which must be in the same location as the CLR host
                        var exeAssembly = Assembly.GetExecutingAssembly().CodeBase;
                        var urlExeAssembly = new UriBuilder(exeAssembly);
                        var localExeAssembly = Uri.UnescapeDataString(urlExeAssembly.Path);
                        var exePath = Path.GetDirectoryName(localExeAssembly);
                        // NaPath is taken relative to the directory of the executing assembly; a
                        // rooted path, as the @ part of a spec can give, replaces that directory
                        // because Path.Combine returns a rooted second argument as is.
                        var naAssembly = Path.Combine(exePath, NaPath);

                        assembly = Assembly.LoadFrom(naAssembly);
                    }
                    catch (Exception ex)
                    {
                        throw new NaError("Cannot load assembly '" + NaPath + "' : " + ex.Message);
                    }

                    // Fetch the expected class declaration (from the loaded assembly)
                    var type = assembly.GetType(NaType);
                    if (type is null) throw new NaError("Cannot find method: " + NaType + "." + NaMethodName);

                    // Fetch the expected method declaration (from the class)
                    var miBeta = type.GetMethod(NaMethodName, new Type[] { typeof(IExtContext), typeof(Aval), typeof(Aval) });
                    if (miBeta == null) throw new NaError($"Cannot find method: {NaType}.{NaMethodName}(IExtContext context, Aval left, Aval right)");
                    if (!miBeta.IsStatic) throw new NaError($"Method '{NaType}.{NaMethodName}' must be static");
                    if (miBeta.ReturnType is not Type miReturn || miReturn != typeof(Aval)) throw new NaError($"Method '{NaType}.{NaMethodName}' must declare {nameof(Aval)} result type");

                    // Bind to the method
                    try
                    {
                        // The delegate is cached in NaMethod, so later calls take the first branch
                        // and skip loading and lookup.
                        NaMethod = (NaDelegate)miBeta.CreateDelegate(typeof(NaDelegate));
                    }
                    catch (Exception ex)
                    {       
                        throw new NaError($"Cannot bind method: Aval {NaType}.{NaMethodName}(IExtContext context, Aval left, Aval right) : {ex.Message}");                   
                    }

                    if (NaMethod is null) throw new NaError($"Cannot bind method: Aval {NaType}.{NaMethodName}(IExtContext context, Aval left, Aval right)");

                    // Run the method
                    try
                    { 
                        return NaMethod(Apl.ExtContext, left, right);                    
                    }
                    catch (AplError)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        var m = ex.Message; 
                        if (string.IsNullOrEmpty(m)) throw new NaError($"{NaType}.{NaMethodName}: {ex.GetType()}");
                        throw new NaError($"{NaType}.{NaMethodName}: {ex.GetType()}: {ex.Message}");
                    }
                }

                // handle ⎕NA reference to .dll
                if (!NaInstall32()) throw new GenericError("Unable to install ⎕NA definition");
                // Non-ext specs are installed lazily here, which covers blocks loaded with
                // install32 false; only the right argument is passed.
                return Apl.A32.QuadCall(Q32.QNAexec, NaStx32, right);
            }
            finally
            {
                if (Apl.MfEnabled) Apl.mfsubrtn();
            }
        }

        /// <summary>
        /// Accepts one declaration line, name [←] rest, with ⍝ comment lines allowed before and
        /// after it. NaDef gets the declaration text, and NaSpec gets it together with the
        /// comments; this is the text that serialization stores. A name other than ext, in any
        /// case, gives a Monad and stops here.
        /// </summary>
        internal bool NaParseSpec(Aval avSpec)
        {
            var s = avSpec.GetChars(false, false); // None of the built-ins have constant roles
            var i = 0;
            NaSpec = new StringBuilder();

            while (NaSkipComment(s, ref i)) ;

            var next = '\0';
            var so = i;
            var name = NaParseName(s, ref i, ref next);
            if (name.Length == 0) return false;

            var isVar = false;
            // ← after the name marks a property declaration, which only ext specs accept.
            if (s[i] == '←')
            {
                isVar = true;
                i = s.SkipWhite(i + 1);
            }
            var save = i;

            // Advances to the end of the declaration line or to a trailing ⍝; ce then marks where
            // the declaration stops.
            while (next != '\0' && next != '\r' && next != '\n' && next != '⍝')
            {
                next = s[++i];
            }

            /////////////////////////////////////////////////////
            // copy off the specification
            //
            var ce = i;
            var spec = s.Substring(so, ce - so);
            NaDef = Aval.MakeChars(spec);
            NaSpec.Append(spec);
            if (next != '⍝') NaSpec.AppendNL();

            // if comment and we've not reached the end of line do the extended read

            while (NaSkipComment(s, ref i)) ;

            NaSpec.Length -= 1;

            // Anything left after the trailing comments and blank lines counts as a second
            // declaration.
            if (s[i] != '\0') throw new DomainError("More than one declaration line");

            if (!name.ToLower().Equals("ext")) 
            {
                Kind = SymKind.Monad;
                if (isVar) throw new NonceError("Property specification not supported for protocol '" + name + "' functions");
                return true; 
            }

            NaMethod = null;
            i = save;
            NaMethodName = NaParseName(s, ref i, ref next);
            if (NaMethodName.Length == 0) return false;

            // Example ext MyLib.Tools.Sum: the loop runs twice, leaving NaMethodName Sum, NaType
            // MyLib.Tools. and NaPath MyLib. with cnt 3. After trimming, NaType is MyLib.Tools and
            // NaPath is MyLib.dll. For A.B.C.D the type is A.B.C and the file is A.B.dll.
            var method = NaMethodName; // inverse order of declaration, zip method then assembly
            NaType = string.Empty; 
            NaPath = string.Empty;
            var cnt = 1;
            while (next == '.')
            {
                i++;
                NaMethodName = NaParseName(s, ref i, ref next);
                if (NaMethodName.Length == 0) return false;
                cnt++;
                NaPath = NaType;
                NaType += method + ".";
                method = NaMethodName;
            }

            // Minimum case is assembly,class,function => cnt = 3
            if (cnt < 3) return false;

            // split type, path (remove terminal '.'s)
            NaType = NaType.Substring(0, NaType.Length - 1);
            NaPath = NaPath.Substring(0, NaPath.Length - 1) + ".dll";

            // parse optional location path
            if (i < ce)
            {
                // Only @ may follow the dotted name on the declaration line. The rest of that
                // line, trimmed at its end, replaces the derived .dll path, and an @ with nothing
                // after it fails.
                if (next != '@') return false;
                i++;
                s.SkipWhite(ref i);
                if (i >= ce) return false;
                NaPath = s.Substring(i, ce - i).TrimEnd();
            }

            if (isVar) Kind = SymKind.Var;
            else Kind = SymKind.Ambi;
            return true;
        }

        /// <summary>
        /// Skips blanks and line breaks. If a ⍝ follows, it appends that comment up to its last
        /// non-blank character as one NaSpec line, then skips the breaks and blanks after it. It
        /// returns true only when the next line starts with another ⍝, so callers loop over a block
        /// of comments; for example, ⍝ a with trailing blanks followed by ⍝ b appends ⍝ a and
        /// returns true. The scans stop at a '\0' end marker.
        /// </summary>
        internal bool NaSkipComment(Chars s, ref int i)
        {
            // skip white space
            var next = s[i];
            while (next == ' ' || next == '\t' || next == '\r' || next == '\n') next = s[++i];

            // check for comment
            if (next != '⍝') return false;

            var ci = i++;
            var e = ci;
            for (; ; ++i)
            {
                // include the current character in the comment line
                next = s[i];
                if (next == '\0' || next == '\r' || next == '\n')
                {
                    NaSpec.AppendNL(s.Substring(ci, e - ci + 1));

                    while (next == '\r' || next == '\n' || next == ' ' || next == '\t') next = s[++i];
                    break;
                }

                // discount trailing white space
                if (next != ' ' && next != '\t') e = i;
            }

            return next == '⍝';
        }

        /// <summary>
        /// Returns an empty string when no identifier is at i; next receives the character after
        /// the name and its trailing blanks, which callers test for ←, . or @.
        /// </summary>
        internal string NaParseName(Chars s, ref int i, ref char next)
        {
            s.SkipWhite(ref i);
            var name = Parser.ScanID(s, ref i);
            s.SkipWhite(ref i);
            next = s[i];
            return name;
        }
    }
}

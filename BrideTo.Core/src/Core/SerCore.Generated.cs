/*
 * Maps type-name strings to the functions that rebuild or store objects of those types through a
 * Ser stream, covering types from BrideTo.Data and BrideTo.Core plus a few library arrays and
 * DateTime. GetTypenameReaders and GetTypenameWriters each build their dictionary on first call
 * and cache it in a static field. Most entries call a constructor that takes a Ser, or the type's
 * GetObjectData. Arrays and DateTime can't carry such members, so private helper pairs here store
 * an Int32 count followed by the elements, or the tick count. The two tables have the same keys in
 * the same order, so every name with a writer also has a reader.
 */
using System;
using System.Collections.Generic;
using BrideTo.Data;

namespace BrideTo.Core {
    /// <summary>
    /// Holds no instance state. Everything is static and is reached through the two table getters,
    /// which hand out the cached dictionaries.
    /// </summary>
    internal class SerCore {
        /// <summary>
        /// Cache for GetTypenameReaders. It is null until the first call, after which later calls
        /// return this same dictionary instance.
        /// </summary>
        static Dictionary<string,Ser.ReaderDelegate>? _readers;
        /// <summary>
        /// Cache for GetTypenameWriters. It is filled the same way as _readers but independently,
        /// so building one table never builds the other.
        /// </summary>
        static Dictionary<string,Ser.WriterDelegate>? _writers;
        /// <summary>
        /// Each helper name has two overloads. The (Ser, object) void one is chosen where the name
        /// is used as a writer delegate, and the one taking only a Ser is chosen where it is used
        /// as a reader. Primitive arrays are written as an Int32 length followed by the whole span
        /// in a single Write call. For example, a Byte[] of 3 elements goes out as the count 3 and
        /// then its three bytes.
        /// </summary>
        static void Byte_Array(Ser ser, object obj) { var dma = ((Byte[])obj).AsSpan(); ser.WriteInt32(dma.Length); ser.Write(dma); }
        /// <summary>
        /// Reads the count first, allocates exactly that many elements, then lets Read fill the
        /// whole buffer in one call. A count of 0 gives an empty array with nothing further read. A
        /// negative count makes the array allocation throw OverflowException before any element is
        /// read.
        /// </summary>
        static Byte[] Byte_Array(Ser ser) { var n = ser.ReadInt32(); var dma = new Byte[n]; ser.Read(dma); return dma; }
        /// <summary>
        /// Same layout as Byte_Array: an Int32 count, then the characters as one span. An empty
        /// array writes only the count 0.
        /// </summary>
        static void Char_Array(Ser ser, object obj) { var dma = ((Char[])obj).AsSpan(); ser.WriteInt32(dma.Length); ser.Write(dma); }
        /// <summary>
        /// The buffer size comes only from the stored count, so Read must fill exactly n chars for
        /// the stream to stay aligned for whatever follows.
        /// </summary>
        static Char[] Char_Array(Ser ser) { var n = ser.ReadInt32(); var dma = new Char[n]; ser.Read(dma); return dma; }
        /// <summary>
        /// Example: Int32[] {5, 7} is stored as count 2 followed by 5 and 7. The reader below takes
        /// 2, allocates two slots and fills both with one Read.
        /// </summary>
        static void Int_Array(Ser ser, object obj) { var dma = ((Int32[])obj).AsSpan(); ser.WriteInt32(dma.Length); ser.Write(dma); }
        static Int32[] Int_Array(Ser ser) { var n = ser.ReadInt32(); var dma = new Int32[n]; ser.Read(dma); return dma; }
        /// <summary>
        /// Same count-then-span layout as the other primitive arrays, using the UInt32 overloads of
        /// Write and Read.
        /// </summary>
        static void UInt_Array(Ser ser, object obj) { var dma = ((UInt32[])obj).AsSpan(); ser.WriteInt32(dma.Length); ser.Write(dma); }
        static UInt32[] UInt_Array(Ser ser) { var n = ser.ReadInt32(); var dma = new UInt32[n]; ser.Read(dma); return dma; }
        /// <summary>
        /// Doubles use the same count-then-span layout. The element count, not a byte count, is
        /// what precedes the data.
        /// </summary>
        static void Double_Array(Ser ser, object obj) { var dma = ((Double[])obj).AsSpan(); ser.WriteInt32(dma.Length); ser.Write(dma); }
        static Double[] Double_Array(Ser ser) { var n = ser.ReadInt32(); var dma = new Double[n]; ser.Read(dma); return dma; }
        /// <summary>
        /// Strings can't be bulk-written as a span, so after the Int32 count each element goes
        /// through WriteString. The reader must call ReadString the same number of times to stay
        /// aligned with the stream.
        /// </summary>
        static void String_Array(Ser ser, object obj) { var sa = (String[])obj; ser.WriteInt32(sa.Length); for(var ix = 0; ix < sa.Length; ix++) ser.WriteString(sa[ix]); }
        /// <summary>
        /// Allocates n slots and fills them in order. With n = 2 it calls ReadString twice, so
        /// sa[0] gets the first string written and sa[1] the second.
        /// </summary>
        static String[] String_Array(Ser ser) { var n = ser.ReadInt32(); var sa = new String[n]; for(var ix = 0; ix < n; ix++) sa[ix] = ser.ReadString(); return sa; }
        /// <summary>
        /// Elements go through WriteObject rather than a fixed layout, one call per element after
        /// the count.
        /// </summary>
        static void Aval_Array(Ser ser, object obj) { var sa = (Aval[])obj; ser.WriteInt32(sa.Length); for(var ix = 0; ix < sa.Length; ix++) ser.WriteObject(sa[ix]); }
        /// <summary>
        /// Casts each ReadObject result back to Aval. If the stream holds an object of another type
        /// at that position, the cast throws InvalidCastException.
        /// </summary>
        static Aval[] Aval_Array(Ser ser) { var n = ser.ReadInt32(); var sa = new Aval[n]; for(var ix = 0; ix < n; ix++) sa[ix] = (Aval)ser.ReadObject(); return sa; }
        /// <summary>
        /// Each element is converted to int and stored as an Int32.
        /// </summary>
        static void X_Array(Ser ser, object obj) { var xa = (X[])obj; ser.WriteInt32(xa.Length); for(var ix = 0; ix < xa.Length; ix++) ser.WriteInt32((int)xa[ix]); }
        /// <summary>
        /// The reader converts each Int32 back with an explicit cast to X, filling the array in the
        /// order written.
        /// </summary>
        static X[] X_Array(Ser ser) { var n = ser.ReadInt32(); var xa = new X[n]; for(var ix = 0; ix < n; ix++) xa[ix] = (X)ser.ReadInt32(); return xa; }
        /// <summary>
        /// Same per-element WriteObject layout as Aval_Array, here for FnLineInfo values.
        /// </summary>
        static void FnLineInfo_Array(Ser ser, object obj) { var sa = (FnLineInfo[])obj; ser.WriteInt32(sa.Length); for(var ix = 0; ix < sa.Length; ix++) ser.WriteObject(sa[ix]); }
        static FnLineInfo[] FnLineInfo_Array(Ser ser) { var n = ser.ReadInt32(); var sa = new FnLineInfo[n]; for(var ix = 0; ix < n; ix++) sa[ix] = (FnLineInfo)ser.ReadObject(); return sa; }
        /// <summary>
        /// Same per-element layout. The reader casts each ReadObject result to SymDef, so any
        /// object whose type can't be cast to SymDef throws InvalidCastException.
        /// </summary>
        static void SymDef_Array(Ser ser, object obj) { var sa = (SymDef[])obj; ser.WriteInt32(sa.Length); for(var ix = 0; ix < sa.Length; ix++) ser.WriteObject(sa[ix]); }
        static SymDef[] SymDef_Array(Ser ser) { var n = ser.ReadInt32(); var sa = new SymDef[n]; for(var ix = 0; ix < n; ix++) sa[ix] = (SymDef)ser.ReadObject(); return sa; }
        /// <summary>
        /// Same per-element layout for Sym arrays, with one WriteObject call per element after the
        /// Int32 count.
        /// </summary>
        static void Sym_Array(Ser ser, object obj) { var sa = (Sym[])obj; ser.WriteInt32(sa.Length); for(var ix = 0; ix < sa.Length; ix++) ser.WriteObject(sa[ix]); }
        static Sym[] Sym_Array(Ser ser) { var n = ser.ReadInt32(); var sa = new Sym[n]; for(var ix = 0; ix < n; ix++) sa[ix] = (Sym)ser.ReadObject(); return sa; }
        /// <summary>
        /// Same per-element layout for SiFrameForEachItem arrays. A zero-length array writes only
        /// the count.
        /// </summary>
        static void SiFrameForEachItem_Array(Ser ser, object obj) { var sa = (SiFrameForEachItem[])obj; ser.WriteInt32(sa.Length); for(var ix = 0; ix < sa.Length; ix++) ser.WriteObject(sa[ix]); }
        static SiFrameForEachItem[] SiFrameForEachItem_Array(Ser ser) { var n = ser.ReadInt32(); var sa = new SiFrameForEachItem[n]; for(var ix = 0; ix < n; ix++) sa[ix] = (SiFrameForEachItem)ser.ReadObject(); return sa; }
        /// <summary>
        /// Inside this class the simple name DateTime refers to this method group, so the struct
        /// has to be spelled System.DateTime. Only Ticks is written, as an Int64, so the Kind is
        /// not part of the stored value.
        /// </summary>
        static void DateTime(Ser ser, object obj) { var a = (System.DateTime)obj; ser.WriteInt64(a.Ticks); }
        /// <summary>
        /// Returns object rather than System.DateTime because a method group's covariant return
        /// only converts for reference types, so a DateTime-returning method couldn't bind where
        /// the array readers above bind. The value is boxed here instead. Because new
        /// System.DateTime(ticks) yields DateTimeKind.Unspecified, a value written as Utc or Local
        /// reads back as Unspecified.
        /// </summary>
        static object DateTime(Ser ser) { var a = ser.ReadInt64(); return new System.DateTime(a); }

        /// <summary>
        /// Builds the reader table lazily. If _readers is set, ?? returns it; otherwise the
        /// assignment stores the new dictionary and yields it as the result. Keys are type names in
        /// Type.FullName form, where + separates a nested type from its declaring class, as in
        /// Code+EachState and Scex+xnwredgstruct. Each lambda builds the object through the type's
        /// constructor taking a Ser, so that constructor has to read fields in the same order the
        /// matching GetObjectData writes them. Array and DateTime keys bind to the Ser-only helper
        /// overloads above.
        /// </summary>
        public static Dictionary<string,Ser.ReaderDelegate> GetTypenameReaders() => _readers ?? (_readers = new Dictionary<string,Ser.ReaderDelegate>() {
            ["BrideTo.Data.Aval"] = ser => new BrideTo.Data.Aval(ser),
            ["BrideTo.Data.AvalArray"] = ser => new BrideTo.Data.AvalArray(ser),
            ["BrideTo.Data.BoolArray"] = ser => new BrideTo.Data.BoolArray(ser),
            ["BrideTo.Core.Apl"] = ser => new Apl(ser),
            ["BrideTo.Core.CodeBlock"] = ser => new CodeBlock(ser),
            ["BrideTo.Core.CodeBlockNa"] = ser => new CodeBlockNa(ser),
            ["BrideTo.Core.AplExecTask"] = ser => new AplExecTask(ser),
            ["BrideTo.Core.Dceas"] = ser => new Dceas(ser),
            ["BrideTo.Core.DceasInfo"] = ser => new DceasInfo(ser),
            ["BrideTo.Core.FnLineInfo"] = ser => new FnLineInfo(ser),
            ["BrideTo.Core.AplStdRand"] = ser => new AplStdRand(ser),
            ["BrideTo.Core.MinStdRand"] = ser => new MinStdRand(ser),
            ["BrideTo.Core.MersenneTwisterEngine"] = ser => new MersenneTwisterEngine(ser),
            ["BrideTo.Core.SubtractWithCarryEngine"] = ser => new SubtractWithCarryEngine(ser),
            // The generators a localised ⎕RL keeps (SymDefQuadLocalRL.Value), under the full names of the closed generic types.
            [typeof(Randomizer<AplStdRand>).FullName!] = ser => new Randomizer<AplStdRand>(ser),
            [typeof(Randomizer<MinStdRand>).FullName!] = ser => new Randomizer<MinStdRand>(ser),
            [typeof(Randomizer<MersenneTwisterEngine>).FullName!] = ser => new Randomizer<MersenneTwisterEngine>(ser),
            [typeof(Randomizer<SubtractWithCarryEngine>).FullName!] = ser => new Randomizer<SubtractWithCarryEngine>(ser),
            ["BrideTo.Core.Si"] = ser => new Si(ser),
            ["BrideTo.Core.SiFrame"] = ser => new SiFrame(ser),
            ["BrideTo.Core.SiFrameEs"] = ser => new SiFrameEs(ser),
            ["BrideTo.Core.SiFrameFinal"] = ser => new SiFrameFinal(ser),
            ["BrideTo.Core.SiFrameFinalError"] = ser => new SiFrameFinalError(ser),
            ["BrideTo.Core.SiFrameFinalGoto"] = ser => new SiFrameFinalGoto(ser),
            ["BrideTo.Core.SiFrameFor"] = ser => new SiFrameFor(ser),
            ["BrideTo.Core.SiFrameForEach"] = ser => new SiFrameForEach(ser),
            ["BrideTo.Core.SiFrameForEachItem"] = ser => new SiFrameForEachItem(ser),
            ["BrideTo.Core.SiFrameSelect"] = ser => new SiFrameSelect(ser),
            ["BrideTo.Core.SiFrameTry"] = ser => new SiFrameTry(ser),
            ["BrideTo.Core.Sym"] = ser => new Sym(ser),
            ["BrideTo.Core.SymDef"] = ser => new SymDef(ser),
            ["BrideTo.Core.SymDefFunc"] = ser => new SymDefFunc(ser),
            ["BrideTo.Core.SymDefFuncConst"] = ser => new SymDefFuncConst(ser),
            ["BrideTo.Core.SymDefLabel"] = ser => new SymDefLabel(ser),
            ["BrideTo.Core.SymDefNoValue"] = ser => new SymDefNoValue(ser),
            ["BrideTo.Core.SymDefPropLocal"] = ser => new SymDefPropLocal(ser),
            ["BrideTo.Core.SymDefQuad"] = ser => new SymDefQuad(ser),
            ["BrideTo.Core.SymDefQuadLocal"] = ser => new SymDefQuadLocal(ser),
            ["BrideTo.Core.SymDefQuadLocalCT"] = ser => new SymDefQuadLocalCT(ser),
            ["BrideTo.Core.SymDefQuadLocalDEPRECATED"] = ser => new SymDefQuadLocalDEPRECATED(ser),
            ["BrideTo.Core.SymDefQuadLocalIO"] = ser => new SymDefQuadLocalIO(ser),
            ["BrideTo.Core.SymDefQuadLocalPP"] = ser => new SymDefQuadLocalPP(ser),
            ["BrideTo.Core.SymDefQuadLocalPW"] = ser => new SymDefQuadLocalPW(ser),
            ["BrideTo.Core.SymDefQuadLocalRL"] = ser => new SymDefQuadLocalRL(ser),
            ["BrideTo.Core.SymDefQuadLocalSA"] = ser => new SymDefQuadLocalSA(ser),
            ["BrideTo.Core.SymDefQuadVar"] = ser => new SymDefQuadVar(ser),
            ["BrideTo.Core.SymDefVar"] = ser => new SymDefVar(ser),
            ["BrideTo.Core.SymDefVarConst"] = ser => new SymDefVarConst(ser),
            ["BrideTo.Core.SymInit"] = ser => new SymInit(ser),
            ["BrideTo.Core.SymLoc"] = ser => new SymLoc(ser),
            ["BrideTo.Core.SymPassthru"] = ser => new SymPassthru(ser),
            ["BrideTo.Core.SymQuad"] = ser => new SymQuad(ser),
            ["BrideTo.Core.SymQuadCT"] = ser => new SymQuadCT(ser),
            ["BrideTo.Core.SymQuadDEPRECATED"] = ser => new SymQuadDEPRECATED(ser),
            ["BrideTo.Core.SymQuadIO"] = ser => new SymQuadIO(ser),
            ["BrideTo.Core.SymQuadPP"] = ser => new SymQuadPP(ser),
            ["BrideTo.Core.SymQuadPW"] = ser => new SymQuadPW(ser),
            ["BrideTo.Core.SymQuadRL"] = ser => new SymQuadRL(ser),
            ["BrideTo.Core.SymQuadSA"] = ser => new SymQuadSA(ser),
            ["BrideTo.Core.SymTab"] = ser => new SymTab(ser),
            ["BrideTo.Core.MoveCs"] = ser => new MoveCs(ser),
            ["BrideTo.Core.Code+EachState"] = ser => new Code.EachState(ser),
            ["BrideTo.Core.Code+IpgCon"] = ser => new Code.IpgCon(ser),
            ["BrideTo.Core.Code+OuterProductState"] = ser => new Code.OuterProductState(ser),
            ["BrideTo.Core.Code+RedgCon"] = ser => new Code.RedgCon(ser),
            ["BrideTo.Core.Code+XSaveProxy"] = ser => new Code.XSaveProxy(ser),
            ["BrideTo.Core.Code+ScanState"] = ser => new Code.ScanState(ser),
            ["BrideTo.Core.Scex.Scex+xnwredgstruct"] = ser => new Scex.Scex.xnwredgstruct(ser),
            ["System.Byte[]"] = Byte_Array,
            ["System.Char[]"] = Char_Array,
            ["System.Int32[]"] = Int_Array,
            ["System.UInt32[]"] = UInt_Array,
            ["System.Double[]"] = Double_Array,
            ["System.String[]"] = String_Array,
            ["BrideTo.Data.Aval[]"] = Aval_Array,
            ["System.DateTime"] = DateTime,
            ["BrideTo.Core.X[]"] = X_Array,
            ["BrideTo.Core.FnLineInfo[]"] = FnLineInfo_Array,
            ["BrideTo.Core.SymDef[]"] = SymDef_Array,
            ["BrideTo.Core.Sym[]"] = Sym_Array,
            ["BrideTo.Core.SiFrameForEachItem[]"] = SiFrameForEachItem_Array,
        });

        /// <summary>
        /// Builds the writer table lazily in the same way, with the same keys as the reader table.
        /// Each entry casts obj to the key's type and calls its GetObjectData, so an object whose
        /// type doesn't match its key throws InvalidCastException. The Randomizer keys come from
        /// typeof(...).FullName, which for a closed generic includes the assembly-qualified names
        /// of its type arguments. Those key strings therefore change if an argument's assembly
        /// identity changes. Array and DateTime keys bind to the void (Ser, object) helper
        /// overloads.
        /// </summary>
        public static Dictionary<string,Ser.WriterDelegate> GetTypenameWriters() => _writers ?? (_writers = new Dictionary<string,Ser.WriterDelegate>() {
            ["BrideTo.Data.Aval"] = (Ser ser, object obj) => ((BrideTo.Data.Aval)obj).GetObjectData(ser),
            ["BrideTo.Data.AvalArray"] = (Ser ser, object obj) => ((BrideTo.Data.AvalArray)obj).GetObjectData(ser),
            ["BrideTo.Data.BoolArray"] = (Ser ser, object obj) => ((BrideTo.Data.BoolArray)obj).GetObjectData(ser),
            ["BrideTo.Core.Apl"] = (Ser ser, object obj) => ((Apl)obj).GetObjectData(ser),
            ["BrideTo.Core.CodeBlock"] = (Ser ser, object obj) => ((CodeBlock)obj).GetObjectData(ser),
            ["BrideTo.Core.CodeBlockNa"] = (Ser ser, object obj) => ((CodeBlockNa)obj).GetObjectData(ser),
            ["BrideTo.Core.AplExecTask"] = (Ser ser, object obj) => ((AplExecTask)obj).GetObjectData(ser),
            ["BrideTo.Core.Dceas"] = (Ser ser, object obj) => ((Dceas)obj).GetObjectData(ser),
            ["BrideTo.Core.DceasInfo"] = (Ser ser, object obj) => ((DceasInfo)obj).GetObjectData(ser),
            ["BrideTo.Core.FnLineInfo"] = (Ser ser, object obj) => ((FnLineInfo)obj).GetObjectData(ser),
            ["BrideTo.Core.AplStdRand"] = (Ser ser, object obj) => ((AplStdRand)obj).GetObjectData(ser),
            ["BrideTo.Core.MinStdRand"] = (Ser ser, object obj) => ((MinStdRand)obj).GetObjectData(ser),
            ["BrideTo.Core.MersenneTwisterEngine"] = (Ser ser, object obj) => ((MersenneTwisterEngine)obj).GetObjectData(ser),
            ["BrideTo.Core.SubtractWithCarryEngine"] = (Ser ser, object obj) => ((SubtractWithCarryEngine)obj).GetObjectData(ser),
            [typeof(Randomizer<AplStdRand>).FullName!] = (Ser ser, object obj) => ((Randomizer<AplStdRand>)obj).GetObjectData(ser),
            [typeof(Randomizer<MinStdRand>).FullName!] = (Ser ser, object obj) => ((Randomizer<MinStdRand>)obj).GetObjectData(ser),
            [typeof(Randomizer<MersenneTwisterEngine>).FullName!] = (Ser ser, object obj) => ((Randomizer<MersenneTwisterEngine>)obj).GetObjectData(ser),
            [typeof(Randomizer<SubtractWithCarryEngine>).FullName!] = (Ser ser, object obj) => ((Randomizer<SubtractWithCarryEngine>)obj).GetObjectData(ser),
            ["BrideTo.Core.Si"] = (Ser ser, object obj) => ((Si)obj).GetObjectData(ser),
            ["BrideTo.Core.SiFrame"] = (Ser ser, object obj) => ((SiFrame)obj).GetObjectData(ser),
            ["BrideTo.Core.SiFrameEs"] = (Ser ser, object obj) => ((SiFrameEs)obj).GetObjectData(ser),
            ["BrideTo.Core.SiFrameFinal"] = (Ser ser, object obj) => ((SiFrameFinal)obj).GetObjectData(ser),
            ["BrideTo.Core.SiFrameFinalError"] = (Ser ser, object obj) => ((SiFrameFinalError)obj).GetObjectData(ser),
            ["BrideTo.Core.SiFrameFinalGoto"] = (Ser ser, object obj) => ((SiFrameFinalGoto)obj).GetObjectData(ser),
            ["BrideTo.Core.SiFrameFor"] = (Ser ser, object obj) => ((SiFrameFor)obj).GetObjectData(ser),
            ["BrideTo.Core.SiFrameForEach"] = (Ser ser, object obj) => ((SiFrameForEach)obj).GetObjectData(ser),
            ["BrideTo.Core.SiFrameForEachItem"] = (Ser ser, object obj) => ((SiFrameForEachItem)obj).GetObjectData(ser),
            ["BrideTo.Core.SiFrameSelect"] = (Ser ser, object obj) => ((SiFrameSelect)obj).GetObjectData(ser),
            ["BrideTo.Core.SiFrameTry"] = (Ser ser, object obj) => ((SiFrameTry)obj).GetObjectData(ser),
            ["BrideTo.Core.Sym"] = (Ser ser, object obj) => ((Sym)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDef"] = (Ser ser, object obj) => ((SymDef)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefFunc"] = (Ser ser, object obj) => ((SymDefFunc)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefFuncConst"] = (Ser ser, object obj) => ((SymDefFuncConst)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefLabel"] = (Ser ser, object obj) => ((SymDefLabel)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefNoValue"] = (Ser ser, object obj) => ((SymDefNoValue)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefPropLocal"] = (Ser ser, object obj) => ((SymDefPropLocal)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefQuad"] = (Ser ser, object obj) => ((SymDefQuad)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefQuadLocal"] = (Ser ser, object obj) => ((SymDefQuadLocal)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefQuadLocalCT"] = (Ser ser, object obj) => ((SymDefQuadLocalCT)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefQuadLocalDEPRECATED"] = (Ser ser, object obj) => ((SymDefQuadLocalDEPRECATED)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefQuadLocalIO"] = (Ser ser, object obj) => ((SymDefQuadLocalIO)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefQuadLocalPP"] = (Ser ser, object obj) => ((SymDefQuadLocalPP)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefQuadLocalPW"] = (Ser ser, object obj) => ((SymDefQuadLocalPW)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefQuadLocalRL"] = (Ser ser, object obj) => ((SymDefQuadLocalRL)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefQuadLocalSA"] = (Ser ser, object obj) => ((SymDefQuadLocalSA)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefQuadVar"] = (Ser ser, object obj) => ((SymDefQuadVar)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefVar"] = (Ser ser, object obj) => ((SymDefVar)obj).GetObjectData(ser),
            ["BrideTo.Core.SymDefVarConst"] = (Ser ser, object obj) => ((SymDefVarConst)obj).GetObjectData(ser),
            ["BrideTo.Core.SymInit"] = (Ser ser, object obj) => ((SymInit)obj).GetObjectData(ser),
            ["BrideTo.Core.SymLoc"] = (Ser ser, object obj) => ((SymLoc)obj).GetObjectData(ser),
            ["BrideTo.Core.SymPassthru"] = (Ser ser, object obj) => ((SymPassthru)obj).GetObjectData(ser),
            ["BrideTo.Core.SymQuad"] = (Ser ser, object obj) => ((SymQuad)obj).GetObjectData(ser),
            ["BrideTo.Core.SymQuadCT"] = (Ser ser, object obj) => ((SymQuadCT)obj).GetObjectData(ser),
            ["BrideTo.Core.SymQuadDEPRECATED"] = (Ser ser, object obj) => ((SymQuadDEPRECATED)obj).GetObjectData(ser),
            ["BrideTo.Core.SymQuadIO"] = (Ser ser, object obj) => ((SymQuadIO)obj).GetObjectData(ser),
            ["BrideTo.Core.SymQuadPP"] = (Ser ser, object obj) => ((SymQuadPP)obj).GetObjectData(ser),
            ["BrideTo.Core.SymQuadPW"] = (Ser ser, object obj) => ((SymQuadPW)obj).GetObjectData(ser),
            ["BrideTo.Core.SymQuadRL"] = (Ser ser, object obj) => ((SymQuadRL)obj).GetObjectData(ser),
            ["BrideTo.Core.SymQuadSA"] = (Ser ser, object obj) => ((SymQuadSA)obj).GetObjectData(ser),
            ["BrideTo.Core.SymTab"] = (Ser ser, object obj) => ((SymTab)obj).GetObjectData(ser),
            ["BrideTo.Core.MoveCs"] = (Ser ser, object obj) => ((MoveCs)obj).GetObjectData(ser),
            ["BrideTo.Core.Code+EachState"] = (Ser ser, object obj) => ((Code.EachState)obj).GetObjectData(ser),
            ["BrideTo.Core.Code+IpgCon"] = (Ser ser, object obj) => ((Code.IpgCon)obj).GetObjectData(ser),
            ["BrideTo.Core.Code+OuterProductState"] = (Ser ser, object obj) => ((Code.OuterProductState)obj).GetObjectData(ser),
            ["BrideTo.Core.Code+RedgCon"] = (Ser ser, object obj) => ((Code.RedgCon)obj).GetObjectData(ser),
            ["BrideTo.Core.Code+XSaveProxy"] = (Ser ser, object obj) => ((Code.XSaveProxy)obj).GetObjectData(ser),
            ["BrideTo.Core.Code+ScanState"] = (Ser ser, object obj) => ((Code.ScanState)obj).GetObjectData(ser),
            ["BrideTo.Core.Scex.Scex+xnwredgstruct"] = (Ser ser, object obj) => ((Scex.Scex.xnwredgstruct)obj).GetObjectData(ser),
            ["System.Byte[]"] = Byte_Array,
            ["System.Char[]"] = Char_Array,
            ["System.Int32[]"] = Int_Array,
            ["System.UInt32[]"] = UInt_Array,
            ["System.Double[]"] = Double_Array,
            ["System.String[]"] = String_Array,
            ["BrideTo.Data.Aval[]"] = Aval_Array,
            ["System.DateTime"] = DateTime,
            ["BrideTo.Core.X[]"] = X_Array,
            ["BrideTo.Core.FnLineInfo[]"] = FnLineInfo_Array,
            ["BrideTo.Core.SymDef[]"] = SymDef_Array,
            ["BrideTo.Core.Sym[]"] = Sym_Array,
            ["BrideTo.Core.SiFrameForEachItem[]"] = SiFrameForEachItem_Array,
        });

    }
}

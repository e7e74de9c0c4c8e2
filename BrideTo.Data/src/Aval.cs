#pragma warning disable 8632
#pragma warning disable CS0136

using System;
using System.Buffers;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

#pragma warning disable CS1591

namespace BrideTo.Data
{
    /// <summary>
    /// The core invariant is that Nelm equals the product of Shape and the storage in Values holds
    /// exactly Nelm elements. The one exception is an empty DT.Aval array, which still stores a
    /// single prototype item so that its type can be recovered later.
    /// </summary>
    [Serializable]
    [Ser, XmlInclude(typeof(AvalArray))]
    public class Aval : ISerializable
    {
        public static uint DataVersion = 1;             // format version
        public static uint DataSerVersion = 202;        // implementation version

        // ── Data Members ──────────────────────────────────────────────────────────

        public DT Type;
        /// <summary>
        /// Holds the category bits that Categorize computes (HasNested, HasSimple, NeedDemote), the
        /// NeedCat marker that makes the next category query rescan, and independent markers such
        /// as IsShared and IsTyped; the CatFlags mask separates the category part.
        /// </summary>
        public AvalFlags Flags;
        /// <summary>
        /// Values has one concrete type per DT: byte[] for Zc, char[] for Char, uint[] for Ucs,
        /// string[] for String, BoolArray for Bool, int[] for Int and Error, double[] for Double
        /// and AvalArray for Aval. Free sets it to null.
        /// </summary>
        [XmlIgnore]
        public object? Values;                              // typed as needed per array type
        /// <summary>
        /// Element count. Every constructor sets it either through ProdShape or through CheckNelm,
        /// so it stays within 0 to MaxNelm.
        /// </summary>
        public int Nelm;

        /// <summary>
        /// CheckNelm and ProdShape both raise a limit error above this bound, so no Aval can hold
        /// more elements.
        /// </summary>
        public const int MaxNelm = 0x7FEFFFFF;             // matches dotnet array max length pre .NET5
        public const int ByteArrayMaxLength = int.MaxValue - 56;  // matches dotnet byte array max length pre .NET5
        /// <summary>
        /// Null only after Free, DamageShape or a failed deserialization. The Shape getter does not
        /// check for null, so any later access through Shape sees a null reference.
        /// </summary>
        private int[]? _Shape;
        /// <summary>
        /// This single empty array is shared by every scalar built here. Writing into it would
        /// change the shape of all scalars, so it must never be mutated.
        /// </summary>
        public static int[] ScalarShape { get; } = new int[0];
        public const int MaxRank = 255;

        /// <summary>
        /// Tick counter that GetAllocTime reads as a Double scalar and then resets to zero through
        /// Interlocked.
        /// </summary>
        private static long AllocTime = 0;

        // DT.Zc, DT.Char, DT.Ucs, DT.String -> _isChar (text-shaped)
        // DT.Bool, DT.Int, DT.Double        -> _isNum  (numeric)
        private static bool[] _isChar = Init_isChar();
        private static bool[] _isNum  = Init_isNum();

        /// <summary>
        /// Element counts below this threshold bypass the pool in New, NewInit and Free. SetMemPool
        /// sets it to DefaultMinPoolNelm when pooling is enabled and to int.MaxValue when pooling
        /// is disabled.
        /// </summary>
        [NonSerialized]
        private static int MinPoolNelm = DefaultMinPoolNelm;

        /// <summary>
        /// Also serves as the loop condition of the GC notification thread, so clearing it lets
        /// that thread finish after its current wait.
        /// </summary>
        [NonSerialized]
        private static bool EnableMemPool = false;

        // ── readonly values ───────────────────────────────────────────────────────────

        [NonSerialized]
        public static readonly Aval BoolOne = new Aval(true).SetShared();

        /// <summary>
        /// Const(bool) returns these two instances, and Pick on a Bool array returns them too, so
        /// callers receive shared objects; the shared marking keeps IpCoerce and IpDemote away from
        /// them.
        /// </summary>
        [NonSerialized]
        public static readonly Aval BoolZero = new Aval(false).SetShared();
        public static Aval FALSE => BoolZero;
        public const DT DT_NEST = DT.Aval;

        /// <summary>
        /// State of the pool spin lock: PoolKey is 0 when the lock is free and otherwise holds the
        /// key of the current owner, and PoolNext is the key the next EnterLock will install.
        /// </summary>
        [NonSerialized]
        private static long PoolKey = 0, PoolNext = 1;

        // ── prototypes ───────────────────────────────────────────────────────

        [NonSerialized]
        public static Aval ProtoZc = new Aval((byte)' ').SetShared();        // Proto for Zc values

        /// <summary>
        /// Each prototype is a shared scalar that GetProto returns: a blank for the text types,
        /// zero for the numbers and an empty string for String. Because they are shared, in-place
        /// mutators refuse them.
        /// </summary>
        [NonSerialized]
        public static Aval ProtoChar = new Aval(' ').SetShared();            // Proto for Char values

        [NonSerialized]
        public static Aval ProtoUcs = new Aval((uint)' ').SetShared();       // Proto for Ucs values

        /// <summary>
        /// The very same instance as BoolZero, not a copy of it.
        /// </summary>
        [NonSerialized]
        public static Aval ProtoBool = BoolZero;       // Proto for Bool values

        [NonSerialized]
        public static Aval ProtoInt = new Aval(0).SetShared();                 // Proto for Int values

        [NonSerialized]
        public static Aval ProtoDouble = new Aval(0.0).SetShared();            // Proto for Double values

        [NonSerialized]
        public static Aval ProtoString = new Aval(string.Empty).SetShared();   // Proto for String scalars

        /// <summary>
        /// Encloses ProtoString. It serves as the placeholder item that an empty nested array
        /// keeps, and as the single item of a DT.Aval scalar built by Aval(DT). It can only be
        /// created after ProtoString, which comes earlier in field order.
        /// </summary>
        [NonSerialized]
        internal static Aval ProtoAval = MakeProtoAval();    // Proto for Aval scalars

        /// <summary>
        /// Table of shared constants indexed by MC and filled by Init_Const; Const(MC) returns its
        /// entries without copying them.
        /// </summary>
        private static readonly Aval[] McDir = Init_Const();

        /// <summary>
        /// Default length cap, in characters, for the display builders ToString and GridString.
        /// </summary>
        public const int DefaultToStringLength = 80;

        /// <summary>
        /// Square table of converters indexed by [source type, target type]. Cast and CanCast read
        /// it, and Init_Casters fills it during static initialization.
        /// </summary>
        private static CastDelegate[,] casters = Init_Casters();

        /// <summary>
        /// Cache for Hash(). The value 0 means the hash has not been computed, and ClearHash sets
        /// it back to 0.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private uint _hash;

        private const uint HashFlag = 0x80000000;
        /// <summary>
        /// Limits text hashing to the first 32 characters of each string or vector.
        /// </summary>
        private const int MAXCHARHASH = 32;
        /// <summary>
        /// Limits item hashing to the first 8 items, so arrays that differ only in later items hash
        /// the same.
        /// </summary>
        private const int MAXITEMHASH = 8;

        /// <summary>
        /// A converter receives the target type and the source array and returns a new Values
        /// object for that target. NoCast is the exception and returns the source's own storage.
        /// </summary>
        private delegate object CastDelegate(DT dtTo, Aval av);

        // ── serialization ─────────────────────────────────────────────────────

        protected Aval(SerializationInfo info, StreamingContext context)
        {
            // Reads the four keys T, F, S and V that GetObjectData writes. Bad data does not throw
            // here; it sets HasErrors on the AplSer object found in the context, so the caller has
            // to check that flag after deserializing.
            Type = (DT)info.GetByte("T");
            Flags = (AvalFlags)info.GetByte("F");
            // SetShared also pins the reference count, so an array stored as shared comes back
            // shared and cannot be freed by ReleaseRef.
            if (Flags.HasFlag(AvalFlags.IsShared))
                SetShared();
            _Shape = (int[]?)info.GetValue("S", typeof(int[]));
            if (_Shape != null)
            {
                // ProdShape throws on a negative dimension or an oversized product. The exception
                // is swallowed and Nelm stays 0, with the failure recorded only in HasErrors.
                try { Nelm = ProdShape(_Shape); }
                catch { AplSer.Get(context).HasErrors = true; }
            }
            else
                AplSer.Get(context).HasErrors = true;
            // Values arrives untyped. CheckValues then matches it against Type and Nelm, and it
            // may replace a bool[] with a BoolArray.
            Values = info.GetValue("V", typeof(object));
            if (Values == null || !CheckValues())
                AplSer.Get(context).HasErrors = true;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Type and flags are narrowed to single bytes, which is the same width the
            // constructors read back with GetByte.
            info.AddValue("T", (byte)Type);
            info.AddValue("F", (byte)Flags);
            info.AddValue("S", Shape);
            info.AddValue("V", Values);
        }

        /// <summary>
        /// Writes the same four keys in the same byte encodings as the ISerializable path.
        /// </summary>
        internal void GetObjectData(Ser ser)
        {
            ser.AddValue("T", (byte)Type);
            ser.AddValue("F", (byte)Flags);
            ser.AddValue("S", Shape);
            ser.AddValue("V", Values);
        }

        internal Aval(Ser ser)
        {
            // Unlike the ISerializable constructor, this one always marks the result shared,
            // whatever the stored flags say.
            Type = (DT)ser.GetByte("T");
            Flags = (AvalFlags)ser.GetByte("F");
            // Everything loaded through Ser is marked shared, so in-place mutators will not touch
            // it.
            SetShared();
            // A null shape is recorded as an error and not thrown. In that case CheckValues skips
            // the length comparison.
            _Shape = ser.GetValue<int[]>("S");
            if (_Shape != null)
            {
                try { Nelm = ProdShape(_Shape); }
                catch { ser.HasErrors = true; }
            }
            else
                ser.HasErrors = true;
            // The same validation follows as on the ISerializable path. A failure only sets
            // ser.HasErrors and leaves a partly built object.
            Values = ser.GetValue("V", typeof(object));
            if (Values == null || !CheckValues())
                ser.HasErrors = true;
        }

        /// <summary>
        /// Returns false on a type mismatch, a null string, or a length that disagrees with Nelm;
        /// an empty nested array must hold exactly one prototype item.
        /// </summary>
        private bool CheckValues()
        {   // validates deserialized Values against Type and Nelm; converts bool[] to BoolArray
            // Here length -1 means the storage type did not match. For example, Type Int with an
            // int[3] and shape 3 gives length 3 and passes, while the same array with shape 2 2
            // fails because Nelm is 4.
            int length = -1;
            bool ok = true;
            switch (Type)
            {
                case DT.Zc:     if (Values is byte[] zcv) length = zcv.Length; else ok = false; break;
                case DT.Char:   if (Values is char[] cv) length = cv.Length; else ok = false; break;
                case DT.Ucs:    if (Values is uint[] uv) length = uv.Length; else ok = false; break;
                case DT.String: if (Values is string[] sv)
                                {
                                    length = sv.Length;
                                    foreach (string s in sv)
                                        if (s == null) ok = false;
                                }
                                else ok = false;
                                break;
                // A plain bool[] is accepted and packed into a BoolArray in place, so validation
                // can change Values.
                case DT.Bool:   if (Values is BoolArray ba) length = ba.Length;
                                else if (Values is bool[] bv)
                                {
                                    length = bv.Length;
                                    Values = BoolArray.New(bv);
                                }
                                else ok = false;
                                break;
                case DT.Int:    if (Values is int[] iv) length = iv.Length; else ok = false; break;
                case DT.Double: if (Values is double[] dv) length = dv.Length; else ok = false; break;
                // For a nested array the raw item array is measured. An empty array must hold
                // exactly its one prototype item, which counts as length 0 so it matches Nelm 0.
                case DT.Aval:   if (Values is AvalArray avv && avv.UnsafeValues != null)
                                {
                                    length = avv.UnsafeValues.Length;
                                    if (Nelm == 0)
                                    {
                                        if (length == 1) length = 0;
                                        else ok = false;
                                    }
                                }
                                else ok = false;
                                break;
                default:        ok = false; break;
            }
            // When _Shape is null the length check is skipped, because the caller has already
            // recorded that failure.
            return ok && (_Shape == null || length == Nelm);
        }

        // Xml serialization with "System.Xml.Serialization.XmlSerializer"

        public static void ToXml<T>(Stream s, T data)
        {
            // The nested types of T are passed as extra known types so the serializer can write
            // them without separate registration.
            XmlSerializer xs = new XmlSerializer(typeof(T), typeof(T).GetNestedTypes());
            xs.Serialize(s, data!);
        }

        /// <summary>
        /// Returns whatever the stream decodes to, which can be null.
        /// </summary>
        public static Aval FromXml(Stream s)
        {
            return FromXml<Aval>(s);       // possibly null
        }

        public static T FromXml<T>(Stream s)
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(T), typeof(T).GetNestedTypes());
                // The cache must exist before Deserialize, because the default constructor throws
                // without it; the finally always clears it, even on failure.
                XmlInit();
                // While this runs, XmlSerializer creates every Aval through the protected
                // parameterless constructor, which registers each one in the thread's XmlCache for
                // XmlFinish.
                T data = (T)xs.Deserialize(s)!;        // possibly null
                // XmlFinish converts the Zc and Ucs values back to their storage types and checks
                // each registered Aval. It throws SerializationException on any mismatch, and the
                // finally block still clears the cache.
                XmlFinish();
                return data;
            }
            finally { XmlReset(); }            // always
        }

        /// <summary>
        /// Type stays None until XmlSerializer fills the public fields. This constructor fails
        /// unless FromXml has prepared the cache on the current thread.
        /// </summary>
        protected Aval()
        {   // used by XmlSerializer
            Type = DT.None;
            XmlCache.Add(this);
        }

        /// <summary>
        /// The XmlElement list names every runtime type the serializer may meet in XmlValues; Zc
        /// goes out as char[], String as char[][] and Ucs as int[].
        /// </summary>
        [XmlElement(typeof(BoolArray))]
        [XmlElement(typeof(int[]))]
        [XmlElement(typeof(double[]))]
        [XmlElement(typeof(char[]))]
        [XmlElement(typeof(char[][]))]
        [XmlElement(typeof(AvalArray))]
        public object? XmlValues
        {
            get
            {
                switch (Type)
                {
                    // Zc bytes are written as chars through Chars.ToChar, and XmlCache.Finish maps
                    // them back, failing on characters with no Zc byte.
                    case DT.Zc:     return Chars.ToChar(ZcValues);
                    // Ucs values are written as int[] bit patterns; XmlCache.Finish converts them
                    // back.
                    case DT.Ucs:    return MemoryMarshal.Cast<uint, int>(UcsValues.AsSpan()).ToArray();
                    case DT.String:
                        string[] sv = StringValues;
                        // Each string becomes its own char array, because the element list
                        // declares char[][] for String and no string[].
                        char[][] chars = new char[Nelm][];
                        for (int i = 0; i < chars.Length; i++)
                            chars[i] = sv[i].ToCharArray();
                        return chars;
                    case DT.Char:
                    case DT.Bool:
                    case DT.Int:
                    case DT.Double:
                    case DT.Aval:   return Values;
                    // Error, Other and None have no XML form, so serializing them throws.
                    default:        throw new SerializationException($"XmlValues unexpected Type={Type}");
                }
            }
            set
            {
                // The setter runs only during FromXml; any other caller gets a
                // SerializationException.
                XmlCache.XmlCheckCache();
                // Only String needs converting here. Char and Zc arrive as char[] and Ucs as
                // int[], and these are stored as they are until Finish converts them.
                if (value is char[][] chars)
                {
                    string[] sv = new string[chars.Length];
                    for (int i = 0; i < sv.Length; i++)
                        sv[i] = new string(chars[i]);
                    Values = sv;
                }
                else
                    Values = value;
            }
        }

        /// <summary>
        /// All three helpers keep per-thread state, which has to be ready before Deserialize
        /// constructs the first object.
        /// </summary>
        internal static void XmlInit()
        {
            AvalArray.XmlInit();
            BoolArray.XmlInit();
            XmlCache.Init();
        }

        internal static void XmlFinish()
        {
            AvalArray.XmlFinish();
            BoolArray.XmlFinish();
            XmlCache.Finish();
        }

        /// <summary>
        /// Called from FromXml's finally block, so the state is cleared on success and on failure.
        /// </summary>
        internal static void XmlReset()
        {
            AvalArray.XmlReset();
            BoolArray.XmlReset();
            XmlCache.Reset();
        }

        /// <summary>
        /// The language runs every static field initializer before this body, so the prototypes,
        /// casters and constant table are built before pooling is switched on.
        /// </summary>
        static Aval()
        {
            SetMemPool(true);
        }

        // ── common functions ──────────────────────────────────────────────────────

        public DT Desc32 =>
            Type == DT.Aval ? ( IsNested ? DT.Ptr : DT.Het ) : Type;

        /// <summary>
        /// The setter replaces only the category bits and keeps bits such as IsShared and IsTyped,
        /// e.g. setting HasSimple on an array with IsShared keeps IsShared.
        /// </summary>
        [XmlIgnore]
        public AvalFlags CatFlags
        {
            get { return Flags & AvalFlags.CatFlags; }
            set { Flags = (Flags & ~AvalFlags.CatFlags) | (value & AvalFlags.CatFlags); }
        }

        /// <summary>
        /// TypeEx carries all flags, while TypeCat carries only the category bits, which is what
        /// JoinType and the coercions compare against.
        /// </summary>
        public DTX TypeEx => new DTX(Type, Flags);

        public DTX TypeCat => new DTX(Type, CatFlags);

        /// <summary>
        /// Differs from Desc32 in that a purely nested array reports DT.Aval instead of DT.Ptr; a
        /// mixed or heterogeneous one reports DT.Het in both.
        /// </summary>
        internal DT WraplType
        {
            get => Type != DT.Aval ? Type : IsNested ? DT.Aval : DT.Het;
        }

        /// <summary>
        /// The setter may replace the shape only with one that has the same element count; for
        /// example, Nelm 6 accepts 2 3 or 6 but rejects 4. It stores the caller's array by
        /// reference.
        /// </summary>
        public int[] Shape
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _Shape!;
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                if (Nelm != ProdShape(value))
                    SystemError.Throw("Shape does not conform to Nelm");
                _Shape = value;
            }
        }

        /// <summary>
        /// Deliberately breaks the invariants, leaving a null shape or values that match no type.
        /// </summary>
        internal void DamageShape() { _Shape = null; }
        internal void DamageMismatch() { Values = new short[10]; }

        /// <summary>
        /// Scalars share ScalarShape, so their rank is 0 and their Nelm is 1.
        /// </summary>
        public int Rank => Shape.Length;

        public bool IsEmpty => Nelm == 0;

        /// <summary>
        /// The counter is read and then zeroed by two separate atomic operations, so ticks added
        /// between them are lost from this report.
        /// </summary>
        public static Aval GetAllocTime()
        {
            long ticks  = Interlocked.Read(ref AllocTime);

            Aval av = new Aval((double)ticks);
            Interlocked.Exchange(ref AllocTime, 0);
            return av;
        }

        /// <summary>
        /// For a nested array the prototype is derived from the first item through PrimType. For an
        /// empty nested array that item is the stored prototype itself. Error and Other raise
        /// DTError.
        /// </summary>
        public Aval GetProto()
        {
            switch (Type)
            {
                case DT.Zc:    return ProtoZc;
                case DT.Char:  return ProtoChar;
                case DT.Ucs:   return ProtoUcs;
                case DT.String:return ProtoString;
                case DT.Bool:  return ProtoBool;
                case DT.Int:   return ProtoInt;
                case DT.Double:return ProtoDouble;
                case DT.Aval:  return PrimType(AvalValues[0]);
            }
            throw new DTError("");
        }

        /// <summary>
        /// Stores the prototype of proto, not proto itself, in the single placeholder slot. It
        /// returns true when the empty array could now be demoted to a flat type, e.g. an Int proto
        /// gives a Bool prototype and so true.
        /// </summary>
        public bool SetProto(Aval proto)
        {
            if (Type != DT.Aval)
                throw new SystemError("Aval.SetProto can only be applied to array type DT.Aval");
            if (Nelm != 0)
                throw new SystemError("Aval.SetProto can only be applied to an empty nested array");
            AvalValues[0] = PrimType(proto);
            return Categorize() != DT.Aval;
        }

        /// <summary>
        /// Both flag tables are sized DT._count and indexed by the numeric type code, so they must
        /// change together with the DT enumeration.
        /// </summary>
        private static bool[] Init_isChar()
        {
            bool[] isChar = new bool[(int)DT._count];
            isChar[(int)DT.Zc]     = true;
            isChar[(int)DT.Char]   = true;
            isChar[(int)DT.Ucs]    = true;
            isChar[(int)DT.String] = true;
            return isChar;
        }

        private static bool[] Init_isNum()
        {
            bool[] isNum = new bool[(int)DT._count];
            isNum[(int)DT.Bool]   = true;
            isNum[(int)DT.Int]    = true;
            isNum[(int)DT.Double] = true;
            return isNum;
        }

        /// <summary>
        /// Reports the configured default, not the live MinPoolNelm, which is int.MaxValue while
        /// pooling is disabled.
        /// </summary>
        internal static int GetMinPool() { return DefaultMinPoolNelm; }
        /// <summary>
        /// Values below 1 are rejected. The new value becomes both the live threshold and the
        /// default that SetMemPool restores later.
        /// </summary>
        internal static void SetMinPool(int minpool) // an external call
        { if (minpool < 1) throw new DomainError("");
          MinPoolNelm = DefaultMinPoolNelm = minpool;
        }

        // ── constructors ──────────────────────────────────────────────────────

        private static Aval MakeProtoAval()
        {
            // Starts from a Bool scalar only to get a scalar shape, then changes its type and
            // replaces its storage.
            Aval av = new Aval(false);
            av.Type = DT.Aval;
            av.SetFlag(AvalFlags.HasNested);                // scalar proto is empty string
            av.Values = AvalArray.New(Aval.ProtoString);
            return av.SetShared();
        }

        // ── Internal properties ───────────────────────────────────────────────
        private bool HasFlag(AvalFlags flags) => (Flags & flags) != 0;
        /// <summary>
        /// Small helpers that change Flags without touching Type or Values.
        /// </summary>
        private void SetFlag(AvalFlags on) => Flags |= on;                  // HasFlag, SetFlag, ClearFlag interface
        private void ClearFlag(AvalFlags off) => Flags &= ~off;
        private void SetNeedCat() => SetFlag(AvalFlags.NeedCat);
        private bool NeedCat => HasFlag(AvalFlags.NeedCat);

        /// <summary>
        /// Any flat type counts as simple. A DT.Aval array counts as simple only when Categorize
        /// found every item to be a simple scalar of one compatible kind, which is exactly when
        /// NeedDemote is set.
        /// </summary>
        public bool IsSimple { [MethodImpl(MethodImplOptions.AggressiveInlining)] get
        {   // return true if this array is flat — i.e. not a nested array
            if (Type != DT.Aval)
                return true;
            if (NeedCat)
                Categorize();
            return HasFlag(AvalFlags.NeedDemote);
        } }

        /// <summary>
        /// The exact negation of IsSimple, so a DT.Aval array whose items cannot all demote to one
        /// flat type counts as nosh.
        /// </summary>
        public bool IsNosh => !IsSimple;

        public bool IsNoshish => IsNosh || Type == DT.String && Rank != 0;    // like IsNosh, but counts a non-scalar string array

        /// <summary>
        /// A DT.Aval scalar that encloses a vector is not simple, so it fails this test even though
        /// its rank is 0.
        /// </summary>
        public bool IsSimpleScalar => Rank == 0 && IsSimple;

        /// <summary>
        /// For example, items (1 2)(3 4) are nested, while items 1 (2 3) are mixed and therefore
        /// not nested.
        /// </summary>
        public bool IsNested { [MethodImpl(MethodImplOptions.AggressiveInlining)] get
        {   // return true if this array is a nested array
            if (Type != DT.Aval)
                return false;
            if (NeedCat)
                Categorize();
            // Nested means only nested items: no simple item and not demotable.
            return (Flags & (AvalFlags.NeedDemote | AvalFlags.HasSimple | AvalFlags.HasNested)) == AvalFlags.HasNested;
        } }

        /// <summary>
        /// Aliases kept alongside Desc32, which uses the same tests to choose DT.Ptr or DT.Het.
        /// </summary>
        public bool IsPtr32 => IsNested;

        public bool IsHet32 => HasHet;

        /// <summary>
        /// For example, items 1 and 'a' are scalars that cannot share one flat type, so only
        /// HasSimple is set and the array counts as heterogeneous.
        /// </summary>
        public bool IsHet { [MethodImpl(MethodImplOptions.AggressiveInlining)] get
        {   // return true if this array is a heterogeneous array
            if (Type != DT.Aval)
                return false;
            if (NeedCat)
                Categorize();
            return (Flags & (AvalFlags.NeedDemote | AvalFlags.HasSimple | AvalFlags.HasNested)) == AvalFlags.HasSimple;
        } }

        public bool HasNested { [MethodImpl(MethodImplOptions.AggressiveInlining)] get
        {   // return true if this array contains nested arrays
            if (Type != DT.Aval)
                return false;
            if (NeedCat)
                Categorize();
            // True both for purely nested and for mixed arrays.
            return (Flags & (AvalFlags.NeedDemote | AvalFlags.HasNested)) == AvalFlags.HasNested;
        } }

        public bool HasHet { [MethodImpl(MethodImplOptions.AggressiveInlining)] get
        {   // return true if this array has any simple array values
            if (Type != DT.Aval)
                return false;
            if (NeedCat)
                Categorize();
            // True both for heterogeneous and for mixed arrays.
            return (Flags & (AvalFlags.NeedDemote | AvalFlags.HasSimple)) == AvalFlags.HasSimple;
        } }

        /// <summary>
        /// For example, items 1 (2 3) set both HasSimple and HasNested.
        /// </summary>
        public bool IsMixed { [MethodImpl(MethodImplOptions.AggressiveInlining)] get
        {   // return true if this array is mixed (contains both simple and nested array values)
            if (Type != DT.Aval)
                return false;
            if (NeedCat)
                Categorize();
            return (Flags & (AvalFlags.NeedDemote | AvalFlags.HasSimple | AvalFlags.HasNested)) == (AvalFlags.HasSimple | AvalFlags.HasNested);
        } }

        /// <summary>
        /// Private because callers are expected to use IsSimple; Categorize reads it on each child
        /// to refuse children that are still undemoted.
        /// </summary>
        private bool NeedDemote { [MethodImpl(MethodImplOptions.AggressiveInlining)] get
        {   // return true if array might contain simple item(s) that should be demoted
            if (Type != DT.Aval)
                return false;
            if (NeedCat)
                Categorize();
            return HasFlag(AvalFlags.NeedDemote);
        } }

        /// <summary>
        /// PrimType marks the prototypes it builds with this flag and returns any array already
        /// carrying it unchanged, so a prototype is never rebuilt.
        /// </summary>
        public bool IsTyped => HasFlag(AvalFlags.IsTyped);

        public Aval SetTyped()
        {
            SetFlag(AvalFlags.IsTyped);
            return this;
        }

        /// <summary>
        /// Computes the type the array would have after demotion and caches it as flags; for
        /// example items 1, 2.5, 0 give DT.Double and set NeedDemote, while 1 and 'a' give DT.Aval
        /// with HasSimple.
        /// </summary>
        private DT Categorize()     // compute DT type of array after demoting
        {   // Type==DT.Aval: sets HasNested/HasSimple, or NeedDemote if all items are simple scalars of one kind
            // For a flat array the loop below is skipped: the flat type is returned unchanged and
            // only the category bits are cleared.
            DT type = Type;
            bool hasAval = false;
            bool hasSimple = false;

            if (type == DT.Aval)
            {
                // Reading the items here assumes Values is an AvalArray, which the DT.Aval type
                // guarantees.
                AvalArray v = AvalValues;
                // An empty nested array keeps exactly one item, its prototype, so the loop still
                // sees one element to type it.
                if (Nelm == 0 && v.Length != 1)
                    throw new SystemError("Aval.Categorize called with Nelm == 0 and v.Length != 1");
                // Starting from the first item's type lets each later scalar either widen the
                // running type (Bool to Int to Double, Zc to Char to Ucs) or force DT.Aval.
                type = v[0].Type;  // if all values are type: (i) simple, then result is simple (ii) nested, then result is nested
                for (int i = 0; i < v.Length; i++)
                {
                    Aval av = v[i];
                    // Children must already be demoted; a child still marked NeedDemote would make
                    // this array's category wrong.
                    if (av.NeedDemote)
                        throw new SystemError($"Aval.Categorize encountered an undemoted child element at index={i}");
                    // The flag is recomputed for every item. It turns true only on the item that
                    // first brings simple and nested together.
                    bool mixed = false;                // both simple and nested items seen
                    // Any non-scalar item makes the array nested, whatever the other items are.
                    if (av.Rank > 0)                   // type!=DT.Aval iff all items are simple scalars
                    {
                        type = DT.Aval;
                        hasAval = true;
                        mixed = hasSimple;
                    }
                    else
                    {
                        switch (av.Type)               // discriminate among scalars
                        {
                            case DT.Zc:   hasSimple = true;
                                          if (type != DT.Zc && type != DT.Char && type != DT.Ucs)
                                          {   type = DT.Aval;
                                              mixed = hasAval;
                                          }
                                          break;

                            case DT.Char: hasSimple = true;
                                          if (type == DT.Zc)
                                              type = DT.Char;
                                          else if (type != DT.Char && type != DT.Ucs)
                                          {   type = DT.Aval;
                                              mixed = hasAval;
                                          }
                                          break;

                            case DT.Ucs:  hasSimple = true;
                                          if (type == DT.Zc || type == DT.Char)
                                              type = DT.Ucs;
                                          else if (type != DT.Ucs)
                                          {   type = DT.Aval;
                                              mixed = hasAval;
                                          }
                                          break;

                            case DT.String: hasSimple = true;
                                          if (type != DT.String)
                                          {   type = DT.Aval;
                                              mixed = hasAval;
                                          }
                                          break;

                            case DT.Bool: hasSimple = true;
                                          if (type != DT.Bool && type != DT.Int && type != DT.Double)
                                          {   type = DT.Aval;
                                              mixed = hasAval;
                                          }
                                          break;

                            case DT.Int:  hasSimple = true;
                                          if (type == DT.Bool)
                                              type = DT.Int;
                                          else if (type != DT.Int && type != DT.Double)
                                          {   type = DT.Aval;
                                              mixed = hasAval;
                                          }
                                          break;

                            case DT.Double: hasSimple = true;
                                          if (type == DT.Bool || type == DT.Int)
                                              type = DT.Double;
                                          else if (type != DT.Double)
                                          {   type = DT.Aval;
                                              mixed = hasAval;
                                          }
                                          break;

                            // Error scalars combine only with other Error scalars, so an array
                            // made only of them categorizes as DT.Error.
                            case DT.Error: hasSimple = true;
                                          if (type != DT.Error)
                                          {   type = DT.Aval;
                                              mixed = hasAval;
                                          }
                                          break;

                            // A rank-0 DT.Aval item is an enclosed array, so it counts as nested
                            // even though its rank is 0.
                            case DT.Aval: type = DT.Aval;
                                          hasAval = true;
                                          mixed = hasSimple;
                                          break;

                            default:      throw new DTError($"Aval.Categorize doesn't know how to deal with element Type={av.Type}");
                        }
                    }
                    // Once both simple and nested items are seen the flags cannot change, so the
                    // scan stops early.
                    if (mixed)
                        break;
                }
            }
            // Only the category bits are reset; other flags such as IsShared and IsTyped are kept.
            ClearFlag(AvalFlags.CatFlags);
            // Flags are written only after the scan, so an exception raised mid-scan leaves the
            // previous category bits cleared.
            if (type == DT.Aval)
            {
                if (hasAval) SetFlag(AvalFlags.HasNested);
                if (hasSimple) SetFlag(AvalFlags.HasSimple);
            }
            else
                if (Type == DT.Aval) SetFlag(AvalFlags.NeedDemote);
            return type;
        }

        // ── common functions ──────────────────────────────────────────────────

        public object CloneValues()
        {
            // Flat storage is copied into a pooled array of the same length. Bool copies its
            // packed bytes. Aval delegates to AvalArray.Clone. Other returns the very same object,
            // not a copy.
            try
            {
                switch (Type)
                {
                    case DT.Zc:     return EnPool(ZcValues);
                    case DT.Char:   return EnPool(CharValues);
                    case DT.Ucs:    return EnPool(UcsValues);
                    case DT.String: return EnPool(StringValues);
                    case DT.Bool:   { var bools = BoolArray.New(Nelm); Array.Copy(BoolValues.PackedBytes, bools.PackedBytes, bools.ByteCount); return bools; }
                    case DT.Int:    return EnPool(IntValues);
                    case DT.Double: return EnPool(DoubleValues);
                    case DT.Aval:   return AvalValues.Clone();
                    case DT.Other:  return Values!;
                }
            }
            catch (OutOfMemoryException) { throw new WsFull(""); }
            // Error and None fall through to this throw, so they cannot be cloned.
            throw new DTError("");
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval Clone()
        {
            // Flags are not carried over: the clone is unshared and untyped. For DT.Aval the
            // constructor recomputes the category from the cloned items.
            return new Aval(Type, (int[])Shape.Clone(), CloneValues());
        }

        /// <summary>Item index of the array: reads with Pick, stores with UnPick.</summary>
        public Aval this[int index]
        {
            get => Pick(index);
            set => UnPick(index, value);
        }

        /// <summary>
        /// Flat types build a new scalar on each call, except Bool, which returns the shared
        /// BoolOne or BoolZero. A nested array returns the stored child itself, so the caller must
        /// not mutate it.
        /// </summary>
        public Aval Pick(int index)
        {
            switch (Type)
            {
                case DT.Zc:     return new Aval(ZcValues[index]);
                case DT.Char:   return new Aval(CharValues[index]);
                case DT.Ucs:    return new Aval(UcsValues[index]);
                case DT.String: return new Aval(StringValues[index]);
                case DT.Bool:   return Const(BoolValues[index]);
                case DT.Int:    return new Aval(IntValues[index]);
                case DT.Double: return new Aval(DoubleValues[index]);
                case DT.Aval:   return AvalValues[index];
            }
            throw new DomainError("");
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval PickRef(int index, ref Aval? item)
        {
            // The new item is referenced before the old one is released, so picking the same array
            // again keeps it alive.
            Aval next = Pick(index)?.AddRef()!;
            item?.ReleaseRef();
            return item = next;
        }

        /// <summary>
        /// Each Pick variant accepts its own storage type or a nested array, in which case the
        /// item's Get method converts it and demands a single element.
        /// </summary>
        public byte PickZc(int index)
        {
            switch (Type)
            {
                case DT.Zc:     return ZcValues[index];
                case DT.Aval:   return AvalValues[index].GetZc();
            }
            throw new DomainError("");
        }

        /// <summary>
        /// A flat Ucs array is not accepted here, although its nested items can be, through
        /// GetChar.
        /// </summary>
        public char PickChar(int index)
        {
            switch (Type)
            {
                case DT.Zc:     return Chars.ToChar(ZcValues[index]);
                case DT.Char:   return CharValues[index];
                case DT.Aval:   return AvalValues[index].GetChar();
            }
            throw new DomainError("");
        }

        /// <summary>
        /// Zc and Char widen losslessly to a code point, so all three text storages are accepted.
        /// </summary>
        public uint PickUcs(int index)
        {
            switch (Type)
            {
                case DT.Zc:     return Chars.ToUcs(ZcValues[index]);
                case DT.Char:   return Chars.ToUcs(CharValues[index]);
                case DT.Ucs:    return UcsValues[index];
                case DT.Aval:   return AvalValues[index].GetUcs();
            }
            throw new DomainError("");
        }

        /// <summary>
        /// One character becomes a string of length 1. A Ucs value may become two UTF-16 units
        /// through Chars.UcsToString.
        /// </summary>
        public string PickString(int index)
        {
            switch (Type)
            {
                case DT.Zc:     return new string(Chars.ToChar(ZcValues[index]), 1);
                case DT.Char:   return new string(CharValues[index], 1);
                case DT.Ucs:    return Chars.UcsToString(UcsValues[index]);
                case DT.String: return StringValues[index];
                case DT.Aval:   return AvalValues[index].GetString();
            }
            throw new DomainError("");
        }

        /// <summary>
        /// Numbers other than Bool go through Num.CheckBool, which decides which values count as
        /// boolean.
        /// </summary>
        public bool PickBool(int index)
        {
            switch (Type)
            {
                case DT.Bool:   return BoolValues[index];
                case DT.Int:    return Num.CheckBool(IntValues[index]);
                case DT.Double: return Num.CheckBool(DoubleValues[index]);
                case DT.Aval:   return AvalValues[index].GetBool();
            }
            throw new DomainError("");
        }

        /// <summary>
        /// A Bool bit reads as 0 or 1. A Double goes through Num.CheckInt, which decides whether it
        /// is integral enough.
        /// </summary>
        public int PickInt(int index)
        {
            switch (Type)
            {
                case DT.Bool:   return BoolValues.GetInt(index);
                case DT.Int:    return IntValues[index];
                case DT.Double: return Num.CheckInt(DoubleValues[index]);
                case DT.Aval:   return AvalValues[index].GetInt();
            }
            throw new DomainError("");
        }

        /// <summary>
        /// Only DomainError is rewritten, with the given message; index errors and other exceptions
        /// pass through unchanged.
        /// </summary>
        public int PickInt(int index, string domainErrorSuffix)
        {
            try { return PickInt(index); }
            catch (DomainError)
            { throw new DomainError(domainErrorSuffix); }
        }

        /// <summary>
        /// The Double path uses Num.CheckLong, so whole values beyond the int range can still be
        /// read here.
        /// </summary>
        public long PickLong(int index)
        {
            switch (Type)
            {
                case DT.Bool:   return BoolValues.GetInt(index);
                case DT.Int:    return IntValues[index];
                case DT.Double: return Num.CheckLong(DoubleValues[index]);
                case DT.Aval:   return AvalValues[index].GetLong();
            }
            throw new DomainError("");
        }

        /// <summary>
        /// Bool reads as 0.0 or 1.0 and Int widens exactly, so every numeric storage is accepted.
        /// </summary>
        public double PickDouble(int index)
        {
            switch (Type)
            {
                case DT.Bool:   return BoolValues.GetInt(index);
                case DT.Int:    return IntValues[index];
                case DT.Double: return DoubleValues[index];
                case DT.Aval:   return AvalValues[index].GetDouble();
            }
            throw new DomainError("");
        }

        /// <summary>
        /// Each UnPick wrapper boxes the value as a scalar and goes through UnPick, so the array
        /// widens its type where needed.
        /// </summary>
        public void UnPickZc(int index, byte value)
        {
            UnPick(index, new Aval(value));
        }

        public void UnPickChar(int index, char value)
        {
            UnPick(index, new Aval(value));
        }

        public void UnPickString(int index, string value)
        {
            UnPick(index, new Aval(value));
        }

        public void UnPickChars(int index, string value, bool demote = true)
        {
            UnPick(index, MakeChars(value, demote));
        }

        public void UnPickBool(int index, bool value)
        {
            UnPick(index, Aval.Const(value));
        }

        public void UnPickInt(int index, int value)
        {
            UnPick(index, new Aval(value));
        }

        /// <summary>
        /// The long is stored as a Double scalar, so it goes through UnPick's type join as a
        /// Double.
        /// </summary>
        public void UnPickLong(int index, long value)
        {
            UnPick(index, new Aval((double)value));
        }

        public void UnPickDouble(int index, double value)
        {
            UnPick(index, new Aval(value));
        }

        /// <summary>
        /// Storing into a flat array first widens its type to fit the value, e.g. putting 2.5 into
        /// an Int vector recasts it to Double; a non-scalar value turns the whole array into
        /// DT.Aval.
        /// </summary>
        public void UnPick(int index, Aval value)
        {
            if (Type != DT.Aval)
            {   // implement value modification for simple arrays
                if (value.IsSimpleScalar)
                {
                    // JoinType finds a type that can hold both the current values and the new one.
                    // IpCoerce throws when this array is shared, so a value that needs widening
                    // cannot be stored into a shared array.
                    DTX typeEx = DTX.JoinType(this, value);
                    if (typeEx.Type != Type)
                        IpCoerce(typeEx);
                    // IpCoerce may have turned a flat array into DT.Aval; in that case it falls
                    // through to the nested path below.
                    if (Type != DT.Aval)
                        switch (Type)           // store value in flat array
                        {
                            // The direct setters below rely on the coercion above having made Type
                            // able to hold the value.
                            case DT.Zc:     SetZC(index, value.GetZc()); return;
                            case DT.Char:   SetChar(index, value.GetChar()); return;
                            case DT.Ucs:    SetUcs(index, value.GetUcs()); return;
                            case DT.String: SetString(index, value.GetString()); return;
                            case DT.Bool:   SetBool(index, value.GetBool()); return;
                            case DT.Int:    SetInt(index, value.GetInt()); return;
                            case DT.Double: SetDouble(index, value.GetDouble()); return;
                            default:        throw new DTError($"Aval.UnPick unexpected Type=DT.{Type}");
                        }
                }
                else    // nested item: convert to nested array
                    IpCoerce(new DTX(DT.Aval, AvalFlags.NeedCat));
            }
            // modify nested array directly
            Aval? item = AvalValues[index];
            // The old item's kind is captured before the slot is overwritten, so the category
            // comparison below sees both the old and the new item.
            bool isSimple = item?.IsSimpleScalar == true;
            DT itemType = item?.Type ?? DT.None;
            AvalValues[index] = value;
            bool isSimple2 = value.IsSimpleScalar;
            // The cached category is marked stale only when the replacement could change it: a
            // different scalar type, or a switch between scalar and non-scalar.
            if ( isSimple && isSimple2)
            {  if (itemType != value.Type)
                  SetNeedCat();
            }
            else if (isSimple != isSimple2)
                SetNeedCat();
        }

        /// <summary>
        /// The raw setters do no type check and no category update; the caller must already match
        /// Type, or the typed view returns null and the store throws.
        /// </summary>
        public void SetZC(int index, byte value)
        {
            ZcValues[index] = value;
        }

        public void SetChar(int index, char value)
        {
            CharValues[index] = value;
        }

        public void SetUcs(int index, uint value)
        {
            UcsValues[index] = value;
        }

        public void SetString(int index, string value)
        {
            StringValues[index] = value;
        }

        public void SetBool(int index, bool value)
        {
            BoolValues[index] = value;
        }

        public void SetInt(int index, int value)
        {
            IntValues[index] = value;
        }

        public void SetDouble(int index, double value)
        {
            DoubleValues[index] = value;
        }

        /// <summary>
        /// Unlike the raw setters, this one goes through UnPick, so type widening and category
        /// tracking apply.
        /// </summary>
        public void SetAval(int index, Aval value)
        {
            UnPick(index, value);
        }

        /// <summary>
        /// Only valid for DT.Char storage; otherwise CharValues is null and the loop throws.
        /// </summary>
        public void SetAllChars(char c)
        {
            char[] cv = CharValues;
            for (int i = 0; i < cv.Length; i++)
                cv[i] = c;
        }

        /// <summary>
        /// Changes type in place. The array must not be shared, and DT.Aval arrays can never be
        /// cast here; an unsupported cast raises a domain error.
        /// </summary>
        public void IpCoerce(DTX newType)
        {
            // A request for the same type never fails and never needs an unshared array, because
            // the values stay untouched.
            if (newType.Type == Type)
            {
                if (newType.Flags == CatFlags)
                    return;
                // A same-type request only replaces the category flags and keeps the values.
                Flags = (Flags & ~AvalFlags.CatFlags) | (newType.Flags & AvalFlags.CatFlags);
            }
            else
            {
                // Changing type replaces Values, which other holders could see, so shared arrays
                // are refused first.
                if (IsShared)
                    throw new SystemError("Aval.IpCoerce called on array with IsShared=true");
                else if (Type == DT.Aval || !CanCast(newType.Type))
                    throw new DomainError("");
                // Values are cast before Type is updated, because Cast picks its converter from
                // the current Type.
                Values = Cast(newType.Type);
                // Setting Type after the cast means a throwing converter leaves the array
                // unchanged.
                Type = newType.Type;
                // The category comes from the request, not from a new Categorize, so the caller
                // must supply correct flags.
                CatFlags = newType.Flags;
            }
        }

        /// <summary>
        /// Returns this when type and flags already match and it is unshared, a clone when it is
        /// shared, and otherwise a new array with cast values that shares this Shape array.
        /// </summary>
        public Aval Coerce(DTX newType)
        {
            // For example, an unshared Int array asked for Int with the same flags returns itself,
            // a shared one returns a clone, and a request for Double builds a new Double array.
            Aval av = this;
            bool clone = IsShared;
            bool sameShape = true;

            if (newType.Type != Type)
            {
                clone = true;
                sameShape = false;
            }
            AvalFlags newFlags;
            if (newType.Flags == CatFlags)
                newFlags = Flags;
            else
            {
                clone = true;
                sameShape = false;
                newFlags = (Flags & ~AvalFlags.CatFlags) | (newType.Flags & AvalFlags.CatFlags);
            }
            // Reached only when both the type and the flags already match, so a clone is needed
            // only to give a shared array an unshared copy.
            if (sameShape)
            {   if (clone)
                    av = av.Clone();
                return av;
            }
            else
            {   if (!CanCast(newType.Type))
                    throw new DomainError("");
                // When only the flags differ, Cast is NoCast, so for a flat type the new array is
                // built on this array's own storage.
                return new Aval(newType.Type, Shape, Cast(newType.Type)) { CatFlags = newFlags };
            }
        }

        /// <summary>
        /// Demotes in place to the type found by Categorize. The old storage goes back to the pool
        /// only after the cast copy exists.
        /// </summary>
        public void IpDemote()
        {   // modifies this
            // Categorize returns a flat Type unchanged, so only DT.Aval arrays ever change here;
            // in practice the DT.Aval case is the branch of the switch below that runs.
            DT demotedType = Categorize();
            if (demotedType != Type)
            {
                if (IsShared)
                    throw new SystemError("Aval.IpDemote called on array with IsShared=true");
                if (!CanCast(demotedType))
                    throw new DomainError("");
                // The converted values are built first, through the Pick methods on the old
                // storage, which must still be intact at this point.
                object val = Cast(demotedType);
                switch (Type)
                {
                    case DT.Zc:     Free((byte[])Values!); break;
                    case DT.Char:   Free((char[] )Values!); break;
                    case DT.Ucs:    Free((uint[] )Values!); break;
                    case DT.String: Free((string[] )Values!); break;
                    case DT.Bool:   Free((BoolArray )Values!); break;
                    case DT.Int:    Free((int[] )Values!); break;
                    case DT.Double: Free((double[] )Values!); break;
                    // Freeing the AvalArray releases the child items, but the cast values already
                    // hold copies of them.
                    case DT.Aval:   Free((AvalArray )Values!); break;
                }
                // Shape and Nelm stay as they were: demotion changes only the storage type, e.g. a
                // 2 by 2 nested array of Int scalars becomes a 2 by 2 Int matrix.
                Values = val;
                Type = demotedType;
                // Category flags are only meaningful for DT.Aval; a flat result drops them.
                if (Type != DT.Aval)
                    CatFlags = AvalFlags.None;
            }
        }

        /// <summary>
        /// Returns the same instance when no demotion is possible; otherwise it builds a new flat
        /// array that shares av.Shape.
        /// </summary>
        public static Aval? Demote(Aval? av)
        {   // create a new Aval with the 'simplest' base datatype that will support all items
            // A null argument and any flat array come back as the same reference, so callers
            // cannot rely on receiving a new instance.
            if (av?.Type == DT.Aval)
            {
                DT type = av.Categorize();
                if (type != DT.Aval)
                {   // function will always make new array
                    // Each flat result is filled item by item through the Pick accessors, which
                    // read each scalar child and convert it to the category's type.
                    int nelm = av.Nelm;
                    switch (type)
                    {
                        case DT.Zc:     byte[] zcv = AllocZcs(nelm);
                                        for (int i = 0; i < nelm; ++i)
                                            zcv[i] = av.PickZc(i);
                                        return new Aval(DT.Zc, av.Shape, zcv);

                        // Char and Ucs read each child scalar with Pick and then take its element
                        // 0, unlike the other cases, which go through PickX directly.
                        case DT.Char:   char[] cv = AllocChars(nelm);
                                        for (int i = 0; i < nelm; ++i)
                                        {
                                            Aval avi = av.Pick(i);
                                            cv[i] = avi.PickChar(0);
                                        }
                                        return new Aval(DT.Char, av.Shape, cv);

                        case DT.Ucs:    uint[] uv = AllocUcs(nelm);
                                        for (int i = 0; i < nelm; ++i)
                                        {
                                            Aval avi = av.Pick(i);
                                            uv[i] = avi.PickUcs(0);
                                        }
                                        return new Aval(DT.Ucs, av.Shape, uv);

                        case DT.String: string[] sv = AllocStrings(nelm);
                                        for (int i = 0; i < nelm; ++i)
                                            sv[i] = av.PickString(i);
                                        return new Aval(DT.String, av.Shape, sv);

                        // Bool results are packed bit by bit through BoolCs, which needs FinishRes
                        // to flush the last partial byte.
                        case DT.Bool:   Aval ba = new Aval(DT.Bool, av.Shape);
                                        BoolCs bv = new BoolCs(ba);
                                        for (int i = 0; i < nelm; ++i)
                                            bv.SetNext(av.PickBool(i));
                                        bv.FinishRes();
                                        return ba;

                        case DT.Int:    int[] iv = AllocInts(nelm);
                                        for (int i = 0; i < nelm; ++i)
                                            iv[i] = av.PickInt(i);
                                        return new Aval(DT.Int, av.Shape, iv);

                        case DT.Double: double[] dv = AllocDoubles(nelm);
                                        for (int i = 0; i < nelm; ++i)
                                            dv[i] = av.PickDouble(i);
                                        return new Aval(DT.Double, av.Shape, dv);
                    }
                    // Reached when the category is DT.Error, which has no flat demotion here.
                    throw new DTError($"Aval.Demote doesn't know how to demote Type={type}");
                }
            }
            return av;
        }

        /// <summary>
        /// All or nothing: the first character with no Zc form returns the original array.
        /// Otherwise the new Zc array shares this array's Shape.
        /// </summary>
        public Aval DemoteCharToZc() // convert DT.Char array to DT.Zc if possible
        {
            if (Type != DT.Char)
                return this; // not a character array

            char[] cv = CharValues;
            // The byte buffer comes straight from the GC and not from the pool.
            byte[] zcv = new byte[Nelm];
            for (int i = 0; i < cv.Length; i++)
            {
                if (!Chars.ToZc(cv[i], out zcv[i]))
                    return this; // can't convert a non-ascii character to Zc
            }
            return new Aval(DT.Zc, Shape, zcv);
        }

        public static Aval? DemoteCharToZc(Aval? a)
        {
            return a?.DemoteCharToZc();
        }

        public Aval ConvertToChar()
        {
            if (Type == DT.Char)
                return this;

            // Every Zc byte has a char, so this conversion always succeeds and keeps the shape.
            if (Type == DT.Zc)
            {
                byte[] zcv = ZcValues;
                char[] cs = AllocChars(Nelm);
                for (int i = 0; i < cs.Length; i++)
                    cs[i] = Chars.ToChar(zcv[i]);
                return new Aval(DT.Char, Shape, cs);
            }
            if (Type == DT.String)      // requires rank 0
            {
                if (Rank > 1)
                    throw new RankError("");
                if (Nelm != 1)
                    throw new LengthError("");
                // Only a one-element string array is allowed; a rank 1 of length 1 passes too.
                return new Aval(StringValues[0].ToArray());
            }
            // The result is always a vector, and it can be longer than Nelm, because a code point
            // above 0xFFFF becomes two chars; for example, one emoji code point gives a 2-char
            // vector.
            if (Type == DT.Ucs)         // converts to utf-16
            {
                StringBuilder s = new StringBuilder();
                for (int i = 0; i < Nelm; ++i)
                {
                    // Values that are not valid code points become the replacement character
                    // instead of failing.
                    uint ucs = UcsValues[i];
                    if (ucs <= (uint) (char.MaxValue)) // fits in 16 bits
                        s.Append( (char)ucs );
                    else    // surrogate pair or out of range
                    {
                        try { s.Append(char.ConvertFromUtf32((int)ucs)); }
                        catch { s.Append('�'); }
                    }
                }
                return new Aval(s.ToString().ToCharArray());
            }
            // Numeric and nested arrays have no character form, so they raise a domain error.
            throw new DomainError("");
        }

        public static Aval? ConvertToChar(Aval? a)
        {
            return a?.ConvertToChar();
        }

        public Aval ConvertToZc()
        {
            if (Type == DT.Zc)
                return this;

            if (Type == DT.Char)
            {
                char[] cv = CharValues;
                byte[] bv = AllocZcs(Nelm);
                // Each char goes through Chars.ToZcError, which handles characters that have no Zc
                // byte.
                for (int i = 0; i < cv.Length; i++)
                    bv[i] = Chars.ToZcError(cv[i]);
                return new Aval(DT.Zc, Shape, bv);
            }
            // The result is a vector as long as the string, not a one-element array.
            if (Type == DT.String)      // requires rank 0
            {
                if (Rank > 1)
                    throw new RankError("");
                if (Nelm != 1)
                    throw new LengthError("");
                string s = StringValues[0];
                byte[] bv = AllocZcs(s.Length);
                for (int i = 0; i < s.Length; i++)
                    bv[i] = Chars.ToZcError(s[i]);
                return new Aval(bv);
            }
            if (Type == DT.Ucs)
            {
                // The Ucs values are first turned into chars through ConvertToChar, then each char
                // maps to Zc.
                char[] cv = ConvertToChar().CharValues;
                byte[] bv = AllocZcs(Nelm);
                for (int i = 0; i < bv.Length; i++)
                    bv[i] = Chars.ToZcError(cv[i]);
                return new Aval(DT.Zc, Shape, bv);
            }
            throw new DomainError("");
        }    

        /// <summary>
        /// Looks for a narrower type that holds every value exactly: Int 0/1 to Bool, whole Double
        /// to Int or Bool, Char to Zc, Ucs to Char or Zc. demoted is only set, never cleared.
        /// </summary>
        public Aval DemoteSimple(ref bool demoted)
        {   // returns a demoted copy if possible, otherwise this
            Aval av;
            switch (Type)
            {
                case DT.Int:
                    int[] iv = IntValues;
                    for (int i = 0; i < iv.Length; ++i)
                        if ((uint)iv[i] > 1) return this;  // no demotion
                    demoted = true;
                    // MakeLike shares this array's Shape array with the result.
                    av = this.MakeLike(DT.Bool);
                    BoolArray bv = av.BoolValues;
                    // The new Bool array comes from MakeLike and may not be zeroed, so only the
                    // set bits written here can be relied on if BoolArray.New does not clear.
                    var w = new BoolWriter(bv);
                    for (int i = 0; i < iv.Length; ++i)
                        if (iv[i] == 1) w.Set(i);
                    return av;

                // For example, 1.0 2.0 become an Int vector, 0.0 1.0 become Bool, and 1.5 or NaN
                // leave the array as Double.
                case DT.Double:
                    double[] dv = DoubleValues;
                    bool disBool = true;
                    for (int i = 0; i < dv.Length; ++i)
                    {
                        double dbl = dv[i];
                        if (!double.IsFinite(dbl)) return this;                          // NaN/Inf stay Double
                        // Range check before the cast, since casting an out-of-range double to int
                        // gives an unspecified result.
                        if (dbl < int.MinValue || dbl > int.MaxValue) return this;       // doesn't fit in int
                        int i2 = (int)dbl;
                        if (i2 != dbl) return this;                                      // fractional part → stay Double
                        // The boolean check stops once any value outside 0 and 1 is seen, but the
                        // integral check continues over every value.
                        if (disBool && (uint)i2 > 1) disBool = false;
                    }
                    demoted = true;
                    if (disBool)
                    {
                        av = this.MakeLike(DT.Bool);
                        BoolArray dbv = av.BoolValues;
                        var dw = new BoolWriter(dbv);
                        for (int i = 0; i < dv.Length; ++i)
                            if (dv[i] == 1.0) dw.Set(i);
                        return av;
                    }
                    av = this.MakeLike(DT.Int);
                    int[] iv2 = av.IntValues;
                    for (int i = 0; i < dv.Length; ++i)
                        iv2[i] = (int)dv[i];
                    return av;

                // The array is demoted only if every char has a Zc form; otherwise it stays Char.
                case DT.Char:
                    char[] cv = CharValues;
                    for (int i = 0; i < cv.Length; ++i)
                        if (!Chars.IsZc(cv[i])) return this;
                    demoted = true;
                    av = this.MakeLike(DT.Zc);
                    byte[] zcv = av.ZcValues;
                    for (int i = 0; i < cv.Length; ++i) zcv[i] = Chars.ToZc(cv[i]);
                    return av;

                case DT.Ucs:
                    uint[] ev = UcsValues;
                    bool zcvalid = true;
                    for (int i = 0; i < ev.Length; i++)
                    {   uint ucs = ev[i];
                        // Code points above the 16-bit range or in the surrogate range D800 to
                        // DFFF cannot become a single char.
                        if (ucs > 65535 || ucs >= 0xD800 && ucs <= 0xDFFF) return this;
                        // Code points that fit in a char are also tested for Zc, so the narrowest
                        // of Zc or Char is chosen.
                        if (zcvalid && !Chars.IsZc((char)ucs)) zcvalid = false;
                    }
                    demoted = true;
                    if (zcvalid)
                    {
                        av = this.MakeLike(DT.Zc);
                        byte[] zcv2 = av.ZcValues;
                        for (int i = 0; i < ev.Length; i++) zcv2[i] = Chars.ToZc((char)ev[i]);
                        return av;
                    }
                    else
                    {
                        av = this.MakeLike(DT.Char);
                        char[] ev2 = av.CharValues;
                        for (int i = 0; i < ev.Length; ++i)
                            ev2[i] = (char)ev[i];
                        return av;
                    }
            }
            // Bool, String, Aval and the other types are returned unchanged and leave demoted as
            // it was.
            return this;
        }

        // ── allocation ────────────────────────────────────────────────────────

        [MethodImpl(MethodImplOptions.AggressiveInlining)] public static byte[] AllocZcs(int nelm) => New<byte>(nelm);
        /// <summary>
        /// Every Alloc goes through the pool. Only AllocStrings uses NewInit and can return null
        /// slots; the others may return arrays with leftover contents.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)] public static char[] AllocChars(int nelm) => New<char>(nelm);
        [MethodImpl(MethodImplOptions.AggressiveInlining)] public static uint[] AllocUcs(int nelm) => New<uint>(nelm);
        [MethodImpl(MethodImplOptions.AggressiveInlining)] public static string[] AllocStrings(int nelm) => NewInit<string>(nelm);
        /// <summary>
        /// Bool storage is packed, so it is obtained from BoolArray.New instead of the generic
        /// pool.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)] public static BoolArray AllocBools(int nelm) => BoolArray.New(nelm);
        [MethodImpl(MethodImplOptions.AggressiveInlining)] public static int[] AllocInts(int nelm) => New<int>(nelm);
        [MethodImpl(MethodImplOptions.AggressiveInlining)] public static double[] AllocDoubles(int nelm) => New<double>(nelm);
        /// <summary>
        /// An out-of-memory failure becomes a workspace-full error.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)] public static AvalArray AllocAvals(int nelm)
        { try { return AvalArray.New(nelm); } catch (OutOfMemoryException) { WsFull.Throw(); return null!; } }

        // --

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int CheckNelm(long nelm)
        {
            // Lengths above MaxNelm are limit errors; negative lengths are domain errors.
            if (nelm > MaxNelm)
                LimitError.Throw();
            // Past both checks the value lies between 0 and MaxNelm, so the narrowing cast cannot
            // lose bits.
            if (nelm < 0) DomainError.Throw("");
            return (int)nelm;
        }

        // basic allocation constructors
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(DT type)
        {   // one value of type type
            // A scalar of the type with zeroed contents; a DT.Aval scalar encloses the shared
            // prototype.
            Type = type;
            // Scalars share ScalarShape instead of allocating an empty array each time.
            _Shape = ScalarShape;
            Nelm = 1;
            switch (type)
            {                                                                                   // zeroise memory
                case DT.Zc:    Values = AllocZcs(Nelm); break;
                case DT.Char:  Values = AllocChars(Nelm); break;
                case DT.Ucs:   Values = AllocUcs(Nelm); break;
                case DT.String:  Values = AllocStrings(Nelm); break;
                case DT.Bool:  Values = AllocBools(Nelm); break;
                case DT.Int:   Values = AllocInts(Nelm); break;
                case DT.Double:Values = AllocDoubles(Nelm); break;
                // A DT.Aval scalar encloses the shared prototype and is flagged nested right away,
                // so no Categorize is needed.
                case DT.Aval:  Values = AvalArray.New(ProtoAval); SetFlag(AvalFlags.HasNested); break;
                // Other has no storage. Any other type, such as Error or None, raises DTError
                // below.
                case DT.Other: Values = null; break;
                default:       DTError.Throw(); break;
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(DT type, int nelm)
        {   // 1 dimension of length nelm
            Type = type;
            // A negative count is rejected before the shape array is built from it.
            Nelm = CheckNelm(nelm);
            _Shape = new int[]{nelm};
            
            // Arrays shorter than MinPoolNelm (64 by default) skip the pool and use uninitialised
            // GC memory; in both paths the contents are undefined except for strings and Aval
            // slots.
            if (Nelm < MinPoolNelm)
            {   // small arrays use gc memory allocation
                switch (type)
                {
                    case DT.Zc:     Values = GC.AllocateUninitializedArray<byte>(Nelm); break;
                    case DT.Char:   Values = GC.AllocateUninitializedArray<char>(Nelm); break;
                    case DT.Ucs:    Values = GC.AllocateUninitializedArray<uint>(Nelm); break;
                    case DT.String: Values = new string[Nelm]; break;
                    case DT.Bool:   Values = BoolArray.New(Nelm); break;
                    case DT.Int:    Values = GC.AllocateUninitializedArray<int>(Nelm); break;
                    case DT.Double: Values = GC.AllocateUninitializedArray<double>(Nelm); break;
                    // The slots of a new nested array are empty, so NeedCat makes the first
                    // category query scan the items once the caller has filled them.
                    case DT.Aval:   Values = AllocAvals(Nelm); SetFlag(AvalFlags.NeedCat); break;
                    default:        throw new DTError("");
                }
            }
            else
            {   // pooled allocation
                switch (type)
                {
                    // Large arrays come from the pool, so their contents are whatever the last
                    // owner left, except that strings are cleared when freed.
                    case DT.Zc:     Values = AllocZcs(Nelm); break;
                    case DT.Char:   Values = AllocChars(Nelm); break;
                    case DT.Ucs:    Values = AllocUcs(Nelm); break;
                    case DT.String: Values = AllocStrings(Nelm); break;
                    case DT.Bool:   Values = AllocBools(Nelm); break;
                    case DT.Int:    Values = AllocInts(Nelm); break;
                    case DT.Double: Values = AllocDoubles(Nelm); break;
                    case DT.Aval:   Values = AllocAvals(Nelm); SetFlag(AvalFlags.NeedCat); break;
                    default:        throw new DTError("");
                }
            }
        }

        /// <summary>
        /// Takes ownership of values without copying them, except for AvalArray, which is
        /// rewrapped. Length must equal the product of shape, or be 1 for an empty DT.Aval holding
        /// its prototype.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(DT type, int[] shape, object values)
        {   // explicit type & shape with values
            Type = type;
            // ProdShape checks the shape first, raising a domain error for negatives or a limit
            // error for oversized products, before any storage is looked at.
            Nelm = ProdShape(shape);
            _Shape = shape;

            int l;
            switch (type)
            {
                // Each direct cast throws InvalidCastException when the storage does not match the
                // declared type. The array is adopted without copying.
                case DT.Zc:     byte[] bv = (byte[])values;   l = bv.Length; Values = bv; break;
                case DT.Char:   char[] cv = (char[])values;   l = cv.Length; Values = cv; break;
                case DT.Ucs:    uint[] ev = (uint[]) values;   l = ev.Length; Values = ev; break;
                case DT.String: string[] sv = (string[]) values;  l = sv.Length; Values = sv; break;
                // Bool accepts either packed storage or a plain bool[], which is packed into a new
                // BoolArray.
                case DT.Bool:   BoolArray? bv2 = values as BoolArray;
                                if (bv2 == null)
                                {
                                    if (values is not bool[] bools)
                                        throw new SystemError("Aval(DT.Bool) argument isn't a BoolArray or bool[]");
                                    bv2 = BoolArray.New(bools);
                                }
                                l = bv2.Length; Values = bv2; break;
                case DT.Int:    int[] iv = (int[]) values;     l = iv.Length; Values = iv; break;
                case DT.Double: double[] dv = (double[]) values; l = dv.Length; Values = dv; break;
                case DT.Aval:   AvalArray? avv = values as AvalArray;
                                if (avv != null)
                                {
                                    l = avv.Length;
                                    // An empty nested array must carry exactly one prototype item,
                                    // so Nelm 0 with length 1 is accepted.
                                    if (Nelm != l && (Nelm != 0 || l != 1))
                                        throw new LengthError("");
                                    Values = AvalArray.New(avv.UnsafeValues);
                                    // The category is computed from the items as given. Nothing is
                                    // demoted, so a nested array of Int scalars stays DT.Aval with
                                    // NeedDemote set.
                                    Categorize();          // don't use IpDemote because it adds overhead
                                    return;
                                }
                                else
                                {
                                    // Anything that is neither an AvalArray nor an Aval[] fails
                                    // with InvalidCastException here.
                                    Aval[] vv = (Aval[]) values;
                                    l = vv.Length;
                                    // For example, Nelm 0 with an empty Aval[] is given ProtoAval
                                    // as its placeholder, and Nelm 0 with one item keeps that item
                                    // as the prototype.
                                    if (Nelm == 0)   // empty array holds its prototype
                                    {if (l == 0)
                                         vv = new Aval[]{ProtoAval};
                                     else if (l != 1)
                                        throw new LengthError("");
                                    }
                                Values = AvalArray.New(vv);
                                Categorize();          // don't use IpDemote because it adds overhead
                                }
                                // The length check below compares the caller's array length, so
                                // for Nelm 0 it accepts the one-item prototype array.
                                break;
                default:        throw new DTError("");
            }
            // Reached only by flat types, since the AvalArray branch returns early; the DT.Aval
            // exception here covers the Aval[] branch.
            if (Nelm != l)
                if (!(Nelm == 0 && Type == DT.Aval && ((Array)values).Length == 1))
                    throw new LengthError("");
        }

        /// <summary>
        /// Builds a rows by cols matrix with the same allocation rules as the shape constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(DT type, int rows, int cols) : this(type, new int[] {rows, cols}) {}

        /// <summary>
        /// The caller's shape array is stored by reference, and its product becomes Nelm.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(DT type, int[] shape)
        {   // explicit type & shape
            Type = type;
            Nelm = ProdShape(shape);
            _Shape = shape;

            // The size threshold is read at call time, so when pooling is disabled every size
            // takes this GC path.
            if (Nelm < MinPoolNelm)
            {   // small arrays use gc memory allocation
                switch (type)
                {
                    case DT.Zc:     Values = GC.AllocateUninitializedArray<byte>(Nelm); break;
                    case DT.Char:   Values = GC.AllocateUninitializedArray<char>(Nelm); break;
                    case DT.Ucs:    Values = GC.AllocateUninitializedArray<uint>(Nelm); break;
                    case DT.String: Values = new string[Nelm]; break;
                    case DT.Bool:   Values = BoolArray.New(Nelm); break;
                    case DT.Int:    Values = GC.AllocateUninitializedArray<int>(Nelm); break;
                    case DT.Double: Values = GC.AllocateUninitializedArray<double>(Nelm); break;
                    case DT.Aval:   Values = AllocAvals(Nelm); SetFlag(AvalFlags.NeedCat); break;
                    default:        throw new DTError("");
                }
            }
            else
            {   // pooled allocation
                switch (type)
                {
                    case DT.Zc:     Values = AllocZcs(Nelm); break;
                    case DT.Char:   Values = AllocChars(Nelm); break;
                    case DT.Ucs:    Values = AllocUcs(Nelm); break;
                    case DT.String: Values = AllocStrings(Nelm); break;
                    case DT.Bool:   Values = AllocBools(Nelm); break;
                    case DT.Int:    Values = AllocInts(Nelm); break;
                    case DT.Double: Values = AllocDoubles(Nelm); break;
                    case DT.Aval:   Values = AllocAvals(Nelm); SetFlag(AvalFlags.NeedCat); break;
                    default:        throw new DTError("");
                }
            }
        }

        /// <summary>
        /// Unlike the two constructors above, this one always uses the pool-backed allocators,
        /// whatever the size.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(DTX type, int[] shape)
        {   // explicit DTX type & shape
            Type = type.Type;
            Nelm = ProdShape(shape);
            _Shape = shape;

            switch (Type)
            {
                case DT.Zc:     Values = AllocZcs(Nelm); break;
                case DT.Char:   Values = AllocChars(Nelm); break;
                case DT.Ucs:    Values = AllocUcs(Nelm); break;
                case DT.String: Values = AllocStrings(Nelm); break;
                case DT.Bool:   Values = AllocBools(Nelm); break;
                case DT.Int:    Values = AllocInts(Nelm); break;
                case DT.Double: Values = AllocDoubles(Nelm); break;
                // The caller's DTX flags are taken as the category, so they must describe the
                // items that will be stored.
                case DT.Aval:   Values = AllocAvals(Nelm); SetFlag(type.Flags); break;
                default:        throw new DTError("");
            }
        }

        /// <summary>
        /// For rank &gt; 0 all leading dimensions are 1, e.g. rank 3 with nelm 5 gives shape 1 1 5.
        /// </summary>
        public static Aval Alloc(DT type, int rank, int nelm)
        {
            // The leading axes are all 1 and the last axis holds nelm.
            if (rank > 0)
            {
                int[] shape = new int[rank];
                for (int i = 0; i < rank - 1; ++i)
                    shape[i] = 1;
                shape[rank - 1] = nelm;
                return new Aval(type, shape);
            }
            else
            {
                // A scalar always holds one element, so any other count is a programming error.
                if (nelm != 1)
                    SystemError.Throw("Aval.Alloc called with rank == 0 and nelm != 1");
                return new Aval(type);
            }
        }

        /// <summary>
        /// The result shares this instance's Shape array; writing into that int[] would change both
        /// arrays.
        /// </summary>
        public Aval MakeLike()
        {   // returns an instance of this type & shape with uninstantiated values
            return new Aval(Type, Shape);
        }

        public Aval MakeLike(DT type)
        {   // returns an instance of this shape with type & uninstantiated values
            return new Aval(type, Shape);
        }

        /// <summary>
        /// A null source gives null, so the call can be chained on an optional value.
        /// </summary>
        public static Aval? MakeLike(Aval? av, DT type)
        {   // returns an instance of this shape with type & uninstantiated values
            return av?.MakeLike(type);
        }

        public static Aval MakeEmpty(int[] shape, Aval prototype)
        {   // returns an empty instance with specified shape & prototype
            // A scalar shape keeps the prototype's own type; any other shape builds a nested
            // array, sets the prototype, then demotes it to a flat empty array where possible.
            DT type = shape.Length == 0 ? prototype.Type : DT.Aval;
            // Empty means the shape has a zero somewhere, e.g. 0 or 3 0.
            Aval av = new Aval(type, shape);
            if (av.Nelm != 0)
                throw new SystemError("Aval.MakeEmpty expected empty shape");
            if (type == DT.Aval)
            {
                // SetProto stores the prototype of the given value, e.g. an Int scalar gives a
                // Bool zero.
                av.SetProto(prototype);
                // Demoting turns the empty nested array into a flat empty array whose type follows
                // the prototype, e.g. a blank Zc prototype gives an empty Zc vector.
                av.IpDemote();
            }
            return av;
        }

        /// <summary>
        /// With demote on, the text becomes a Zc vector when every character has a Zc byte and a
        /// Char vector otherwise, e.g. "abc" gives 3 Zc bytes.
        /// </summary>
        public static Aval MakeChars(string s, bool demote = true)
        {   // return Aval containing text
            if (demote)
            {
                // A scratch buffer that is discarded as soon as a character fails to convert.
                byte[] bytes = new byte[s.Length];
                for (int i = 0; i < s.Length; ++i)
                    if (!Chars.ToZc(s[i], out bytes[i]))
                        return new Aval(s.ToCharArray());    // text isn't ascii so return as-is
                return new Aval(bytes);
            }
            return new Aval(s.ToCharArray());
        }

        /// <summary>
        /// Builds a nested vector with one text item per string. It is not demoted afterwards, so
        /// the result stays DT.Aval even when the strings have length 1.
        /// </summary>
        public static Aval MakeChars(string[] s, bool demote = true)
        {   // return vector of strings as Chars
            Aval av = new Aval(DT.Aval, s.Length);
            AvalArray ch = av.AvalValues;
            for (int i = 0; i < s.Length; ++i)
                ch[i] = Aval.MakeChars(s[i], demote);
            return av;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Aval MakeChars(string s, int[] shape, bool demote = true)
        {
            return MakeChars(shape, s, demote);
        }

        /// <summary>
        /// The text is built as a vector first and then reshaped; the Shape setter raises a system
        /// error unless the product equals the text length.
        /// </summary>
        public static Aval MakeChars(int[] shape, string s, bool demote = true)
        {
            Aval av = MakeChars(s, demote);
            av.Shape = shape;   // this could throw
            return av;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Aval MakeChars(string[] strings, int[] shape, bool demote = true)
        {
            return MakeChars(shape, strings, demote);
        }

        public static Aval MakeChars(int[] shape, string[] strings, bool demote = true)
        {   // return string matrix — e.g. characters to print
            // a negative last dimension is replaced by the longest string length
            int n = shape.Length;
            // For example, shape 2 -1 with "ab" and "cde" becomes 2 3 and yields the 6 characters
            // "ab cde".
            int lastIx = n - 1;
            int nCols;
            if (n > 0)
            {
                nCols = shape[lastIx];
                if (nCols < 0)
                {
                    // The caller's shape is cloned before it is changed.
                    shape = (int[])shape.Clone();
                    nCols = 0;
                    foreach (string s in strings)
                        nCols = Math.Max(nCols, s.Length);
                    shape[lastIx] = nCols;
                }
            }
            else
                nCols = 1;

            int nelm = ProdShape(shape);
            // The capacity is a hint only; the length is checked against nelm after the padding.
            StringBuilder sb = new StringBuilder(nelm);

            foreach (string s in strings)
            {
                // Strings longer than the column count are a programming error and are never
                // truncated.
                if (s.Length > nCols)
                    throw new SystemError("Aval.MakeChars s.Length > nCols");
                sb.Append(s.PadRight(nCols));
            }
            Aval av = MakeChars(sb.ToString(), demote);
            // This catches callers whose string count does not match the leading dimensions.
            if (av.Nelm != nelm)
                throw new SystemError("Aval.MakeChars nelm != product of shapes");
            av.Shape = shape;
            return av;
        }

        /// <summary>
        /// The strings are enumerated twice, so the sequence must yield the same strings both
        /// times. For example, "a" and "bcd" give a 2 by 3 matrix "a  bcd".
        /// </summary>
        public static Aval MakeCharMat(IEnumerable<string> strings, bool demote = true)
        {   // create a chars matrix from a collection of strings 
            int nCols = 0;
            int nRows = 0;
            foreach (string s in strings) { nRows++;  nCols = Math.Max(nCols, s.Length); }
            int[] shape = new int[] {nRows, nCols};
            int nelm = ProdShape(shape);
            StringBuilder sb = new StringBuilder(nelm);

            foreach (string s in strings)
                sb.Append(s.PadRight(nCols));

            Aval av = MakeChars(sb.ToString(), demote);
            av.Shape = shape;
            return av;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int ProdShape(int[] shape)
        {
            // For example, 2 3 4 gives 24, 65536 65536 saturates and raises a limit error, and
            // 65536 65536 0 gives 0, because the saturated product times 0 is 0.
            int nelm = 1;
            for (int i = 0; i < shape.Length; ++i)
            {
                int dim = shape[i];
                if (dim < 0)
                    DomainError.Throw("");                    // no negative dimensions
                // On overflow the product saturates to int.MaxValue so the limit error below wins,
                // unless an earlier zero dimension already made the result 0.
                try { nelm = checked(nelm * dim); }
                catch { if (nelm != 0) nelm = Int32.MaxValue; }   // LimitError overrides any other error
            }
            // Raises a limit error for products between MaxNelm and int.MaxValue, and for
            // saturated ones.
            if (nelm > MaxNelm)
                LimitError.Throw();
            return nelm;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void CheckShape(int[] shape, int nelm)
        {
            // A system error, not a user error, because a mismatch here means the caller has
            // broken the Nelm invariant.
            if (nelm != ProdShape(shape))
                SystemError.Throw("Aval.CheckShape nelm != product of shape");
        }
        //--
        // Constructor to unwrap data that might have any type
        internal Aval(Wrapl w, DT type, int[] shape, int nelm)
        {
            // Builds an array whose storage is read straight from a Wrapl stream, with the length
            // announced by the stream.
            Type = type;
            Nelm = ProdShape(shape);
            _Shape = shape;

            // nelm comes from the stream and must agree with the shape, or the reads below would
            // take the wrong number of values.
            if (Nelm != nelm)   // consistency check
                throw new ConversionError("Shape/Nelm mismatch");

            switch (type)
            {
                case DT.Zc:     Values = w.ReadZcValues(nelm); break;
                case DT.Ucs:    Values = w.ReadUcsValues(nelm); break;
                case DT.Bool:   Values = w.ReadBoolValues(nelm); break;
                case DT.Int:    Values = w.ReadIntValues(nelm); break;
                case DT.Double: Values = w.ReadDoubleValues(nelm); break;
                // A nested array temporarily holds int offsets in Values. UnWrap must run before
                // it is used as an Aval, or AvalValues returns null.
                case DT.Aval:   if (nelm > 0)
                                    Values = w.ReadIntValues(nelm);     // If nested, then Values are offsets
                                else  // empty array holds its prototype
                                    Values = w.ReadIntValues(1);        // → UnWrap
                                break;
                // A heterogeneous array is stored here as DT.Aval, so DT.Het never survives
                // construction.
                case DT.Het:    Type = DT.Aval; Values = w.ReadHetValues(nelm); break;      // If Het, then Values are offsets  → UnWrap
                // Char, String, Error and the other types have no Wrapl form here.
                default:        throw new ConversionError("Unsupported data type DT.{0}", type.ToString());
            }
        }

        /// <summary>
        /// Replaces the stream offsets with the child arrays they point to. For flat types it does
        /// nothing.
        /// </summary>
        internal void UnWrap(Wrapl w) // on exit, the values replace Wrapl offsets
        {
            if (Type == DT.Aval) // implies that this array is nested or HET
            {
                // Items are classed by scalarity only; no Categorize runs here.
                AvalArray items = w.OffsetsToAvals((int[])Values!);
                // The category bits are set directly from item ranks. NeedDemote is never set
                // here, so an all-scalar array read this way stays DT.Aval.
                Values = items;
                for (int i = 0; i < items.Length; ++i)
                    if (items[i].IsSimpleScalar)
                        Flags |= AvalFlags.HasSimple;
                    else
                        Flags |= AvalFlags.HasNested;
            }
            Debug.Assert(Type != DT.Het, "Aval.UnWrap called on Type = DT.Het array; should have been changed to DT.Aval");
        }

        /// <summary>
        /// Encloses v: the scalar slot gets v and IpDemote runs. Enclosing the Int scalar 5
        /// therefore yields the Int scalar 5, while enclosing a vector stays a nested scalar.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(Aval v) : this(DT.Aval)           // enclose v
        {  AvalValues[0] = v;
           IpDemote();
        }

        /// <summary>
        /// Each scalar constructor allocates a fresh one-element array outside the pool and shares
        /// ScalarShape.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(byte v)
        {
            Type = DT.Zc;
            Values = new byte[]{v};
            Nelm = 1;
            _Shape = ScalarShape;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(char v)
        {
            Type = DT.Char;
            Values = new char[]{v};
            Nelm = 1;
            _Shape = ScalarShape;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(uint v)
        {
            Type = DT.Ucs;
            Values = new uint[]{v};
            Nelm = 1;
            _Shape = ScalarShape;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(string v)
        {
            Type = DT.String;
            Values = new string[]{v};
            Nelm = 1;
            _Shape = ScalarShape;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(bool v)
        {
            Type = DT.Bool;
            Values = BoolArray.New(v);
            Nelm = 1;
            _Shape = ScalarShape;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(int v)
        {
            Type = DT.Int;
            Values = new int[]{v};
            Nelm = 1;
            _Shape = ScalarShape;
        }

        /// <summary>
        /// Builds a two-element Int vector, a common shape for pairs such as row and column counts.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(int v1, int v2)
        {
            Type = DT.Int;
            Values = new int[]{v1, v2};
            Nelm = 2;
            _Shape = new int[]{Nelm};
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(int v1, int v2, int v3)
        {
            Type = DT.Int;
            Values = new int[]{v1, v2, v3};
            Nelm = 3;
            _Shape = new int[]{Nelm};
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(double v)
        {
            Type = DT.Double;
            Values = new double[]{v};
            Nelm = 1;
            _Shape = ScalarShape;
        }

        /// <summary>
        /// The byte array is adopted, not copied, so the caller must not keep writing to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(byte[] v)
        {
            Type = DT.Zc;
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        /// <summary>
        /// The sequence is copied into a pooled array of exactly its length.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<byte> e)
        {
            Type = DT.Zc;
            byte[] v = EnPool(e);
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        /// <summary>
        /// CheckShape raises a system error when the shape's product differs from the sequence
        /// length.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<byte> e, int[] shape)
        {
            Type = DT.Zc;
            byte[] v = EnPool(e);
            Values = v;
            Nelm = v.Length;
            CheckShape(shape, Nelm);
            _Shape = shape;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(char[] v)
        {
            Type = DT.Char;
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<char> e)
        {
            Type = DT.Char;
            char[] v = EnPool(e);
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<char> e, int[] shape)
        {
            Type = DT.Char;
            char[] v = EnPool(e);
            Values = v;
            Nelm = v.Length;
            CheckShape(shape, Nelm);
            _Shape = shape;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(uint[] v)
        {
            Type = DT.Ucs;
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<uint> e)
        {
            Type = DT.Ucs;
            uint[] v = EnPool(e);
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<uint> e, int[] shape)
        {
            Type = DT.Ucs;
            uint[] v = EnPool(e);
            Values = v;
            Nelm = v.Length;
            CheckShape(shape, Nelm);
            _Shape = shape;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(string[] v)
        {
            Type = DT.String;
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<string> e)
        {
            Type = DT.String;
            string[] v = EnPool(e);
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<string> e, int[] shape)
        {
            Type = DT.String;
            string[] v = EnPool(e);
            Values = v;
            Nelm = v.Length;
            CheckShape(shape, Nelm);
            _Shape = shape;
        }

        /// <summary>
        /// The bools are packed into a new BoolArray, so later changes to v do not affect this
        /// array.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(bool[] v)
        {
            Type = DT.Bool;
            Values = BoolArray.New(v);
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        /// <summary>
        /// The BoolArray is adopted as it is, without copying.
        /// </summary>
        public Aval(BoolArray v)
        {
            Type = DT.Bool;
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[] { Nelm };
        }

        public Aval(IEnumerable<bool> e)
        {
            Type = DT.Bool;
            bool[] v = EnPool(e);
            Values = BoolArray.New(v);
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [OverloadResolutionPriority(1)]     // a collection expression such as [rows, cols] takes this overload, not List<int>
        public Aval(int[] v)
        {
            // The int array is adopted as it is, without copying.
            Type = DT.Int;
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<int> e)
        {
            Type = DT.Int;
            int[] v = EnPool(e);
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        /// <summary>
        /// The list is copied into a pooled array of exactly Count elements.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(List<int> list)
        {
            Type = DT.Int;
            Nelm = CheckNelm(list.Count);
            int[] v = New<int>(Nelm);
            list.CopyTo(v);
            Values = v;
            _Shape = new int[] { Nelm };
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<int> e, int[] shape)
        {
            Type = DT.Int;
            int[] v = EnPool(e);
            Values = v;
            Nelm = v.Length;
            CheckShape(shape, Nelm);
            _Shape = shape;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(double[] v)
        {
            Type = DT.Double;
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<double> e)
        {
            Type = DT.Double;
            double[] v = EnPool(e);
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<double> e, int[] shape)
        {
            Type = DT.Double;
            double[] v = EnPool(e);
            Values = v;
            Nelm = v.Length;
            CheckShape(shape, Nelm);
            _Shape = shape;
        }

        /// <summary>
        /// The items are wrapped and demoted. For example, items 1 and 2.5 yield the Double vector
        /// 1 2.5, while 1 and 'a' stay heterogeneous. An empty v is not accepted, because
        /// Categorize requires an empty nested array to hold exactly one prototype item.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(Aval[] v)
        {
            Type = DT.Aval;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
            Values = AvalArray.New(v);
            IpDemote();
        }

        /// <summary>
        /// The sequence is materialized through ToArray, which retries once after purging the pool
        /// on out-of-memory.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<Aval> e)
        {
            Type = DT.Aval;
            AvalArray v = AvalArray.New(ToArray(e));
            Values = v;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
            IpDemote();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(IEnumerable<Aval> e, int[] shape)
        {
            Type = DT.Aval;
            AvalArray v = AvalArray.New(ToArray(e));
            Values = v;
            Nelm = v.Length;
            CheckShape(shape, Nelm);
            _Shape = shape;
            IpDemote();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(AvalArray v)
        {
            Type = DT.Aval;
            Nelm = CheckNelm(v.Length);
            _Shape = new int[]{Nelm};
            // The input AvalArray is cloned, so the caller keeps its own.
            Values = v.Clone();     // this constructor doesn't mark the input array as shared
            IpDemote();
        }

        /// <summary>
        /// Builds a pair or a triple through the Aval[] constructor, so two Int scalars give the
        /// Int vector a b.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(Aval a, Aval b) : this(new Aval[] {a, b}) {}

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(Aval a, Aval b, Aval c) : this(new Aval[] {a, b, c}) {}

        /// <summary>
        /// Builds the pair a b with an Int scalar first; it demotes only when b is a simple scalar
        /// too.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(int a, Aval b) : this(new Aval(a), b) {}      // the pair a b

        /// <summary>
        /// An Error scalar stores its code in int storage. Pick, Cast and Categorize treat DT.Error
        /// separately from Int.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(E errorNo)
        {
            Type = DT.Error;
            _Shape = ScalarShape;
            Nelm = 1;
            Values = new int[]{(int)errorNo};
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval(AplError e) : this(e.ErrNo) {}

        // ── IsError ───────────────────────────────────────────────────────────
        public bool IsError => Type == DT.Error;

        /// <summary>
        /// The error number is stored as the single int value of a DT.Error scalar.
        /// </summary>
        public E ErrNo { get {
            if (IsError)
                return (E)((int[]) Values!)[0];
            else return E.NOERROR;
        } }

        // ── SplitShape ────────────────────────────────────────────────────────

        public int[] SplitShape(int axis)
        {
            // Returns a new shape array; the stored Shape is not changed.
            return SplitShape(Shape, axis);
        }

        public static int[] SplitShape(int[] shape, int axis)
        {
            int size = shape.Length;
            // For example, shape 2 3 4 with axis 1 gives 2 4, and with axis -1 gives 2 3.
            if (axis < 0)
            {
                // A negative axis counts from the end, e.g. -1 on rank 3 means axis 2.
                axis = size + axis;
                if (axis < 0)
                    throw new AxisError("");
            }
            else if (axis >= size)
                throw new AxisError("");

            // A scalar shape has no axis to remove, so every axis is rejected above.
            int[] subShape = new int[size - 1];
            for (int i = 0, j = 0; i < size; ++i)
                if (i != axis)
                    subShape[j++] = shape[i];
            return subShape;
        }

        // ── typed values ──────────────────────────────────────────────────────

        [XmlIgnore]
        public byte[] ZcValues { get { return (Values as byte[])!; } set { Values = value; } }

        /// <summary>
        /// Each typed view uses an as-cast, so reading the wrong view yields null and fails at the
        /// first element access.
        /// </summary>
        [XmlIgnore]
        public char[] CharValues { get { return (Values as char[])!; } set { Values = value; } }

        [XmlIgnore]
        public uint[] UcsValues { get { return (Values as uint[])!; } set { Values = value; } }

        [XmlIgnore]
        public string[] StringValues { get { return (Values as string[])!; } set { Values = value; } }

        [XmlIgnore]
        public BoolArray BoolValues { get { return (Values as BoolArray)!; } set { Values = value; } }

        [XmlIgnore]
        public int[] IntValues { get { return (Values as int[])!; } set { Values = value; } }

        [XmlIgnore]
        public double[] DoubleValues { get { return (Values as double[])!; } set { Values = value; } }

        [XmlIgnore]
        public AvalArray AvalValues { get { return (Values as AvalArray)!; } set { Values = value; } }

        /// <summary>
        /// When the type matches, the live storage comes back without a copy; otherwise a newly
        /// cast array is returned. The caller cannot assume it owns the result.
        /// </summary>
        public byte[] AsZc()
        {
            if (Type == DT.Zc)
                return ZcValues;
            return (byte[])Cast(DT.Zc);
        }

        /// <summary>
        /// Zc and Ucs are converted through Chars; every other type goes through the cast table.
        /// </summary>
        public char[] AsChar()
        {
            if (Type == DT.Char)
                return CharValues;
            if (Type == DT.Zc)
                return Chars.ToChar(ZcValues);
            if (Type == DT.Ucs)
                return Chars.UcsToChar(UcsValues);
            return (char[])Cast(DT.Char);
        }

        /// <summary>
        /// Only Bool returns live storage; other types go through Cast, which raises a domain error
        /// for text that is not empty.
        /// </summary>
        public BoolArray AsBool()
        {
            if (Type == DT.Bool)
                return BoolValues;
            return (BoolArray)Cast(DT.Bool);
        }

        public int[] AsInt()
        {
            if (Type == DT.Int)
                return IntValues;
            return (int[])Cast(DT.Int);
        }

        public double[] AsDouble()
        {
            if (Type == DT.Double)
                return DoubleValues;
            return (double[])Cast(DT.Double);
        }

        /// <summary>
        /// Always returns a new array, so the caller may modify it freely.
        /// </summary>
        public double[] AsDoubleClone()
        {
            if (Type == DT.Double)
                return (double[])DoubleValues.Clone();
            return (double[])Cast(DT.Double);
        }

        public byte GetZc()
        {
            // Any rank is allowed as long as there is one element, so a 1 by 1 matrix passes.
            if (Nelm != 1)
                throw new LengthError("");
            if (Type == DT.Zc)
                return ZcValues[0];
            throw new DomainError("");
        }

        public char GetChar()
        {
            if (Nelm != 1)
                throw new LengthError("");
            switch (Type)
            {
                case DT.Zc:     return Chars.ToChar(ZcValues[0]);
                case DT.Char:   return CharValues[0];
                // Ucs narrows through Chars.UcsToChar, which decides what happens to code points
                // above 0xFFFF.
                case DT.Ucs:    return Chars.UcsToChar(UcsValues[0]);
            }
            throw new DomainError("");
        }

        public uint GetUcs()
        {
            if (Nelm != 1)
                throw new LengthError("");
            switch (Type)
            {
                case DT.Zc:     return Chars.ToUcs(ZcValues[0]);
                case DT.Char:   return Chars.ToUcs(CharValues[0]);
                case DT.Ucs:    return UcsValues[0];
            }
            throw new DomainError("");
        }

        /// <summary>
        /// A text vector becomes one string and a String array must hold exactly one element. Out
        /// of memory surfaces as a limit error.
        /// </summary>
        public string GetString()
        {
            try
            {
                switch (Type)
                {
                    case DT.String:
                        if (Rank > 1)
                            throw new RankError("");
                        if (Nelm != 1)
                            throw new LengthError("");
                        return StringValues[0];
                    case DT.Zc:
                    case DT.Char:
                        if (Rank > 1)
                            throw new RankError("");
                        return new string(AsChar());
                    case DT.Ucs:
                        if (Rank > 1)
                            throw new RankError("");
                        return Chars.UcsToString(UcsValues);
                    default:
                        throw new DomainError("");
                }
            }
            catch (OutOfMemoryException) { throw new LimitError(""); }
        }

        public Chars GetChars(bool allowOneRowMat = false, bool clone = false)
        {
            // Accepts a vector or a scalar; with allowOneRowMat it also accepts a matrix that has
            // exactly one row.
            void CheckRank()
            {   // vectors, or a one-row matrix if allowed
                if (Rank > 1)
                {
                    if (!allowOneRowMat || Rank > 2)
                        throw new RankError("");
                    if (Shape[0] != 1)
                        throw new LengthError("");
                }
            }

            switch (Type)
            {
                case DT.String:
                    CheckRank();
                    if (Nelm != 1)
                        throw new LengthError("");
                    // The (0, -1) arguments are forwarded to the Chars constructor for string
                    // input.
                    return new Chars(StringValues[0], 0, -1);
                case DT.Char:
                    CheckRank();
                    // clone is passed through, so without it the Chars value may share this
                    // array's storage.
                    return new Chars(CharValues, clone);
                case DT.Zc:
                    CheckRank();
                    return new Chars(ZcValues, clone);
                case DT.Ucs:
                    CheckRank();
                    return new Chars(Chars.UcsToString(UcsValues), 0, -1);
            }
            throw new DomainError("");
        }

        /// <summary>
        /// Applies the same acceptance rules as IsChars but raises the matching rank, length or
        /// domain error.
        /// </summary>
        public void CheckChars()
        {
            switch (Type)
            {
                case DT.Zc:
                case DT.Char:
                case DT.Ucs:
                    if (Rank > 1)
                        throw new RankError("");
                    return;
                case DT.String:
                    if (Rank > 1)
                        throw new RankError("");
                    if (Nelm != 1)
                        throw new LengthError("");
                    return;
            }
            throw new DomainError("");
        }

        public bool IsChars()
        {
            switch (Type)
            {
                case DT.Zc:
                case DT.Char:
                case DT.Ucs:    return Rank <= 1;
                // A String array counts only when it holds a single string.
                case DT.String: return Rank <= 1 && Nelm == 1;
            }
            return false;
        }

        /// <summary>
        /// The scalar getters delegate to Num, which applies its own rules for length and type.
        /// </summary>
        public int GetInt() => Num.getis(this);

        public long GetLong() => Num.getls(this);

        public double GetDouble() => Num.getds(this);

        public bool GetBool() => Num.getbs(this);

        public static bool IsSameShape(Aval a, Aval b)
        {
            // Compares rank first and then each dimension; arrays that share a shape array are
            // equal without a special case.
            int rank = a.Rank;
            if (rank != b.Rank)
                return false;
            int[] sa = a.Shape;
            int[] sb = b.Shape;
            for (int i = 0; i < rank; i++)
                if (sa[i] != sb[i])
                    return false;
            return true;
        }

        public static bool IsSameShape(int[] a, int[] b)
        {
            if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
                if (a[i] != b[i])
                    return false;
            return true;
        }

        /// <summary>
        /// These lookups index the tables built by Init_isChar and Init_isNum, so an out-of-range
        /// type code would throw.
        /// </summary>
        public static bool IsNum(DT dt) => _isNum[(int)dt];

        public bool IsNum() => _isNum[(int)Type];

        public static bool IsNum(Aval? av) => av != null && _isNum[(int)av.Type];

        public static bool IsChar(DT dt) => _isChar[(int)dt];

        public bool IsChar() => _isChar[(int)Type];

        public static bool IsChar(Aval? av) => av != null && _isChar[(int)av.Type];

        public static bool IsCharOrZc(Aval av) => av.IsCharOrZc();

        public bool IsCharOrZc() => Type == DT.Zc || Type == DT.Char;

        /// <summary>
        /// True for a one-element scalar or vector; a 1 by 1 matrix is excluded.
        /// </summary>
        public bool IsSingleton => Nelm == 1 && Rank <= 1;

        public bool IsConditionTrue()
        {
            // Num.ftchis yields 1 or 0 for a valid condition; any other result is a domain error.
            switch (Num.ftchis(this))
            {
                case 1: return true;
                case 0: return false;
            }
            throw new DomainError("");
        }

        // ── display ───────────────────────────────────────────────────────────

        public static string ToString(Aval? av)
        {
            return ToString(av, DefaultToStringLength);
        }

        public static string ToString(Aval? av, int maxLength)
        {
            // A null value prints as the word null.
            return av != null ? av.ToString(maxLength) : "null";
        }

        public override string ToString()
        {
            return ToString(DefaultToStringLength);
        }

        public string ToString(int maxLength)
        {
            StringBuilder sb = new StringBuilder();
            ToString(sb, maxLength);
            return sb.ToString();
        }

        private static void AppendQuotedChar(StringBuilder sb, char c)
        {   // doubles quotes; shows control characters as control pictures
            // A control character is shifted by 0x2400 into the Unicode Control Pictures block,
            // e.g. tab (9) becomes U+2409.
            if (c == '"')
                sb.Append("\"\"");
            else if (c >= ' ')
                sb.Append(c);
            else
                sb.Append((char)(c + 0x2400));
        }

        private static void AppendStringChars(StringBuilder sb, string s, int maxLength)
        {   // escapes the closing guillemet; shows control characters as control pictures
            // Stops copying once the builder reaches maxLength, so long strings are cut without a
            // marker; the caller adds the ellipsis.
            for (int i = 0; i < s.Length && sb.Length < maxLength; i++)
            {
                char c = s[i];
                if (c == '»')
                    sb.Append("\\»");
                else if (c >= ' ')
                    sb.Append(c);
                else
                    sb.Append((char)(c + 0x2400));
            }
        }

        public void ToString(StringBuilder sb, int maxLength)
        {
            // For example, an Int vector 1 2 3 prints as "Int 3 ⍴ 1 2 3", and the Zc text ab as
            // `Zc 2 ⍴ "ab"`.
            sb.Append(Type);
            int nelm = Nelm;
            int rank = Rank;
            int[] shape = Shape;
            if (rank > 0)
            {
                for (int i = 0; i < rank; i++)
                {
                    sb.Append(' ');
                    sb.Append(shape[i]);
                }
                sb.Append(' ');
                sb.Append('⍴');
                // An empty or one-element nested array with rank above 0 gets the enclose mark,
                // since its items alone would not show the nesting.
                if (nelm <= 1 && IsNested)
                {
                    sb.Append(' ');
                    sb.Append('⊂');
                }
            }
            else if (IsNested)
            {
                sb.Append(' ');
                sb.Append('⊂');
            }
            // An empty array shows its fill: 0 for numbers, «» for strings, nothing for text, and
            // the printed prototype for anything else.
            if (nelm == 0)
            {
                if (IsNum())
                    sb.Append(" 0");
                else if (Type == DT.String)
                    sb.Append(" «»");
                else if (!IsChar())
                {
                    sb.Append(" ");
                    GetProto().ToString(sb, maxLength);
                }
            }
            bool isChar = IsChar();
            // Only the Zc, Char and Ucs types are wrapped in double quotes; strings use guillemets
            // per item.
            bool quoted = isChar && Type != DT.String;
            if (quoted)
                sb.Append(" \"");
            bool cut = false;
            int ix = 0;
            // The limit applies to the whole builder, including text the caller appended before
            // this call.
            for (; ix < nelm && sb.Length < maxLength; ix++)
            {
                switch (Type)
                {
                    case DT.Zc:     AppendQuotedChar(sb, Chars.ToChar(ZcValues[ix])); break;
                    case DT.Char:   AppendQuotedChar(sb, CharValues[ix]); break;
                    case DT.Ucs:
                        uint ucs = UcsValues[ix];
                        if (ucs == '"')
                            sb.Append("\"\"");
                        else if (ucs >= ' ')
                        {
                            // A character from outside the 16-bit range that would cross maxLength
                            // is taken back whole and replaced by an ellipsis, instead of
                            // splitting a surrogate pair.
                            int len = sb.Length;
                            sb.Append(char.ConvertFromUtf32((int)ucs));
                            if (sb.Length > maxLength)
                            {
                                sb.Length = len;
                                sb.Append('…');
                                cut = true;
                            }
                        }
                        else
                            sb.Append((char)(ucs + 0x2400));
                        break;
                    case DT.String:
                        sb.Append(' ');
                        sb.Append('«');
                        AppendStringChars(sb, StringValues[ix], maxLength);
                        sb.Append('»');
                        break;
                    case DT.Bool:   sb.Append(" " + (BoolValues[ix] ? "1" : "0")); break;
                    case DT.Int:    sb.Append(" " + IntValues[ix].ToString()); break;
                    case DT.Double: sb.Append(" " + DoubleValues[ix].ToString()); break;
                    case DT.Aval:
                        sb.Append(" (");
                        // Nested items recurse with the same maxLength, which is measured against
                        // the whole builder.
                        Aval? item = Pick(ix);
                        if (item != null)
                            item.ToString(sb, maxLength);
                        else
                            sb.Append("null");
                        sb.Append(")");
                        break;
                    default:
                        // Types with no printer here print one ellipsis and end the loop.
                        sb.Append(" …");
                        ix = Nelm;
                        break;
                }
                if (cut)
                    break;
            }
            // When a Ucs character was already cut, the ellipsis is in place and nothing is added.
            if (!cut)
            {
                if (sb.Length > maxLength)
                {
                    // Output is cut to maxLength with the ellipsis as the last character.
                    sb.Length = maxLength - 1;
                    sb.Append('…');
                }
                else if (ix < Nelm)
                    sb.Append('…');
            }
            // The replace works on the whole builder, so minus signs in text appended earlier by
            // callers also become high minus signs.
            if (quoted)
                sb.Append('"');
            else if (!isChar)
                sb.Replace('-', '¯');
        }

        public string GridString()
        {
            return GridString(DefaultToStringLength, true);
        }

        public string GridString(int maxLength, bool inclDataTypeText = true)
        {
            StringBuilder sb = new StringBuilder();
            GridString(sb, maxLength, inclDataTypeText);
            return sb.ToString();
        }

        /// <summary>
        /// Uses the same layout as ToString, except that the shape comes first and the type names
        /// are spelled out, such as CharA or Float. An enclosed scalar prints its item without
        /// parentheses.
        /// </summary>
        public void GridString(StringBuilder sb, int maxLength, bool inclDataTypeText = true)
        {
            int nelm = Nelm;
            int rank = Rank;
            int[] shape = Shape;
            bool enclosed = false;
            if (rank > 0)
            {
                for (int i = 0; i < rank; i++)
                {
                    sb.Append(shape[i]);
                    sb.Append(' ');
                }
                sb.Append('⍴');
                sb.Append(' ');
                if (nelm <= 1 && IsNested)
                {
                    sb.Append('⊂');
                    sb.Append(' ');
                }
            }
            else if (IsNested)
            {
                sb.Append('⊂');
                sb.Append(' ');
                // Marks the enclosed scalar so that its single item prints without parentheses.
                enclosed = true;
            }
            if (inclDataTypeText)
            {
                switch (Type)
                {
                    case DT.Zc:     sb.Append("CharA"); break;
                    case DT.Char:   sb.Append("Char"); break;
                    case DT.Ucs:    sb.Append("CharU"); break;
                    case DT.String: sb.Append("String"); break;
                    case DT.Bool:   sb.Append("Bool"); break;
                    case DT.Int:    sb.Append("Int"); break;
                    case DT.Double: sb.Append("Float"); break;
                    case DT.Aval:
                        // HasHet is also true for mixed arrays, so they print as Het, not Nested.
                        if (HasHet)
                            sb.Append("Het");
                        else if (!enclosed)
                            sb.Append("Nested");
                        break;
                    default:        sb.Append(Type); break;
                }
            }
            if (nelm == 0)
            {
                if (IsNum())
                    sb.Append(" 0");
                else if (Type == DT.String)
                    sb.Append(" «»");
                else if (!IsChar())
                {
                    sb.Append(" ");
                    GetProto().GridString(sb, maxLength, inclDataTypeText);
                }
            }
            bool isChar = IsChar();
            bool quoted = isChar && Type != DT.String;
            if (quoted)
                sb.Append(" \"");
            bool cut = false;
            int ix = 0;
            for (; ix < nelm && sb.Length < maxLength; ix++)
            {
                switch (Type)
                {
                    case DT.Zc:     AppendQuotedChar(sb, Chars.ToChar(ZcValues[ix])); break;
                    case DT.Char:   AppendQuotedChar(sb, CharValues[ix]); break;
                    case DT.Ucs:
                        uint ucs = UcsValues[ix];
                        if (ucs == '"')
                            sb.Append("\"\"");
                        else if (ucs >= ' ')
                        {
                            int len = sb.Length;
                            sb.Append(Chars.UcsToString(ucs));
                            if (sb.Length > maxLength)
                            {
                                sb.Length = len;
                                sb.Append('…');
                                cut = true;
                            }
                        }
                        else
                            sb.Append((char)(ucs + 0x2400));
                        break;
                    case DT.String:
                        sb.Append(' ');
                        sb.Append('«');
                        AppendStringChars(sb, StringValues[ix], maxLength);
                        sb.Append('»');
                        break;
                    case DT.Bool:   sb.Append(" " + (BoolValues[ix] ? "1" : "0")); break;
                    case DT.Int:    sb.Append(" " + IntValues[ix].ToString()); break;
                    // The plus sign is removed from exponents, e.g. 1E+20 prints as 1E20.
                    case DT.Double: sb.Append(" " + DoubleValues[ix].ToString().Replace("+", string.Empty)); break;
                    case DT.Aval:
                        if (!enclosed) sb.Append("(");
                        Aval? item = Pick(ix);
                        if (item != null)
                            item.GridString(sb, maxLength, inclDataTypeText);
                        else
                            sb.Append("null");
                        if (!enclosed) sb.Append(")");
                        break;
                    default:
                        sb.Append(" …");
                        ix = Nelm;
                        break;
                }
                if (cut)
                    break;
            }
            if (!cut)
            {
                if (sb.Length > maxLength)
                {
                    sb.Length = maxLength - 1;
                    sb.Append('…');
                }
                else if (ix < Nelm)
                    sb.Append('…');
            }
            if (quoted)
                sb.Append('"');
            else if (!isChar)
                sb.Replace('-', '¯');
        }

        // ── prototypes & conversions ──────────────────────────────────────────

        public static Aval PrimType(Aval arg)
        {   // return the prototype of arg
            // Prototype rule: text maps to blanks (Char maps to Zc), numbers to Bool zeros, nested
            // items recursively; an array already marked typed is returned as is.
            if (arg.IsTyped)
                return arg;
            // The prototype keeps the argument's shape, e.g. the Int vector 1 2 gives the Bool
            // vector 0 0, and Char text gives Zc blanks.
            Aval av;
            switch (arg.Type)
            {
                case DT.Zc:
                case DT.Char:
                    av = arg.MakeLike(DT.Zc).SetTyped();
                    byte[] zcv = av.ZcValues;
                    for (int i = 0; i < zcv.Length; i++)
                        zcv[i] = (byte)' ';
                    return av;
                case DT.Ucs:
                    av = arg.MakeLike(DT.Ucs).SetTyped();
                    uint[] uv = av.UcsValues;
                    for (int i = 0; i < uv.Length; i++)
                        uv[i] = ' ';
                    return av;
                case DT.String:
                    av = arg.MakeLike(DT.String).SetTyped();
                    string[] sv = av.StringValues;
                    for (int i = 0; i < sv.Length; i++)
                        sv[i] = string.Empty;
                    return av;
                case DT.Bool:
                case DT.Int:
                case DT.Double:
                    av = arg.MakeLike(DT.Bool).SetTyped();
                    // Numeric prototypes are all-zero Bool arrays; clearing the packed bytes
                    // zeroes every bit at once.
                    av.BoolValues.PackedBytes.AsSpan().Fill(0);
                    return av;
                // Each item is replaced by its own prototype, and Demote then collapses the result
                // when all of those prototypes are simple scalars.
                case DT.Aval:
                    av = arg.MakeLike(DT.Aval).SetTyped();
                    AvalArray items = av.AvalValues;
                    AvalArray argItems = arg.AvalValues;
                    for (int i = 0; i < items.Length; i++)
                        items[i] = PrimType(argItems[i]);
                    return Demote(av)!;
            }
            // Error and Other have no prototype rule.
            throw new NonceError($"Aval.PrimType doesn't know how to make prototype for array type DT.{arg.Type}");
        }

        public Aval DeString()
        {
            return DeString(this);
        }

        public static Aval DeString(Aval right)
        {   // replace strings with character vectors
            Aval av;
            int nelm;
            switch (right.Type)
            {
                // A String scalar becomes a Char vector, and a String array becomes a nested array
                // of the same shape whose items are Char vectors.
                case DT.String:
                    string[] sv = right.StringValues;
                    if (right.Rank == 0)
                        av = new Aval(sv[0].ToArray());
                    else
                    {
                        av = new Aval(DT.Aval, right.Shape);
                        nelm = right.Nelm;
                        for (int i = 0; i < nelm; i++)
                            av.UnPick(i, new Aval(sv[i].ToArray()));
                    }
                    return av;
                // Every item is de-stringed recursively, then the result is demoted in case all
                // items came out as simple scalars.
                case DT.Aval:
                    av = new Aval(DT.Aval, right.Shape);
                    nelm = right.Nelm;
                    for (int i = 0; i < nelm; i++)
                        av.UnPick(i, DeString(right.Pick(i)));
                    return Demote(av)!;
            }
            // Any other type comes back as the same instance.
            return right;
        }

        public bool ContainsZilde
        {
            get
            {
                // True for an empty numeric array at this level or at any depth inside nested
                // items; empty text never counts.
                switch (Type)
                {
                    case DT.Bool:
                    case DT.Int:
                    case DT.Double:
                        return Nelm == 0;
                    case DT.Aval:
                        foreach (Aval item in AvalValues)
                            if (item.ContainsZilde)
                                return true;
                        return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Only the storage length changes; Nelm and Shape are left for the caller to update.
        /// Elements beyond the old length are undefined, except strings, which are null.
        /// </summary>
        internal void Resize(int nelm)
        {
            switch (Type)
            {
                case DT.Zc:
                    byte[] zcv = ZcValues;
                    byte[] zcv2 = New<byte>(nelm);
                    Array.Copy(zcv, zcv2, Math.Min(zcv.Length, nelm));
                    Free(zcv);
                    ZcValues = zcv2;
                    break;
                case DT.Char:
                    char[] cv = CharValues;
                    char[] cv2 = New<char>(nelm);
                    Array.Copy(cv, cv2, Math.Min(cv.Length, nelm));
                    Free(cv);
                    CharValues = cv2;
                    break;
                case DT.Ucs:
                    uint[] uv = UcsValues;
                    uint[] uv2 = New<uint>(nelm);
                    Array.Copy(uv, uv2, Math.Min(uv.Length, nelm));
                    Free(uv);
                    UcsValues = uv2;
                    break;
                case DT.String:
                    string[] sv = StringValues;
                    string[] sv2 = NewInit<string>(nelm);
                    Array.Copy(sv, sv2, Math.Min(sv.Length, nelm));
                    Free(sv);
                    StringValues = sv2;
                    break;
                case DT.Bool:
                    BoolValues.Resize(nelm);
                    break;
                case DT.Int:
                    int[] iv = IntValues;
                    int[] iv2 = New<int>(nelm);
                    Array.Copy(iv, iv2, Math.Min(iv.Length, nelm));
                    Free(iv);
                    IntValues = iv2;
                    break;
                case DT.Double:
                    double[] dv = DoubleValues;
                    double[] dv2 = New<double>(nelm);
                    Array.Copy(dv, dv2, Math.Min(dv.Length, nelm));
                    Free(dv);
                    DoubleValues = dv2;
                    break;
                case DT.Aval:
                    AvalValues.Resize(nelm);
                    break;
                default:
                    throw new SystemError($"Aval.Collapse called for unsupported type DT.{Type}");
            }
        }

        /// <summary>
        /// The physical storage length, which can differ from Nelm after Resize or for the
        /// placeholder of an empty nested array.
        /// </summary>
        internal int Length
        {
            get
            {
                switch (Type)
                {
                    case DT.Zc:     return ZcValues.Length;
                    case DT.Char:   return CharValues.Length;
                    case DT.Ucs:    return UcsValues.Length;
                    case DT.String: return StringValues.Length;
                    case DT.Bool:   return BoolValues.Length;
                    case DT.Int:    return IntValues.Length;
                    case DT.Double: return DoubleValues.Length;
                    case DT.Aval:   return AvalValues.Length;
                }
                throw new SystemError($"Aval.Length called for unsupported type DT.{Type}");
            }
        }

        public int HpHash()
        {
            // Compound assignment binds lowest, so each step computes hash + ((hash * 23) ^ x),
            // with int arithmetic wrapping silently.
            int hash = 17;
            // Mixes only rank, broad type class and element count, not the values.
            hash += hash * 23 ^ Rank;
            hash += hash * 23 ^ (IsNum() ? 1 : 0);
            hash += hash * 23 ^ (IsCharOrZc() ? 1 : 0);
            hash += hash * 23 ^ (IsHet ? 1 : 0);
            hash += hash * 23 ^ Nelm;
            return hash;
        }

        // ── .Net interchange ──────────────────────────────────────────────────

        public static object? AvalToNet(Aval? aval, out int errCode, out string errMsg, string[,]? ReplaceString = null, bool transpose = false, bool UseReplStr = false)
        {
            // The error outputs report failure without exceptions: errCode 0 means success and 1
            // means the value has no .NET form.
            errCode = 0;
            errMsg = string.Empty;
            // An empty replacement table is created when none is given, although the conversions
            // here only pass it through to recursive calls.
            if (ReplaceString == null) ReplaceString = new string[0, 2];
            if (aval == null)
                return null;
            // .NET has no equivalent of a rank > 0 array with a zero dimension, so such values are
            // refused with errCode 1.
            if (aval.Rank > 0 && aval.Shape.Any(e => e == 0))
            {
                errCode = 1;
                errMsg = "APL64 data type (with zero shape element) has no representation in .Net";
                return null;
            }
            AvalNetArrayConv conv;
            switch (aval.Rank)
            {
                case 0:
                    switch (aval.Type)
                    {
                        // At rank 0, Bool becomes an int, text a char and Double a double, and an
                        // enclosed value is unwrapped and converted recursively.
                        case DT.Bool:   return aval.GetInt();
                        case DT.Zc:
                        case DT.Char:
                        case DT.Ucs:    return aval.GetChar();
                        case DT.Double: return aval.GetDouble();
                        case DT.Int:    return aval.GetInt();
                        case DT.String: return aval.GetString();
                        case DT.Aval:   return AvalToNet(aval.Pick(0), out errCode, out errMsg, ReplaceString, transpose, UseReplStr);
                    }
                    break;

                case 1:
                    switch (aval.Type)
                    {
                        // For rank 1, flat arrays become one-dimensional .NET arrays. Bool becomes
                        // int[], and every text type becomes char[].
                        case DT.Bool:   return aval.AsInt().Clone();
                        case DT.Zc:
                        case DT.Char:
                        case DT.Ucs:    return aval.AsChar().Clone();
                        case DT.Double: return aval.DoubleValues.Clone();
                        case DT.Int:    return aval.IntValues.Clone();
                        case DT.String: return aval.StringValues.Clone();
                        case DT.Aval:
                            // The converter is used here only for its element count; the items are
                            // read in storage order.
                            conv = new AvalNetArrayConv(aval.Shape, AvalNetArrayConv.IoOpts.zero, AvalNetArrayConv.MajorOrders.row);
                            object?[] items = new object?[conv.shapeProduct];
                            for (int i = 0; i < conv.shapeProduct; i++)
                            {
                                items[i] = AvalToNet(aval.AvalValues[i], out errCode, out errMsg, ReplaceString, transpose, UseReplStr);
                                // The first failing item aborts the whole conversion and returns
                                // null with that item's error.
                                if (errCode != 0) return null;
                            }
                            return items;
                    }
                    break;

                case 2:
                    switch (aval.Type)
                    {
                        // For rank 2, flat arrays become rectangular .NET arrays of the element
                        // type, filled in row-major order.
                        case DT.Bool:   return Fill2dMatFromAval(aval.AsInt(), aval.Shape);
                        case DT.Zc:
                        case DT.Char:
                        case DT.Ucs:    return Fill2dMatFromAval(aval.AsChar(), aval.Shape);
                        case DT.Double: return Fill2dMatFromAval(aval.DoubleValues, aval.Shape);
                        case DT.Int:    return Fill2dMatFromAval(aval.IntValues, aval.Shape);
                        case DT.String: return Fill2dMatFromAval(aval.StringValues, aval.Shape);
                        case DT.Aval:
                            int rows = aval.Shape[0];
                            int cols = aval.Shape[1];
                            object?[,] mat = new object?[rows, cols];
                            for (int r = 0; r < rows; r++)
                                for (int c = 0; c < cols; c++)
                                {
                                    // Row-major index: element (r, c) is at c + r·cols, e.g. 2 by
                                    // 3 gives (1, 2) at index 5.
                                    mat[r, c] = AvalToNet(aval.AvalValues[c + r * cols], out errCode, out errMsg, ReplaceString, transpose, UseReplStr);
                                    if (errCode != 0) return null;
                                }
                            return mat;
                    }
                    break;

                case 3:
                    switch (aval.Type)
                    {
                        case DT.Bool:   return Fill3dMatFromAval(aval.AsInt(), aval.Shape);
                        case DT.Zc:
                        case DT.Char:
                        case DT.Ucs:    return Fill3dMatFromAval(aval.AsChar(), aval.Shape);
                        case DT.Double: return Fill3dMatFromAval(aval.DoubleValues, aval.Shape);
                        case DT.Int:    return Fill3dMatFromAval(aval.IntValues, aval.Shape);
                        case DT.String: return Fill3dMatFromAval(aval.StringValues, aval.Shape);
                        case DT.Aval:
                            int d0 = aval.Shape[0];
                            int d1 = aval.Shape[1];
                            int d2 = aval.Shape[2];
                            // The nested cube is an object[,,], so each element can hold any
                            // converted .NET value.
                            Array cube = Array.CreateInstance(typeof(object), new int[] { d0, d1, d2 });
                            int plane = d1 * d2;
                            for (int i = 0; i < d0; i++)
                                for (int j = 0; j < d1; j++)
                                    for (int k = 0; k < d2; k++)
                                    {
                                        // Row-major index k + j·d2 + i·d1·d2, e.g. shape 2 3 4
                                        // gives (1, 2, 3) at 23.
                                        object? item = AvalToNet(aval.AvalValues[k + j * d2 + i * plane], out errCode, out errMsg, ReplaceString, transpose, UseReplStr);
                                        if (errCode != 0) return null;
                                        cube.SetValue(item, i, j, k);
                                    }
                            return cube;
                    }
                    break;

                default:
                    switch (aval.Type)
                    {
                        // Rank 4 and above go through FillArray, which maps each storage index to
                        // its multi-index.
                        case DT.Bool:   return FillArray(aval.AsInt(), aval.Shape);
                        case DT.Zc:
                        case DT.Char:
                        case DT.Ucs:    return FillArray(aval.AsChar(), aval.Shape);
                        case DT.Double: return FillArray(aval.DoubleValues, aval.Shape);
                        case DT.Int:    return FillArray(aval.IntValues, aval.Shape);
                        case DT.String: return FillArray(aval.StringValues, aval.Shape);
                        case DT.Aval:
                            conv = new AvalNetArrayConv(aval.Shape, AvalNetArrayConv.IoOpts.zero, AvalNetArrayConv.MajorOrders.row);
                            // A rank-N object array of the same shape is filled element by element
                            // through the converter's index mapping.
                            Array arr = Array.CreateInstance(typeof(object), aval.Shape);
                            for (int i = 0; i < conv.shapeProduct; i++)
                            {
                                int[] indices = conv.IndicesFromIndex(i);
                                object? item = AvalToNet(aval.AvalValues[i], out errCode, out errMsg, ReplaceString, transpose, UseReplStr);
                                arr.SetValue(item, indices);
                                if (errCode != 0) return null;
                            }
                            return arr;
                    }
                    break;
            }
            // Error, Other and any type unhandled above end here.
            errCode = 1;
            errMsg = "APL64 data type has no representation in .Net";
            return null;
        }

        public static Aval? NetToAval(object obj, out int errCode, out string errMsg, string[,]? ReplaceString = null, bool transpose = false, bool UseReplStr = false)
        {
            errCode = 0;
            errMsg = string.Empty;
            Aval? av = null;
            if (ReplaceString == null) ReplaceString = new string[0, 2];
            int[] shape;
            AvalNetArrayConv conv;
            int[] indices;

            // Tuples become a nested vector that is then demoted, e.g. (1, 2.5) becomes the Double
            // vector 1 2.5, while (1, "ab") stays heterogeneous.
            if (obj is ITuple tuple)
            {
                shape = new int[] { tuple.Length };
                av = new Aval(DT.Aval, shape);
                for (int i = 0; i < tuple.Length; i++)
                {
                    object? item = tuple[i];
                    // A null .NET item becomes an empty Zc vector.
                    if (item == null)
                        av.AvalValues[i] = MakeEmpty(new int[1], ProtoZc);
                    else
                    {
                        av.AvalValues[i] = NetToAval(item, out errCode, out errMsg, ReplaceString, transpose, UseReplStr)!;
                        if (errCode != 0) return null;
                    }
                }
                av.IpDemote();
                return av;
            }

            switch (obj)
            {
                // Booleans map to the shared BoolOne or BoolZero.
                case bool b:
                    av = Const(b);
                    break;
                case char c:
                    av = new Aval(c);
                    av.IpDemote();
                    break;
                // A decimal is converted to double and may lose precision.
                case decimal m:
                    av = new Aval(Convert.ToDouble(m));
                    av.IpDemote();
                    break;
                case double d:
                    av = new Aval(d);
                    break;
                // A short widens to an Int scalar.
                case short s:
                    av = new Aval((int)s);
                    break;
                case int i:
                    av = new Aval(i);
                    break;
                case string str:
                    av = new Aval(str);
                    break;
                case bool[] bools:
                    av = new Aval(bools);
                    break;
                case char[] chars:
                    av = new Aval(chars);
                    av.IpDemote();
                    break;
                // Each decimal is stored through UnPickDouble, so it goes through the same path as
                // any scalar store.
                case decimal[] decimals:
                    shape = new int[] { decimals.Length };
                    av = new Aval(DT.Double, shape);
                    for (int k = 0; k < shape[0]; k++)
                        av.UnPickDouble(k, Convert.ToDouble(decimals[k]));
                    break;
                case double[] doubles:
                    av = new Aval(doubles);
                    break;
                // Each short is stored through UnPickInt; the array is already Int, so no widening
                // happens.
                case short[] shorts:
                    shape = new int[] { shorts.Length };
                    av = new Aval(DT.Int, shape);
                    for (int k = 0; k < shape[0]; k++)
                        av.UnPickInt(k, shorts[k]);
                    break;
                case int[] ints:
                    av = new Aval(ints);
                    break;
                case string[] strings:
                    av = new Aval(strings);
                    break;
                // Typed matrices are copied in row-major order, with each storage index mapped to
                // its .NET indices.
                case bool[,] boolMat:
                    shape = AvalNetArrayConv.GetShape(boolMat);
                    av = new Aval(DT.Bool, shape);
                    conv = new AvalNetArrayConv(shape, AvalNetArrayConv.IoOpts.zero, AvalNetArrayConv.MajorOrders.row);
                    for (int k = 0; k < conv.shapeProduct; k++)
                    {
                        indices = conv.IndicesFromIndex(k);
                        av.BoolValues[k] = (bool)boolMat.GetValue(indices)!;
                    }
                    break;
                case char[,] charMat:
                    shape = AvalNetArrayConv.GetShape(charMat);
                    av = new Aval(DT.Char, shape);
                    conv = new AvalNetArrayConv(shape, AvalNetArrayConv.IoOpts.zero, AvalNetArrayConv.MajorOrders.row);
                    for (int k = 0; k < conv.shapeProduct; k++)
                    {
                        indices = conv.IndicesFromIndex(k);
                        av.CharValues[k] = (char)charMat.GetValue(indices)!;
                    }
                    av.IpDemote();
                    break;
                case decimal[,] decimalMat:
                    shape = AvalNetArrayConv.GetShape(decimalMat);
                    av = new Aval(DT.Double, shape);
                    conv = new AvalNetArrayConv(shape, AvalNetArrayConv.IoOpts.zero, AvalNetArrayConv.MajorOrders.row);
                    for (int k = 0; k < conv.shapeProduct; k++)
                    {
                        indices = conv.IndicesFromIndex(k);
                        av.DoubleValues[k] = Convert.ToDouble(decimalMat.GetValue(indices));
                    }
                    break;
                case double[,] doubleMat:
                    shape = AvalNetArrayConv.GetShape(doubleMat);
                    av = new Aval(DT.Double, shape);
                    conv = new AvalNetArrayConv(shape, AvalNetArrayConv.IoOpts.zero, AvalNetArrayConv.MajorOrders.row);
                    for (int k = 0; k < conv.shapeProduct; k++)
                    {
                        indices = conv.IndicesFromIndex(k);
                        av.DoubleValues[k] = (double)doubleMat.GetValue(indices)!;
                    }
                    break;
                case short[,] shortMat:
                    shape = AvalNetArrayConv.GetShape(shortMat);
                    av = new Aval(DT.Int, shape);
                    conv = new AvalNetArrayConv(shape, AvalNetArrayConv.IoOpts.zero, AvalNetArrayConv.MajorOrders.row);
                    for (int k = 0; k < conv.shapeProduct; k++)
                    {
                        indices = conv.IndicesFromIndex(k);
                        av.IntValues[k] = (short)shortMat.GetValue(indices)!;
                    }
                    break;
                case int[,] intMat:
                    shape = AvalNetArrayConv.GetShape(intMat);
                    av = new Aval(DT.Int, shape);
                    conv = new AvalNetArrayConv(shape, AvalNetArrayConv.IoOpts.zero, AvalNetArrayConv.MajorOrders.row);
                    for (int k = 0; k < conv.shapeProduct; k++)
                    {
                        indices = conv.IndicesFromIndex(k);
                        av.IntValues[k] = (int)intMat.GetValue(indices)!;
                    }
                    break;
                case string[,] stringMat:
                    shape = AvalNetArrayConv.GetShape(stringMat);
                    av = new Aval(DT.String, shape);
                    conv = new AvalNetArrayConv(shape, AvalNetArrayConv.IoOpts.zero, AvalNetArrayConv.MajorOrders.row);
                    for (int k = 0; k < conv.shapeProduct; k++)
                    {
                        indices = conv.IndicesFromIndex(k);
                        av.StringValues[k] = (string)stringMat.GetValue(indices)!;
                    }
                    break;
                // Any other array, such as object[], long[] or a typed array of rank 3 or more,
                // becomes a nested array whose elements are converted recursively; null elements
                // become empty Zc vectors.
                case Array array:
                    shape = AvalNetArrayConv.GetShape(array);
                    av = new Aval(DT.Aval, shape);
                    conv = new AvalNetArrayConv(shape, AvalNetArrayConv.IoOpts.zero, AvalNetArrayConv.MajorOrders.row);
                    for (int k = 0; k < conv.shapeProduct; k++)
                    {
                        indices = conv.IndicesFromIndex(k);
                        object? item = array.GetValue(indices);
                        if (item == null)
                            av.AvalValues[k] = MakeEmpty(new int[1], ProtoZc);
                        else
                        {
                            av.AvalValues[k] = NetToAval(item, out errCode, out errMsg, ReplaceString, transpose, UseReplStr)!;
                            if (errCode != 0) return null;
                        }
                    }
                    av.IpDemote();
                    break;
                // Scalar types with no mapping, such as long or float, return null with errCode 1.
                default:
                    errCode = 1;
                    errMsg = ".Net data type, " + obj.GetType().ToString() + ", has no representation in APL64";
                    break;
            }
            return av;
        }

        public static DateTime AvalTsToNetDt(Aval? aval, out int errCode, out string errMsg)
        {
            errCode = 0;
            errMsg = string.Empty;
            // Starts from the current time, which is what the caller receives when aval is null.
            DateTime dt = DateTime.Now;
            try
            {
                if (aval != null)
                {
                    // Each failed check overwrites errCode and errMsg, so only the last failure's
                    // message survives.
                    if (aval.Type != DT.Int)
                    {
                        errCode = -1;
                        errMsg = "DOMAIN ERROR: AvalTsToDt:  Aval TS must be Int32 type";
                    }
                    if (aval.Rank != 1)
                    {
                        errCode = -1;
                        errMsg = "RANK ERROR: AvalTsToDt:  Aval TS must have rank = 1";
                    }
                    if (aval.Shape[0] != 7)
                    {
                        errCode = -1;
                        errMsg = "DOMAIN ERROR: AvalTsToDt:  Aval TS must have 7 elements";
                    }
                    // Errors set above do not stop the build; it still runs, and the failures it
                    // throws are caught below. With a null aval the result is the current time.
                    dt = new DateTime(aval.PickInt(0), aval.PickInt(1), aval.PickInt(2), aval.PickInt(3), aval.PickInt(4), aval.PickInt(5), aval.PickInt(6));
                }
            }
            catch (Exception e)
            {
                errCode = -1;
                errMsg = "AvalTsToNetDt failed: " + e.Message;
            }
            return dt;
        }

        /// <summary>
        /// The DateTime is split into seven ints in the same order AvalTsToNetDt reads them back.
        /// </summary>
        public static Aval NetDtToAvalTs(DateTime dt, out int errCode, out string errMsg)
        {
            errCode = 0;
            errMsg = string.Empty;
            try
            {
                // Order is year, month, day, hour, minute, second, millisecond.
                int[] ts = new int[] { dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond };
                return new Aval(ts);
            }
            catch (Exception e)
            {
                errCode = -1;
                errMsg = "NetDtToAvalTs failed: " + e.Message;
                return new Aval(DT.Int, 7);
            }
        }

        public static Array FillArray<T>(T[] src, int[] shape)
        {
            // Builds a .NET array of the given shape and copies the source in row-major order.
            Array array = Array.CreateInstance(typeof(T), shape);
            AvalNetArrayConv conv = new AvalNetArrayConv(shape, AvalNetArrayConv.IoOpts.zero, AvalNetArrayConv.MajorOrders.row);
            for (int i = 0; i < conv.shapeProduct; i++)
            {
                int[] indices = conv.IndicesFromIndex(i);
                array.SetValue(src[i], indices);
            }
            return array;
        }

        public static Array Fill2dMatFromAval<T>(T[] src, int[] shape)
        {
            // Element (r, c) comes from c + r · cols, e.g. 2 by 3 puts (1, 0) at 3.
            Array array = Array.CreateInstance(typeof(T), shape);
            int rows = shape[0];
            int cols = shape[1];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    array.SetValue(src[c + r * cols], r, c);
            return array;
        }

        public static Array Fill3dMatFromAval<T>(T[] src, int[] shape)
        {
            // Element (i, j, k) comes from k + j · d2 + i · d1 · d2.
            Array array = Array.CreateInstance(typeof(T), new int[] { shape[0], shape[1], shape[2] });
            int d0 = shape[0];
            int d1 = shape[1];
            int d2 = shape[2];
            int plane = d1 * d2;
            for (int i = 0; i < d0; i++)
                for (int j = 0; j < d1; j++)
                    for (int k = 0; k < d2; k++)
                    {
                        T value = src[k + j * d2 + i * plane];
                        array.SetValue(value, i, j, k);
                    }
            return array;
        }

        // ── casting ───────────────────────────────────────────────────────────

        public object Cast(DT to)
        {
            // Indexed by [from, to] type; each converter returns new storage, except NoCast, which
            // returns the existing values.
            return casters[(int)Type, (int)to](to, this);
        }

        /// <summary>
        /// Only the domain-error delegate marks a forbidden pair; Error and Other have no
        /// converters apart from NoCast for themselves.
        /// </summary>
        public bool CanCast(DT to)
        {
            // A pair counts as castable when its entry is not the shared domain-error delegate; a
            // text-to-number entry still fails at runtime unless the array is empty.
            return casters[(int)Type, (int)to] != (CastDelegate)DomainErrorCast;
        }

        private static CastDelegate[,] Init_Casters()
        {
            CastDelegate domainError = DomainErrorCast;
            CastDelegate noCast = NoCast;
            // 10 by 10 covers type codes 0 to 9; the same size is assumed by _isChar and _isNum.
            CastDelegate[,] c = new CastDelegate[(int)DT._count, (int)DT._count];
            // The diagonal is NoCast and everything else starts as a domain error; the assignments
            // below open specific pairs.
            for (int from = 0; from < (int)DT._count; from++)
                for (int to = 0; to < (int)DT._count; to++)
                    c[from, to] = to == from ? noCast : domainError;

            // All six numeric conversions exist. The narrowing ones go through Num.CheckBool or
            // Num.CheckInt per element.
            int b = (int)DT.Bool, i = (int)DT.Int, d = (int)DT.Double;
            c[b, i] = CastBI;
            c[b, d] = CastBD;
            c[i, b] = CastIB;
            c[i, d] = CastID;
            c[d, b] = CastDB;
            c[d, i] = CastDI;

            // Among text types only widening is listed: Zc to Char and Ucs, and Char to Ucs. Char
            // to Zc narrows through Chars.ToZc. Ucs and String have no text converters.
            int z = (int)DT.Zc, ch = (int)DT.Char, u = (int)DT.Ucs, s = (int)DT.String;
            c[z, ch] = CastZC;
            c[ch, z] = CastCZ;
            c[z, u] = CastZU;
            c[ch, u] = CastCU;

            // Nested to flat converts item by item through the Pick accessors, so every item must
            // be a single value convertible to the target.
            int a = (int)DT.Aval;
            c[a, z] = CastAZ;
            c[a, ch] = CastAC;
            c[a, u] = CastAU;
            c[a, s] = CastAS;
            c[a, b] = CastAB;
            c[a, i] = CastAI;
            c[a, d] = CastAD;

            // Every flat type converts to nested by wrapping each element as its own scalar item.
            c[z, a] = CastXA;
            c[ch, a] = CastXA;
            c[u, a] = CastXA;
            c[s, a] = CastXA;
            c[b, a] = CastXA;
            c[i, a] = CastXA;
            c[d, a] = CastXA;

            // Text to number is allowed only for empty arrays, so an empty character vector can
            // join numbers.
            c[z, i] = Cast0I;       // empty text arrays may become empty numbers
            c[ch, i] = Cast0I;
            c[u, i] = Cast0I;
            c[s, i] = Cast0I;
            c[z, d] = Cast0D;
            c[ch, d] = Cast0D;
            c[u, d] = Cast0D;
            c[s, d] = Cast0D;
            c[z, b] = Cast0B;
            c[ch, b] = Cast0B;
            c[u, b] = Cast0B;
            c[s, b] = Cast0B;
            return c;
        }

        /// <summary>
        /// Returns the source's own storage, so a same-type cast shares memory with the original.
        /// </summary>
        private static object NoCast(DT dtTo, Aval av) => av.Values!;

        private static object DomainErrorCast(DT dtTo, Aval av) => throw new DomainError("");

        /// <summary>
        /// Unpacks the bits into new int or double arrays of Nelm elements.
        /// </summary>
        private static object CastBI(DT dtTo, Aval av) => av.BoolValues.UnpackAsInt();

        private static object CastBD(DT dtTo, Aval av) => av.BoolValues.UnpackAsDouble();

        /// <summary>
        /// Packs through BoolCs, which writes bits sequentially; FinishRes must follow the last
        /// SetNext to write the final partial byte.
        /// </summary>
        private static object CastIB(DT dtTo, Aval av)
        {
            BoolArray ba = BoolArray.New(av.Nelm);
            BoolCs bc = new BoolCs(ba);
            int[] iv = av.IntValues;
            for (int i = 0; i < av.Nelm; i++)
                bc.SetNext(Num.CheckBool(iv[i]));
            bc.FinishRes();
            return ba;
        }

        /// <summary>
        /// Int to Double is exact for every int.
        /// </summary>
        private static object CastID(DT dtTo, Aval av)
        {
            double[] dv = new double[av.Nelm];
            int[] iv = av.IntValues;
            for (int i = 0; i < av.Nelm; i++)
                dv[i] = iv[i];
            return dv;
        }

        private static object CastDB(DT dtTo, Aval av)
        {
            BoolArray ba = BoolArray.New(av.Nelm);
            BoolCs bc = new BoolCs(ba);
            double[] dv = av.DoubleValues;
            for (int i = 0; i < av.Nelm; i++)
                bc.SetNext(Num.CheckBool(dv[i]));
            bc.FinishRes();
            return ba;
        }

        /// <summary>
        /// Each value goes through Num.CheckInt, which decides whether it is integral and in range.
        /// </summary>
        private static object CastDI(DT dtTo, Aval av)
        {
            int[] iv = new int[av.Nelm];
            double[] dv = av.DoubleValues;
            for (int i = 0; i < av.Nelm; i++)
                iv[i] = Num.CheckInt(dv[i]);
            return iv;
        }

        private static object CastZC(DT dtTo, Aval av)
        {
            char[] cv = new char[av.Nelm];
            byte[] zcv = av.ZcValues;
            for (int i = 0; i < av.Nelm; i++)
                cv[i] = Chars.ToChar(zcv[i]);
            return cv;
        }

        /// <summary>
        /// Each char maps through Chars.ToZc(char), which determines the byte for characters
        /// outside Zc.
        /// </summary>
        private static object CastCZ(DT dtTo, Aval av)
        {
            byte[] zcv = new byte[av.Nelm];
            char[] cv = av.CharValues;
            for (int i = 0; i < av.Nelm; i++)
                zcv[i] = Chars.ToZc(cv[i]);
            return zcv;
        }

        /// <summary>
        /// Allows text to numeric only for empty arrays, e.g. an empty Zc vector becomes an empty
        /// Int vector; any element raises a domain error.
        /// </summary>
        private static object Cast0I(DT dtTo, Aval av)
        {
            if (av.Nelm != 0)
                throw new DomainError("");
            return new int[0];
        }

        private static object Cast0D(DT dtTo, Aval av)
        {
            if (av.Nelm != 0)
                throw new DomainError("");
            return new double[0];
        }

        private static object Cast0B(DT dtTo, Aval av)
        {
            if (av.Nelm != 0)
                throw new DomainError("");
            return BoolArray.New(0);
        }

        /// <summary>
        /// Zc and Char widen to code points through Chars.ToUcs.
        /// </summary>
        private static object CastZU(DT dtTo, Aval av)
        {
            uint[] uv = new uint[av.Nelm];
            byte[] zcv = av.ZcValues;
            for (int i = 0; i < av.Nelm; i++)
                uv[i] = Chars.ToUcs(zcv[i]);
            return uv;
        }

        private static object CastCU(DT dtTo, Aval av)
        {
            uint[] uv = new uint[av.Nelm];
            char[] cv = av.CharValues;
            for (int i = 0; i < av.Nelm; i++)
                uv[i] = Chars.ToUcs(cv[i]);
            return uv;
        }

        /// <summary>
        /// The items are Pick results: new scalars, except that Bool elements become the shared
        /// BoolOne and BoolZero.
        /// </summary>
        private static object CastXA(DT dtTo, Aval av)
        {
            int nelm = av.Nelm;
            AvalArray items = AllocAvals(nelm);
            for (int i = 0; i < nelm; i++)
                items[i] = av.Pick(i);
            return items;
        }

        /// <summary>
        /// Each item is read through the matching Pick method, which for nested storage calls the
        /// item's own Get method.
        /// </summary>
        private static object CastAB(DT dtTo, Aval av)
        {
            BoolArray ba = BoolArray.New(av.Nelm);
            BoolCs bc = new BoolCs(ba);
            for (int i = 0; i < ba.Length; i++)
                bc.SetNext(av.PickBool(i));
            bc.FinishRes();
            return ba;
        }

        private static object CastAI(DT dtTo, Aval av)
        {
            int[] iv = new int[av.Nelm];
            for (int i = 0; i < iv.Length; i++)
                iv[i] = av.PickInt(i);
            return iv;
        }

        private static object CastAD(DT dtTo, Aval av)
        {
            double[] dv = new double[av.Nelm];
            for (int i = 0; i < dv.Length; i++)
                dv[i] = av.PickDouble(i);
            return dv;
        }

        /// <summary>
        /// A text vector item becomes one string here, e.g. items "ab" and "c" give the String
        /// vector «ab» «c».
        /// </summary>
        private static object CastAS(DT dtTo, Aval av)
        {
            string[] sv = new string[av.Nelm];
            for (int i = 0; i < sv.Length; i++)
                sv[i] = av.PickString(i);
            return sv;
        }

        private static object CastAZ(DT dtTo, Aval av)
        {
            byte[] zcv = new byte[av.Nelm];
            for (int i = 0; i < zcv.Length; i++)
                zcv[i] = av.PickZc(i);
            return zcv;
        }

        private static object CastAC(DT dtTo, Aval av)
        {
            char[] cv = new char[av.Nelm];
            for (int i = 0; i < cv.Length; i++)
                cv[i] = av.PickChar(i);
            return cv;
        }

        private static object CastAU(DT dtTo, Aval av)
        {
            uint[] uv = new uint[av.Nelm];
            for (int i = 0; i < uv.Length; i++)
                uv[i] = av.PickUcs(i);
            return uv;
        }

        // ── constants ─────────────────────────────────────────────────────────

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Aval Const(MC mc)
        {
            // Returns the shared table entry without copying; entries that Init_Const never set
            // come back as null.
            return McDir[(int)mc];
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Aval Const(bool value)
        {
            // Returns one of the two shared Bool scalars.
            return value ? BoolOne : BoolZero;
        }

        private static Aval[] Init_Const()
        {
            // Sized by MC.MCNELM; any code not assigned below stays null.
            Aval[] c = new Aval[(int)MC.MCNELM];
            c[(int)MC.MC0RHO0] = new Aval(DT.Bool, 0);
            c[(int)MC.MC0RHOC] = new Aval(DT.Zc, 0);
            // Encloses the empty Bool vector; it stays a nested scalar, since its item has rank 1.
            c[(int)MC.MCE0RHO0] = new Aval(c[(int)MC.MC0RHO0]);
            // new int[2] is the shape 0 0, so these are empty 0 by 0 matrices.
            c[(int)MC.MC00RHO0] = new Aval(DT.Bool, new int[2]);
            c[(int)MC.MC00RHOC] = new Aval(DT.Zc, new int[2]);
            c[(int)MC.MCZERO] = new Aval(false);
            c[(int)MC.MCONE] = new Aval(true);
            c[(int)MC.MCTWO] = new Aval(2);
            c[(int)MC.MCNEGONE] = new Aval(-1);
            c[(int)MC.MCNEGTWO] = new Aval(-2);
            c[(int)MC.MCSPACE] = new Aval((byte)' ');
            // Every byte value from 0 to 255 in ascending order.
            byte[] all = new byte[256];
            for (int i = 0; i < 256; i++)
                all[i] = (byte)i;
            c[(int)MC.MCQAV] = new Aval(all);
            // 13 and 10 are the ASCII carriage return and line feed.
            c[(int)MC.MCQTCNL] = new Aval((byte)13);
            c[(int)MC.MCQTCLF] = new Aval((byte)10);
            c[(int)MC.MCQTCNUL] = new Aval((byte)0);
            c[(int)MC.MCTHROWDM] = new Aval(new byte[] { 149, 84, 72, 82, 79, 87, 32, 149, 68, 77 });
            c[(int)MC.MCSTAR] = new Aval((byte)42);
            c[(int)MC.MCDM] = new Aval(new byte[] { 149, 68, 77 });
            c[(int)MC.MCCRLF] = new Aval(new byte[] { 13, 10 });
            c[(int)MC.MC_NAN] = new Aval(double.NaN);
            // The alphabet constants go through MakeChars with demote, so each becomes Zc when all
            // its characters have Zc bytes.
            c[(int)MC.MC_QA] = MakeChars("ABCDEFGHIJKLMNOPQRSTUVWXYZ", true);
            c[(int)MC.MC_QAL] = MakeChars("abcdefghijklmnopqrstuvwxyz", true);
            c[(int)MC.MC_QD] = MakeChars("0123456789", true);
            c[(int)MC.MC_QL] = MakeChars("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789∆⍙_", true);
            c[(int)MC.MC_WORDREPLA] = MakeChars("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789∆⍙_⎕", true);
            // A 1 by 1 String matrix built through the explicit constructor.
            c[(int)MC.MC_DBNULL] = new Aval(DT.String, new int[] { 1, 1 }, new string[] { "DBNull" });
            c[(int)MC.ACV_4] = new Aval(4);
            // Every built entry is marked shared, so in-place mutators refuse them and ReleaseRef
            // cannot free them.
            for (int i = 0; i < (int)MC.MCNELM; i++)
                c[i]?.SetShared();
            return c;
        }

        public static void ShowConst()
        {
        }

        // ── hashing ───────────────────────────────────────────────────────────

        public void ClearHash()
        {
            // Must be called after any change to Values or Shape, since the cached value is
            // otherwise returned forever.
            _hash = 0;
        }

        public int Hash(uint hashMask)
        {
            // The mask keeps the low bits of the cached hash, e.g. 0xFF yields a value from 0 to
            // 255.
            return (int)(Hash() & hashMask);
        }

        /// <summary>
        /// The hash is computed once and cached. HashFlag sets the top bit, so a cached value is
        /// never 0 and 0 can mean "not computed"; ClearHash must be called after the values change.
        /// </summary>
        private uint Hash()
        {
            // Because HashFlag is always set in a stored hash, a non-zero cache is always a real
            // result.
            uint hash = _hash;
            if (hash != 0)
                return hash;

            int rank = Rank;
            DT type = Type;
            switch (type)
            {
                // Text vectors hash only their characters, so equal text of different kinds hashes
                // alike; other ranks fall through to the shape-based hash.
                case DT.Zc:     if (rank == 1) return _hash = HashFlag | HashCV(ZcValues); break;
                case DT.Char:   if (rank == 1) return _hash = HashFlag | HashCV(CharValues); break;
                case DT.Ucs:    if (rank == 1) return _hash = HashFlag | HashCV(UcsValues); break;
                // A String scalar hashes only its own text, like the text vectors above; String
                // arrays start from the base value 4.
                case DT.String: if (rank == 0) return _hash = HashFlag | HashCV(StringValues[0]);
                                hash = 4;
                                break;
                case DT.Bool:
                case DT.Int:
                case DT.Double: hash = 8; break;
                case DT.Aval:   hash = 16; break;
                default:        throw new SystemError($"Aval.Hash unexpected Type={type}");
            }
            // Rank is capped at 3 and the last dimension adds its low 4 bits, e.g. an Int vector
            // of length 20 gives (8+1)<<4 plus 4 = 148.
            hash += rank < 3 ? (uint)rank : 3;
            // The shift makes room for the low 4 bits of the last dimension.
            hash <<= 4;
            if (rank > 0)
                hash += (uint)(15 & Shape[rank - 1]);
            int n = Nelm;
            // Only the first 8 items take part in item hashing.
            if (n > MAXITEMHASH)
                n = MAXITEMHASH;

            uint itemHash = 0;
            switch (type)
            {
                // Text that is not a vector is hashed over its first 32 values, ignoring any row
                // structure.
                case DT.Zc:     hash ^= HashCV(ZcValues); break;
                case DT.Char:   hash ^= HashCV(CharValues); break;
                case DT.Ucs:    hash ^= HashCV(UcsValues); break;
                case DT.String:
                    string[] sv = StringValues;
                    for (int i = 0; i < n; i++)
                        itemHash ^= HashCV(sv[i]) << i;
                    hash ^= itemHash;
                    break;
                case DT.Bool:
                case DT.Int:
                case DT.Double:
                    // Numeric contents are not hashed; only the count (up to 8) affects the bits,
                    // so equal-shaped numeric arrays collide.
                    for (int i = 0; i < n; i++)
                        itemHash ^= 1u << i;
                    hash ^= itemHash;
                    break;
                case DT.Aval:
                    Aval[] items = AvalValues.UnsafeValues;
                    for (int i = 0; i < n; i++)
                    {
                        Aval item = items[i];
                        // Empty items add nothing, and a number item adds only its position bit,
                        // so nested arrays that differ only in numbers collide.
                        if (item.Nelm > 0)
                        {
                            switch (item.Type)
                            {
                                case DT.Zc:     itemHash ^= HashCV(item.ZcValues) << i; break;
                                case DT.Char:   itemHash ^= HashCV(item.CharValues) << i; break;
                                case DT.Ucs:    itemHash ^= HashCV(item.UcsValues) << i; break;
                                // A String item contributes only its first string.
                                case DT.String: itemHash ^= HashCV(item.StringValues[0]) << i; break;
                                case DT.Bool:
                                case DT.Int:
                                case DT.Double: itemHash ^= 1u << i; break;
                                case DT.Aval:   itemHash ^= 0xAAAAAAAAu << i; break;
                                default:        throw new SystemError($"Aval.Hash unexpected item.Type={item.Type}");
                            }
                        }
                    }
                    hash ^= itemHash;
                    break;
            }
            return _hash = HashFlag | hash;
        }

        private static uint HashCV(byte[] cv)
        {
            // A base-131 polynomial with uint wraparound; for example, chars a b (97, 98) give 97
            // · 131 + 98 = 12805.
            uint hash = 0;
            // Zc text longer than 32 maps through ToChar before hashing, but shorter text hashes
            // raw bytes.
            if (cv.Length > MAXCHARHASH)
            {
                for (int i = 0; i < MAXCHARHASH; i++)
                    hash = hash * 131 + Chars.ToChar(cv[i]);
            }
            else
            {
                for (int i = 0; i < cv.Length; i++)
                    hash = hash * 131 + cv[i];
            }
            return hash;
        }

        /// <summary>
        /// The same polynomial over the first 32 chars.
        /// </summary>
        private static uint HashCV(char[] cv)
        {
            uint hash = 0;
            int n = cv.Length > MAXCHARHASH ? MAXCHARHASH : cv.Length;
            for (int i = 0; i < n; i++)
                hash = hash * 131 + cv[i];
            return hash;
        }

        private static uint HashCV(uint[] cv)
        {
            uint hash = 0;
            int n = cv.Length > MAXCHARHASH ? MAXCHARHASH : cv.Length;
            for (int i = 0; i < n; i++)
                hash = hash * 131 + cv[i];
            return hash;
        }

        private static uint HashCV(string s)
        {
            uint hash = 0;
            int n = s.Length > MAXCHARHASH ? MAXCHARHASH : s.Length;
            for (int i = 0; i < n; i++)
                hash = hash * 131 + s[i];
            return hash;
        }

        #region Internal Classes
        /// <summary>
        /// Collects every Aval that XmlSerializer creates on this thread so that Finish can convert
        /// and check them after Deserialize returns.
        /// </summary>
        internal class XmlCache
        {
            private readonly List<Aval> _avals = new();
            /// <summary>
            /// Each thread starts with null; a cache exists only between Init and Reset, and that
            /// is the only time Add and the XmlValues setter are allowed.
            /// </summary>
            private static ThreadLocal<XmlCache?> ThreadLocalCache = new(() => null);

            /// <summary>
            /// Each thread has its own cache; Aval() registers every object XmlSerializer creates
            /// so that Finish can convert and check them afterwards.
            /// </summary>
            internal static void Init()   // from XmlInit in Aval
            {
                // Any leftover list from an earlier run on this thread is emptied before being
                // replaced.
                ThreadLocalCache.Value?._avals.Clear();
                ThreadLocalCache.Value = new XmlCache();
            }

            internal static void Add(Aval aval)   // from Aval default constructor
            {
                XmlCache? cache = ThreadLocalCache.Value;
                if (cache != null)
                  cache._avals.Add(aval);
                else
                    throw new SerializationException("Use Aval.FromXml() to deserialize XML streams containing Aval objects");
            }

            /// <summary>
            /// Guards the XmlValues setter so that ordinary code cannot assign storage through it.
            /// </summary>
            internal static void XmlCheckCache()    // from XmlValues property
            {
                if (ThreadLocalCache.Value == null)
                    throw new SerializationException("XmlValues can only be set when deserializing XML");
            }

            internal static void Finish()   // from FromXml<T>
            {   // converts and checks the values of every deserialized Aval
                try
                {
                    XmlCache? cache = ThreadLocalCache.Value;
                    if (cache!= null)
                    {
                        // Objects are visited in construction order. Each one must end with
                        // storage matching Type, a length equal to Nelm and a Shape whose product
                        // equals Nelm.
                        foreach (Aval av in cache._avals)
                        {
                            int l = -1;
                            switch (av.Type)
                            {
                                // XML carries Zc text as chars; every one must map back to a Zc
                                // byte or the load fails.
                                case DT.Zc:     if (av.Values is char[] cv0)
                                                { l = cv0.Length;
                                                  byte[] bv0 = new byte[l];
                                                  for (int i=0; i < bv0.Length; ++i)
                                                      if (!Chars.ToZc(cv0[i], out bv0[i]))
                                                          throw new SerializationException($"Zc value contains invalid character <char>{(int)cv0[i]}</char>");
                                                  av.Values = bv0;
                                                }
                                                break;

                                // Char, String, Bool, Int, Double and Aval need no conversion and
                                // are only measured.
                                case DT.Char:   if (av.Values is char[] cv1) l = cv1.Length; break;

                                // Ucs values travel as int[] in XML and are reinterpreted bit for
                                // bit as uint.
                                case DT.Ucs:    if (av.Values is int[] uv2)
                                                { l = uv2.Length;
                                                  av.Values = MemoryMarshal.Cast<int, uint>(uv2.AsSpan()).ToArray();
                                                }
                                                break;

                                case DT.String: if (av.Values is string[] sv3) l = sv3.Length; break;

                                case DT.Bool:   if (av.Values is BoolArray bv4) l = bv4.Length; break;

                                case DT.Int:    if (av.Values is int[] iv5) l = iv5.Length; break;

                                case DT.Double: if (av.Values is double[] dv6) l = dv6.Length; break;

                                case DT.Aval:   if (av.Values is AvalArray av7) l = av7.Length; break;

                                default:        throw new SerializationException($"Aval.XmlCache.Finish unexpected Type={av.Type}");
                            }
                            // l remains -1 when the storage type did not match Type.
                            if (l < 0)
                                throw new SerializationException("Aval.XmlCache.Finish Values don't match Type");
                            if (l != av.Nelm)
                                throw new SerializationException("Aval.XmlCache.Finish Nelm doesn't match Values length");
                            // Every deserialized array must satisfy length == Nelm == product of
                            // Shape.
                            if (av.Shape == null || av.Nelm != ProdShape(av.Shape))
                                throw new SerializationException("Aval.XmlCache.Finish Nelm doesn't match product of Shape");
                        }
                    }
                    else
                        throw new SerializationException("Use Aval.FromXml() to deserialize XML streams containing Aval objects");
                }
                finally
                { Reset(); }            // always
            }

            /// <summary>
            /// Clears and then drops the thread's cache, so later XmlValues assignments are
            /// refused.
            /// </summary>
            internal static void Reset()    // from FromXml<T>
            {
                ThreadLocalCache.Value?._avals.Clear();
                ThreadLocalCache.Value = null;
            }
        }

        /// <summary>
        /// Maps between a flat element position and per-axis indices for a given shape, in row- or
        /// column-major order, with index origin 0 or 1.
        /// </summary>
        public class AvalNetArrayConv
        {
            public enum MajorOrders
            {
                row,
                column
            }
            public enum IoOpts
            {
                zero,
                one
            }

            [XmlIgnore]
            public int[] shape;

            [XmlIgnore]
            public IoOpts io;

            [XmlIgnore]
            public MajorOrders majorOrder;

            [XmlIgnore]
            public int _shapeProduct;

            /// <summary>
            /// Product of all dimensions, i.e. the element count.
            /// </summary>
            [XmlIgnore]
            public int shapeProduct;

            /// <summary>
            /// 1 for origin 0 and 0 for origin 1, so shape[i] - ioComplement is the last valid
            /// index on axis i in both origins.
            /// </summary>
            [XmlIgnore]
            public int ioComplement;

            [XmlIgnore]
            public int[] reverseShape;

            /// <summary>
            /// Per-axis strides used by IndexFromIndices.
            /// </summary>
            [XmlIgnore]
            public int[] shapeProducts;

            public AvalNetArrayConv()
            {
            }

            public AvalNetArrayConv(
                int[] _shape,
                IoOpts _io,
                MajorOrders _majorOrder
            )
            {
                shape = _shape;
                io = _io;
                majorOrder = _majorOrder;
                // ioComplement is 1 for index origin 0, so the last valid index on an axis is
                // length minus 1.
                ioComplement = io == IoOpts.zero ? 1 : 0;
                // Only the reversed copy of the shape is computed here; it is not read by the
                // methods of this class.
                reverseShape = Enumerable.Reverse(shape).ToArray();
                // ShapeProduct(0) drops no axes, so it is the full product.
                shapeProduct = ShapeProduct(0);
                shapeProducts = ShapeProducts();
            }

            /// <summary>
            /// For example, shape 2 3, row-major, origin 0: indices (1, 2) give 3 · 1 + 1 · 2 = 5.
            /// </summary>
            public int IndexFromIndices(int[] indices)
            {
                if (!ValidateIndices(indices))
                {
                    throw new DomainError("Array indices invalid");
                }
                // A scalar shape or indices all at the origin map straight to the origin.
                if (shape.Count() == 0 || !indices.Any(elt => elt != (int)io))
                {
                    return (int)io;
                }
                else if (AreLastIndices(indices))
                {
                    return shapeProduct - ioComplement;
                }
                else
                {
                    int result = 0;
                    for (int index = 0; index < shape.Count(); index++)
                    {
                        result += shapeProducts[index] * (indices[index] - (int)io);
                    }
                    return result + (int)io;
                }
            }

            /// <summary>
            /// For example, shape 2 3, row-major, origin 0: index 4 gives 4 mod 3 = 1 on the last
            /// axis, then (4 − 1) / 3 = 1 on the first, so (1, 1).
            /// </summary>
            public int[] IndicesFromIndex(int index)
            {
                if (!ValidateIndex(index))
                {
                    throw new DomainError("Array index invalid");
                }
                int[] axisIndices = new int[shape.Count()];
                index = index - (int)io;
                // Index 0 and a scalar shape both return every axis at the origin.
                if (shape.Length == 0 || index == 0)
                    return Enumerable.Repeat((int)io, shape.Count()).ToArray();
                else if (index == shapeProduct - ioComplement)
                {
                    // The last position returns the last valid index on every axis.
                    for (int i = 0; i < shape.Count(); i++)
                    {
                        axisIndices[i] = shape[i] - ioComplement;
                    }
                    return axisIndices;
                }
                else
                {
                    for (int shapeElt = 0; shapeElt < shape.Count(); shapeElt++)
                    {
                        if (majorOrder == MajorOrders.row)
                        {
                            // Row-major: the last axis varies fastest, so the remainder is taken
                            // by the last dimension first.
                            int divBy = shape[shape.Count() - (shapeElt + 1)];
                            int remainder = index % divBy;
                            axisIndices[(shape.Count() - (shapeElt + 1))] =
                                remainder;
                            index = (index - remainder) / divBy;
                        }
                        else
                        {
                            // Column-major lets the first axis vary fastest, so the remainder is
                            // taken by the first dimension first.
                            int divBy = shape[shapeElt];
                            int remainder = index % divBy;
                            axisIndices[shapeElt] = remainder;
                            index = (index - remainder) / divBy;
                        }
                    }
                    for (int i = 0; i < shape.Count(); i++)
                    {
                        // index is no longer used after the loop, so no origin is added to the
                        // result indices.
                        index += (int)io;
                    }
                    return axisIndices;
                }
            }

            /// <summary>
            /// A non-negative dropNum skips the first dropNum axes and a negative one skips the
            /// last -dropNum axes, e.g. for shape 2 3 4, ShapeProduct(1) is 12 and ShapeProduct(-1)
            /// is 6.
            /// </summary>
            public int ShapeProduct(int dropNum)
            {
                int total = 1;
                for (int i = 0; i < shape.Count(); i++)
                {
                    if (dropNum >= 0)
                    {
                        if (i > dropNum - 1)
                            total *= shape[i];
                    }
                    else
                    {
                        if (i < shape.Count() + dropNum)
                            total *= shape[i];
                    }
                }
                return total;
            }

            public int[] ShapeProducts()
            {
                int[] result = Enumerable
                    .Repeat(1, shape.Count())
                    .ToArray();
                for (int i = 0; i < shape.Count(); i++)
                {
                    // Row-major stride for axis i is the product of the later axes, e.g. shape 2 3
                    // 4 gives strides 12 4 1.
                    if (majorOrder == MajorOrders.row)
                        result[i] = ShapeProduct(i + 1);
                    else
                        result[i] = ShapeProduct(-(shape.Count()) + 1 - i);
                }
                return result;
            }

            /// <summary>
            /// Valid means one index per axis, each from the origin up to its last valid index,
            /// e.g. origin 0 and shape 2 3 reject (1, 3).
            /// </summary>
            public bool ValidateIndices(int[] indices)
            {
                bool valid = true;
                if (indices.Count() != shape.Count())
                    valid = false;
                else if (indices.Any(elt => elt < (int)io))
                    valid = false;
                else
                {
                    for (int index = 0; index < indices.Length; index++)
                    {
                        if (indices[index] > shape[index] - ioComplement)
                        {
                            valid = false;
                            break;
                        }
                    }
                }
                return valid;
            }

            /// <summary>
            /// The index must fall within the element count after the origin is removed.
            /// </summary>
            public bool ValidateIndex(int index)
            {
                bool valid = true;
                index = index - (int)io;
                if (index < 0)
                    valid = false;
                else if (index > -1 + shapeProduct)
                    valid = false;
                return valid;
            }

            /// <summary>
            /// True when every index equals the last valid index of its axis.
            /// </summary>
            private bool AreLastIndices(int[] indices)
            {
                bool areLast = true;
                for (int i = 0; i < indices.Count(); i++)
                {
                    if (indices[i] != shape[i] - ioComplement)
                    {
                        areLast = false;
                        break;
                    }
                }
                return areLast;
            }

            public static int[] GetShape(Array array)
            {
                // Reads each dimension of a .NET array of any rank.
                int[] shape = new int[array.Rank];
                for (int i = 0; i < array.Rank; i++)
                {
                    shape[i] = array.GetLength(i);
                }
                return shape;
            }
        }
        #endregion

        #region Library Access

        private static class Pool<T>
        {   // arrays are kept in pages indexed by their length; access is locked

            /// <summary>
            /// 131072 pages of 16384 slots cover every non-negative int length, since 2^17 · 2^14 =
            /// 2^31.
            /// </summary>
            static PoolItem?[]?[] Pages = new PoolItem?[PoolPagesPerCache][];

            /// <summary>
            /// log2 of the element size in bytes, set by SetMemPool, so pool accounting is in
            /// bytes.
            /// </summary>
            static int _poolSizeShift = 0;

            /// <summary>
            /// Links pooled arrays of one length into a stack. Emptied holders wait on the
            /// SpareItems list of this element type for the next free.
            /// </summary>
            class PoolItem                  // holds a cached array for reuse
            {
                 internal T[] Value = null!;
                 internal PoolItem? Next;

                 internal static PoolItem? SpareItems = null;
            }

            internal static void SetSizeShift(int shift)
            {
                _poolSizeShift = shift;
            }

            /// <summary>
            /// Drops every page and spare holder of this element type, so the pooled arrays become
            /// collectable. The caller must hold the lock.
            /// </summary>
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            internal static void Purge()
            {
                Pages.AsSpan().Fill(null);
                PoolItem.SpareItems = null;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public static T[] New(int nelm)
            {
                // The threshold is read outside the lock, so a concurrent change of MinPoolNelm
                // only affects whether this call looks in the pool.
                if (nelm >= MinPoolNelm)
                {
                    // Pools are indexed by exact length: the high bits pick a page and the low 14
                    // bits a slot, e.g. nelm 20000 gives page 1, slot 3616. Only arrays of exactly
                    // the requested length are reused.
                    int pageIndex = nelm >> PoolPageShift;                  // (nelm / PoolItemsPerPage)
                    int itemIndex = nelm & PoolItemMask;                    // (nelm % PoolItemsPerPage)
                    long key = EnterLock();
                    try
                    {
                        // A page stays null until an array of a length in its range is first
                        // freed.
                        PoolItem?[]? page = Pages[pageIndex];
                        PoolItem? item = page?[itemIndex];
                        if (item != null)
                        {
                            T[] val = item.Value;
                            // Only the array leaves the pool; its emptied holder goes to the
                            // shared spare list so later frees can reuse it without allocating.
                            item.Value = null!;                             // allow gc to collect array
                            page![itemIndex] = item.Next;
                            item.Next = PoolItem.SpareItems;                // keep the item for reuse
                            PoolItem.SpareItems = item;
                            // The pool size is tracked in bytes: the shift is log2 of the element
                            // size set in SetMemPool, e.g. 100 doubles with shift 3 give 800.
                            _poolSize -= (long)nelm << _poolSizeShift;
                            return val;
                        }
                    }
                    finally
                    { ExitLock(key); }
                }
                // Contents of a reused or freshly allocated array are undefined; callers of New
                // must write every element before reading.
                try { return GC.AllocateUninitializedArray<T>(nelm); }
                catch (OutOfMemoryException)
                {
                    // On out-of-memory the pool is emptied so the GC can reclaim pooled arrays,
                    // then the allocation is retried once before a workspace-full error.
                    PurgePool();
                    // The retry runs after the purge has released pooled arrays for collection.
                    try { return GC.AllocateUninitializedArray<T>(nelm); }
                    catch (OutOfMemoryException)
                    {
                        PurgePool();
                        WsFull.Throw();
                        return null!;
                    }
                }
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public static T[] NewInit(int nelm)
            {
                // Pool lookup matches New; only the fallback allocation differs.
                if (nelm >= MinPoolNelm)
                {
                    int pageIndex = nelm >> PoolPageShift;                  // (nelm / PoolItemsPerPage)
                    int itemIndex = nelm & PoolItemMask;                    // (nelm % PoolItemsPerPage)
                    long key = EnterLock();
                    try
                    {
                        PoolItem?[]? page = Pages[pageIndex];
                        PoolItem? item = page?[itemIndex];
                        if (item != null)
                        {
                            T[] val = item.Value;
                            item.Value = null!;                             // allow gc to collect array
                            page![itemIndex] = item.Next;
                            item.Next = PoolItem.SpareItems;                // keep the item for reuse
                            PoolItem.SpareItems = item;
                            _poolSize -= (long)nelm << _poolSizeShift;
                            return val;
                        }
                    }
                    finally
                    { ExitLock(key); }
                }
                // Unlike New, the fallback zero-initialises, but a reused pooled array keeps
                // whatever it held when freed; string arrays are cleared in Free(string[]) before
                // pooling, which keeps this at nulls.
                try { return new T[nelm]; }
                catch (OutOfMemoryException)
                {
                    PurgePool();
                    try { return new T[nelm]; }
                    catch (OutOfMemoryException)
                    {
                        PurgePool();
                        WsFull.Throw();
                        return null!;
                    }
                }
            }

            /// <summary>
            /// Lengths below MinPoolNelm, including every length while pooling is off, are simply
            /// left to the GC.
            /// </summary>
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public static void Free(T[]? a)
            {
                if (a != null)
                {
                    int nelm = a.Length;
                    if (nelm >= MinPoolNelm)
                    {
                        int pageIndex = nelm >> PoolPageShift;                  // (nelm / PoolItemsPerPage)
                        int itemIndex = nelm & PoolItemMask;                    // (nelm % PoolItemsPerPage)

                        long key = EnterLock();
                        try
                        {
                            PoolItem?[]? page = Pages[pageIndex];
                            if (page == null)
                            {
                                // Pages are created lazily on the first free of a length in that
                                // range; if that allocation fails the pool is purged and the array
                                // is simply dropped.
                                try { Pages[pageIndex] = page = new PoolItem?[PoolItemsPerPage]; _poolPageCount++; }
                                catch (OutOfMemoryException) { PurgePoolLocked(); Debug.Write("***Aval.Free(T[]) Ignoring OutOfMemoryException"); return; }
                            }
                            // A spare holder is reused when one exists, so steady-state frees
                            // allocate nothing.
                            PoolItem? item = PoolItem.SpareItems;
                            if (item != null)
                                PoolItem.SpareItems = item.Next;
                            else
                            {
                                try { item = new PoolItem(); _poolItemCount++; }
                                catch (OutOfMemoryException) { PurgePoolLocked(); Debug.Write("***Aval.Free(T[]) Ignoring OutOfMemoryException"); return; }
                            }
                            // Arrays of the same length form a singly linked stack, so the most
                            // recently freed array is handed out first.
                            item.Next = page[itemIndex];
                            page[itemIndex] = item;
                            item.Value = a;
                            // The size counter grows by the array's byte size, e.g. 100 ints with
                            // shift 2 add 400.
                            _poolSize += (long)nelm << _poolSizeShift;
                        }
                        finally
                        { ExitLock(key); }
                    }
                }
                else
                    Debug.Write("***Aval.Free(T[]) a == null @\r" + Environment.StackTrace);
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public static void FreeLocked(T[]? a, long key)
            // pool locked by caller
            {
                if (a != null)
                {
                    int nelm = a.Length;
                    if (nelm >= MinPoolNelm)
                    {
                        // Mirrors Free without taking the lock, so it can run inside Free(Aval[])
                        // while that method holds the lock.
                        int pageIndex = nelm >> PoolPageShift;                  // (nelm / PoolItemsPerPage)

                        PoolItem?[]? page = Pages[pageIndex];
                        if (page == null)
                        {
                            try { Pages[pageIndex] = page = new PoolItem?[PoolItemsPerPage]; _poolPageCount++; }
                            catch (OutOfMemoryException) { PurgePoolLocked(); Debug.Write("***Aval.Free(T[]) Ignoring OutOfMemoryException"); return; }
                        }
                        PoolItem? item = PoolItem.SpareItems;
                        if (item != null)
                                PoolItem.SpareItems = item.Next;
                        else
                        {
                            try { item = new PoolItem(); _poolItemCount++; }
                            catch (OutOfMemoryException) { PurgePoolLocked(); Debug.Write("***Aval.Free(T[]) Ignoring OutOfMemoryException"); return; }
                        }
                        // FreeLocked must be called with the lock already held under key; it never
                        // takes or releases the lock itself.
                        int itemIndex = nelm & PoolItemMask;            // (nelm % PoolItemsPerPage)
                        item.Next = page[itemIndex];
                        page[itemIndex] = item;
                        item.Value = a;
                        _poolSize += (long)nelm << _poolSizeShift;
                    }
                }
                else
                    Debug.Write("***Aval.Free(T[]) a == null @\r" + Environment.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static long EnterLock()
        {
            // The exchange only succeeds while PoolKey is 0. PoolNext is read without
            // synchronization and written only by the lock holder.
            for (; ; )
            {
                // Spin lock: PoolKey is 0 when free; a taker swaps in PoolNext, a fresh nonzero
                // key, so only the holder's key can release it in ExitLock. There is no back-off,
                // so waiters busy-spin.
                if (Interlocked.CompareExchange(ref PoolKey, PoolNext, 0) == 0)
                {   // acquire lock
                    // Reading PoolKey after a successful exchange yields this caller's own key;
                    // PoolNext advances so the next acquisition gets a different key.
                    long temp = PoolKey;
                    // Advancing PoolNext inside the lock gives each acquisition a distinct key.
                    PoolNext = temp + 1;
                    return temp;
                }
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static void ResumeLock(long key)
        {
            // The key is reused unchanged, so ExitLock with the same key releases this
            // reacquisition.
            for (; ; )
            {
                // Reacquires the lock under a key taken earlier from EnterLock, spinning until the
                // lock is free.
                if (Interlocked.CompareExchange(ref PoolKey, key, 0) == 0)
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static void ExitLock(long key)
        {   // release lock
            // Releases only if the lock is still held under this key; a stale or wrong key leaves
            // the lock untouched.
            Interlocked.CompareExchange(ref PoolKey, 0, key);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static void PurgePool()
        {
            // Takes the lock around the purge, so it must not be called while this thread already
            // holds the lock.
            long key = EnterLock();
            try { PurgePoolLocked(); }
            finally { ExitLock(key); }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void PurgePoolLocked()       // requires pool to be locked
        {
            // Purges the pools of seven element types and resets the shared size, page and item
            // counters.
            Pool<byte>.Purge();
            Pool<char>.Purge();
            Pool<uint>.Purge();
            Pool<string>.Purge();
            Pool<int>.Purge();
            Pool<double>.Purge();
            Pool<Aval>.Purge();
            _poolSize = 0;
            _poolPageCount = 0;
            _poolItemCount = 0;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T[] New<T>(int nelm)
        {
            // Storage may be reused from an earlier owner, so its contents are undefined.
            return Pool<T>.New(nelm);
        }

        public static T[] NewInit<T>(int nelm)
        {
            return Pool<T>.NewInit(nelm);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Free()
        {
            // Only an unreferenced array returns its storage to the pool; with references
            // outstanding this logs and leaves the values in place.
            if (_RefCount == 0)
            {
                // Each storage type returns to its own pool; the nested case also releases the
                // child arrays.
                switch (Type)
                {
                    case DT.Zc:     Free((byte[])Values!); break;
                    case DT.Char:   Free((char[])Values!); break;
                    case DT.Ucs:    Free((uint[])Values!); break;
                    case DT.String: Free((string[])Values!); break;
                    case DT.Bool:   Free((BoolArray)Values!); break;
                    case DT.Int:    Free((int[])Values!); break;
                    case DT.Double: Free((double[])Values!); break;
                    case DT.Aval:   Free((AvalArray)Values!); break;
                    // Other storage is disposed when it implements IDisposable and is otherwise
                    // just dropped.
                    case DT.Other:  (Values as IDisposable)?.Dispose(); break;
                }
                // After Free the Shape is null and Values is gone, so any later use of this
                // instance fails; callers must drop it.
                Values = null;
                _Shape = null;
            }
            else
                Debug.WriteLine("***Aval.Free() called with non-zero RefCount @\r" + Environment.StackTrace);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void FreeLocked(long key)
        {
            // The same as Free, but it uses the caller's lock key and never takes the lock itself.
            if (_RefCount == 0)
            {
                switch (Type)
                {
                    case DT.Zc:     FreeLocked((byte[])Values!, key); break;
                    case DT.Char:   FreeLocked((char[])Values!, key); break;
                    case DT.Ucs:    FreeLocked((uint[])Values!, key); break;
                    case DT.String: FreeLocked((string[])Values!, key); break;
                    case DT.Bool:   FreeLocked((BoolArray)Values!, key); break;
                    case DT.Int:    FreeLocked((int[])Values!, key); break;
                    case DT.Double: FreeLocked((double[])Values!, key); break;
                    case DT.Aval:   FreeLocked((AvalArray)Values!, key); break;
                    case DT.Other:  (Values as IDisposable)?.Dispose(); break;
                }
                Values = null;
                _Shape = null;
            }
            else
                Debug.WriteLine("***Aval.Free() called with non-zero RefCount @\r" + Environment.StackTrace);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Free<T>(T[]? array)
        {
            // Delegates to the pool for the element type, which ignores null and short arrays.
            Pool<T>.Free(array);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void FreeLocked<T>(T[]? array, long key)
        {
            Pool<T>.FreeLocked(array, key);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Free(string[]? strings)
        {
            // Strings are cleared before pooling so the pooled array does not keep them alive and
            // NewInit hands back null slots.
            Array.Fill(strings!, null);
            Pool<string>.Free(strings);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void FreeLocked(string[]? strings, long key)
        {
            // Clears the strings under the caller's lock before pooling, as Free(string[]) does.
            Array.Fill(strings!, null);
            Pool<string>.FreeLocked(strings, key);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Free(Aval[]? avals)
        {
            // A null array is ignored.
            if (avals != null)
            {
                long key = EnterLock();
                try
                {
                    // Each child reference is released under the same lock key, which can free
                    // nested arrays recursively without re-entering the lock.
                    for (int i = 0; i < avals.Length; ++i)
                    {
                        avals[i]?.ReleaseRefLocked(key);
                        // Slots are nulled so that the pooled array does not keep children alive
                        // after it is reused.
                        avals[i] = null!;
                    }
                    Pool<Aval>.FreeLocked(avals, key);
                }
                finally { ExitLock(key); }
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void FreeLocked(Aval[]? avals, long key)
        {
            // Must be called with the lock held; children are released under the same key.
            if (avals != null)
            {
                for (int i = 0; i < avals.Length; ++i)
                {
                    avals[i]?.ReleaseRefLocked(key);
                    avals[i] = null!;
                }
                Pool<Aval>.FreeLocked(avals, key);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Free(AvalArray? array)
        {
            // Delegates to AvalArray, which handles its own storage.
            array?.Free();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void FreeLocked(AvalArray? array, long key)
        {
            array?.FreeLocked(key);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Free(BoolArray? array)
        {
            // Delegates to BoolArray, which handles its packed storage.
            array?.Free();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void FreeLocked(BoolArray? array, long key)
        {
            array?.FreeLocked(key);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T[] EnPool<T>(T[] values)
        {   // copy values to a newly allocated array held by a pooling allocator
            // The source is left untouched; the copy is pool-backed, so it can later return to the
            // pool through Free.
            T[] newval = Pool<T>.New(values.Length);
            Array.Copy(values, 0, newval, 0, values.Length);
            return newval;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T[] EnPool<T>(IEnumerable<T> e)
        {   // copy values to a newly allocated array held by a pooling allocator
            // Makes two copies: one by ToArray and one into the pooled array.
            T[] values = ToArray(e);
            T[] newval = Pool<T>.New(values.Length);
            Array.Copy(values, 0, newval, 0, values.Length);
            return newval;
        }

        public static T[] ToArray<T>(IEnumerable<T> enumerable)
        {
            // Out of memory first purges the pool and retries once; the retry enumerates the
            // sequence again, and a second failure becomes a workspace-full error.
            try
            { return ToArrayHelper<T>(enumerable); }
            catch (OutOfMemoryException) { PurgePool(); }

            try { return ToArrayHelper<T>(enumerable); }    // one more time
            catch (OutOfMemoryException) { throw new WsFull(""); }
        }

        private static T[] ToArrayHelper<T>(IEnumerable<T> enumerable)
        {
            // ArgumentNullException is not an out-of-memory error, so it passes straight through
            // ToArray.
            if (enumerable == null)
            {
                throw new ArgumentNullException();
            }
            if (enumerable is ICollection<T> collection)
            {
                return ToArrayHelperCollection<T>(collection);
            }
            return ToArrayHelperEnumerable<T>(enumerable);
        }

        /// <summary>
        /// Converts an <see cref="System.Collections.Generic.ICollection{T}"/> to an array.
        /// </summary>
        /// <param name="collection">The <see cref="System.Collections.Generic.ICollection{T}"/> to convert.</param>
        /// <returns>An array that contains the same elements as the specified collection.</returns>
        private static T[] ToArrayHelperCollection<T>(ICollection<T> collection)
        {
            int currentCount = collection.Count;
            // An empty collection yields the shared empty array, not a pooled one.
            if (currentCount == 0)
            {
                return Array.Empty<T>();
            }
            T[] result = New<T>(currentCount);
            collection.CopyTo(result, 0);
            return result;
        }

        /// <summary>
        /// Converts an <see cref="System.Collections.Generic.IEnumerable{T}"/> to an array.
        /// </summary>
        /// <param name="enumerable">The <see cref="System.Collections.Generic.IEnumerable{T}"/> to convert.</param>
        /// <returns>An array that contains the elements from the input sequence.</returns>
        private static T[] ToArrayHelperEnumerable<T>(IEnumerable<T> enumerable)
        {
            // A general sequence goes through LINQ, so its result comes from the GC, not the pool.
            try { return enumerable.ToArray(); }
            catch (OutOfMemoryException) { PurgePool(); throw new WsFull(""); }
        }

        #endregion

        #region Static Members

        /// <summary>
        /// Arrays of at least 64 elements are pooled by default.
        /// </summary>
        static int DefaultMinPoolNelm = 64;

        /// <summary>
        /// Set while the notification thread runs; the thread clears it when it exits.
        /// </summary>
        private static Thread? gcNotificationThread;

        /// <summary>
        /// The pool geometry splits a length into its high bits, which select the page, and its low
        /// 14 bits, mask 16383, which select the slot.
        /// </summary>
        private const int PoolPagesPerCache = 131072;
        private const int PoolItemsPerPage = 16384;
        private const int PoolPageShift = 14;
        private const int PoolItemMask = PoolItemsPerPage - 1;

        /// <summary>
        /// Counters for the pool estimate, updated under the pool lock by Free, New and the purge.
        /// </summary>
        static long _poolSize = 0;
        static long _poolItemCount = 0;
        static int _poolPageCount = 0;
        const long _poolItemSize = 32;
        /// <summary>
        /// 16384 slots of 8 bytes plus a 16-byte header give 131088 bytes per page.
        /// </summary>
        const long _poolPageSize = PoolItemsPerPage * 8 + 16;     // page array plus header

        /// <summary>
        /// 1073741824 bytes, i.e. 2^30.
        /// </summary>
        internal const long iGB = 1024 * 1024 * 1024;
        internal const double dGB = 1.0 * iGB;
        /// <summary>
        /// Limits that ConditionallyPurgePool checks: the wait period in milliseconds, the pool
        /// size in bytes, the holder count and the growth rate in bytes per second, measured over a
        /// 5-second window.
        /// </summary>
        internal static int PoolResetPeriod = 1000;           // unit=ms
        internal static long PoolResetSizeLimit = iGB;          // unit=bytes
        internal static long PoolResetItemLimit = 10000;        // array item count
        internal static double PoolResetRateLimit = 0.5*1024*1024*1024;      // unit=bytes/sec
        internal static double PoolResetRateWindow = 5.0;                // seconds

        /// <summary>
        /// Running totals of how often, and at what sizes, the pool was purged.
        /// </summary>
        internal static long PoolResetCount = 0;
        internal static double PoolResetBytes = 0;

        /// <summary>
        /// The previous size sample and Stopwatch timestamp, used to compute the growth rate.
        /// </summary>
        internal static long PoolGrowthLastSize = 0;
        internal static long PoolGrowthLastTime = 0;

        internal static double PoolGrowthRate = 0;

        /// <summary>
        /// Reports whether pooling is currently enabled.
        /// </summary>
        internal static bool GetMemPool() => EnableMemPool;

        /// <summary>
        /// Enabling installs per-type size shifts (bytes per element as a power of two) and starts
        /// one background thread that checks the pool on every approaching full GC or every
        /// PoolResetPeriod ms.
        /// </summary>
        internal static bool SetMemPool(bool enable)
        {
            // The whole switch runs under the pool lock, including starting the thread, so
            // concurrent pool calls see either the old settings or the new ones.
            long key = EnterLock();
            try
            {
                // The previous state is returned so that a caller can restore it.
                bool old = EnableMemPool;
                if (enable)
                {
                    EnableMemPool = true;
                    MinPoolNelm = DefaultMinPoolNelm;
                    // The shifts follow element sizes: byte 1, char 2, uint and int 4, double 8;
                    // string and Aval references are counted as 8 bytes.
                    Pool<byte>.SetSizeShift(0);
                    Pool<char>.SetSizeShift(1);
                    Pool<uint>.SetSizeShift(2);
                    Pool<string>.SetSizeShift(3);
                    Pool<int>.SetSizeShift(2);
                    Pool<double>.SetSizeShift(3);
                    Pool<Aval>.SetSizeShift(3);
                    try
                    {
                        // At most one watcher is started; a live thread is reused.
                        if (gcNotificationThread == null || !gcNotificationThread.IsAlive)
                        {   // watch for approaching full collections and purge the pool when it grows too large
                            // Both thresholds are 90, the percentages at which the runtime raises
                            // approach notifications.
                            GC.RegisterForFullGCNotification(90, 90);

                            gcNotificationThread = new Thread(() =>
                            { Debug.WriteLine("<<<Pool>>> notification thread is running");
                              // The loop ends when pooling is disabled or notification is
                              // cancelled; disabling calls CancelFullGCNotification, which makes
                              // the wait return Canceled.
                              while (EnableMemPool)
                              {
                                  // The timeout makes the loop check the pool at least every
                                  // PoolResetPeriod milliseconds, even without a collection
                                  // approaching.
                                  GCNotificationStatus s = GC.WaitForFullGCApproach(PoolResetPeriod);
                                  if (s == GCNotificationStatus.Succeeded)
                                      Debug.WriteLine("<<<Pool>>> WaitForFullGCApproach approaching");
                                  else if (s == GCNotificationStatus.Canceled)
                                  { Debug.WriteLine("<<<Pool>>> WaitForFullGCApproach canceled");
                                    break;
                                  }
                                  ConditionallyPurgePool();
                              }
                              gcNotificationThread = null;
                              Debug.WriteLine("<<<GC>>> notification thread is exiting");
                            } );
                            gcNotificationThread.Name = "GC Notification Thread";
                            gcNotificationThread.IsBackground = true;
                            gcNotificationThread.Start();
                        }
                    } catch (Exception e)
                    {
                        // A failure to register is logged, and pooling stays enabled without the
                        // watcher thread.
                        Debug.WriteLine("***Aval.SetMemPool() GC.RegisterForFullGCNotification() failed: " + e.Message);
                    }
                }
                else
                { if (gcNotificationThread != null)
                  { gcNotificationThread = null;
                    // Cancelling the notification ends the watcher's wait, so the thread exits on
                    // its own.
                    GC.CancelFullGCNotification();
                  }
                  EnableMemPool = false;
                  // With pooling off, MinPoolNelm is int.MaxValue, so New, NewInit and Free bypass
                  // the pool for every length.
                  MinPoolNelm = int.MaxValue;
                  // The lock is already held here, so the locked purge variant is used.
                  PurgePoolLocked();
                }
                return old;
            }
            finally { ExitLock(key); }
        }

        internal static long PoolSize()
        {
            long key = EnterLock();
            // Estimated footprint: pooled array bytes plus a fixed cost per page (16384 eight-byte
            // slots plus a 16-byte header) and 32 bytes per holder item.
            try { return _poolSize + (_poolPageCount * _poolPageSize) + (_poolItemCount * _poolItemSize); }
            finally { ExitLock(key); }
        }

        internal static int PoolPageCount => _poolPageCount;

        internal static long PoolItemCount => _poolItemCount;

        internal static long PoolPageSize => _poolPageSize;

        internal static long PoolItemSize => _poolItemSize;

        /// <summary>
        /// Returns the number of holder items under the lock.
        /// </summary>
        internal static long PoolCount()
        {
            long key = EnterLock();
            try { return _poolItemCount; }
            finally { ExitLock(key); }
        }

        /// <summary>
        /// Converts to binary gigabytes truncated to 3 decimals, e.g. 1610612736 bytes gives 1.5.
        /// </summary>
        internal static double ToGB(double bytes) { return ((long)((bytes*1000)/dGB))/1000.0; }
        
        /// <summary>
        /// Runs on the notification thread after each wait. It samples the pool size, updates the
        /// smoothed growth rate and purges when a limit is crossed.
        /// </summary>
        internal static void ConditionallyPurgePool()
        {
            // ── Growth-rate tracker ─────────────────────────────────────────────
            double freq = Stopwatch.Frequency;
            // PoolSize takes the lock briefly; the growth fields below are updated without it.
            long size = PoolSize();
            double delta = size - PoolGrowthLastSize;
            PoolGrowthLastSize = size;
            long tick = Stopwatch.GetTimestamp();
            // Elapsed time is in seconds and at least one Stopwatch tick, so the rate never
            // divides by zero.
            double elapsed = Math.Max(1, tick - PoolGrowthLastTime) / freq;
            PoolGrowthLastTime = tick;

            // Bytes per second since the last sample; it is negative when the pool shrank.
            double rate = delta / elapsed;
            // decay is 1 for checks closer together than PoolResetRateWindow (5 s), which makes
            // the rate just the latest sample; longer gaps give a larger factor.
            double decay = Math.Max(1.0, elapsed / PoolResetRateWindow);
            PoolGrowthRate = PoolGrowthRate * (decay - 1) + rate * decay;

            // ── Conditional purge logic ─────────────────────────────────────────
            bool action = false;
            // Any one limit being exceeded (size over 1 GB, over 10000 holder items, or growth
            // above 0.5 GB/s) purges the whole pool.
            if (size > PoolResetSizeLimit)
            { action = true;
              Debug.WriteLine($"<<<Pool>>> size ({ToGB(size)}GB) exceeds PoolResetSizeLimit limit ({ToGB(PoolResetSizeLimit)}GB)");
            }
            if (PoolItemCount > PoolResetItemLimit)
            { action = true;
                Debug.WriteLine($"<<<Pool>>> item count ({PoolItemCount}) exceeds PoolResetItemLimit limit ({PoolResetItemLimit})");
            }
            if (PoolGrowthRate > PoolResetRateLimit)
            { action = true;
              Debug.WriteLine($"<<<Pool>>> growth rate ({ToGB(PoolGrowthRate)}GB/sec) exceeds PoolResetRateLimit limit ({ToGB(PoolResetRateLimit)}GB/sec)");
            }
            // The counters only accumulate; each time a limit is exceeded the whole pool is
            // purged, and nothing is trimmed partially.
            if (action)
            { PoolResetCount++;
              PoolResetBytes += size;
              Debug.WriteLine($"<<<Pool>>> reset count={PoolResetCount} size={ToGB(PoolResetBytes)}GB growthRate={ToGB(PoolGrowthRate)}GB/sec");
              PurgePool();
            }
        }

        #endregion

        #region InstanceMembers

        // ── _RefCount encoding ─────────────────────────────────────
        //
        //   0          → exclusively owned; safe to mutate in place
        //   n > 0      → n references
        //   1<<30      → shared (system-owned constants)

        [NonSerialized, XmlIgnore]
        private int _RefCount;

        /// <summary>
        /// Exposes the raw count, which for shared values is near 1&lt;&lt;30 and not a real count
        /// of references.
        /// </summary>
        [XmlIgnore]
        public int RefCount { get { return _RefCount; } }

        /// <summary>
        /// Shared constants start at 1&lt;&lt;30, so AddRef and ReleaseRef can never realistically
        /// bring them back to zero and free them.
        /// </summary>
        private const int SharedRefCount = 0x40000000;      // 1<<30

        public const DT MaxSimpleType = DT.Double;
        
        /// <summary>
        /// More than one reference, or the IsShared flag, means the values may be seen elsewhere;
        /// in-place mutators such as IpCoerce and IpDemote refuse such arrays.
        /// </summary>
        public bool IsShared => _RefCount > 1 || Flags.HasFlag(AvalFlags.IsShared);

        /// <summary>
        /// Pins the count and sets the flag together, so IsShared stays true even if the count
        /// drifts.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval SetShared()
        {   _RefCount = SharedRefCount;
            SetFlag(AvalFlags.IsShared);
            return this;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Aval AddRef()
        {   if (++_RefCount <= 0) SetShared();
            return this;
        }

        public Aval AddRefs(int nRefs)
        {
            // A negative nRefs lowers the count without freeing anything, even when it reaches
            // zero.
            if ((_RefCount += nRefs) <= 0)
                SetShared();
            return this;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void ReleaseRef()
        {   if (--_RefCount <= 0)
            {   if (_RefCount == 0)
                    Free();
                else
                {
                    if (!Flags.HasFlag(AvalFlags.IsShared))
                    {
                        StringBuilder sb = new StringBuilder();
                        SystemError.Throw($"Aval.ReleaseRef RefCount underflow: {this}{sb}");
                    }
                    SetShared();
                }
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void ReleaseRefLocked(long key)
        {   if (--_RefCount <= 0)
            {   if (_RefCount == 0)
                    FreeLocked(key);
                else
                {
                    if (!Flags.HasFlag(AvalFlags.IsShared))
                    {
                        StringBuilder sb = new StringBuilder();
                        SystemError.Throw($"Aval.ReleaseRef RefCount underflow: {this}{sb}");
                    }
                    SetShared();
                }
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Replace(ref Aval? target, Aval? newVal)
        {
            // AddRef comes before ReleaseRef so that replacing target with the same array cannot
            // free it in between.
            newVal?.AddRef();
            target?.ReleaseRef();
            // target now refers to newVal, with the reference count moved from the old value to
            // the new one.
            target = newVal;
        }
        #endregion
    }
}

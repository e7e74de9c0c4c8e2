/*
 * Writes an object graph to a seekable stream and reads it back as a self-checking record. The
 * record holds a header signature and offsets, then the object data, then a table of field names
 * and type names, a tail signature, and a SHA-512 hash of everything before it. Save writes the
 * objects first while assigning field and type indices, then writes the tables, back-patches the
 * offsets and hashes the record. Load checks the header, hash and tables before it reads any
 * object. Per-type reader and writer delegates are bound by reflection and call back into the
 * AddX/GetX methods, which frame each named value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace BrideTo.Data
{
    /// <summary>
    /// Load and Save each rebuild the maps they use when called, so an instance holds the working
    /// state of the call in progress, plus the queued fixups and the version read by ReadSigVer.
    /// </summary>
    internal class Ser
    {
        internal const SerVersion Version201 = SerVersion.Version201;
        public delegate void WriterDelegate(Ser ser, object obj);
        public delegate object ReaderDelegate(Ser ser);

        /// <summary>
        /// These are the shapes of the public static methods that BindMethod looks up by name; the
        /// dictionaries they return are keyed by Type.FullName.
        /// </summary>
        public delegate Dictionary<string, ReaderDelegate> GetTypenameReadersDelegate();
        public delegate Dictionary<string, WriterDelegate> GetTypenameWritersDelegate();

        /// <summary>
        /// Each character is cast to a single byte; ReadSigVer compares the first Signature.Length
        /// bytes of a file against this array.
        /// </summary>
        internal static byte[] Signature = "AlbeTixWs{9B2EEB64-EBF1-4ED2-A93B-240F33C51D4F}\x1A".ToCharArray().Select(c => (byte)c).ToArray();
        /// <summary>
        /// Older files are recognised by these bytes found at OldSigOffset rather than at the
        /// start.
        /// </summary>
        internal static byte[] OldSig = "BrideTo.Core,".ToCharArray().Select(c => (byte)c).ToArray();
        private BinaryReader _reader;           // for reading file
        /// <summary>
        /// WriteSig writes each of these as a UInt64, so every signature takes 16 bytes on disk;
        /// this one starts every record.
        /// </summary>
        private static readonly ulong[] SigHead = { 5998645249743015397ul, 9624353989001277431ul };  // File Header Signature
        /// <summary>
        /// Marks the start of the field and type tables; its position is stored in the header so
        /// Load can jump straight to it.
        /// </summary>
        private static readonly ulong[] SigTabs = { 2042336650595222225ul, 12391047842531320344ul };  // Field/Type Table Signature
        private static readonly ulong[] SigTail = { 16236708241403299628ul, 13781650687973113093ul };  // File Tail Signature
        private BinaryWriter _writer;           // for writing file
        private Stream _stream;
        private Dictionary<string, ReaderDelegate> _typeNameToReaderMap;
        /// <summary>
        /// Built by LoadTypeMap from the file's own type table, so the same index can mean
        /// different types in different files.
        /// </summary>
        private Dictionary<int, ReaderDelegate> _typeIndexToReaderMap;
        private Dictionary<string, WriterDelegate> _typeNameToWriterMap;
        /// <summary>
        /// Maps the stream position of each object record already read to its object, so Ref
        /// records and repeated visits return the same instance.
        /// </summary>
        private Dictionary<long, object> _posToObjectMap;
        /// <summary>
        /// Filled during Save as each runtime type is first met, numbered from 1.
        /// </summary>
        private Dictionary<Type, int> _typeToIndexMap;
        /// <summary>
        /// Save allocates entries into this map; Load fills it from the file's table, and
        /// CheckStartField then looks names up in it.
        /// </summary>
        private Dictionary<string, int> _fieldNameToIndexMap;
        /// <summary>
        /// The value is 0 while an object's writer is still running and the record position
        /// afterwards; the 0 marker is how WriteObject detects a cycle.
        /// </summary>
        private Dictionary<object, long> _objectToPosMap;
        /// <summary>
        /// Flat list of (position, value) pairs; Save writes every value at its position once the
        /// rest of the data is done.
        /// </summary>
        private List<long> _patches;
        /// <summary>
        /// Position just past the current object's end-offset slot, where its data begins;
        /// WriteObject saves and restores it around nested objects.
        /// </summary>
        internal long _startData = 0;
        /// <summary>
        /// Position of the current object's first named field, or 0 until one is written; a nonzero
        /// value makes WriteObject append the field terminator.
        /// </summary>
        internal long _startField = 0;
        private long _posSigHead;
        /// <summary>
        /// Static and shared by all instances; the type is resolved from it only once, when
        /// _serCoreType is still null.
        /// </summary>
        private static Assembly _serCoreAsm;
        private static Type _serCoreType = null;

        /// <summary>
        /// Bound delegates are cached for the process; the dictionaries are fetched again through
        /// them on every Load and Save.
        /// </summary>
        static GetTypenameReadersDelegate _GetTypenameReaders = null;
        static GetTypenameWritersDelegate _GetTypenameWriters = null;

        private List<SerFixup> Fixups = new List<SerFixup>();
        internal Aval CacheWATCHPOINT = null;

        /// <summary>
        /// Byte offset inside the sigVerLen-byte prefix where ReadSigVer looks for OldSig.
        /// </summary>
        internal const int OldSigOffset = 23;

        // Constructor reader/writer passed in
        internal Ser(Assembly coreAssembly, Stream stream, object root = null)
        {
            // Overwrites the shared assembly, but once _serCoreType has been cached later
            // assemblies are not consulted.
            _serCoreAsm = coreAssembly;
            _stream = stream;
            // SerVersion starts equal to CurrVersion; ReadSigVer replaces it with the version
            // found in the file.
            CurrVersion = SerVersion.Version202;
            SerVersion = CurrVersion;
            Root = root;
        }

        /// <summary>
        /// Load and Save seek back and forth through this, so the stream must support seeking.
        /// </summary>
        internal long Position
        {
            get { return _stream.Position; }
            set { _stream.Position = value; }
        }

        internal T Load<T>() { return (T)Load(typeof(T)); }
        /// <summary>
        /// Reads one record written by Save starting at the current position. It verifies the
        /// record completely before building any object, and leaves the stream just past the stored
        /// hash.
        /// </summary>
        internal object Load(Type type)
        {
            _reader = new BinaryReader(_stream);
            _typeNameToReaderMap = GetTypenameReaders();
            _posToObjectMap = new Dictionary<long, object>();

            // CheckSha hashes from this point, matching the span Save hashed from beginSha.
            _posSigHead = Position;
            CheckSig(SigHead, "SigHead");

            // The anchor stores its own absolute stream position, so a record read from a
            // different offset fails here; all stored offsets are absolute.
            long posAnchor = Position;
            long anchor = ReadInt64();
            if (anchor != posAnchor) throw new Exception($"Corrupt Anchor(0x{anchor}) doesn't match posAnchor(0x{posAnchor})");

            // posSha is where the hash begins and is stored next to its bitwise complement, e.g.
            // 1000 beside -1001.
            long posSha = ReadInt64();
            long posShaXor = ReadInt64();
            if (posShaXor != (posSha ^ -1)) throw new SerError($"Corrupt PosSha(0x{posSha:X16}) versus PosShaXor(0x{posShaXor:X16})");
            long posTabs = ReadInt64();

            long posObject = Position;

            if (posSha > _stream.Length) throw new SerError($"posSha(0x{Position:X16}) is past end of stream");

            // CheckSha leaves Position just past the stored hash, which is the end of the record.
            CheckSha(posSha);

            long savePos = Position;

            // The tables are read before the objects because ReadObject needs index-to-reader
            // entries and CheckStartField needs name-to-index entries.
            Position = posTabs;
            CheckSig(SigTabs, "SigTabs");
            LoadFieldMap();
            LoadTypeMap();
            CheckSig(SigTail, "SigTail");
            // The tail stores the hash position negated, and the tables must end exactly where the
            // hash begins.
            long posShaNeg = ReadInt64();
            if (posShaNeg != -posSha) throw new SerError($"Corrupt PosSha(0x{posSha:X16}) versus PosShaNeg(0x{posShaNeg:X16})");
            if (Position != posSha) throw new SerError($"Corrupt Position(0x{Position:X16}) versus PosSha(0x{posSha:X16})");

            Position = posObject;

            var obj = ReadObject();

            // The root record's end offset must land exactly on the tables, so a record with
            // leftover or overrun bytes is rejected.
            if (Position != posTabs) throw new SerError($"Corrupt object end position(0x{Position}) doesn't match posTabs(0x{posTabs})");

            if (obj != null && !type.IsInstanceOfType(obj)) throw new SerError("Object '" + obj.GetType().FullName + "' is not an instance '" + type.FullName + "'");

            // Returns the caller to the end of the record so a following record can be read next.
            Position = savePos;

            // Fixups queued by reader delegates run only when Root has been set, either by the
            // constructor or during reading.
            if (Root !=null) DoFixups(Root);
            return obj;
        }

        /// <summary>
        /// Hashes the bytes from the header signature up to posSha and compares them byte for byte
        /// with the 64-byte SHA-512 stored at posSha.
        /// </summary>
        private void CheckSha(long posSha)
        {
            var partialStream = new PartialStream(_stream, _posSigHead, posSha - _posSigHead);

            using(var sha512 = SHA512.Create())
            {
                var expectedSha = sha512.ComputeHash(partialStream);
                Position = posSha;
                // ReadBytes returns fewer bytes at the end of the stream, which the length check
                // turns into a truncation error.
                var actualSha = _reader.ReadBytes(expectedSha.Length);
                if(expectedSha.Length != actualSha.Length) throw new SerError("Hash truncated");
                for(int i = 0; i < expectedSha.Length; i++)
                {
                    if(expectedSha[i] != actualSha[i]) throw new SerError("Hash mismatch");
                }
            }
        }

        /// <summary>
        /// The table is a count followed by (index, name) pairs; if a name repeats, the last index
        /// read wins.
        /// </summary>
        private void LoadFieldMap()
        {
            var count = ReadFieldIndex();
            _fieldNameToIndexMap = new Dictionary<string, int>();
            while (count-- > 0) {
                var index = ReadFieldIndex();
                string name = ReadString();
                _fieldNameToIndexMap[name] = index;
            }
        }
        /// <summary>
        /// Type names are the FullName values Save wrote; a name without a registered reader stops
        /// the load.
        /// </summary>
        private void LoadTypeMap()
        {
            var count = ReadTypeIndex();
            _typeIndexToReaderMap = new Dictionary<int, ReaderDelegate>();
            while(count-- > 0) {
                var index = ReadTypeIndex();
                string typename = ReadString();
                ReaderDelegate read_fn;
                if(_typeNameToReaderMap.TryGetValue(typename, out read_fn))
                    _typeIndexToReaderMap[index] = read_fn;
                else
                    throw new SerError("Unknown type name '" + typename + "' encountered");
            }
        }

        /// <summary>
        /// Writes one record at the current position; the stream is left just past the 64-byte
        /// hash.
        /// </summary>
        internal void Save(object obj)
        {
            _writer = new BinaryWriter(_stream);
            _typeNameToWriterMap = GetTypenameWriters();
            _typeToIndexMap = new Dictionary<Type, int>();
            _fieldNameToIndexMap = new Dictionary<string, int>();
            _objectToPosMap = new Dictionary<object, long>();
            _patches = new List<long>();

            long beginSha = Position;
            WriteSig(SigHead);

            // Writes the position this Int64 occupies, since Position is read before the write;
            // Load checks it as the anchor.
            WriteInt64(Position);
            long posSha = Position;
            // Three placeholder slots for the hash position, its complement and the table
            // position, filled once those are known.
            WriteInt64(0);
            WriteInt64(0);
            WriteInt64(0);

            WriteObject(obj);
            long posSigTabs = Position;
            WriteSig(SigTabs);
            // The tables lie outside any object, so the start-of-field check is turned off; with
            // it on, the check would compare against an unrelated _startData and throw.
            WriteFieldIndex(_fieldNameToIndexMap.Count, false);
            foreach(var kvp in _fieldNameToIndexMap)
            {
                WriteFieldIndex(kvp.Value, false);
                WriteString(kvp.Key);
            }
            WriteTypeIndex(_typeToIndexMap.Count);
            foreach(var kvp in _typeToIndexMap)
            {
                WriteTypeIndex(kvp.Value);
                // FullName is the key the reader map is looked up with on Load.
                WriteString(kvp.Key.FullName);
            }
            long posSigTail = Position;
            WriteSig(SigTail);
            // The value is the position just after this Int64, which is where the hash will go; if
            // SigTail ends at 992, posShaNeg is 1000 and -1000 is written.
            var posShaNeg = (Position + 8);
            WriteInt64(-posShaNeg);

            Position = posSha;
            WriteInt64(posShaNeg);
            WriteInt64(posShaNeg ^ -1);
            WriteInt64(posSigTabs);
            // Each pair writes an object's real end offset over its zero placeholder; this must
            // happen before hashing because the hash covers those bytes.
            for (int i = 0; i + 1 < _patches.Count; i += 2)
            {
                Position = _patches[i];
                WriteInt64(_patches[i + 1]);
            }
            _patches.Clear();
            // The hash covers everything from the header signature up to the hash itself and is
            // appended there.
            long posEnd = posShaNeg;
            using (var partialStream = new PartialStream(_stream, beginSha, posEnd - beginSha))
            {
                using (var sha512 = SHA512.Create())
                {
                    var sha = sha512.ComputeHash(partialStream);
                    Position = posEnd;
                    _writer.Write(sha);
                    _writer.Flush();
                }
            }
        }

        /// <summary>
        /// BinaryWriter writes each UInt64 in little-endian order, which the matching ReadUInt64
        /// calls in CheckSig expect.
        /// </summary>
        private void WriteSig(ulong[] sig)
        {
            _writer.Write(sig[0]);
            _writer.Write(sig[1]);
        }
        private void CheckSig(ulong[] sig, string sigName)
        {
            long pos = Position;
            if (sig[0] == _reader.ReadUInt64() &&
                sig[1] == _reader.ReadUInt64()) return;
            throw new SerError($"Signature({sigName}) failure at position {pos}");
        }

        /// <summary>
        /// Shared by reading and writing; when reading, a name missing from the file's table gets
        /// the next free index, so the mismatch is reported by CheckStartField rather than here.
        /// </summary>
        private int FieldNameToIndex(string name)
        {
            int index;
            if (_fieldNameToIndexMap.TryGetValue(name, out index)) return index; // we've got it
            // Numbering starts at 1 because field index 0 is the terminator WriteObject appends
            // after an object's fields.
            index = _fieldNameToIndexMap.Count + 1;  // not found allocate new index
            _fieldNameToIndexMap[name] = index;
            return index;
        }
        private int TypeToIndex(Type type)
        {
            int typeIndex;
            if (_typeToIndexMap.TryGetValue(type, out typeIndex)) return typeIndex; // already have it
            typeIndex = _typeToIndexMap.Count + 1; // count+1 as 0 reserved for null
            _typeToIndexMap[type] = typeIndex;
            return typeIndex;
        }
        /// <summary>
        /// Lookup uses the exact runtime FullName; the '+' of nested types is replaced with '.'
        /// only in the error text.
        /// </summary>
        private WriterDelegate TypeToWriter(Type type)
        {
            WriterDelegate writerDelegate;
            if (_typeNameToWriterMap.TryGetValue(type.FullName, out writerDelegate)) return writerDelegate;
            throw new SerError("Don't know how to serialize " + type.FullName.Replace('+', '.'));
        }

        /// <summary>
        /// Fields must be read back in the same order they were written, because each call checks
        /// the very next field tag in the stream.
        /// </summary>
        private void CheckStartField(string name)
        {
            int passedIndex = FieldNameToIndex(name);
            var sourceIndex = ReadFieldIndex();
            if(passedIndex != sourceIndex)
            {
                throw new SerError($"Didn't find field '{name}' {passedIndex}/{sourceIndex}");
            }
        }
        private void CheckEndField(string name, long end)
        {
            if(Position != end)
            {
                throw new SerError($"Incorrect end of field '{name}' at={Position} expected={end}");
            }
        }

        private void CheckType(SerType type)
        {
            var sourceType = (SerType)ReadTypeIndex();
            if(sourceType != type)
            {
                throw new SerError($"Expected SerType.{type} but found SerType.{sourceType}");
            }
        }

        /// <summary>
        /// Writes a field tag followed by a complete object record, which carries its own type tag
        /// and end offset; GetValue reads the same pair back.
        /// </summary>
        internal void AddValue(string name, object value) { WriteFieldIndex(name); WriteObject(value); }
        internal object GetValue(string name, Type type)
        {
            CheckStartField(name);
            var value = ReadObject();
            if (value != null)
            {
                // A null value is accepted whatever type was requested.
                if (type.IsInstanceOfType(value)) return value;
                throw new SerError($"GetValue({name}) object <{value}> not an instance of {type.FullName}");
            }
            return null;
        }
        internal T GetValue<T>(string name) { return (T)GetValue(name, typeof(T)); }

        internal void AddValue(string name, Byte value) { AddByte(name, value); }
        internal void AddByte(string name, byte value)
        {
            WriteFieldIndex(name);
            WriteTypeIndex(SerType.Byte);
            // The layout is field tag (4), type tag (4), end offset (8), value (1); the end is
            // counted from just after the tags, so tags ending at 200 give endPos 209.
            long endPos = Position + 8 + 1;
            WriteInt64(endPos);
            WriteByte(value);
            // This check catches a write that produced a different byte count than the layout
            // assumes.
            if (Position != endPos) throw new SerError($"AddByte End Position({Position}) != endPos({endPos})");
        }

        /// <summary>
        /// Reads the layout AddByte writes and confirms it finishes exactly at the stored end
        /// offset.
        /// </summary>
        internal Byte GetByte(string name)
        {
            CheckStartField(name);
            CheckType(SerType.Byte);
            long endPos = ReadInt64();
            var value = ReadByte();
            CheckEndField(name, endPos);
            return value;
        }

        internal void AddValue(string name, int value) { AddInt32(name, value); }
        internal void AddInt32(string name, int value)
        {
            WriteFieldIndex(name);
            WriteTypeIndex(SerType.Int32);
            long endPos = Position + 8 + 4;
            WriteInt64(endPos);
            WriteInt32(value);
            if (Position != endPos) throw new SerError($"AddInt32 End Position({Position}) != endPos({endPos})");
        }

        internal int GetInt32(string name)
        {
            CheckStartField(name);
            CheckType(SerType.Int32);
            long endPos = ReadInt64();
            var value = ReadInt32();
            CheckEndField(name, endPos);
            return value;
        }

        internal void AddValue(string name, uint value) { AddUInt32(name, value); }
        internal void AddUInt32(string name, uint value)
        {
            WriteFieldIndex(name);
            WriteTypeIndex(SerType.UInt32);
            long endPos = Position + 8 + 4;
            WriteInt64(endPos);
            WriteUInt32(value);
            if (Position != endPos) throw new SerError($"AddUInt32 End Position({Position}) != endPos({endPos})");
        }

        internal uint GetUInt32(string name)
        {
            CheckStartField(name);
            CheckType(SerType.UInt32);
            long endPos = ReadInt64();
            var value = ReadUInt32();
            CheckEndField(name, endPos);
            return value;
        }

        internal void AddValue(string name, long value) { AddInt64(name, value); }
        internal void AddInt64(string name, long value)
        {
            WriteFieldIndex(name);
            WriteTypeIndex(SerType.Int64);
            long endPos = Position + 8 + 8;
            WriteInt64(endPos);
            WriteInt64(value);
            if (Position != endPos) throw new SerError($"AddInt64 End Position({Position}) != endPos({endPos})");
        }

        internal long GetInt64(string name)
        {
            CheckStartField(name);
            CheckType(SerType.Int64);
            long endPos = ReadInt64();
            var value = ReadInt64();
            CheckEndField(name, endPos);
            return value;
        }

        internal void AddValue(string name, bool value) { AddBoolean(name, value); }
        internal void AddBoolean(string name, bool value)
        {
            WriteFieldIndex(name);
            WriteTypeIndex(SerType.Boolean);
            long endPos = Position + 8 + 1;
            WriteInt64(endPos);
            WriteBoolean(value);
            if (Position != endPos) throw new SerError($"AddBoolean End Position({Position}) != endPos({endPos})");
        }

        internal bool GetBoolean(string name)
        {
            CheckStartField(name);
            CheckType(SerType.Boolean);
            long endPos = ReadInt64();
            var value = ReadBoolean();
            CheckEndField(name, endPos);
            return value;
        }

        internal void AddValue(string name, double value) { AddDouble(name, value); }
        internal void AddDouble(string name, double value)
        {
            WriteFieldIndex(name);
            WriteTypeIndex(SerType.Double);
            long endPos = Position + 8 + 8;
            WriteInt64(endPos);
            WriteDouble(value);
            if (Position != endPos) throw new SerError($"AddDouble End Position({Position}) != endPos({endPos})");
        }
        internal double GetDouble(string name)
        {
            CheckStartField(name);
            CheckType(SerType.Double);
            long endPos = ReadInt64();
            var value = ReadDouble();
            CheckEndField(name, endPos);
            return value;
        }

        internal void AddValue(string name, char value) { AddChar(name, value); }
        internal void AddChar(string name, char value)
        {
            WriteFieldIndex(name);
            WriteTypeIndex(SerType.Char);
            // Casting to ushort fixes the width at 2 bytes, keeping endPos exact; WriteChar uses
            // the writer's text encoding, whose width can vary.
            long endPos = Position + 8 + 2;
            WriteInt64(endPos);
            _writer.Write((ushort)value);
            if (Position != endPos) throw new SerError($"AddChar End Position({Position}) != endPos({endPos})");
        }
        internal char GetChar(string name)
        {
            CheckStartField(name);
            CheckType(SerType.Char);
            long endPos = ReadInt64();
            var value = (char)_reader.ReadUInt16();
            CheckEndField(name, endPos);
            return value;
        }
        internal void AddValue(string name, string value) { AddString(name, value); }
        /// <summary>
        /// A non-null string takes 8 bytes for the end offset, 4 for the length and 2 per UTF-16
        /// unit, so "abc" after tags ending at 100 gives 118; null is written as a Null tag with
        /// only the end offset.
        /// </summary>
        internal void AddString(string name, string value)
        {
            WriteFieldIndex(name);
            if (value != null)
            {
                WriteTypeIndex(SerType.String);
                long endPos = Position + 8 + 4 + value.Length * 2;
                WriteInt64(endPos);
                WriteString(value);
                if (Position != endPos) throw new SerError($"AddString End Position({Position}) != endPos({endPos})");
            }
            else
            {
                WriteTypeIndex(SerType.Null);
                long endPos = Position + 8;
                WriteInt64(endPos);
                if (Position != endPos) throw new SerError($"AddString End Position({Position}) != endPos({endPos})");
            }
        }

        internal string GetString(string name)
        {
            CheckStartField(name);
            // Either tag is valid here because AddString writes a Null tag for a null string.
            SerType type = (SerType)ReadTypeIndex();
            if (type == SerType.String) {
                long endPos = ReadInt64();
                var value = ReadString();
                CheckEndField(name, endPos);
                return value;
            }
            else if (type == SerType.Null) {
                long endPos = ReadInt64();
                CheckEndField(name, endPos);
                return null;
            }
            throw new SerError($"GetString expected type SerType.String or SerType.Null but found SerType.{type}");
        }

        internal Aval GetAval(string name) => GetValue<Aval>(name);

        /// <summary>
        /// A record is a type tag (4), an end offset (8) and then the body. A null object writes a
        /// Null tag and its end. An object already written becomes a Ref tag, its end, and the
        /// target record's position.
        /// </summary>
        internal void WriteObject(object value)
        {
            if (value != null)
            {
                long pos;
                if (_objectToPosMap.TryGetValue(value, out pos))
                {
                    // Finished records always sit after the header, so their positions are
                    // positive; 0 means the object is still being written, i.e. it reaches itself.
                    if(pos > 0)
                    {
                        WriteTypeIndex(SerType.Ref);
                        // The end of a Ref record lies after its two Int64 values: the end offset
                        // itself and the target position.
                        WriteInt64(Position + 8 + 8);
                        WriteInt64(pos);
                    }
                    else
                    {
                        throw new SerError("Circular reference in class " + value.GetType().FullName);
                    }
                }
                else
                {
                    pos = Position;
                    // Marked as in progress before its writer runs, so a nested reference back to
                    // it is caught as circular.
                    _objectToPosMap[value] = 0;
                    var t = value.GetType();
                    // The runtime type, not the declared one, picks both the type index and the
                    // writer.
                    WriteTypeIndex(TypeToIndex(t));  // 4
                    long posEnd = Position;
                    WriteInt64(0);            // 8 dummy value to be patched later
                    // The enclosing object's field-tracking state is saved here and restored after
                    // the nested writer returns.
                    long startData_ = _startData;
                    long startField_ = _startField;
                    _startData = Position;
                    _startField = 0;
                    TypeToWriter(t).Invoke(this, value);
                    // Only objects that wrote named fields get the terminator: field index 0
                    // followed by the position where their data started.
                    if (_startField != 0)
                    {
                        WriteFieldIndex(0, false);
                        WriteInt64(_startData);
                    }
                    // Only recorded here; the end offset is written when Save applies the patches.
                    Patch(posEnd, Position);
                    _objectToPosMap[value] = pos;
                    _startData = startData_;
                    _startField = startField_;
                }
            }
            else
            {
                WriteTypeIndex(SerType.Null);
                WriteInt64(Position + 8);
            }
        }

        private void Patch(long pos, long patch)
        {
            _patches.Add(pos);
            _patches.Add(patch);
        }

        /// <summary>
        /// Reads the record at the current position and leaves Position at that record's end
        /// offset.
        /// </summary>
        internal object ReadObject()
        {
            long pos = Position;
            object obj;
            // A record at a position already read is not rebuilt: the type tag is skipped and the
            // stored end offset is followed, returning the same instance.
            if(_posToObjectMap.TryGetValue(pos,out obj))
            {
                ReadInt32();
                Position = ReadInt64();
                return obj;
            }
            else {
                int index = ReadTypeIndex();
                long endPos = ReadInt64();
                // Positive tags index the file's type table; zero and negative tags are SerType
                // markers.
                if (index > 0) // standard type
                {
                    ReaderDelegate read;
                    if (_typeIndexToReaderMap.TryGetValue(index, out read))
                    {
                        obj = read(this);
                        _posToObjectMap[pos] = obj;
                        // Jumping to the stored end skips anything the reader left unread, such as
                        // the field terminator.
                        Position = endPos;
                        return obj;
                    }
                    else throw new SerError($"ReadObject unknown type index {index}");
                }
                else
                {
                    SerType type = (SerType)index;
                    switch(type)
                    {
                        case SerType.Null:
                            _posToObjectMap[pos] = null;
                            Position = endPos;
                            return null;
                        case SerType.Ref:
                            // Reads the target record, or reuses it from the position map, and
                            // then resumes after the Ref record.
                            Position = ReadInt64();
                            obj = ReadObject();
                            Position = endPos;
                            return obj;
                    }
                    throw new SerError($"ReadObject encountered unexpected type index {index} (SerType.{type})");
                }
            }
        }

        internal T ReadObject<T>()
        {
            return (T)ReadObject();
        }
        internal void Write(byte value) { _writer.Write(value); }

        internal void Write(int value) { _writer.Write(value); }

        /// <summary>
        /// These overloads reinterpret the elements as raw bytes in the machine's byte order, with
        /// no conversion.
        /// </summary>
        internal void Write(Span<char> values) { Write(MemoryMarshal.Cast<char, byte>(values)); }
        internal void Read(Span<char> values) { Read(MemoryMarshal.Cast<char, byte>(values)); }

        internal void Write(Span<int> values){ Write(MemoryMarshal.Cast<int, byte>(values)); }
        internal void Read(Span<int> values) { Read(MemoryMarshal.Cast<int, byte>(values)); }

        internal void Write(Span<uint> values) { Write(MemoryMarshal.Cast<uint, byte>(values)); }
        internal void Read(Span<uint> values) { Read(MemoryMarshal.Cast<uint, byte>(values)); }

        internal void Write(Span<double> values) { Write(MemoryMarshal.Cast<double, byte>(values)); }
        internal void Read(Span<double> values) { Read(MemoryMarshal.Cast<double, byte>(values)); }

        /// <summary>
        /// Builds a 32-bit field tag. The low 16 bits hold the index's low byte and (-index)'s low
        /// byte, and the high 16 bits are their complement with the top bit set, so field tags are
        /// negative. Index 1 gives 0x80FEFF01.
        /// </summary>
        static int MakeFieldIndex(int index)
        {
            UInt32 w = (UInt16)((-index << 8) | (byte)index);
            UInt32 w2 = (UInt16)((w ^ 0xFFFF) | 0x8000);
            return (int)(w2 << 16 | w);
        }
        /// <summary>
        /// Same as a field tag but with the top bit cleared, so type tags are non-negative and
        /// never equal a field tag; index 1 gives 0x00FEFF01.
        /// </summary>
        static int MakeTypeIndex(int index)
        {
            UInt32 w = (UInt16)((-index << 8) | (byte)index);
            UInt32 w2 = (UInt16)((w ^ 0xFFFF) & 0x7FFF);
            return (int)(w2 << 16 | w);
        }

        private void WriteTypeIndex(int index) {
            var value = MakeTypeIndex(index);
            WriteInt32(value);
        }
        private void WriteTypeIndex(SerType type) {
            WriteTypeIndex((int)type);
        }
        /// <summary>
        /// Recovers the index from the low byte as a signed value and rebuilds the tag to compare.
        /// Only indices from -128 to 127 round-trip, and any other 32-bit value is reported as
        /// corrupt.
        /// </summary>
        private int ReadTypeIndex()
        {
            var value = ReadInt32();
            sbyte index = (sbyte)value;
            if (value == MakeTypeIndex(index)) return index;
            throw new SerError($"Corrupt Type index 0x{value:X8} at {Position-4}");
        }
        // normal fields are positive assumes a field exists
        private void WriteFieldIndex(int index, bool check = true)
        {
            // For named fields, the first one written in an object must start exactly where the
            // object's data begins, so raw data cannot come before the fields.
            if (check)
            {
                if (_startField == 0)
                {
                    _startField = Position;
                    if (_startField != _startData) throw new SerError("Raw data written before first field of object");
                }
            }
            var value = MakeFieldIndex(index);
            WriteInt32(value);
        }
        private void WriteFieldIndex(string name)
        {
            int index = FieldNameToIndex(name);
            WriteFieldIndex(index, true);
        }
        /// <summary>
        /// Validated the same way as type tags; only indices from -128 to 127 round-trip.
        /// </summary>
        private int ReadFieldIndex()
        {
            var index = ReadInt32();
            sbyte v = (sbyte)index;
            var v2 = MakeFieldIndex(v);
            if (index == v2) return v;
            throw new SerError($"Corrupt Field index 0x{index:X8} at {Position-4}");
        }

        // primitive stream writers
        internal void WriteByte(byte value) { _writer.Write(value); }
        internal byte ReadByte() { return _reader.ReadByte(); }

        /// <summary>
        /// BinaryWriter encodes chars with its text encoding, UTF-8 unless another is given, so the
        /// byte count depends on the character.
        /// </summary>
        internal void WriteChar(char value) { _writer.Write(value); }
        internal char ReadChar() { return _reader.ReadChar(); }

        internal void WriteBoolean(bool value) { _writer.Write(value); }
        internal bool ReadBoolean() { return _reader.ReadBoolean(); }

        internal void WriteInt32(Int32 value) { _writer.Write(value); }
        internal Int32 ReadInt32() { return _reader.ReadInt32(); }

        internal void WriteUInt32(UInt32 value) { _writer.Write(value); }
        internal UInt32 ReadUInt32() { return _reader.ReadUInt32(); }

        internal void WriteInt64(Int64 value) { _writer.Write(value); }
        internal Int64 ReadInt64() { return _reader.ReadInt64(); }

        internal void WriteDouble(Double value) { _writer.Write(value); }
        internal Double ReadDouble() { return _reader.ReadDouble(); }

        /// <summary>
        /// Writes an Int32 count of UTF-16 units followed by 2 bytes per unit; ReadString reverses
        /// this.
        /// </summary>
        internal void WriteString(String value)
        {
            WriteInt32(value.Length);
            Write(value.ToCharArray());
        }
        internal String ReadString()
        {
            int length = ReadInt32();
            char[] chars = new char[length];
            Read(chars.AsSpan());
            return new String(chars);
        }

        internal void Write(Span<byte> s) { _writer.Write(s); }

        /// <summary>
        /// BinaryReader.Read can return fewer bytes than requested, and a short read here is
        /// treated as end of stream.
        /// </summary>
        internal void Read(Span<byte> s)
        {
            var read = _reader.Read(s);
            if (read == s.Length) return;
            throw new EndOfStreamException();
        }

        internal object Root { get; set; }
        internal SerVersion SerVersion { get; private set; }
        internal SerVersion CurrVersion { get; private set; }
        internal string AplVersion { get; private set; }

        public bool HasErrors
        {
            get => _HasErrors;
            set => _HasErrors = value;
        }

       bool _HasErrors;
        /// <summary>
        /// The method is bound once, and the bound method is then called again on each use.
        /// </summary>
        static Dictionary<string, ReaderDelegate> GetTypenameReaders()
        {
            if (_GetTypenameReaders == null)
            {
                _GetTypenameReaders =  BindMethod<GetTypenameReadersDelegate>("GetTypenameReaders");
            }
            return _GetTypenameReaders();
        }

         static Dictionary<string, WriterDelegate> GetTypenameWriters()
        {
            if (_GetTypenameWriters == null)
            {
                _GetTypenameWriters = BindMethod<GetTypenameWritersDelegate>("GetTypenameWriters");
            }
            return _GetTypenameWriters();
        }

        /// <summary>
        /// Looks up the type BrideTo.Core.SerCore in the shared assembly, finds a public static
        /// method by name, and wraps it in a delegate of the given type.
        /// </summary>
        private static Delegate BindMethod(string methodName, Type type)
        {
            if (_serCoreType == null)
            {
                try
                {
                    _serCoreType = _serCoreAsm.GetType("BrideTo.Core.SerCore");
                }
                catch (Exception e)
                {
                    throw new SystemError($"Ser.BindMethod could not bind {methodName}: {e}");
                }
            }
            MethodInfo mi = null;
            try
            {
                // A missing method leaves mi null; the exception raised by the next call is caught
                // and reported as SystemError.
                mi = _serCoreType.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public);
            }
            catch (AmbiguousMatchException)
            {
                throw new SystemError("Ser.BindMethod multiple occurrences found for " + methodName);
            }
            try
            {
                return mi.CreateDelegate(type);
            }
            catch (Exception e)
            {
                throw new SystemError($"Prim.BindMethod could not bind {methodName}: {e}");
            }
        }
        private static T BindMethod<T>(string methodName) where T : Delegate
        {
            return (T)BindMethod(methodName, typeof(T));
        }

        internal void AddFixup(ISerFixup obj) { Fixups.Add(new SerFixup(obj)); }
        internal void AddFixup(ISerFixup obj, object data) { Fixups.Add(new SerFixup(obj, data)); }

        /// <summary>
        /// Runs queued fixups in rounds until none remain; fixups added during a round go into a
        /// fresh list and run in the next round.
        /// </summary>
        internal void DoFixups(object root)
        {
            Root = root;
            while (Fixups.Count > 0)
            {
                var fixups = Fixups;  // in case fixups add more fixups
                Fixups = new List<SerFixup>();
                foreach (var fixup in fixups)
                {
                    fixup.obj.Fixup(this, fixup.data);
                }
            }
        }

        /// <summary>
        /// Written straight to the stream as Signature.Length + 20 bytes, with each Int32 in the
        /// machine's byte order; this prefix is separate from the hashed record.
        /// </summary>
        internal void WriteSigVer(Version assemblyVersion)
        {
            _stream.Write(Signature, 0, Signature.Length);
            _stream.Write(BitConverter.GetBytes((int)CurrVersion), 0, 4);
            _stream.Write(BitConverter.GetBytes(assemblyVersion.Major), 0, 4);
            _stream.Write(BitConverter.GetBytes(assemblyVersion.Minor), 0, 4);
            _stream.Write(BitConverter.GetBytes(assemblyVersion.Build), 0, 4);
            _stream.Write(BitConverter.GetBytes(assemblyVersion.Revision), 0, 4);
        }
        /// <summary>
        /// Reads the prefix WriteSigVer wrote and sets SerVersion and AplVersion from it; the
        /// stream is left just after the prefix.
        /// </summary>
        internal void ReadSigVer()
        {
            long startPos = _stream.Position;
            int sigVerLen = Signature.Length + 20; // 5 Int32s
            byte[] bytes = new byte[sigVerLen];
            int amt = _stream.Read(bytes, 0, sigVerLen);
            if (amt != sigVerLen) throw new WsFileError("This is not a valid APL64 workspace");
            bool ok = true;
            for (int i = 0; ok && i < Signature.Length; i++)
            {
                ok = bytes[i] == Signature[i];
            }
            // When the signature does not match, OldSig is checked at OldSigOffset to recognise
            // the older format.
            if (!ok)
            {
                // check if this is an old AlbeTix file
                ok = true;
                for (int i = 0; ok && i < OldSig.Length; i++)
                {
                    ok = bytes[OldSigOffset+i] == OldSig[i];
                }
                if (!ok)
                {
                    throw new WsFileError("This is not a valid AlbeTix workspace");
                }
                // An old file has no prefix, so the stream is rewound and the file is reported as
                // Version0.
                _stream.Position = startPos;
                SerVersion = SerVersion.Version0;
                return;
            }
            int n = Signature.Length;
            SerVersion = (SerVersion)BitConverter.ToInt32(bytes, n);
            int major = BitConverter.ToInt32(bytes, n+=4);
            int minor = BitConverter.ToInt32(bytes, n+=4);
            int build = BitConverter.ToInt32(bytes, n+=4);
            int rev = BitConverter.ToInt32(bytes, n+=4);
            Debug.Assert(sigVerLen == n+4);
            AplVersion = $"{major}.{minor}.{build}.{rev}";
            // Files from a newer format version than CurrVersion are refused; older ones pass.
            if (SerVersion > CurrVersion)
            {
                throw new WsFileError("Workspace was saved by a newer version (" + AplVersion + ") of APL64");
            }
        }

        /// <summary>
        /// Opens the file read-only and shared for reading, reads only the prefix and returns its
        /// version, Version0 for old-format files.
        /// </summary>
        internal static SerVersion PeekVersion(Assembly coreAssembly, string filename)
        {
            using (var fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var ser = new Ser(coreAssembly, fileStream);

                ser.ReadSigVer();
                return ser.SerVersion;
            }
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless LOG_SER is defined where they
        /// are made.
        /// </summary>
        [Conditional("LOG_SER")]
        public static void Log(string message)
        {
            Trace.WriteLine("«SER» " + message);
        }
    }
}

/*
 * Defines a fixed 240-byte binary record in which every field sits at an explicit byte offset, so
 * the struct can be copied to or from a raw 240-byte buffer with no runtime padding or reordering.
 * Fields run back to back with no gaps. The record holds 32 single signature bytes, then a run of
 * 4- and 8-byte integers, then a pair of 64-bit digest words, then 56 reserved bytes that fill it
 * to its end. Several 8-byte fields start at offsets that are not multiples of eight, which the
 * explicit layout permits.
 */
using System.Runtime.InteropServices;

namespace BrideTo.Files
{
    /// <summary>
    /// Size = 240 fixes the struct at 240 bytes. The last field, Reserved55 at offset 239, ends
    /// exactly at that boundary, so a new field has to take bytes from the reserved run rather than
    /// extend the record.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 240)]
    internal struct HeaderMapStruct
    {
        /// <summary>
        /// The signature occupies offsets 0 through 31 as 32 separate byte fields rather than an
        /// array. That keeps the struct free of references and blittable, but comparing or copying
        /// the signature means touching each field in turn.
        /// </summary>
        [FieldOffset(0)]
        internal byte Sig00;
        [FieldOffset(1)]
        internal byte Sig01;
        [FieldOffset(2)]
        internal byte Sig02;
        [FieldOffset(3)]
        internal byte Sig03;
        [FieldOffset(4)]
        internal byte Sig04;
        [FieldOffset(5)]
        internal byte Sig05;
        [FieldOffset(6)]
        internal byte Sig06;
        [FieldOffset(7)]
        internal byte Sig07;
        [FieldOffset(8)]
        internal byte Sig08;
        [FieldOffset(9)]
        internal byte Sig09;
        [FieldOffset(10)]
        internal byte Sig10;
        [FieldOffset(11)]
        internal byte Sig11;
        [FieldOffset(12)]
        internal byte Sig12;
        [FieldOffset(13)]
        internal byte Sig13;
        [FieldOffset(14)]
        internal byte Sig14;
        [FieldOffset(15)]
        internal byte Sig15;
        [FieldOffset(16)]
        internal byte Sig16;
        [FieldOffset(17)]
        internal byte Sig17;
        [FieldOffset(18)]
        internal byte Sig18;
        [FieldOffset(19)]
        internal byte Sig19;
        [FieldOffset(20)]
        internal byte Sig20;
        [FieldOffset(21)]
        internal byte Sig21;
        [FieldOffset(22)]
        internal byte Sig22;
        [FieldOffset(23)]
        internal byte Sig23;
        [FieldOffset(24)]
        internal byte Sig24;
        [FieldOffset(25)]
        internal byte Sig25;
        [FieldOffset(26)]
        internal byte Sig26;
        [FieldOffset(27)]
        internal byte Sig27;
        [FieldOffset(28)]
        internal byte Sig28;
        [FieldOffset(29)]
        internal byte Sig29;
        [FieldOffset(30)]
        internal byte Sig30;
        [FieldOffset(31)]
        internal byte Sig31;
        /// <summary>
        /// Version starts at 32, right after the last signature byte at 31. From here on, each
        /// field's offset is the previous offset plus the previous field's size; for example,
        /// Version at 32 plus 4 bytes puts Flag00 at 36.
        /// </summary>
        [FieldOffset(32)]
        internal int Version;
        [FieldOffset(36)]
        internal int Flag00;
        [FieldOffset(40)]
        internal uint FirstCompNo;
        [FieldOffset(44)]
        internal uint NextCompNo;
        [FieldOffset(48)]
        internal int User;
        /// <summary>
        /// Timestamp is an 8-byte value covering bytes 52 through 59. Since 52 is not a multiple of
        /// eight, the explicit layout packs it without alignment padding, and Directory then
        /// follows at 60.
        /// </summary>
        [FieldOffset(52)]
        internal ulong Timestamp;
        [FieldOffset(60)]
        internal long Directory;
        [FieldOffset(68)]
        internal uint DirSize;
        [FieldOffset(72)]
        internal uint DirCount;
        [FieldOffset(76)]
        internal long Holes;
        [FieldOffset(84)]
        internal int HolesSize;
        [FieldOffset(88)]
        internal int HolesCount;
        [FieldOffset(92)]
        internal long AccessMat;
        /// <summary>
        /// No two fields here overlap, even though explicit layout would allow it. A wrong offset
        /// on any field would silently alias it with a neighbour instead of failing to compile, so
        /// offsets must be kept in step with field sizes.
        /// </summary>
        [FieldOffset(100)]
        internal int AccessMatBytes;
        [FieldOffset(104)]
        internal long Gas;
        [FieldOffset(112)]
        internal uint CompOffset;
        [FieldOffset(116)]
        internal long LostSpace;
        [FieldOffset(124)]
        internal ulong Transaction;
        [FieldOffset(132)]
        internal long Comp0Addr;
        [FieldOffset(140)]
        internal int Comp0Len;
        [FieldOffset(144)]
        internal ulong Comp0Timestamp;
        [FieldOffset(152)]
        internal int Comp0User;
        [FieldOffset(156)]
        internal ulong CreateTimestamp;
        [FieldOffset(164)]
        internal int CreateUser;
        /// <summary>
        /// HolesDigestWord00 and HolesDigestWord01 together span bytes 168 through 183. That is
        /// sixteen bytes held as two ulong halves, with the 00 half at the lower offset.
        /// </summary>
        [FieldOffset(168)]
        internal ulong HolesDigestWord00;
        [FieldOffset(176)]
        internal ulong HolesDigestWord01;
        /// <summary>
        /// Reserved00 through Reserved55 cover offsets 184 to 239, which is 56 bytes in all (240 -
        /// 184 = 56), padding the record out to its fixed size.
        /// </summary>
        [FieldOffset(184)]
        internal byte Reserved00;
        [FieldOffset(185)]
        internal byte Reserved01;
        [FieldOffset(186)]
        internal byte Reserved02;
        [FieldOffset(187)]
        internal byte Reserved03;
        [FieldOffset(188)]
        internal byte Reserved04;
        [FieldOffset(189)]
        internal byte Reserved05;
        [FieldOffset(190)]
        internal byte Reserved06;
        [FieldOffset(191)]
        internal byte Reserved07;
        [FieldOffset(192)]
        internal byte Reserved08;
        [FieldOffset(193)]
        internal byte Reserved09;
        [FieldOffset(194)]
        internal byte Reserved10;
        [FieldOffset(195)]
        internal byte Reserved11;
        [FieldOffset(196)]
        internal byte Reserved12;
        [FieldOffset(197)]
        internal byte Reserved13;
        [FieldOffset(198)]
        internal byte Reserved14;
        [FieldOffset(199)]
        internal byte Reserved15;
        [FieldOffset(200)]
        internal byte Reserved16;
        [FieldOffset(201)]
        internal byte Reserved17;
        [FieldOffset(202)]
        internal byte Reserved18;
        [FieldOffset(203)]
        internal byte Reserved19;
        [FieldOffset(204)]
        internal byte Reserved20;
        [FieldOffset(205)]
        internal byte Reserved21;
        [FieldOffset(206)]
        internal byte Reserved22;
        [FieldOffset(207)]
        internal byte Reserved23;
        [FieldOffset(208)]
        internal byte Reserved24;
        [FieldOffset(209)]
        internal byte Reserved25;
        [FieldOffset(210)]
        internal byte Reserved26;
        [FieldOffset(211)]
        internal byte Reserved27;
        [FieldOffset(212)]
        internal byte Reserved28;
        [FieldOffset(213)]
        internal byte Reserved29;
        [FieldOffset(214)]
        internal byte Reserved30;
        [FieldOffset(215)]
        internal byte Reserved31;
        [FieldOffset(216)]
        internal byte Reserved32;
        [FieldOffset(217)]
        internal byte Reserved33;
        [FieldOffset(218)]
        internal byte Reserved34;
        [FieldOffset(219)]
        internal byte Reserved35;
        [FieldOffset(220)]
        internal byte Reserved36;
        [FieldOffset(221)]
        internal byte Reserved37;
        [FieldOffset(222)]
        internal byte Reserved38;
        [FieldOffset(223)]
        internal byte Reserved39;
        [FieldOffset(224)]
        internal byte Reserved40;
        [FieldOffset(225)]
        internal byte Reserved41;
        [FieldOffset(226)]
        internal byte Reserved42;
        [FieldOffset(227)]
        internal byte Reserved43;
        [FieldOffset(228)]
        internal byte Reserved44;
        [FieldOffset(229)]
        internal byte Reserved45;
        [FieldOffset(230)]
        internal byte Reserved46;
        [FieldOffset(231)]
        internal byte Reserved47;
        [FieldOffset(232)]
        internal byte Reserved48;
        [FieldOffset(233)]
        internal byte Reserved49;
        [FieldOffset(234)]
        internal byte Reserved50;
        [FieldOffset(235)]
        internal byte Reserved51;
        [FieldOffset(236)]
        internal byte Reserved52;
        [FieldOffset(237)]
        internal byte Reserved53;
        [FieldOffset(238)]
        internal byte Reserved54;
        [FieldOffset(239)]
        internal byte Reserved55;
    }
}

/*
 * Builds a diagnostic text description of any array: the top state-indicator line, its type,
 * flags, reference count, element count, shape, formatted values and a hexadecimal dump of its
 * storage. The optional left argument caps the dump in bytes. Each type converts that cap to an
 * element count and breaks lines so that each dump line holds 32 bytes.
 */
using BrideTo.Data;
using BrideTo.Data.Extensions;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.XDR, "CodeBy: Avery", "Done")]
        internal static Aval XDR(Apl apl, Aval left, Aval right)
        {
            // The default dump size is 256 bytes; a left argument below 1 is raised to 1, so at
            // least one unit is shown.
            int bytes = 256;
            if (left != null)
            {
                bytes = left.GetInt();
                if (bytes < 1)
                    bytes = 1;
            }
            StringBuilder result = new StringBuilder();
            var si = new SiBuilder(apl);
            string[] siLines = si.Build(SiMode.ShowCode, 0, 1, 1024);
            if (siLines.Length > 0)
                result.AppendNL(siLines[0]);
            result.Append($"type>{right.Type} ");
            result.Append($"flags>{right.Flags} ");
            // Shared arrays print "Shared" instead of a reference count.
            if ((right.Flags & AvalFlags.IsShared) != 0) result.Append("refs>Shared ");
            else result.Append($"refs>{right.RefCount} ");
            int nelm = right.Nelm;
            result.Append($"nelm>{nelm} ");
            if (right.Rank > 0)
            {
                result.Append("shape>");
                foreach (int x in right.Shape)
                    result.Append($"{x} ");
            }
            result.Append($"values>\r  ");
            // An unlimited print width is replaced by 80 columns; otherwise ⎕PW minus one is used
            // to format the values.
            int qpw = apl.QuadPW;
            if (qpw == int.MaxValue)
                qpw = 80;
            else
                qpw -= 1;
            result.Append(right.ToString(qpw));
            result.Append($"\rhex>");
            switch (right.Type)
            {
                case DT.Zc:
                {
                    byte[] source = right.ZcValues;
                    for (int i = 0; i < bytes && i < nelm; i++)
                    {
                        if ((i % 32) == 0)
                            result.Append("\r ");
                        result.Append($" {source[i]:X2}");
                    }

                    break;
                }
                case DT.Char:
                {
                    // The byte cap rounds up to whole two-byte chars, which are dumped as ushort
                    // codes 16 per line; a cap of 5 shows 3 chars.
                    bytes = (bytes + 1) / 2;
                    Span<ushort> ushorts = MemoryMarshal.Cast<char, ushort>(right.CharValues.AsSpan());
                    for (int i = 0; i < bytes && i < nelm; i++)
                    {
                        if ((i % 16) == 0)
                            result.Append("\r ");
                        result.Append($" {ushorts[i]:X4}");
                    }

                    break;
                }
                case DT.Ucs:
                {
                    // Four bytes per code point: a cap of 5 rounds up to 2 elements, shown 8 per
                    // line.
                    bytes = (bytes + 3) / 4;
                    uint[] source = right.UcsValues;
                    for (int i = 0; i < bytes && i < nelm; i++)
                    {
                        if ((i % 8) == 0)
                            result.Append("\r ");
                        result.Append($" {source[i]:X8}");
                    }

                    break;
                }
                // Booleans are dumped from their packed bytes, so the loop is bounded by the
                // packed array length rather than the element count.
                case DT.Bool:
                {
                    byte[] source = right.BoolValues.PackedBytes;
                    for (int i = 0; i < bytes && i < source.Length; i++)
                    {
                        if ((i % 32) == 0)
                            result.Append("\r ");
                        result.Append($" {source[i]:X2}");
                    }

                    break;
                }
                case DT.Int:
                {
                    int[] source = right.IntValues;
                    bytes = (bytes + 3) / 4;
                    for (int i = 0; i < bytes && i < nelm; i++)
                    {
                        if ((i % 8) == 0)
                            result.Append("\r ");
                        result.Append($" {source[i]:X8}");
                    }

                    break;
                }
                case DT.Double:
                {
                    Span<long> dbl = MemoryMarshal.Cast<double, long>(right.DoubleValues.AsSpan());
                    // Each double is shown as its 64-bit pattern reinterpreted as a long; a cap of
                    // 9 bytes shows 2 values, 4 per line.
                    bytes = (bytes + 7) / 8;
                    for (int i = 0; i < bytes && i < nelm; i++)
                    {
                        if ((i % 4) == 0)
                            result.Append("\r ");
                        result.Append($" {dbl[i]:X16}");
                    }

                    break;
                }
                // Other types, such as nested arrays, get no hex dump.
                default:
                    result.Append(" ...");
                    break;
            }
            return new Aval(result.ToString());
        }
    }
}

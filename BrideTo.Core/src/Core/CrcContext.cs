using System;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Computes ⎕CRC over the bytes of an array. The kind chooses the checksum: 1 is CRC-16
/// (polynomial 0x8005), 2 is CRC-16-CCITT (0x1021), 3 is CRC-32 (0x04C11DB7), each taken least
/// significant bit first. With option 1 the result is complemented at the end, with option 0 it is
/// returned as it stands. The default arguments of ⎕CRC (initial ¯1, kind 3, option 1) thus give
/// the usual CRC-32. Byte characters are taken as they are, other characters as UTF-8, numbers as
/// one byte each (¯128 to 255).
/// </summary>
internal class CrcContext
{
    private readonly uint _poly;
    private readonly uint _mask;
    private readonly bool _complement;

    internal CrcContext(int kind, int option)
    {
        (_poly, _mask) = kind switch
        {
            1 => (0xA001u, 0xFFFFu),
            2 => (0x8408u, 0xFFFFu),
            3 => (0xEDB88320u, 0xFFFFFFFFu),
            _ => throw new DomainError("")
        };
        if (option is not (0 or 1)) throw new DomainError("");
        _complement = option == 1;
    }

    internal int Calc(Aval data, int initial)
    {
        uint crc = (uint)initial & _mask;
        foreach (byte b in Bytes(data))
        {
            crc ^= b;
            for (int k = 0; k < 8; k++)
                crc = (crc & 1) != 0 ? (crc >> 1) ^ _poly : crc >> 1;
        }
        return (int)(_complement ? crc ^ _mask : crc);
    }

    private static byte[] Bytes(Aval data)
    {
        if (data.Type == DT.Zc) return data.ZcValues.AsSpan(0, data.Nelm).ToArray();
        if (data.IsChar()) return Encoding.UTF8.GetBytes(data.GetString());
        if (data.IsNum())
            return Array.ConvertAll(data.AsInt(), i => i is >= -128 and <= 255 ? (byte)i : throw new DomainError(""));
        throw new DomainError("");
    }
}

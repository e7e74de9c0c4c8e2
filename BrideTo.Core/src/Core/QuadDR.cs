/*
 * Implements the ⎕DR system function. Monadically it reports a numeric code for the right
 * argument's storage type. Dyadically, a character left argument names an operation (hashing,
 * wrapping, copying, XML or JSON serialization, or the TEST, I64 and F64 helpers), and DR matches
 * the name by string comparison. Other names and nested left arguments go to DrZip.Diflate, and
 * numeric codes go to QdrDyad. QdrDyad sizes its result with LengthOfLastDimensionOfZ, then either
 * reinterprets raw bytes through the QdrAs* copiers or converts element by element with range
 * flags. The hash object is kept on the Apl instance and reused between calls that ask for the
 * same algorithm.
 */
using BrideTo.Data;

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace BrideTo.Core
{
  internal partial class Quad
  {
    /// <summary>
    /// Dispatches on the left argument. No left argument means the monadic form, a character vector
    /// or scalar string names an operation, a nested left goes to DrZip.Diflate, and any other left
    /// holds conversion codes for QdrDyad. Every successful dyadic branch that sets avRes jumps to
    /// LEndDR, so the result is returned from one place.
    /// </summary>
    [DevStatus(
      Q.DR,
      "CodeBy: Alex",
      "CodeBy: Sam",
      "TestBy: Sam",
      "Done",
      null, null, null, null, null,
      35,
      "C:\\Users\\devuser\\source\\repos\\BrideToLLC\\APL64\\NetCore\\Engine\\BrideTo.Core\\Quad\\QuadDR.cs")]
    internal static Aval? DR(
      Apl       apl,
      Aval?     avLeft,
      Aval      avRight)
    {
      Aval? avRes;
      if (avLeft != null)            // DYADIC                                X←(KL KR) ⎕DR R
      {
        if (avLeft.Type == DT.Zc
        ||  avLeft.Type == DT.Char
        ||  avLeft.Type == DT.String)
        {
          // Only a character vector or a scalar string is accepted as an operation name; a
          // character matrix or a scalar character reaches the rank error below.
          if ((avLeft.Type == DT.Zc || avLeft.Type == DT.Char) && avLeft.Rank == 1
          ||  avLeft.Type == DT.String && avLeft.Rank == 0)
          {
            var arg = avLeft.GetChars().ToString();
            // Most names match only in all upper or all lower case, so 'Md5' is not a hash request
            // and falls through to DrZip.Diflate. XML, UNXML, JSON and UNJSON are compared
            // case-insensitively instead.
            if (arg == "MD5"    || arg == "md5"   )
            {
              // The hash object is replaced only when a different algorithm is requested, so
              // repeated MD5 calls reuse one object. The type test works because MD5.Create
              // returns a subclass of MD5; the SHA branches below follow the same pattern.
              if (!(apl.HashAlg is System.Security.Cryptography.MD5))
              {
                apl.HashAlg = System.Security.Cryptography.MD5.Create();
              }
              avRes = ComputeHash(apl.HashAlg, avRight);
              goto LEndDR;
            }
            if (arg == "SHA1"   || arg == "sha1"  )
            {
              if (!(apl.HashAlg is System.Security.Cryptography.SHA1))
              {
                apl.HashAlg = System.Security.Cryptography.SHA1.Create();
              }
              avRes = ComputeHash(apl.HashAlg, avRight);
              goto LEndDR;
            }
            if (arg == "SHA256" || arg == "sha256")
            {
              if (!(apl.HashAlg is System.Security.Cryptography.SHA256))
              {
                apl.HashAlg = System.Security.Cryptography.SHA256.Create();
              }
              avRes = ComputeHash(apl.HashAlg, avRight);
              goto LEndDR;
            }
            if (arg == "SHA384" || arg == "sha384")
            {
              if (!(apl.HashAlg is System.Security.Cryptography.SHA384))
              {
                apl.HashAlg = System.Security.Cryptography.SHA384.Create();
              }
              avRes = ComputeHash(apl.HashAlg, avRight);
              goto LEndDR;
            }
            if (arg == "SHA512" || arg == "sha512")
            {
              if (!(apl.HashAlg is System.Security.Cryptography.SHA512))
              {
                apl.HashAlg = System.Security.Cryptography.SHA512.Create();
              }
              avRes = ComputeHash(apl.HashAlg, avRight);
              goto LEndDR;
            }

            if (arg == "WRAPL"  || arg == "wrapl" )
            {
              // Serializes the right argument to the compact wrapped byte form and returns those
              // bytes; UNWRAPL below takes such bytes back.
              avRes = new Aval(apl.Wrapl.Wrap(avRight, Wrapl.Mode.COMPACT));
              goto LEndDR;
            }
            if (arg == "WRAPB"  || arg == "wrapb" )
            {
              throw new NonceError();
            }

            if (arg == "UNWRAPL"|| arg == "unwrapl")
            {
              // Unwrapping needs a simple zchar vector such as WRAPL produces; any other type or
              // rank is a domain error.
              if (avRight.Type != DT.Zc || avRight.Rank != 1)
              {
                throw new DomainError();
              }

              avRes = apl.Wrapl.UnWrap(Array.ConvertAll(avRight.ZcValues, s => (byte)s), Wrapl.Mode.COMPACT, true);
              goto LEndDR;
            }
            if (arg == "UNWRAPB"|| arg == "unwrapb")
            {
              throw new NonceError();
            }

            if (arg == "COPY"   || arg == "copy"  )
            {                                          // COPY(X) is essentially that of V2:=V1

              avRes = avRight.Clone();                 // return the array with the data copied into a new Aval.Values object

              goto LEndDR;
            }
            if (arg.ToUpperInvariant() == "XML"   )
            {                                          // X←(⊂'XML') ⎕DR R makes an XML text of the value R in BrideTo format

              UTF8Encoding utf8 = new UTF8Encoding();  // utf8 encode the unicode string to a bytearray
              // The result holds the UTF-8 encoding of the XML text rather than its characters.
              avRes = new Aval(utf8.GetBytes(AvalToXml(avRight)));

              goto LEndDR;
            }
            if (arg.ToUpperInvariant() == "UNXML" )
            {                                          // X←(⊂'UNXML') ⎕DR R 

              // Reads the right argument's text as XML in the format AvalToXml writes and rebuilds
              // the value from it.
              avRes = AvalFromXml(avRight.GetString());

              goto LEndDR;
            }
            if (arg.ToUpperInvariant() == "JSON"   )
            {                                          // X←(⊂'JSON') ⎕DR R makes a JSON text of the value R in BrideTo format

              // JSON is derived from the same XML that the XML branch produces: the text is loaded
              // into an XmlDocument, Newtonsoft.Json turns its element tree into JSON, and that
              // JSON is returned as UTF-8 bytes.
              XmlDocument doc = new XmlDocument();
              doc.LoadXml(AvalToXml(avRight));

              var jsonText = Newtonsoft.Json.JsonConvert.SerializeXmlNode(doc);

              UTF8Encoding utf8 = new UTF8Encoding();  // utf8 encode the unicode string to a bytearray
              avRes = new Aval(utf8.GetBytes(jsonText));

              goto LEndDR;
            }
            if (arg.ToUpperInvariant() == "UNJSON" )
            {                                          // X←(⊂'UNJSON') ⎕DR R 

              // Newtonsoft.Json rebuilds an XmlDocument from the JSON text. The document is then
              // written back out as XML text so that AvalFromXml can restore the value, which
              // makes UNJSON the reverse of the JSON branch.
              var xns = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(avRight.GetString());
              string xmlText;

              using (var stringWriter = new System.IO.StringWriter())
              {
                using (var xmlTextWriter = XmlWriter.Create(stringWriter))
                {
                  xns.WriteTo(xmlTextWriter);
                  // The XmlWriter buffers its output, so it must be flushed before the
                  // StringWriter's buffer is read; otherwise the text could be incomplete.
                  xmlTextWriter.Flush();
                  xmlText = stringWriter.GetStringBuilder().ToString();
                }
              }

              avRes = AvalFromXml(xmlText);

              goto LEndDR;
            }

            if (arg == "TEST" || arg == "test")
            {
              // Splits a double into the two 32-bit halves of its 64-bit integer value; see
              // QdrTest.
              avRes = QdrTest(avRight);
              goto LEndDR;
            }
            if (arg == "I64" || arg == "i64")
            {
              avRes = icfFloatToInt64(avRight);
              goto LEndDR;
            }
            if (arg == "F64" || arg == "f64")
            {
              avRes = icfInt64ToFloat(avRight);
              goto LEndDR;
            }

            // Any other name is passed on, together with both arguments, to DrZip.Diflate.
            avRes = DrZip.Diflate(apl, avLeft, avRight);
            goto LEndDR;
          }
          // A character left argument of the wrong rank, such as a matrix, a character scalar or a
          // string vector, is reported as a rank error.
          RankError.Throw();
        }

        // A nested left argument also goes to DrZip.Diflate; a simple non-character left holds
        // conversion codes that QdrDyad handles.
        if (avLeft.Type == DT.Aval)
        {
          avRes = DrZip.Diflate(apl, avLeft, avRight);
        }
        else
        {
          avRes = QdrDyad(apl, avLeft, avRight);
        }
      }
      else                         // MONADIC                       R←⎕DR Rex
      {
        // The monadic form maps the storage type to a code, e.g. a double array gives 645. A
        // nested Aval gives 326 and a non-nested Aval gives 807; QdrDyad's list of read codes
        // includes each of these codes.
        int fetchType;
        switch (avRight.Type)
        {
          case DT.Bool: fetchType = 11; break;
          case DT.Zc:   fetchType = 82; break;
          case DT.Char: fetchType = 162; break;
          case DT.Ucs: fetchType = 322; break;
          case DT.String: fetchType = 164; break;
          case DT.Int: fetchType = 323; break;
          case DT.Double: fetchType = 645; break;
          case DT.Aval: fetchType = avRight.IsNested ? 326 : 807; break;
          default: throw new DTError();
        }

        avRes = new Aval(fetchType);
      }
      LEndDR:

      return avRes;
    }

    /// <summary>
    /// Hashes the raw element bytes of a simple scalar or vector and returns the digest as an int
    /// vector. Ints take 4 bytes, doubles 8 and chars 2, laid out by BitConverter in the machine's
    /// byte order. Zchars are hashed as their own bytes, and booleans are passed through
    /// CompactBool first. A nested argument or one of rank above 1 is rejected before any bytes are
    /// built.
    /// </summary>
    internal static Aval ComputeHash(System.Security.Cryptography.HashAlgorithm hashAlg, Aval av)
    {
      if (av.Rank > 1) throw new RankError();
      if (!av.IsSimple) throw new DomainError();

      byte[]? bytes = null;
      byte[]? bytes0 = null;
      byte[]? sourceBytes = null;

      // nChars drives the fixed-width loops; the string case below measures its text separately.
      int nChars = av.Nelm;
      int size;

      // get the bytes of the values of the array
      switch (av.Type)
      {
        case DT.Bool:
          sourceBytes = hashAlg.ComputeHash(CompactBool(av.BoolValues));
          break;
        case DT.Int:
          size = 4;
          bytes0 = new byte[av.Nelm * size];
          for (int i = 0; i < nChars; i++)
          {
            bytes = BitConverter.GetBytes(av.IntValues[i]);
            Array.Copy(bytes, 0, bytes0, i * size, size);
          }
          sourceBytes = hashAlg.ComputeHash(bytes0);
          break;
        case DT.Double:
          size = 8;
          bytes0 = new byte[av.Nelm * size];
          for (int i = 0; i < nChars; i++)
          {
            bytes = BitConverter.GetBytes(av.DoubleValues[i]);
            Array.Copy(bytes, 0, bytes0, i * size, size);
          }
          sourceBytes = hashAlg.ComputeHash(bytes0);
          break;
        case DT.Zc:
          bytes0 = Array.ConvertAll(av.ZcValues, s => s);
          sourceBytes = hashAlg.ComputeHash(bytes0);
          break;
        case DT.Char:
          size = 2;
          bytes0 = new byte[av.Nelm * size];
          for (int i = 0; i < nChars; i++)
          {
            bytes = BitConverter.GetBytes(av.CharValues[i]);
            Array.Copy(bytes, 0, bytes0, i * size, size);
          }
          sourceBytes = hashAlg.ComputeHash(bytes0);
          break;
        case DT.String:
          size = 2;
          // A string's text length is not Nelm, so the buffer is sized from the text and filled
          // from its Chars at two bytes each; e.g. 'abc' gives a 6-byte buffer.
          string text = av.GetString();
          int textLength = text.Length;
          bytes0 = new byte[textLength * size];
          Chars chars = av.GetChars();
          for (int i = 0; i < textLength; i++)
          {
            bytes = BitConverter.GetBytes(chars[i]);
            Array.Copy(bytes, 0, bytes0, i * size, size);
          }
          sourceBytes = hashAlg.ComputeHash(bytes0);
          break;
        default: throw new DomainError();
      }

      // ArrayConverter regroups the digest bytes into integers, and the result vector's length is
      // the length of that regrouped array.
      uint[] result = ArrayConverter.GetIntArrayFromByteArray(sourceBytes);

      return new Aval(DT.Int, new int[] { result.Length }, result);
    }

    private static string AvalToXml(Aval arg)       // private function to put an Aval.Values as xml text in a string
    {
      MemoryStream memStream = new MemoryStream();

      Aval.ToXml<Aval>(memStream, arg);

      // Aval.ToXml leaves the stream positioned at its end, so it is rewound before reading;
      // without the Seek, ReadToEnd would return an empty string.
      memStream.Seek(0, System.IO.SeekOrigin.Begin);
      System.IO.StreamReader reader = new System.IO.StreamReader(memStream, System.Text.Encoding.UTF8);
      string xmlText = reader.ReadToEnd();

      reader.Close();
      memStream.Close();

      return xmlText;
    }

    private static Aval AvalFromXml(string xml)     // private function to put an xml text in a string back into an Aval.Values
    {
      UTF8Encoding utf8 = new UTF8Encoding();
      // Aval.FromXml reads from a stream, so the text is encoded to UTF-8 bytes, matching the
      // UTF-8 decoding in AvalToXml.
      MemoryStream memStream = new MemoryStream(utf8.GetBytes(xml));

      Aval av = Aval.FromXml(memStream);

      memStream.Close();

      return av;
    }

    /// <summary>
    /// Reads only the first element of a double array and converts it to a 64-bit integer with
    /// Num.integralfloat; a zero return from integralfloat raises a NonceError. The integer's low
    /// and high 32-bit words are returned as a two-element int vector. On a little-endian machine,
    /// 4294967297 (2^32+1) yields 1 1.
    /// </summary>
    static Aval QdrTest(Aval arg)
    {
      if (arg.Type != DT.Double) throw new DomainError();

      double[] doubs = arg.DoubleValues;

      if (
      Num.integralfloat(doubs[0], out long num64)
      == 0) throw new NonceError();

      byte[] buf = BitConverter.GetBytes(num64);

      if (!BitConverter.IsLittleEndian)
      {
        Array.Reverse(buf, 0, 8);
      }

      Aval avTest = new Aval(DT.Int, 2);
      int[] ints = avTest.IntValues;

      ints[0] = BitConverter.ToInt32(buf, 0);
      ints[1] = BitConverter.ToInt32(buf, 4);

      return avTest;
    }

    /// <summary>
    /// Converts the right argument according to a numeric left of one to three codes. With one
    /// code, the right's bytes are reinterpreted as that type. With two codes, the first says how
    /// to read the right and the second names the result type, and each element is converted
    /// separately with a range flag. Three codes are accepted only with 163 82 in the last two
    /// places and store 16-bit values in zchars. The multi-code forms return a nested pair of
    /// values and flags.
    /// </summary>
    static Aval QdrDyad(Apl apl, Aval left, Aval right)
    {
      if (left.Rank > 1) throw new RankError();
      int lnel = left.Nelm;

      // An empty left, or one with more than three codes, is a length error.
      if (lnel < 1 || lnel > 3) throw new LengthError();

      int[] ints = left.AsInt();

      if (lnel == 3)
      {
        if (ints[1] != 163 || ints[2] != 82)
        {
          throw new DomainError(); // short integer in zcharacter
        }
      }

      // fetchType says how the right argument is read and fvType is the result type; with a single
      // code they are the same.
      int fetchType = ints[0];
      int fvType = 0;

      if (lnel > 1)
      {
        fvType = ints[1];
      }
      else
      {
        fvType = fetchType;
      }

      // 163, 326 and 807 are valid read codes but have no single-code result type below, so a lone
      // 326, for example, ends in a domain error.
      switch (fetchType)
      {
        case 11:
        case 82:
        case 162:
        case 163:
        case 164:
        case 322:
        case 323:
        case 326:
        case 645:
        case 807:
          break;
        default:
          throw new DomainError();

      }

      // see if no change of type is required
      bool sameType = false;
      var avRightType = right.Type;
      DT avType;
      // Maps the result code to a storage type and notes whether the right already has it. Code
      // 163 stores into zchars and is valid only in the three-code form.
      switch (fvType)
      {
        case 11: avType = DT.Bool; if (avRightType == DT.Bool) sameType = true; break;
        case 82: avType = DT.Zc; if (avRightType == DT.Zc) sameType = true; break;
        case 162: avType = DT.Char; if (avRightType == DT.Char) sameType = true; break;
        case 322: avType = DT.Ucs; if (avRightType == DT.Ucs) sameType = true; break;
        case 164: avType = DT.String; if (avRightType == DT.String) sameType = true; break;
        case 323: avType = DT.Int; if (avRightType == DT.Int) sameType = true; break;
        case 645: avType = DT.Double; if (avRightType == DT.Double) sameType = true; break;
        case 163: avType = DT.Zc; if (lnel == 3) break; throw new DomainError();
        default: throw new DomainError();
      }

      // A single code that names the right's own type needs no conversion, so the right argument
      // object itself is returned, not a copy.
      if (lnel == 1 &&
          sameType)
      {                      // if without 0, 1, 2 assigns right to itself then return right
        return right;
      }
      else
      {
        // Only a scalar string can be converted; a string array with more than one element is a
        // NonceError.
        if (right.Type == DT.String && right.Nelm > 1)
        {
          throw new NonceError();
        }            

        // lastDimLen is how many result items one row of the right yields. A negative value is an
        // error signal: -1 means bits are left that do not fill a whole item, and -2 means the
        // length overflowed.
        int lastDimLen = LengthOfLastDimensionOfZ(right, fetchType);
        if (lastDimLen < 0)
        {                                           // if error
          if (lastDimLen == -1)
          {
            throw new LengthError();
          }
          else
          {
            throw new LimitError();
          }
        }

        int bytNelm = 0;                            // no of bytes of the array
        // A string result is always a scalar, so rank 0 is used for it whatever the right's rank.
        int rank = avType == DT.String ? 0 : right.Rank;   // string arrays are decomposed into single elements in DR
        if (right.Nelm == 0)
        {
          bytNelm = 0;
        }
        else 
        {
          if (rank == 0)
          {
            bytNelm = avType == DT.String ? 1 : lastDimLen;
          } else 
          {
            // Each row along the last axis is converted on its own. E.g. a 3×5 char matrix read as
            // 82 has lastDimLen 10, so bytNelm is 15/5×10 = 30 and the result shape becomes 3 10.
            bytNelm = (right.Nelm / right.Shape[rank - 1]) * lastDimLen;
          }
        }

        // Non-string results have at least rank 1, so a scalar right becomes a vector of
        // lastDimLen items.
        if (avType != DT.String) rank = rank != 0 ? rank : 1;

        int[] dims = avType == DT.String ? new int[] { } : new int[rank];
        if (avType != DT.String)
        {
          int[] shape = right.Shape;
          for (int i = 0; i < shape.Length; i++)
          {                                               // copy shape of dimensions
            dims[i] = shape[i];
          }
          // In the three-code form each 16-bit value takes two zchars, so the last axis is
          // doubled; e.g. 4 values give 8 zchars.
          if (lnel == 3)
          {
            dims[rank - 1] = 2 * lastDimLen;              // shortint handling means twice as many items
          }
          else
          {
            dims[rank - 1] = lastDimLen;                  // all other conversions have the same rank as the right argument
          }
        }

        Aval avRes = new Aval(avType, dims);       // the result is created as a new Aval with the correct dimensions and values for derived functions

        // the boolean encoder gives a vector that has to be ravelled in the code
        Aval? dimsLen = null;
        // The flag array takes the value shape with the doubled last axis halved back, so there is
        // one flag per converted element rather than one per stored zchar.
        if (lnel > 1)
        {
          int[] avArr = new int[rank];
          for (int i = 0; i < dims.Length; i++)
          {
            avArr[i] = (lnel == 3 && i == (rank - 1)) ? dims[i] / 2 : dims[i];  // need to stay ints for sgnif ident, so can't be done while storing above
          }
          dimsLen = new Aval(DT.Bool, avArr);
        }

        // With a single code the conversion is a raw byte copy through the QdrAs* helpers. A
        // double result is then rejected if any reinterpreted bit pattern is infinite or NaN.
        if (lnel == 1)
        {                      // DYADIC
          switch (fvType)
          {
            case 82: QdrAsZc(avRes, right); break;
            case 162: QdrAsChar(avRes, right); break;
            case 164: QdrAsString(avRes, right, lastDimLen); break;
            case 322: QdrAsUcs(avRes, right); break;
            case 11: QdrAsBool(avRes, right); break;
            case 323: QdrAsInt(avRes, right); break;
            case 645: QdrAsDouble(avRes, right); foreach (var dub in avRes.DoubleValues) { if (double.IsInfinity(dub) || double.IsNaN(dub)) { throw new DomainError(); } }; break;
            default: throw new NonceError();
          }
        }
        else
        {
          int ix = 0;
          double wdex = 0.0;
          int hasDouble = 0;

          Aval? avConvert = null;
          // When the right is simple and its own code differs from the read code, it is first
          // reinterpreted as the read type into avConvert, so the loop below reads values of that
          // type. Nested reads (326, 807) use the original right instead.
          if (lnel >= 2 &&
              right.Type != DT.Aval &&
              DTtoDR[right.Type] != fetchType &&
              fetchType != 326 &&
              fetchType != 807)
          {
            // store the x in a new var separate from the conversion y in the box
            int[] dims2 = avType == DT.String ? new int[] { } : new int[rank];
            if (avType != DT.String)
            {
              int[] shape = right.Shape;
              for (int i = 0; i < shape.Length; i++)
              {                                               // copy shape of dimensions
                dims2[i] = shape[i];
              }
              dims2[rank - 1] = lastDimLen;                   // all other conversions have the same rank as the right argument
            }

            switch (fetchType)
            {
              case 11: avConvert = new Aval(DT.Bool, dims2); QdrAsBool(avConvert, right); break;
              case 82: avConvert = new Aval(DT.Zc, dims2); QdrAsZc(avConvert, right); break;
              case 162: avConvert = new Aval(DT.Char, dims2); QdrAsChar(avConvert, right); break;
              case 322: avConvert = new Aval(DT.Ucs, dims2); QdrAsUcs(avConvert, right); break;
              case 164: avConvert = new Aval(DT.String, dims2); QdrAsString(avConvert, right, lastDimLen); break;
              case 323: avConvert = new Aval(DT.Int, dims2); QdrAsInt(avConvert, right); break;
              case 645: avConvert = new Aval(DT.Double, dims2); QdrAsDouble(avConvert, right); foreach (var dub in avConvert.DoubleValues) { if (double.IsInfinity(dub) || double.IsNaN(dub)) { throw new DomainError(); } }; break;
              // Code 163 reads are staged in an int array that QdrAsShort fills, and the loop then
              // reads them as ints.
              case 163: avConvert = new Aval(DT.Int, dims2); QdrAsShort(avConvert, right); break;
              default: throw new DomainError();
            }
          }

          byte[] avRight = null;
          int avP = 0;                                    // offset into diflated array
          // For a 326 read, the whole right is wrapped in the compact form, and the loop reads
          // consecutive 32-bit ints starting at the value offset.
          if (fetchType == 326)
          {
            avRight = apl.Wrapl.Wrap(right, Wrapl.Mode.COMPACT);
            avP = Wrapl.DrGetValueOffset(avRight);
          }

          for (int i = 0; i < bytNelm; i++)
          {
            // Get the number from avRight or avConvert; apply to zc if necessary.
            switch (fetchType)
            {
              case 11: 
                ix = avConvert != null ? (avConvert.BoolValues[i] ? 1: 0) : (right.BoolValues[i] ? 1 : 0); 
                hasDouble = 0; 
                break;
              case 82: 
                ix = avConvert != null ? (avConvert.ZcValues[i] ) : (right.ZcValues[i]);
                hasDouble = 0;
                break;
              case 162: 
                ix = avConvert != null ? (avConvert.CharValues[i]) : (right.CharValues[i]); 
                hasDouble = 0;
                break;
              case 322: 
                ix = (int)(avConvert != null ? (avConvert.UcsValues[i]) : (right.UcsValues[i])); 
                hasDouble = 0;
                break;
              case 163: 
                ix = avConvert != null ? (avConvert.IntValues[i]) : (right.IntValues[i]);    // as signed 16 bit int
                hasDouble = 0;
                break;
              case 323: 
                ix = avConvert != null ? (avConvert.IntValues[i]) : (right.IntValues[i]);    // as signed 32 bit int
                hasDouble = 0;
                break;
              case 645: 
                wdex = avConvert != null ? (avConvert.DoubleValues[i]) : (right.DoubleValues[i]); 
                hasDouble = 1; 
                break;
              case 326:
                ix = BitConverter.ToInt32(avRight, avP + i * 4);
                hasDouble = 0;
                break;
              case 807:
                // A 807 read converts each item of the right separately. A nested item is wrapped,
                // and only the first 32-bit value after its value offset is taken.
                Aval x = right.Pick(i);
                switch (x.Type)
                {
                  case DT.Bool: ix = x.GetBool() ? 1 : 0; hasDouble = 0; break;
                  case DT.Zc: ix = x.GetZc(); hasDouble = 0; break;
                  case DT.Char: ix = x.GetChar(); hasDouble = 0; break;
                  case DT.Ucs: ix = (int)x.GetUcs(); hasDouble = 0; break;
                  case DT.Int: ix = x.GetInt(); hasDouble = 0; break;
                  case DT.Double: wdex = x.GetDouble(); hasDouble = 1; break;
                  case DT.Aval:
                    avRight = apl.Wrapl.Wrap(x, Wrapl.Mode.COMPACT);
                    avP = Wrapl.DrGetValueOffset(avRight);
                    ix = BitConverter.ToInt32(avRight, avP);
                    hasDouble = 0;
                    break;

                  default: throw new DomainError();
                }
                break;

              default: throw new NonceError();
            }

            bool inrange = true;

            // Double inputs must be finite. Unless the result type is double, they must also lie
            // near an integer, which Num.isnearint stores in ix. A nonzero Abend on the
            // interpreter stops the conversion with a null result.
            if (hasDouble != 0)
            {
              // if NaN or Infinity then throw an exception or return nothing
              if (double.IsInfinity(wdex) || double.IsNaN(wdex))
              {
                throw new DomainError();
              }
              if (apl.Abend != 0) return null;

              if (fvType != 645)
              {
                // Must be near of enough to integer
                inrange = Num.isnearint(wdex, out ix);
              }

              // An out-of-range double is replaced by 0.0, and its flag stays false.
              if (!inrange)
              {
                // on failure, set to 0.
                wdex = 0.0;
              }
            }

            // do fvType-range verification
            switch (fvType)
            {
              // Each result type replaces a bad value with a fixed substitute and records false in
              // the flag. Zchars must be 0 to 255; the uint cast makes negatives fail too, so 300
              // and -1 both store a blank (32).
              case 82: // Type zc.  verify range: must be a zchar i.e. character.
                if (inrange)
                {
                  inrange = (uint)ix <= 255;
                }
                if (!inrange)
                  ix = 32;  // change to blank, not widely tested.
                break;
              case 11: // Type boolean.  verify is a valid boolean value.
                if (inrange)
                {
                  inrange = ix == 0 || ix == 1;
                }
                if (!inrange)
                  ix = 0;
                break;
              case 163: // Type short.  
                // verify range: 
                if (inrange)
                {
                  inrange = ix >= Int16.MinValue && ix <= Int16.MaxValue;
                }
                if (!inrange)
                  ix = 0;
                break;
              case 323: // Type int.  all int32 numbers are already correct as we started as integers
                if (inrange)
                {
                  inrange = true;
                }
                if (!inrange)
                  ix = 0;
                break;
              case 645: // Type double;
                if (inrange)
                {
                  inrange = true;
                }
                // When a double result was read from a non-double source, the int is widened to a
                // double here.
                if (hasDouble == 0)
                  wdex = ix;                      // cast the int to a double
                break;
              default: throw new NonceError();
            }

            // And finally, store the value in the output vector
            switch (fvType)
            {
              case 82: avRes.ZcValues[i] = Chars.ToZc((char)ix); break;
              case 11: avRes.BoolValues[i] = ix != 0; break;
              // A 16-bit value goes into two zchars, low byte first; e.g. 4660 (0x1234) stores
              // 0x34 then 0x12, and -1 stores 255 255.
              case 163:
                // write the lower 16 bits as two bytes
                avRes.ZcValues[i * 2 + 1] = (byte)((ushort)ix >> 8);
                avRes.ZcValues[i * 2] = (byte)((ushort)ix & 0xFF);
                break;
              case 323: avRes.IntValues[i] = ix; break;
              case 645: avRes.DoubleValues[i] = wdex; break;
              default: throw new NonceError();
            }

            // The flag records whether element i passed its range check.
            dimsLen.BoolValues[i] = inrange;
          }
        }

        // The two-code and three-code forms return a nested two-item vector: the converted values,
        // then their boolean flags.
        if (lnel > 1)
        {                     // dyadic and enough precision is used
          int[] dims3 = new int[] { 2 };
          Aval avR = new Aval(DTX.IsNested, dims3);
          avR.AvalValues[0] = avRes;
          avR.AvalValues[1] = dimsLen;
          return avR;
        }
        else
        {
          return avRes;
        }
      }
    }

    /// <summary>
    /// Computes how many items of the read code's width the last axis of av holds. fetchType/10
    /// serves as the item width in bits (82 gives 8, 645 gives 64), and z2bits is the bit width of
    /// av's own type. Each whole group of div source items yields z2bits items, and the remaining
    /// items must fill whole target items exactly.
    /// </summary>
    static int LengthOfLastDimensionOfZ(Aval av, int fetchType)
    {
      // given a z(ne) vector (fetchType given), 
      // how many z-encoded atoms can you unravel out of it?
      var div = fetchType / 10;
      var rank = av.Rank;
      int nChars;
      if (rank == 0)
      {
        // A scalar string is measured by its text length; any other scalar counts as one item.
        nChars = av.Type == DT.String ? av.Pick(0).GetString().Length : 1; 
      }    
      else
      {
        nChars = av.Shape[rank - 1];
      }

      int z2bits = 0;
      switch (av.Type)
      {
        case DT.Zc: z2bits = 8; break;
        case DT.Char: z2bits = 16; break;
        case DT.Ucs: z2bits = 32; break;
        case DT.String: z2bits = 16; break;
        case DT.Bool: z2bits = 1; break;
        case DT.Int: z2bits = 32; break;
        case DT.Double: z2bits = 64; break;
        case DT.Aval: z2bits = av.HasHet ? 80 : 32; break;
      }

      // Example: a 5-char vector read as 82 has div 8 and z2bits 16, so quake 0, yrdiv 5, wyst 80,
      // nxtrys 10 and readlen 10. A 3-int vector read as 645 has wyst 96, which leaves ltover 32,
      // so -1 is returned.
      int quake = nChars / div;
      int yrdiv = nChars % div;
      int wyst = yrdiv * z2bits;
      int nxtrys = wyst / div;
      int ltover = wyst % div;
      if (ltover != 0)
      {
        // Odd tail left over from what could be encoded.
        return -1;
      }

      // readlen is length of last dimension, you can unravel.
      int readlen = quake * z2bits + nxtrys;

      // A negative product is reported as -2, which QdrDyad turns into a LimitError.
      if (readlen < 0)
      {
        // overflowed value, no wrapping.
        return -2;
      }
      return readlen;
    }

    /// <summary>
    /// Copies the source's raw memory into the zchar buffer, so each int yields 4 bytes and each
    /// double 8, in the machine's byte order. The destination was sized by LengthOfLastDimensionOfZ
    /// to match. A string source contributes only the text of its first item, and booleans go
    /// through CopyBoolToSpan.
    /// </summary>
    private static void QdrAsZc(Aval dest, Aval src)
    {
      switch (src.Type)
      {       // convert to ZCHAR, DT.Zc to DT.Zc copy
        case DT.Zc: Array.Copy(src.ZcValues, dest.ZcValues, src.Nelm); break;
        case DT.Char: MemoryMarshal.Cast<char, byte>(src.CharValues.AsSpan()).CopyTo(dest.ZcValues.AsSpan()); break;
        case DT.String: MemoryMarshal.Cast<char, byte>(src.Pick(0).GetString().AsSpan()).CopyTo(dest.ZcValues.AsSpan()); break;
        case DT.Ucs: MemoryMarshal.Cast<uint, byte>(src.UcsValues.AsSpan()).CopyTo(dest.ZcValues.AsSpan()); break;
        case DT.Bool: CopyBoolToSpan(dest.ZcValues, src.BoolValues); break;
        case DT.Int: MemoryMarshal.Cast<int, byte>(src.IntValues.AsSpan()).CopyTo(dest.ZcValues.AsSpan()); break;
        case DT.Double: MemoryMarshal.Cast<double, byte>(src.DoubleValues.AsSpan()).CopyTo(dest.ZcValues.AsSpan()); break;
        default: throw new NonceError();
      }
    }

    /// <summary>
    /// Reinterprets raw memory as 16-bit chars in the same way: two zchars form one char and one
    /// int forms two, in the machine's byte order. For a string source, the text is copied for as
    /// many chars as the destination holds.
    /// </summary>
    private static void QdrAsChar(Aval dest, Aval src)
    {
      switch (src.Type)
      {        // convert to *** CHAR *** 
        case DT.Zc: MemoryMarshal.Cast<byte, char>(src.ZcValues.AsSpan()).CopyTo(dest.CharValues.AsSpan()); break;
        case DT.Char: Array.Copy(src.CharValues, dest.CharValues, src.Nelm); break;
        case DT.String:    // strings are translated to a char[] 
          char[] tmp = src.Pick(0).GetString().ToCharArray();
          Array.Copy(tmp, dest.CharValues, dest.Nelm); break;
        case DT.Ucs: MemoryMarshal.Cast<uint, char>(src.UcsValues.AsSpan()).CopyTo(dest.CharValues.AsSpan()); break;
        case DT.Bool: CopyBoolToSpan(MemoryMarshal.Cast<char, byte>(dest.CharValues.AsSpan()), src.BoolValues); break;
        case DT.Int: MemoryMarshal.Cast<int, char>(src.IntValues.AsSpan()).CopyTo(dest.CharValues.AsSpan()); break;
        case DT.Double: MemoryMarshal.Cast<double, char>(src.DoubleValues.AsSpan()).CopyTo(dest.CharValues.AsSpan()); break;
        default: throw new NonceError();
      }
    }

    private static void QdrAsString(Aval dest, Aval src, int nChars)
    {
      // nChars is the per-row length computed by LengthOfLastDimensionOfZ; the buffer holds every
      // row, so the raw bytes fill the temporary buffer that becomes the single string.
      char[] tmp = new char[src.Rank > 1 && src.Nelm > 0 ? nChars * (src.Nelm / src.Shape[src.Rank - 1]) : nChars];

      // Example: a 2×4 zchar matrix read as 164 gives nChars 2, so tmp holds 4 chars made from all
      // 8 bytes and becomes the single string item of dest.
      switch (src.Type)
      {        // convert to *** STRING ** 
        case DT.Zc: MemoryMarshal.Cast<byte, char>(src.ZcValues.AsSpan()).CopyTo(tmp.AsSpan()); break;
        case DT.Char: Array.Copy(src.CharValues, tmp, src.Nelm); break;
        case DT.Ucs: MemoryMarshal.Cast<uint, char>(src.UcsValues.AsSpan()).CopyTo(tmp.AsSpan()); break;
        case DT.Bool: CopyBoolToSpan(MemoryMarshal.Cast<char, byte>(tmp.AsSpan()), src.BoolValues); break;
        case DT.Int: MemoryMarshal.Cast<int, char>(src.IntValues.AsSpan()).CopyTo(tmp.AsSpan()); break;
        case DT.Double: MemoryMarshal.Cast<double, char>(src.DoubleValues.AsSpan()).CopyTo(tmp.AsSpan()); break;
        default: throw new NonceError();
      }

      dest.StringValues[0] = new string(tmp);
    }
  }
}

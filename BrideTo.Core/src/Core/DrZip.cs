/*
 * Compresses and decompresses APL arrays with the ComponentAce zlib port (ZStream). Diflate reads
 * the left argument into DeflArgs and passes the right argument to QdrDeflate or QdrInflate.
 * Deflate serialises the array with Wrapl.Wrap, streams its payload bytes through deflate into a
 * buffer that starts with a fixed-size header, fills in the length fields, and turns the bytes
 * back into an array with UnWrap. Inflate checks a wrapped input's header against its declared
 * shape and sizes, inflates into a buffer, rebuilds a header around the output and unwraps it.
 * With wrapl zero, both directions work on plain byte vectors, and every error goes through
 * ZipError, which always throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BrideTo.Data;
using ComponentAce.Compression.Libs.zlib;

namespace BrideTo.Core
{
    internal class DrZip
    {

        /// <summary>
        /// Chooses the stream framing: noheader makes both directions negate windowSize, which zlib
        /// reads as a raw stream with no wrapper, while the other two values leave windowSize
        /// unchanged.
        /// </summary>
        internal enum ZIPHEADER { noheader, zlibheader, gzipheader }

        /// <summary>
        /// Local error codes start at 1001 so that ZipError can tell them apart from zlib's own
        /// codes, which are 2 and -1 to -6.
        /// </summary>
        internal enum ZLOCAL_ERRORS
        {
            ZL_VALUE_ERROR = 1001,
            ZL_EXCESS_DATA_ERROR = 1002,
            ZL_KEYWORD_NOT_UNIQUE = 1003,
            ZL_KEYWORD_NOT_RECOGNIZED = 1004,
            ZL_KEYWORD_CONFLICT = 1005
        }

        /// <summary>
        /// One of the two signatures that QdrInflate accepts in the first four bytes of wrapped
        /// input; QdrDeflate writes it for simple (non-nested) arrays.
        /// </summary>
        internal const int SIG_LITTLE_S_ZLIB_V0 = 18948353;

        /// <summary>
        /// The signature that QdrDeflate uses for nested arrays. On inflate, it together with a Zc
        /// type means the output is itself a complete wrapped array and is passed on unchanged.
        /// </summary>
        internal const int SIG_LITTLE_N_ZLIB_V0 = 35725570;
        internal const int Z_DEFLATED = 8;
        internal const int TRAILCOUNTLEN = 4;
        /// <summary>
        /// Offset of the first byte after the fixed result header; the deflated data or copied
        /// header is written from here.
        /// </summary>
        internal const int Overhead = 20;
        internal const int Padding = 32;
        /// <summary>
        /// Maps integer codes to DT element types.
        /// </summary>
        internal static Dictionary<int, DT> typeMap = new Dictionary<int, DT> { {2,DT.Int},{0,DT.Zc},{1,DT.Bool},{3,DT.Double},{12,DT.None} };

        internal static Aval Diflate(Apl apl, Aval left, Aval right)
        {
            DeflArgs deflargs = new DeflArgs(left);
            // When FetchArgs returns 0, the function returns null with no result, and nothing is
            // compressed.
            if (deflargs.FetchArgs() == 0) return null;

            // ZipError always throws, so an argument set that fails CheckArgs never reaches either
            // operation.
            if (!deflargs.CheckArgs()) ZipError((int)ZLOCAL_ERRORS.ZL_VALUE_ERROR);

            if (deflargs.op == DeflArgs.ZipOp.Deflate)
            {
                return QdrDeflate(apl, deflargs, right);
            }
            else if (deflargs.op == DeflArgs.ZipOp.Inflate)
            {
                return QdrInflate(apl, deflargs, right);
            }
            else throw new DomainError();
        }


        //section: Internal series functions
        //function: Inflate
        //The workhorse of the class. 
        //data is required to be in Wrapl format or it SHOULD be raw byte data
        internal static Aval QdrInflate(Apl apl, DeflArgs deflargs, Aval deflated)
        {
            int wrapl = deflargs.wrapl;
            int result_size_estimate = deflargs.result_size_estimate;
            int result_size_limit = deflargs.result_size_limit;
            int windowSize = deflargs.windowSize;
            DrZip.ZIPHEADER z_header = deflargs.header;

            // Wrapped data carries its own length in its header, so a caller-supplied estimate or
            // limit would conflict with it.
            if (wrapl != 0)
            {
                //Prevent the use of the result_size_updated key/val pair
                //when wrapl is true
                if (result_size_estimate != 0 || result_size_limit != 0)
                {
                    DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_KEYWORD_CONFLICT);
                }
            }
            else if (result_size_estimate != 0 && result_size_limit != 0)
            {
                DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_KEYWORD_CONFLICT);
            }
            else
            {
                // A limit also serves as the buffer size; because the loop below stops once that
                // buffer is full, output is cut off at the limit instead of growing.
                if (result_size_limit > 0)
                {
                    result_size_estimate = result_size_limit;
                }

                if (result_size_estimate < 1)
                {
                    // With no estimate, the buffer starts at three times the input length, for
                    // example 300 bytes for 100 bytes of input, and at 1 for empty input, so the
                    // buffer is never zero-length.
                    result_size_estimate = (deflated.Nelm == 0) ? 1 : 3 * deflated.Nelm;
                }

                if (result_size_estimate < 1 || result_size_estimate > Aval.MaxNelm)
                {
                    result_size_estimate = Aval.MaxNelm;
                }
            }

            switch (z_header)
            {
                case DrZip.ZIPHEADER.noheader:
                    windowSize *= -1;
                    break;
                case DrZip.ZIPHEADER.zlibheader:
                    break;
                case DrZip.ZIPHEADER.gzipheader:
                    break;
                default:
                    DrZip.ZipError(-3);
                    break;
            }

            if (deflated.Rank != 1) RankError.Throw();
            if (deflated.Nelm < 0) LengthError.Throw();
            // Compressed input is always a vector of single-byte elements.
            if (deflated.Type != DT.Zc) DomainError.Throw();

            byte[] cvptr = deflated.ZcValues;
            int nelm;
            int leading_length;
            int idoffset = 0;
            int val_off;
            DT type = DT.Zc;

            int look_for = 0;
            byte[] datapointer = null;

            if (wrapl != 0)
            {
                nelm = Wrapl.DrGetNelm(cvptr);
                leading_length = Wrapl.DrGetLeadingLength(cvptr);
                val_off = Wrapl.DrGetValueOffset(cvptr);
                type = Wrapl.DrGetType(cvptr);
                // The first four bytes must hold one of the two signatures; any other value is a
                // domain error.
                idoffset = BitConverter.ToInt32(cvptr, 0);
                if (idoffset != DrZip.SIG_LITTLE_N_ZLIB_V0)
                {
                    if (idoffset != DrZip.SIG_LITTLE_S_ZLIB_V0)
                    {
                        DomainError.Throw();
                    }
                }

                int inRank = Wrapl.DrGetRank(cvptr);
                if (inRank < 0) RankError.Throw();
                if (type != DT.Int && type != DT.Double && type != DT.None && type != DT.Bool && type != DT.Zc && type != DT.Aval)
                {
                    DomainError.Throw();
                }


                if (nelm < 0 || nelm > Aval.MaxNelm)
                {
                    DrZip.ZipError(-3);
                }

                // look_for is the number of bytes the declared payload takes up: the rest of the
                // buffer for a nested array, one byte per element for Zc, one bit per element
                // rounded up for Bool (10 elements give (7+10)/8 = 2), eight per Double and four
                // per Int.
                if (type == DT.Aval)
                {
                    look_for = cvptr.Length - Wrapl.DrGetValueOffset(cvptr);
                }
                else if (type == DT.Zc)
                {
                    look_for = nelm;
                }
                else if (type == DT.Bool)
                {
                    look_for = (7 + nelm) / 8;
                }
                else if (type == DT.Double)
                {
                    look_for = 8 * nelm;
                }
                else if (type == DT.Int)
                {
                    look_for = 4 * nelm;
                }
                else
                {
                    DrZip.ZipError(-3);
                }

                // Because + binds tighter than &, this is (val_off + 3 + look_for) with the low
                // two bits cleared, which rounds down to a multiple of 4; for val_off 40 and
                // look_for 10, 53 becomes 52. The header's leading length must be at least this
                // large.
                long look_for_plus_leading = 4294967292u & val_off - 4 + 3 + 4 + look_for;
                if (leading_length < look_for_plus_leading)
                {
                    DrZip.ZipError(-3);
                }

                int checknelm = 1;
                int[] shapes = Wrapl.DrGetShape(cvptr);
                // Multiplies the shape from last axis to first; a negative product from
                // TimesLimit, or a product that differs from nelm, marks the header as
                // inconsistent.
                while (inRank > 0)
                {
                    inRank--;
                    checknelm = Num.TimesLimit(checknelm, shapes[inRank]);
                    if (checknelm < 0)
                    {
                        DrZip.ZipError(-3);
                    }
                }

                if (checknelm != nelm)
                {
                    DrZip.ZipError(-3);
                }

                // The output is written from index val_off, so the header bytes of the input can
                // later be copied into the space in front of it.
                datapointer = new byte[leading_length + val_off];
            }
            else
            {
                nelm = cvptr.Length;
                leading_length = nelm;
                val_off = 0;
                type = DT.Zc;
                datapointer = new byte[result_size_estimate];
            }

            ZStream locstream = new ZStream();
            //No zero-length data
            if (datapointer.Length != 0)
            {
                //If non-wrapped or wrapped and we have data
                //inflate will be called
                if (wrapl == 0 || (wrapl != 0 && (nelm > 0)))
                {
                    locstream.avail_in = 0;
                    locstream.next_in = null;
                    int failure = locstream.inflateInit(windowSize);
                    if (failure != 0)
                    {
                        DrZip.ZipError(failure);
                    }

                    if (wrapl != 0)
                    {
                        // For nested data, only look_for bytes after the value offset are read;
                        // otherwise, everything after val_off is treated as compressed input.
                        locstream.avail_in = (type == DT.Aval) ? look_for : (deflated.Nelm - val_off);
                        locstream.next_in = cvptr;
                        locstream.next_in_index = val_off;
                        locstream.avail_out = leading_length;
                        locstream.next_out = datapointer;
                        locstream.next_out_index = val_off;
                    }
                    else
                    {
                        //We're dealing with compression of a byte array
                        locstream.avail_in = cvptr.Length;
                        locstream.next_in = cvptr;
                        locstream.next_in_index = 0;
                        locstream.avail_out = result_size_estimate;
                        locstream.next_out = datapointer;
                        locstream.next_out_index = 0;
                    }

                    int result;
                    while (true)
                    {
                        result = locstream.inflate(0);



                        // 1 ends the stream, 0 means progress was made, and -5 is a buffer error,
                        // following the codes that ZipError maps.
                        if (result == 1)
                        {
                            break;
                        }
                        else if (result == 0)
                        {
                            if (wrapl != 0)
                            {
                                // Wrapped output was sized from its header, so a stop that does
                                // not consume exactly the expected input is reported as excess
                                // data rather than growing the buffer.
                                if (locstream.total_in == ((type == DT.Aval) ? look_for : (deflated.Nelm - val_off)))
                                {
                                    break;
                                }
                                else
                                {
                                    locstream.inflateEnd();
                                    DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_EXCESS_DATA_ERROR);
                                }
                            }
                            else if (result_size_limit > 0)
                            {
                                break;
                            }

                            //determine the size by which we need to readjust the data
                            //buffer up by...
                            long size_adjust = (locstream.total_out > result_size_estimate) ? locstream.total_out : result_size_estimate;

                            //estimate could make datapointer too big so bring it into bounds if necessary
                            if (Aval.MaxNelm < (locstream.total_out + size_adjust))
                            {
                                size_adjust = Aval.MaxNelm - locstream.total_out;
                                if (size_adjust <= 0) LimitError.Throw();
                            }

                            // A resize that is too large becomes LimitError, and any other
                            // allocation failure becomes WsFull.
                            try
                            {
                                Array.Resize(ref datapointer, datapointer.Length + (int)size_adjust);
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                                throw new LimitError();
                            }
                            catch
                            {
                                throw new WsFull();
                            }

                            locstream.next_out = datapointer;
                            // Unwrapped output starts at index 0, so total_out is the next free
                            // position in the larger buffer.
                            locstream.next_out_index = (int)(locstream.total_out);
                            locstream.avail_out = (int)size_adjust;
                        }
                        else if (!(result == -5 && locstream.avail_in == 0))
                        {
                            locstream.inflateEnd();
                            DrZip.ZipError(result);
                        }
                        else break;
                    }

                    locstream.inflateEnd();
                }

                if (wrapl == 0)
                {
                    // The buffer may be larger than what was produced, so only total_out bytes are
                    // copied into the result vector.
                    nelm = (int)(locstream.total_out);
                    Aval retAval_0 = new Aval(DT.Zc, nelm);
                    Array.Copy(datapointer, retAval_0.ZcValues, nelm);
                    return retAval_0;
                }

                //wrapl is true
                if (idoffset == DrZip.SIG_LITTLE_N_ZLIB_V0 && type == DT.Zc)
                {
                    long outval = locstream.total_out;
                    byte[] returnbytes = new byte[outval];
                    Array.Copy(locstream.next_out, val_off, returnbytes, 0, outval);
                    datapointer = returnbytes;
                }
                else
                {
                    //Zlib Header needs to be added as part of its return value
                    int validitems = (type == DT.Aval) ? 0 : 4;
                    long outval = locstream.total_out;

                    if (type == DT.Zc || type == DT.Bool)
                    {
                        long valdwords = outval / 8;
                        int extrabytes;
                        if (outval % 8 == 0)
                        {
                            extrabytes = 0;
                        }
                        else
                        {
                            extrabytes = 1;
                        }

                        outval = (valdwords + extrabytes) * 8;
                    }

                    // Copies the input header after its signature, up to the value offset, in
                    // front of the inflated payload.
                    Array.Copy(cvptr, 4, datapointer, 4, val_off - 4);

                    //Zlib Header needs to be added as part of its return value
                    if (type == DT.Aval)
                    {
                        // Nested types get a different signature, and the buffer is trimmed to the
                        // header plus the produced bytes.
                        Array.Copy(BitConverter.GetBytes(33620226), 0, datapointer, 0, 4);
                        outval = val_off + outval + validitems;
                        Array.Resize(ref datapointer, (int)outval);
                    }
                    else
                    {
                        Array.Copy(BitConverter.GetBytes(16843009), 0, datapointer, 0, 4);
                        int new_val_offset = Wrapl.DrGetLeadingLength(datapointer);
                        // The leading length read back from the rebuilt header is written again at
                        // the offset it names.
                        Array.Copy(BitConverter.GetBytes(new_val_offset), 0, datapointer, new_val_offset, 4);
                    }
                }
            }

            // Every wrapped path, including the empty case, is converted back into an APL value
            // from its byte image.
            return apl.Wrapl.UnWrap(datapointer, Wrapl.Mode.AV, true);
        }


        //Wrapping data: 
        //This is a byte array  with complete header.
        //Returned object must be 
        // Base 256 bytes
        //
        //
        //Data and number of elements in data stored
        //within this structure will not be checked
        //except for the Count field which is critical to inflate
        internal static Aval QdrDeflate(Apl apl, DeflArgs deflargs, Aval right)
        {

            int level = deflargs.level;
            int memLevel = deflargs.memLevel;
            int windowSize = deflargs.windowSize;
            int strategy = deflargs.strategy;
            int blocksize = deflargs.blocksize;
            int wrapl = deflargs.wrapl;
            DrZip.ZIPHEADER z_header = deflargs.header;

            switch (z_header)
            {
                case DrZip.ZIPHEADER.noheader:
                    windowSize *= -1;
                    break;
                case DrZip.ZIPHEADER.zlibheader:
                    break;
                case DrZip.ZIPHEADER.gzipheader:
                    break;
                default:
                    DrZip.ZipError(-3);
                    break;
            }

            // Without wrapping, only a character scalar or vector can be compressed, and its bytes
            // are deflated as they are.
            if (wrapl == 0)
            {
                if (!right.IsChar())
                {
                    DomainError.Throw();
                }

                if (right.Rank > 1)
                {
                    RankError.Throw();
                }
            }

            DT from_type = right.Type;
            int idoffset = DrZip.SIG_LITTLE_S_ZLIB_V0;
            byte[] validptr = null;

            // A nested array is first serialised whole, and that byte image is then compressed as
            // character data under the nested signature.
            if (wrapl != 0 && right.Type == DT.Aval)
            {
                validptr = apl.Wrapl.Wrap(right, Wrapl.Mode.AV);
                idoffset = DrZip.SIG_LITTLE_N_ZLIB_V0;
                from_type = DT.Zc;
            }

            if (from_type != DT.Zc && from_type != DT.Bool && from_type != DT.Double && from_type != DT.Int)
            {
                DomainError.Throw();
            }

            //We've got the data, and we know its rank,type, and nelm value is in range
            if (validptr == null)
            {
                validptr = apl.Wrapl.Wrap(right, Wrapl.Mode.AV);
            }

            int header_length = Wrapl. DrGetLeadingLength(validptr);

            // For nested data, the whole wrapped image counts as header length, because all of it
            // is compressed.
            if (idoffset == DrZip.SIG_LITTLE_N_ZLIB_V0) header_length = validptr.Length;

            // hndrda counts the four extra bytes reserved in front of the data when the result is
            // wrapped.
            int hndrda = wrapl != 0 ? 4 : 0;
            int hndr = Wrapl. DrGetNelm(validptr);
            if (hndr < 0 || hndr > Aval.MaxNelm)
            {
                DrZip.ZipError(-3);
            }

            // actuallen is the number of input bytes to deflate: the full wrapped image when
            // nested, otherwise the payload size computed by element type, for example 80 bytes
            // for 20 Ints.
            int actuallen = 0;
            if (from_type == DT.Zc)
            {
                if (idoffset == DrZip.SIG_LITTLE_N_ZLIB_V0)
                {
                    actuallen = header_length;
                }
                else
                {
                    actuallen = hndr;
                }
            }
            else if (from_type == DT.Bool)
            {
                actuallen = (7 + hndr) / 8;
            }
            else if (from_type == DT.Double)
            {
                actuallen = 8 * hndr;
            }
            else if (from_type == DT.Int)
            {
                actuallen = 4 * hndr;
            }
            else
            {
                DrZip.ZipError(-3);
            }

            int outbuflen = 0;
            // The output buffer is sized to the uncompressed length plus the worst-case growth of
            // deflate output (block framing and wrapper) and fixed room for the header.
            long deflate_bound = (long)header_length + ((actuallen + 7L) >> 3) + ((actuallen + 63L) >> 6) + 5 + 18;
            outbuflen = (int)Math.Min(Aval.MaxNelm, deflate_bound + Padding + hndrda + Overhead);

            // Level 0 stores the data without compressing it, so the buffer gets extra room beyond
            // the estimated bound.
            if (level == 0)
            {
                outbuflen += Overhead + 4;
            }

            if (outbuflen > Aval.MaxNelm) outbuflen = Aval.MaxNelm;

            byte[] outvalue = new byte[outbuflen];
            Array.Copy(BitConverter.GetBytes(1), 0, outvalue, 11, 1);

            int idlen = 0;
            int pinput = Wrapl.DrGetValueOffset(validptr);
            int destptr;
            ZStream locstream;
            if (wrapl != 0)
            {
                // Simple arrays copy their own header, rebuilt with the signature, to offset
                // Overhead; nested arrays write fixed header fields from offset 20 to 44 instead.
                if (idoffset != DrZip.SIG_LITTLE_N_ZLIB_V0)
                {
                    byte[] newhead = Wrapl. DrGetHeader(validptr, idoffset);
                    Array.Copy(newhead, 0, outvalue, Overhead, newhead.Length);
                }
                else
                {
                    Array.Copy(BitConverter.GetBytes(idoffset), 0, outvalue, Overhead, 4);
                    Array.Copy(BitConverter.GetBytes(header_length + Overhead + 4), 0, outvalue, 24, 4);
                    Array.Copy(BitConverter.GetBytes(1), 0, outvalue, 28, 1);
                    Array.Copy(BitConverter.GetBytes(0), 0, outvalue, 34, 1);
                    Array.Copy(BitConverter.GetBytes(1), 0, outvalue, 35, 1);
                    Array.Copy(BitConverter.GetBytes(header_length), 0, outvalue, 36, 4);
                    Array.Copy(BitConverter.GetBytes(header_length), 0, outvalue, 40, 4);
                }
            }

            // idlen plus hndrda equals the number of header bytes written between Overhead and
            // destptr: 20+4 = 24 for nested data (44-20), and pinput-4+4 for simple data. This
            // lets bufferused count everything from Overhead to the end of the compressed data.
            if (wrapl != 0)
            {
                if (idoffset == DrZip.SIG_LITTLE_N_ZLIB_V0)
                {
                    idlen = Overhead;
                    destptr = 44;
                }
                else
                {
                    idlen = pinput - 4;
                    destptr = pinput + Overhead;
                }
            }
            else
            {
                destptr = Overhead;
            }

            locstream = new ZStream();

            int failcode = locstream.deflateInit(memLevel, windowSize);
            if (failcode != 0)
            {
                DrZip.ZipError(failcode);
            }

            // Call setparams by default.
            // If they are there they override, if not
            // the defaults are used.

            failcode = locstream.deflateParams(level, strategy);
            if (failcode != 0)
            {
                DrZip.ZipError(failcode);
            }

            locstream.next_out_index = destptr;
            locstream.next_out = outvalue;
            if (wrapl != 0)
            {
                locstream.avail_out = outbuflen - destptr;
            }
            else
            {
                locstream.avail_out = outbuflen - destptr;
            }

            // A blocksize of 0 means the whole payload is fed as a single chunk.
            int actuallen2 = actuallen;
            if (blocksize == 0)
            {
                blocksize = actuallen2;
            }

            int chunklimit = 0;
            // Nested data is compressed from the start of the wrapped image; simple data starts at
            // the value offset, after its header.
            int nextpinput = (idoffset == DrZip.SIG_LITTLE_N_ZLIB_V0) ? 0 : pinput;
            // Chunks are fed one after another, and only the last one asks zlib to finish. For
            // example, 10 bytes with blocksize 4 are fed as 4, 4 and 2, with the finish flag set
            // on the 2.
            while (actuallen2 != 0)
            {
                nextpinput += chunklimit;
                chunklimit = (blocksize < actuallen2) ? blocksize : actuallen2;
                actuallen2 -= chunklimit;
                locstream.avail_in = chunklimit;
                locstream.next_in = validptr;
                locstream.next_in_index = nextpinput;
                int finishflag_0 = (actuallen2 == 0) ? 4 : 0;// finish_on_next_deflate;
                failcode = locstream.deflate(finishflag_0);
                // Reaching stream end before the last chunk has been given is a stream error.
                if (failcode == 1)
                {
                    if (actuallen2 != 0)
                    {
                        locstream.deflateEnd();
                        DrZip.ZipError(-2);
                    }

                    continue;
                }

                if (failcode != 0)
                {
                    locstream.deflateEnd();
                    DrZip.ZipError(failcode);
                }
            }

            // Every payload byte must have been consumed, otherwise the result is reported as a
            // data error.
            if (locstream.total_in != actuallen)
            {
                locstream.deflateEnd();
                DrZip.ZipError(-3);
            }

            long bufferused = hndrda + locstream.total_out + idlen;
            locstream.deflateEnd();
            byte[] bptmp = BitConverter.GetBytes(bufferused);
            Array.Copy(bptmp, 0, outvalue, 12, 4);
            Array.Copy(bptmp, 0, outvalue, 16, 4);
            Array.Copy(BitConverter.GetBytes(1), 0, outvalue, 4, 1);
            // Because + binds before &, this is (27 + bufferused) with the low two bits cleared,
            // which is Overhead + bufferused rounded up to a multiple of 4, plus 4. For bufferused
            // 100, it gives 124; the value is stored at offset 0 and again at offset 120, just
            // after the data.
            long bitorproduct = (4294967292u & 27 + bufferused);
            byte[] conbytes = BitConverter.GetBytes(bitorproduct);
            Array.Copy(conbytes, 0, outvalue, 0, 4);
            Array.Copy(conbytes, 0, outvalue, bitorproduct - 4, 4);

            return apl.Wrapl.UnWrap(outvalue, Wrapl.Mode.BA, true);
        }


        /// <summary>
        /// function: NewFetchString
        ///
        /// Mission: get a nelement string from an Aval
        /// </summary>
        internal static int NewFetchString(Aval av, int index, out string str)
        {
            str = "";

            // Returns the trimmed string length, 0 when the argument or item cannot be used as
            // text, and -1 when picking a nested item gives null. A string that is empty after
            // trimming also returns 0.
            if (av.Rank > 1) return 0;

            var type = av.Type;
            // A simple character array holds just one string, so only index 0 is valid for it.
            if (index > 0 && (type == DT.Zc || type == DT.Char || type == DT.Ucs)) return 0;

            if (index >= av.Nelm) return 0;

            Aval avtest = null;
            if (type == DT.Aval)
            {
                // A nested array yields the item at index, which must then itself be a character
                // scalar or vector.
                avtest = Prim.ipick(av, index);
                if (avtest == null)
                {
                    return -1;
                }
            }
            else
            {
                if (type != DT.Zc && type != DT.Char && type != DT.Ucs)
                {
                    return 0;
                }

                if (index != 0)
                {
                    return 0;
                }

                avtest = av.Clone();
            }

            if (avtest.Rank > 1) return 0;

            type = avtest.Type;
            if (type != DT.Zc && type != DT.Char && type != DT.Ucs) return 0;

            // Leading and trailing whitespace is removed, so the returned count is the length
            // after trimming.
            str = avtest.GetString().Trim();
            return str.Length;
        }

        /// <summary>
        /// function: ZipError
        /// Mission: The Dyalog equivalent of SIGNAL for just this library
        /// </summary>
        internal static void ZipError(int errCode)
        {
            switch (errCode)
            {
                case 2:
                    throw new ZlibError("Dictionary Required");
                case -1:
                    throw new ZlibError("Host Error");
                case -2:
                    throw new ZlibError("Stream Error");
                case -3:
                    throw new ZlibError("Data Error");
                case -4:
                    throw new ZlibError("Memory Error");
                // The inflate loop raises -5 only when input still remains; a buffer error with
                // all input consumed is treated as the end.
                case -5:
                    throw new ZlibError("Buffer Error");
                case -6:
                    throw new ZlibError("Version Error");
                case (int)ZLOCAL_ERRORS.ZL_VALUE_ERROR:
                    throw new ZlibError("Incorrect value specified for keyword");
                case (int)ZLOCAL_ERRORS.ZL_EXCESS_DATA_ERROR:
                    throw new ZlibError("More data than expected during inflate");
                case (int)ZLOCAL_ERRORS.ZL_KEYWORD_NOT_UNIQUE:
                    throw new ZlibError("Specified keyword not unique");
                case (int)ZLOCAL_ERRORS.ZL_KEYWORD_NOT_RECOGNIZED:
                    throw new ZlibError("Unrecognized keyword");
                case (int)ZLOCAL_ERRORS.ZL_KEYWORD_CONFLICT:
                    throw new ZlibError("Conflicting keywords specified");
                default:
                    throw new ZlibError("Unknown Zlib Error");
            }
        }
    }
}

/*
 * Implements ⎕BROTLI, which compresses or decompresses a byte vector with the .NET BrotliStream,
 * or returns a help matrix. The action word comes from the right argument: the whole text of a
 * simple character or Zc scalar or vector, or the first item of a nested vector. The word is
 * trimmed and matched without regard to case. Compress and Decompress then require the nested form
 * with a Zc source item. Each returns a new Zc vector copied from an in-memory destination stream.
 * Any failure in the stream work is raised as a domain error.
 */
using System;
using System.IO;
using System.IO.Compression;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.BROTLI, "CodeBy: Alex")]
        internal static Aval BROTLI(Apl apl, Aval avLeft, Aval avRight)
        {
            // An empty or blank action matches no case below and ends in the unknown-action domain
            // error.
            string sAction = string.Empty;
            switch ( avRight.Rank )
            {
                // A scalar is read as text, so it can only select Help; Compress and Decompress
                // reject rank 0 with a rank error.
                case 0:
                    sAction = avRight.GetString();
                    break;
                case 1:
                    switch ( avRight.Type )
                    {
                        case DT.Zc:
                        case DT.Char:
                            sAction = avRight.GetString();
                            break;
                        // For a nested vector only the first item names the action; the remaining
                        // items are that action's operands, checked under each action below.
                        case DT.String:
                        case DT.Aval:
                            sAction = avRight.Pick(0).GetString();
                            break;
                        default:
                            throw new DomainError("⎕BROTLI: right argument");
                    }

                    break;
                default:
                    throw new RankError("⎕BROTLI: right argument");
            }

            // Trimming and ToUpperInvariant make " compress", "Compress" and "COMPRESS" select the
            // same case whatever the current culture is.
            switch ( sAction.Trim().ToUpperInvariant() )
            {
                case "COMPRESS":
                    // Compress needs a 3-item nested vector: action, byte source, compression
                    // level.
                    if ( avRight.Rank != 1 ) throw new RankError();

                    // A plain character or Zc vector can name the action but carries no operands,
                    // so it is rejected here.
                    if ( avRight.Type != DT.Aval ) throw new DomainError();
                    if ( avRight.Shape[0] != 3 ) throw new LengthError();
                    // Only a Zc item is accepted as the source; its ZcValues are the bytes fed to
                    // the compressor.
                    if ( avRight.Pick(1).Type != DT.Zc ) throw new DomainError("⎕BROTLI: src value must be a byte[] array");

                    byte[] dataAr = avRight.Pick(1).ZcValues;
                    int intCompressMethodType = avRight.Pick(2).GetInt();
                    // The level must be a defined CompressionLevel value (0 Optimal, 1 Fastest, 2
                    // NoCompression, 3 SmallestSize); anything else is a domain error.
                    if ( !Enum.IsDefined(typeof(CompressionLevel), intCompressMethodType) ) throw new DomainError("⎕BROTLI:Invalid compression level: " + intCompressMethodType);
                    var enCompressMethodType = (CompressionLevel)intCompressMethodType;

                    Aval avResult = null;
                    // The source stream wraps the existing byte array, and the destination grows
                    // as compressed blocks are written to it.
                    using ( MemoryStream srcMemoryStream = new MemoryStream(dataAr) )
                    {
                        using ( MemoryStream destMemoryStream = new MemoryStream() )
                        {
                            // leaveOpen keeps the destination readable once the Brotli stream is
                            // closed.
                            using ( BrotliStream compBrotliStream = new BrotliStream(destMemoryStream, enCompressMethodType, leaveOpen: true) )
                            {
                                try
                                {
                                    srcMemoryStream.CopyTo(compBrotliStream);
                                    // Disposing flushes the final Brotli block; reading the
                                    // destination before this would give a truncated result.
                                    compBrotliStream.Dispose();
                                    // Stream length is a long, so it is compared with the int
                                    // range before the cast that sizes the result.
                                    if ( destMemoryStream.Length > int.MaxValue ) throw new DomainError($"⎕BROTLI: Compress failed: Result length is greather than Int32.MaxValue: {int.MinValue}");
                                    avResult = new Aval(DT.Zc, (int)destMemoryStream.Length);
                                    // ToArray copies exactly Length bytes, so the data matches the
                                    // length the Aval was created with.
                                    avResult.ZcValues = destMemoryStream.ToArray();
                                }
                                catch ( Exception ex )
                                {
                                    // Any failure, including the length check, is reported as a
                                    // domain error with the inner message appended.
                                    throw new DomainError("⎕BROTLI: Compress failed: " + ex.Message);
                                }
                            }
                        }
                    }

                    return avResult;

                case "DECOMPRESS":
                    // As with Compress, only the nested rank-1 form carries a source item.
                    if ( avRight.Rank != 1 ) throw new RankError();

                    if ( avRight.Type != DT.Aval ) throw new DomainError();
                    // Decompress needs a 2-item nested vector: action and byte source.
                    if ( avRight.Shape[0] != 2 ) throw new LengthError();
                    if ( avRight.Pick(1).Type != DT.Zc ) throw new DomainError("⎕BROTLI: src value must be a byte[] array");

                    // Source byte[] array
                    byte[] bytesAr = avRight.Pick(1).ZcValues;

                    // Decompress
                    Aval avDecompResult = null;
                    // Here the Brotli stream wraps the source and is read from, so it never closes
                    // the destination, which can be read at once.
                    using ( MemoryStream srcMemoryStream = new MemoryStream(bytesAr) )
                    {
                        using ( MemoryStream destMemoryStream = new MemoryStream() )
                        {
                            try
                            {
                                // Corrupt or truncated input throws inside CopyTo and is turned
                                // into a domain error below.
                                using ( BrotliStream decompBrotliStream = new BrotliStream(srcMemoryStream, CompressionMode.Decompress) )
                                {
                                    // CopyTo reads until the Brotli stream reports the end of
                                    // data, so all decompressed bytes are in the destination
                                    // before its length is taken.
                                    decompBrotliStream.CopyTo(destMemoryStream);
                                    if ( destMemoryStream.Length > int.MaxValue ) throw new DomainError($"⎕BROTLI: Decompress failed: Result length is greather than Int32.MaxValue: {int.MinValue}");
                                    avDecompResult = new Aval(DT.Zc, (int)destMemoryStream.Length);
                                    avDecompResult.ZcValues = destMemoryStream.ToArray();
                                }
                            }
                            catch ( Exception ex )
                            {
                                throw new DomainError("⎕BROTLI: Decompress failed: " + ex.Message);
                            }
                        }
                    }

                    return avDecompResult;

                case "?":
                case "HELP":
                    // The help text is a character matrix with one line per OVER call.
                    Aval avDoc = new Aval("⎕BROTLI Documentation Summary".ToCharArray());
                    avDoc = OVER(apl, avDoc, new Aval("byte[] ← ⎕BROTLI ‘Compress'   src(byte[]) compressionLevel(Int32)".ToCharArray()));
                    avDoc = OVER(apl, avDoc, new Aval("byte[] ← ⎕BROTLI ‘Decompress' src(byte[])".ToCharArray()));
                    // An empty line separates the two syntax lines from the list of compression
                    // levels.
                    avDoc = OVER(apl, avDoc, new Aval("".ToCharArray()));
                    avDoc = OVER(apl, avDoc, new Aval("compressionLevel: 0/Optimal, 1/Fastest, 2/No Compression, 3/Smallest Size".ToCharArray()));
                    return avDoc;

                default:
                    // The message shows the action as it was given, untrimmed and in its original
                    // case.
                    throw new DomainError("⎕BROTLI: Action unknown " + sAction);
            }
        }
    }
}

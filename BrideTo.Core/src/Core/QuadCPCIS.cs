/*
 * Works on the marker comment lines of a function's text, meaning lines beginning ⍝∇S, ⍝∇P, ⍝∇PC,
 * ⍝∇R or ⍝∇⍝, under an action named by the left argument with case and surrounding blanks ignored.
 * NEW parses a header and returns a skeleton of marker lines. GET returns only the marker lines,
 * REMOVE returns everything else, and REPLACE puts supplied lines in place of the markers just
 * below the header. These last three read character matrices through GetStringArrayFromAvalCharMat
 * and require the trimmed first row to start with :PUBLIC in any case.
 */
#region modules needing attention

#endregion

using System;
using System.Collections.Generic;
using System.Linq;

using static BrideTo.Core.Q;

using BrideTo.Data;
using BrideTo.Base;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus
        (
            Q.CPCIS,
            "CodeBy: Alex",
            "Need to do unit testing",
            null, null, null, null, null, null, null
        )]

        static internal Aval CPCIS(Apl apl, Aval left, Aval right)
        {
            if (left is null) throw new ValenceError("⎕CPCIS: Action argument is required");

            switch (left.GetString().Trim().ToUpperInvariant())
            {
                case "NEW":
                    var text = right.GetString();
                    // A blank header is rejected before the try block, so this DomainError is not
                    // wrapped by the handler below.
                    if (string.IsNullOrWhiteSpace(text)) throw new DomainError("");
                    int pos = 0;
                    try
                    {
                        var cb = new CodeBlock(apl);
                        // pos starts at 0, so the header is parsed from its first character; only
                        // an exception is treated as a failure.
                        cb.ParseFuncHeader(new Chars(text), ref pos, out int error);
                        return Aval.MakeCharMat(MakeCPCIScaffold(cb));
                    }
                    catch (Exception ex)
                    {
                        // Any exception from parsing or from building the scaffold is rethrown as
                        // a DomainError that keeps only the original message.
                        throw new DomainError("⎕CPCIS: Error parsing function header: " + ex.Message);
                    }

                case "GET":
                    var lines = GetStringArrayFromAvalCharMat(apl, right);
                    if (!lines[0].Trim().StartsWith(":PUBLIC", System.StringComparison.InvariantCultureIgnoreCase))
                        throw new DomainError("⎕CPCIS: Function must be public.");
                    var getLines = new List<string>();
                    foreach (var line in lines)
                    {
                        // Markers are matched on the untrimmed line, so an indented marker is not
                        // picked up; matched lines are trimmed before they are returned.
                        if (line.StartsWith("⍝∇S") ||
                            line.StartsWith("⍝∇P") ||
                            line.StartsWith("⍝∇PC") ||
                            line.StartsWith("⍝∇R") ||
                            line.StartsWith("⍝∇⍝"))
                        {
                            getLines.Add(line.Trim());
                        }
                    }
                    return Aval.MakeCharMat(getLines);

                case "REMOVE":
                    var lines1 = GetStringArrayFromAvalCharMat(apl, right);
                    if (!lines1[0].Trim().StartsWith(":PUBLIC", System.StringComparison.InvariantCultureIgnoreCase))
                        throw new DomainError("⎕CPCIS: Function must be public.");
                    var getLines1 = new List<string>();
                    foreach (var line in lines1)
                    {
                        if (line.StartsWith("⍝∇S") ||
                            line.StartsWith("⍝∇P") ||
                            line.StartsWith("⍝∇PC") ||
                            line.StartsWith("⍝∇R") ||
                            line.StartsWith("⍝∇⍝"))
                        {
                            // Marker lines are dropped, and every other line, including the
                            // header, is kept untrimmed.
                            continue;
                        }
                        getLines1.Add(line);
                    }
                    return Aval.MakeCharMat(getLines1);

                case "REPLACE":
                    // This AVal must be a 2 element nested vector:
                    // (0) The Original function body
                    // (1) The Replacement code matrix
                    if (right.Rank != 1) throw new RankError("");
                    // Item 0 is the original body and item 1 is the replacement. Both must be
                    // character matrices with at least one row.
                    if (right.Shape[0] != 2) throw new LengthError("");
                    var lines2 = GetStringArrayFromAvalCharMat(apl, right.Pick(0));
                    if (!lines2[0].Trim().StartsWith(":PUBLIC", System.StringComparison.InvariantCultureIgnoreCase))
                        throw new DomainError("⎕CPCIS: Function must be public.");
                    var replacementLines = GetStringArrayFromAvalCharMat(apl, right.Pick(1));
                    var newLines = new List<string>();
                    for (int i=0; i<lines2.Length;i++)
                    {
                        var line = lines2[i];
                        // Example: body rows ':PUBLIC hdr', '⍝∇S old', 'code' with replacement row
                        // '⍝∇S new' give ':PUBLIC hdr', '⍝∇S new', 'code'. Old marker rows are
                        // skipped wherever they appear.
                        if (i == 0) // Header line. Must be. Take it without checking further.
                        {
                            newLines.Add(line);
                            newLines.AddRange(replacementLines);
                            continue;
                        }
                        if (lines2[i].StartsWith("⍝∇S") ||
                            lines2[i].StartsWith("⍝∇P") ||
                            lines2[i].StartsWith("⍝∇PC") ||
                            lines2[i].StartsWith("⍝∇R") ||
                            lines2[i].StartsWith("⍝∇⍝"))
                        {
                            continue;
                        }
                        newLines.Add(line);
                    }
                    return Aval.MakeCharMat(newLines);
            }
            throw new DomainError("Unknown ⎕CPCIS action: " + left.GetString());
        }
        /// <summary>
        /// Emits one '⍝∇S ' line, then a '⍝∇P name: ' line for each argument token, then a '⍝∇R
        /// name: ' line for each result token, in token order. For arguments A B and result R this
        /// gives '⍝∇S ', '⍝∇P A: ', '⍝∇P B: ', '⍝∇R R: '. With no MethodDef the list is empty.
        /// </summary>
        static string[] MakeCPCIScaffold(CodeBlock block)
        {
            var list = new List<string>();
            MethodDef def = block.MethodDef;
            if (def == null)
            {
                return list.ToArray();
            }
            list.Add("⍝∇S ");
            if (def.ArgTokens.Length != 0)
            {
                foreach (HeaderToken argToken in def.ArgTokens)
                {
                    list.Add("⍝∇P " + argToken.Sym.Name + ": ");
                }
            }

            if (def.ResTokens.Length != 0)
            {
                foreach (HeaderToken resToken in def.ResTokens)
                {
                    list.Add("⍝∇R " + resToken.Sym.Name + ": ");
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Turns a character matrix into one string per row via Prim.EnString. A non-matrix is a
        /// RankError, non-character data is a DomainError, and zero rows is a LengthError, which
        /// lets callers read element 0 without a check.
        /// </summary>
        static string[] GetStringArrayFromAvalCharMat(Apl apl, Aval aval)
        {
            string[] srcLines;
            if (aval.Rank != 2) throw new RankError("");
            if (!(aval.Type == DT.Char || aval.Type == DT.Ucs || aval.Type == DT.Zc)) throw new DomainError("");
            srcLines = Prim.EnString(apl, aval).StringValues;
            if (srcLines == null || srcLines.Length == 0) throw new LengthError("");
            return srcLines;
        }
    }
}

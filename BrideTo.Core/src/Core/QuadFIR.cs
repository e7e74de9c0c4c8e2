/*
 * Implements ⎕FINDINFILES, which checks a 4- or 5-element right-argument vector (directory, text
 * to find, ignore-case flag, top-level-only flag, optional file wildcards), passes these to the
 * Visual Basic FileSystem.FindInFiles call and returns the matching file names as a character
 * matrix. Also implements ⎕FIRST, which passes its right argument to IndexFns.FirstDisclose. Each
 * element is checked for type and rank in order, so the first bad element decides which RankError,
 * LengthError or DomainError is raised. Only the search itself runs inside the try block that
 * turns failures into ArgumentError.
 */
using BrideTo.Data;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrideTo.Core;

partial class Quad
{
    #region ⎕FINDINFILES
    /// <summary>
    /// Searches the files of a directory for text and returns the names of the matching files as a character matrix.
    /// </summary>
    [DevStatus(Q.FINDINFILES, "CodeBy: Chris", "Done")]
    internal static Aval FINDINFILES(Apl apl, Aval avLeft, Aval avRight)
    {
        // Only a vector is accepted: a scalar or matrix is a RANK ERROR before its length is
        // checked.
        if (!(avRight.Rank == 1))
            throw new RankError("⎕FINDINFILES: Right argument");

        // Vector of strings with 4 or 5 elements.

        if (avRight.Shape[0] < 4 || avRight.Shape[0] > 5)
            throw new LengthError("⎕FINDINFILES: Right argument: 4 or 5 elements required");

        // Get first element directory value.

        var directory = avRight.PickString(0);

        // Get the second element containsText value.

        var containsText = avRight.PickString(1);

        // Get the third element ignoreCase value.

        bool ignoreCase;
        // Character text is parsed with Convert.ToBoolean, so only "True" or "False" in any letter
        // case is accepted. Other text throws FormatException here, outside the try block, so it
        // is not turned into ArgumentError. Numeric values go through PickBool.
        switch (avRight.Pick(2).Type)
        {
            case DT.Zc:
            case DT.Char:

                // 1-byte or char data may be a scalar or a vector, while a String element must
                // itself be a scalar.
                if (avRight.Pick(2).Rank > 1)
                    throw new RankError("⎕FINDINFILES: ignoreCase argument:");

                ignoreCase = Convert.ToBoolean(avRight.PickString(2));
                break;
            case DT.String:

                if (avRight.Pick(2).Rank > 0)
                    throw new RankError("⎕FINDINFILES: ignoreCase argument:");

                ignoreCase = Convert.ToBoolean(avRight.PickString(2));
                break;
            case DT.Bool:
            case DT.Int:
            case DT.Double:
                ignoreCase = avRight.PickBool(2);
                break;
            default:
                throw new DomainError("⎕FINDINFILES: ignoreCase argument:");
        }

        // Get the fourth element ignoreSubdirectories value.

        bool ignoreSubdirectories = true;
        // The rules match the ignoreCase element. Every case either assigns or throws, so the
        // initial true is always overwritten.
        switch (avRight.Pick(3).Type)
        {
            case DT.Zc:
            case DT.Char:

                if (avRight.Pick(3).Rank > 1)
                    throw new RankError("⎕FINDINFILES: ignoreSubdirectories argument:");

                ignoreSubdirectories = Convert.ToBoolean(avRight.PickString(3));
                break;
            case DT.String:

                if (avRight.Pick(3).Rank > 0)
                    throw new RankError("⎕FINDINFILES: ignoreSubdirectories argument:");

                ignoreSubdirectories = Convert.ToBoolean(avRight.PickString(3));
                break;
            case DT.Bool:
            case DT.Int:
            case DT.Double:
                ignoreSubdirectories = avRight.PickBool(3);
                break;
            default:
                throw new DomainError("⎕FINDINFILES: ignoreSubdirectories argument:");
        }

        // A true flag limits the search to the top-level directory, and false walks all
        // subdirectories.
        var searchOption = ignoreSubdirectories ? Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly : Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories;

        // Stays empty when the fifth element is omitted, which selects the FindInFiles overload
        // that searches every file.
        var fileTypeWildcards = new List<string>();

        // Optional file type wildcards are all files if it is omitted.

        if (avRight.Shape[0] == 5)
        {
            // Wildcards may be one character vector, a string scalar, a string vector, or a nested
            // vector whose items are each character data.
            switch (avRight.Pick(4).Type)
            {
                // Single wildcard character vector
                case DT.Zc:
                case DT.Char:
                    if (avRight.Pick(4).Rank != 1)
                        throw new RankError("⎕FINDINFILES: Right argument: File type wild card(s)");
                    fileTypeWildcards.Add(avRight.PickString(4));
                    break;

                case DT.String:
                    switch (avRight.Pick(4).Rank)
                    {
                        case 0:
                            fileTypeWildcards.Add(avRight.PickString(4));
                            break;
                        case 1:
                            foreach (var wildcard in avRight.Pick(4).StringValues)
                                fileTypeWildcards.Add(wildcard);
                            break;
                        default:
                            throw new RankError("⎕FINDINFILES: Right argument: File type wild card(s)");
                    }
                    break;

                case DT.Aval:

                    // Vector of character vector wildcard.

                    if (avRight.Pick(4).Rank != 1)
                        throw new RankError("⎕FINDINFILES: Right argument: File type wild card(s)");

                    foreach (var inner in avRight.Pick(4).AvalValues)
                    {
                        // Inner values must be string 
                        switch (inner.Type)
                        {
                            // Here continue and break have the same effect: the string is added
                            // and the foreach moves to the next item.
                            case DT.Zc:
                            case DT.Char:
                                fileTypeWildcards.Add(inner.GetString());
                                continue;
                            case DT.String:
                                fileTypeWildcards.Add(inner.GetString());
                                break;
                            default:
                                throw new DomainError("⎕FINDINFILES: Right argument: File type wild card(s)");
                        }
                    }

                    break;
                default:
                    throw new DomainError("⎕FINDINFILES: Right argument: File type wild card(s)");
            }
        }

        // Any exception from the search or the matrix build, such as a missing directory, is
        // rethrown as ArgumentError carrying its message.
        try
        {
            System.Collections.ObjectModel.ReadOnlyCollection<string> result;

            if (fileTypeWildcards.Count == 0)
                result = Microsoft.VisualBasic.FileIO.FileSystem.FindInFiles(directory, containsText, ignoreCase, searchOption);
            else
                result = Microsoft.VisualBasic.FileIO.FileSystem.FindInFiles(directory, containsText, ignoreCase, searchOption, [.. fileTypeWildcards]);

            return Aval.MakeCharMat(result.ToArray());
        }
        catch (Exception ex)
        {
            throw new ArgumentError(ex.Message);
        }
    }


    #endregion ⎕FINDINFILES

    #region ⎕FIRST

    [DevStatus(Q.FIRST, "CodeBy: Alex", "Done")]
    internal static Aval FIRST(Apl apl, Aval left, Aval right)
    {
        // The left argument and the session are not used.
        return IndexFns.FirstDisclose(right);
    }
    #endregion ⎕FIRST
}

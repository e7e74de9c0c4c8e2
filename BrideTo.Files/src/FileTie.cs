/*
 * Keeps a session's tied files in an OrderedDictionary from boxed int tie number to AplFile, so
 * enumeration follows the order the ties were installed. InstallTie adds a tie and rejects a
 * number already in use; RemoveTie drops one. Lookups by number give null or 0 when the number is
 * not tied. FindTieByName returns the tie number of the file whose long name, or short name when
 * it has no long name, matches a path, with 0 meaning none. GetTienos, GetFilenames and GetTieMode
 * build the values reported for the tied files of one kind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Files;

public class FileTie
{
    /// <summary>
    /// Keys are boxed ints; indexing with a plain int selects by position, so key lookups cast the
    /// number to object first.
    /// </summary>
    private readonly OrderedDictionary _table;

    public FileTie()
    {
        _table = new OrderedDictionary();
    }


    internal int FindTieByName(string path, ExFlag flag, bool caseSensitive = false, bool isColossalFile = false)
    {
        int il;
        AplFile aplFile;
        bool isCaseIndependent;

        // With no ties there is nothing to match. Otherwise case handling comes from the first
        // tied file's session state, with PathCase off meaning case-insensitive matching.
        if (_table.Count == 0) return 0;
        isCaseIndependent = !((AplFile)_table[0]).AplSysState.PathCase;

        // Colossal-file and Ext lookups follow PathCase, Short lookups use the caseSensitive
        // argument instead, and any other flag finds nothing.
        if (isColossalFile || flag == ExFlag.Ext)
        {
            if (isCaseIndependent == false)
            {
                foreach (DictionaryEntry de in _table)
                {
                    il = Convert.ToInt32(de.Key);
                    aplFile = (AplFile)de.Value;
                    if (aplFile.ExFlag == flag && ((aplFile.LongName.Length == 0 &&
                        String.Equals(aplFile.ShortName, path, StringComparison.Ordinal)) || (aplFile.LongName.Length > 0 &&
                        String.Equals(aplFile.LongName, path, StringComparison.Ordinal))))
                        return il;
                }
            }
            else
            {
                /*If PATHCASE is zero, lowercase means UPPERCASE*/

                List<string> paths = new List<string>();
                {
                    // Case-insensitive matching collects every hit and throws DOMAIN ERROR as soon
                    // as a second file matches; a single hit returns its tie number.
                    List<int> tieNos = new List<int>();
                    foreach (DictionaryEntry de in _table)
                    {
                        il = Convert.ToInt32(de.Key);
                        aplFile = (AplFile)de.Value;
                        if (aplFile.ExFlag == flag && (aplFile.LongName.Length == 0 && string.Equals(aplFile.ShortName, path, StringComparison.OrdinalIgnoreCase) || aplFile.LongName.Length > 0 && string.Equals(aplFile.LongName, path, StringComparison.OrdinalIgnoreCase)))
                        {
                            paths.Add(aplFile.LongName);
                            tieNos.Add(il);
                        }
                        string files = String.Join(" ", paths.ToArray());
                        if (paths.Count > 1)
                            throw new DomainError($"Duplicate filenames exist: {files}: check ⎕PATHCASE");
                    }
                    if (tieNos.Count == 0)
                        return 0;
                    return tieNos[0];
                }
            }
            return 0;
        }
        else if (flag == ExFlag.Short) /* Not in curlib, so match only SHORTNAMEs */
        {
            foreach (DictionaryEntry dict in _table)
            {
                il = Convert.ToInt32(dict.Key);
                aplFile = (AplFile)dict.Value;
                if (aplFile.ExFlag == flag &&
                    ((aplFile.LongName.Length == 0 && string.Equals(aplFile.ShortName, path, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase)) ||
                     (aplFile.LongName.Length > 0 && string.Equals(aplFile.LongName, path, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))))
                    return il;
            }

            return 0;
        }

        return 0;
    }

    /// <summary>
    /// Returns the tie number itself when it is in use and 0 otherwise, so 0 serves as the
    /// not-found value.
    /// </summary>
    internal int FindTieByNumber(int tieno)
    {
        if (_table.Contains(tieno) == false)
            return 0;

        return tieno;
    }


    /// <summary>
    /// The object cast makes this a key lookup; a tie number that is not in use gives FILE TIE
    /// ERROR, or null when throwErr is false.
    /// </summary>
    internal AplFile GetFileByTieNumber(int tieno, bool throwErr = true)
    {
        AplFile aplFile = (AplFile)_table[(object)tieno];

        if (aplFile != null)
            return aplFile;
        if (throwErr)
            throw new FileTieError();
        return null;
    }

    /// <summary>
    /// Collects the tie numbers of files with the given flag, in installation order, and passes
    /// them to Aval.EnPool.
    /// </summary>
    internal int[] GetTienos(ExFlag flag)
    {
        List<int> il = new List<int>();

        foreach (DictionaryEntry dict in _table)
        {
            int tieno = Convert.ToInt32(dict.Key);
            if (((AplFile)dict.Value).ExFlag == flag) il.Add(tieno);
        }

        return Aval.EnPool(il);
    }

    /// <summary>
    /// Builds one display name per tied file with the given flag and reports the longest length in
    /// maxLength. A long name is used as it is. Otherwise component files drop the last three
    /// characters of the short name, and a file whose LibNo is not -1 is shown as its library
    /// number right-aligned in ten places, a space, and the name after the last backslash.
    /// </summary>
    internal string[] GetFilenames(ExFlag flag, ChkTieParam type, out int maxLength)
    {
        maxLength = 0;
        int length;
        List<string> strings = new List<string>();
        StringBuilder sb = new StringBuilder();

        foreach (DictionaryEntry de in _table)
        {
            Convert.ToInt32(de.Key);
            AplFile aplFile = (AplFile)de.Value;

            if (aplFile.ExFlag == flag)
            {
                if ((length = aplFile.LongName.Length) == 0)
                {
                    length = aplFile.ShortName.Length;
                    if (type == ChkTieParam.COMPONENT)
                    {
                        /* If the file is library 1 (stored by ( ) in library 1) than add it simply*/
                        if (aplFile.LibNo == -1)
                        {
                            strings.Add((aplFile.ShortName).Remove(aplFile.ShortName.Length - 3, 3));
                            length = length - 3;
                        }
                        else
                        {
                            int lastf = aplFile.ShortName.LastIndexOf('\\');

                            sb.Clear();
                            sb.AppendFormat("{0, 10} {1}", aplFile.LibNo, aplFile.ShortName.Substring(lastf + 1, length - lastf - 1 - 3));
                            // Length of the formatted entry: for a 14-character short name whose
                            // last backslash is at index 3, the name part is 14 - 3 - 1 - 3 = 7
                            // characters and the entry is 7 + 11 = 18.
                            length = length - lastf - 1 - 3 + 11;
                            strings.Add(sb.ToString());
                        }

                    }
                    else strings.Add(aplFile.ShortName);
                }
                else
                    strings.Add(aplFile.LongName);

                if (maxLength < length) maxLength = length;
            }
        }

        return strings.ToArray();
    }

    internal void InstallTie(int tieno, AplFile file)
    {
        // A tie number can be installed only once; reusing one gives FILE TIE ERROR.
        if (_table.Contains(tieno))
            throw new FileTieError();

        _table.Add(tieno, file);
    }

    internal void RemoveTie(int tieno)
    {
        // Removing a number that is not tied leaves the table unchanged.
        _table.Remove(tieno);
    }

    internal int ReplaceTie(int tieno, char[] shortPath, char[] longPath)
    {
        return 0;
    }


    /// <summary>
    /// Returns null rather than throwing for a tie number that is not in use.
    /// </summary>
    internal AplFile this[int tieno]
    {
        get
        {
            if (_table.Contains(tieno))
                return (AplFile)_table[(object)tieno];
            return null;
        }
    }


    /// <summary>
    /// Native ties must have negative numbers and component ties positive ones, and an untied
    /// number gives FILE TIE ERROR. The result is a two-element vector: the open mode, then 1 if
    /// the value-2 bit is set in the file's Flag, else 0.
    /// </summary>
    internal Aval GetTieMode(ChkTieParam type, int tn)
    {
        switch (type)
        {
            case ChkTieParam.NATIVE:
                if (tn >= 0)
                    throw new DomainError();
                break;

            case ChkTieParam.COMPONENT:
                if (tn <= 0)
                    throw new DomainError();
                break;

            default:
                throw new NonceError();
        }

        if (FindTieByNumber(tn) == 0)
            throw new FileTieError("");

        return new(new[] {
            this[tn].OpenMode,
            (2 == (2 & this[tn].Flag) ? 1 : 0) }
        );
    }


    /// <summary>
    /// Exposes the live table, so changes made through it are seen by every lookup in this class.
    /// </summary>
    public OrderedDictionary Table
    {
        get => _table;
    }
}

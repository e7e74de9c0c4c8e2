/*
 * Parses the right argument of ⎕CSE into an action name, a help flag, the action's kind and its
 * remaining values. The action is the whole argument when it is simple text or a scalar, otherwise
 * the first item of a vector, with the other items kept as values. A leading ? marks a help
 * request and is removed, the text is upper-cased, and it must appear as a Method or Property name
 * in CseObject's list for the object or instance, else CseError. For INIT and INITSTA the
 * constructor also picks the port and replaces the values with a flat list of namespace names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrideTo.Base;
using BrideTo.Data;

namespace BrideTo.Core.Cse
{
    public class CseRarg
    {
        public bool CseIsRequestForHelpText { get; set; } = false;
        public CseRargActionTypes CseRargActionType { get; set; }
        public string CseRargActionText { get; set; }
        public Aval CseRargActionValues { get; set; }

        public int CsePortNum { get; set; }

        public enum CseRargActionTypes { Method, Property, Event }

        public CseRarg(Aval rArg, int defaultPortNum, bool isCseObject)
        {
            if (rArg == null)
            {
                throw new DomainError("⎕cse right argument: Cannot be null");
            }

            if (rArg.Rank > 1)
            {
                throw new RankError(
                    "⎕cse right argument: Must be rank 0 or 1");
            }

            switch (rArg.Type)
            {
                case DT.Aval:
                    if (rArg.Rank == 0)
                    {
                        // single level unpack or single character string
                        if (!(rArg.Type == DT.Zc || rArg.Type == DT.Char ||
                              rArg.Type == DT.Ucs || rArg.Type == DT.String))
                        {
                            throw new CseError("Right argument: CSE action must be text data type");
                        }

                        CseRargActionText = rArg.GetString();
                        CseRargActionValues = null;
                    }
                    else // (rArg.Rank == 1)
                    {
                        if (rArg.Shape[0] == 0)
                        {
                            throw new LengthError(
                                "Right argument invalid: Insufficient elements");
                        }

                        // In a nested vector the first item must be text and becomes the action.
                        // The other items are placed, in order, into a vector one shorter, so
                        // ('INIT' 'ns1' 8080) gives action INIT and values ('ns1' 8080).
                        var res1 = rArg.Pick(0);
                        if (!(res1.Type == DT.Zc || res1.Type == DT.Char ||
                              res1.Type == DT.Ucs || res1.Type == DT.String))
                        {
                            throw new CseError("Right argument: 1st element: CSE Action must be text data type");
                        }

                        CseRargActionText = res1.GetString();
                        CseRargActionValues = new Aval(DT.Aval, rArg.Shape[0] - 1);
                        for (var cnt = 1; cnt < rArg.Shape[0]; cnt++)
                            CseRargActionValues.UnPick(cnt - 1, rArg.Pick(cnt));
                    }

                    break;
                // A simple character array is taken whole as the action, with no values.
                case DT.Zc:
                case DT.Char:
                case DT.Ucs:
                    CseRargActionText = rArg.GetString();
                    CseRargActionValues = null;
                    break;
                case DT.String:
                    if (rArg.Rank == 0)
                    {
                        CseRargActionText = rArg.GetString();
                        CseRargActionValues = null;
                    }
                    else // (rArg.Rank == 1)
                    {
                        // An empty string vector is a LengthError. Otherwise the first string is
                        // the action and the rest become a string vector of values.
                        if (rArg.Shape[0] == 0)
                        {
                            throw new LengthError(
                                "Right argument invalid: Insufficient elements");
                        }

                        var res1 = new List<string>();
                        for (var cnt = 0; cnt < rArg.Shape[0]; cnt++)
                        {
                            res1.Add(rArg.Pick(cnt).GetString());
                        }

                        CseRargActionText = res1[0];
                        CseRargActionValues = new Aval(res1.Skip(1));
                    }
                    break;
                default:
                    throw new DomainError("Right argument invalid");
            }


            // Blank text such as '  ' is rejected, so the Substring below always has a character
            // to read.
            if (CseRargActionText.Length == 0 || string.IsNullOrWhiteSpace(CseRargActionText))
            {
                throw new DomainError("Cse action text cannot be empty");
            }

            // '?init' sets the help flag and leaves init, which is then upper-cased to INIT and
            // classified as usual.
            if ("?" == CseRargActionText.Substring(0, 1))
            {
                CseIsRequestForHelpText = true;
                CseRargActionText = CseRargActionText.Substring(1);
            }

            // Normalise CSE action text to upper case
            CseRargActionText = CseRargActionText.ToUpper();
            // Method names are tried first; a name listed only as an Event never matches and
            // raises CseError.
            if (CseObject.GetCseActionNamesAsList(isCseObject ? "Object" : "Instance", "Method").Contains(CseRargActionText))
            {
                CseRargActionType = CseRargActionTypes.Method;
            }
            else if (CseObject.GetCseActionNamesAsList(isCseObject ? "Object" : "Instance", "Property").Contains(CseRargActionText))
            {
                CseRargActionType = CseRargActionTypes.Property;
            }
            else
            {
                throw new CseError("Right argument action text unknown");
            }

            if (CseRargActionText == "INIT" || CseRargActionText == "INITSTA")
            {
                // inclusiveFirstNamespace is true on every path, so the guard below only requires
                // at least one value.
                bool inclusiveFirstNamespace = false;
                CsePortNum = defaultPortNum;
                inclusiveFirstNamespace = true;

                // The port comes from the last value only when it is an integer, for example 8080
                // in ('INIT' 'ns1' 8080); otherwise defaultPortNum is used.
                if (CseRargActionValues == null || CseRargActionValues.Shape[0] == 0 || CseRargActionValues.Pick(CseRargActionValues.Shape[0] - 1).Type != DT.Int)
                {
                    CsePortNum = defaultPortNum;
                    inclusiveFirstNamespace = true;
                }
                else
                {
                    CsePortNum = CseRargActionValues.Pick(CseRargActionValues.Shape[0] - 1).GetInt();
                }

                var names = new List<string>();
                // Each value contributes its own text, or for a nested value the text of each of
                // its items, so ('a' 'b') 'c' yields a b c. Any failure while reading them becomes
                // a CseError about namespace types.
                if (CseRargActionValues != null && 0 < CseRargActionValues.Shape[0] - (inclusiveFirstNamespace ? 0 : 1))
                {
                    for (var cnt = 0; cnt < CseRargActionValues.Shape[0]; cnt++)
                    {
                        try
                        {
                            if (CseRargActionValues.Pick(cnt).Type == DT.Aval)
                            {
                                for (var subcnt = 0; subcnt < CseRargActionValues.Pick(cnt).Nelm; subcnt++)
                                {
                                    names.Add(CseRargActionValues.Pick(cnt).Pick(subcnt).GetString());
                                }
                            }
                            else
                            {
                                names.Add(CseRargActionValues.Pick(cnt).GetString());
                            }
                        }
                        catch
                        {
                            throw new CseError(
                                "Right argument: Namespaces must be text type");
                        }
                    }
                }
                // The values are replaced by the names, which form an empty list when no values
                // were given.
                CseRargActionValues = new Aval(names);
            }
        }
    }

}

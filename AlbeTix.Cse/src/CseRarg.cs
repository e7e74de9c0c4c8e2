/*
 * Turns the right argument of ⎕CSE into an upper-cased action name, optional action values, a help
 * flag, an action type and a port number. The constructor first checks for null and rank, then
 * splits the argument by data type into the action text and the remaining values. It rejects empty
 * text, strips a leading '?' and classifies the name against the method and property name lists
 * that CseTools reads from the help strings. For INIT, INITSTA and INITERR it also takes a
 * trailing integer as the port and flattens the other values into a list of namespace names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrideTo.Data;

namespace AlbeTix.Cse
{
    public class CseRarg
    {
        /// <summary>
        /// Cse action types
        /// </summary>
        public enum CseRargActionTypes
        {
            Method,
            Property,
            Event
        }

        /// <summary>
        /// The constructor only ever assigns Method or Property here; Event is never chosen.
        /// </summary>
        public CseRargActionTypes CseRargActionType { get; set; }

        /// <summary>
        /// Cse action text
        /// </summary>
        public string CseRargActionText { get; set; }

        /// <summary>
        /// Cse action values
        /// </summary>
        public Aval CseRargActionValues { get; set; }

        /// <summary>
        /// Cse port number
        /// </summary>
        public int CsePortNum { get; set; }

        /// <summary>
        /// Is the cse action text prefixed with a question mark? If so, return the user documentation text for the associated method
        /// </summary>
        public bool CseIsRequestForHelpText { get; set; }

        /// <summary>
        /// Parse the right argument
        /// </summary>
        /// <param name="rArg"></param>
        public CseRarg(Aval? rArg, int defaultPortNum, bool isCseObject)
        {
            // A missing right argument is a domain error rather than being treated as empty.
            if (rArg == null)
            {
                throw new DomainError("⎕cse right argument: Cannot be null");
            }

            // Only scalars and vectors pass; a matrix or higher rank is a rank error.
            if (rArg.Rank > 1)
            {
                throw new RankError("⎕cse right argument: Must be rank 0 or 1");
            }

            switch (rArg.Type)
            {
                // For a nested argument, item 0 is the action and the rest become the values; for
                // example ('INIT' 1234 'NS1') gives the text 'INIT' and the two-item values (1234
                // 'NS1').
                case DT.Aval:
                    // Rarg: Text('CTOR', 1234, Namespace1', ..., 'NamespacesN') 

                    if (rArg.Rank == 0)
                    {
                        // A nested scalar encloses a single item, which must itself be text and
                        // then has no values.
                        var scalarText = rArg.Pick(0);
                        if ((scalarText.Type != DT.Zc) && (scalarText.Type != DT.Char) && (scalarText.Type != DT.Ucs) && (scalarText.Type != DT.String))
                        {
                            throw new CseError("Right argument: CSE action must be text data type");
                        }

                        CseRargActionText = scalarText.GetString();
                        CseRargActionValues = null;
                    }
                    else
                    {
                        if (rArg.Shape[0] == 0)
                        {
                            throw new LengthError("Right argument invalid: Insufficient elements");
                        }

                        var actionText = ((Aval)rArg.Pick(0));

                        if ((actionText.Type != DT.Zc) && (actionText.Type != DT.Char) && (actionText.Type != DT.Ucs) && (actionText.Type != DT.String))
                        {
                            throw new CseError("Right argument: 1st element: CSE Action must be text data type");
                        }

                        CseRargActionText = actionText.GetString();
                        // A one-item vector leaves an empty nested vector here, not null, so later
                        // checks must handle a length of zero.
                        CseRargActionValues = new Aval(DT.Aval, rArg.Shape[0] - 1);

                        for (var i = 1; i < rArg.Shape[0]; i++)
                        {
                            CseRargActionValues.UnPick(i - 1, (Aval)rArg.Pick(i));
                        }
                    }
                    {
                        break;
                    }
                // A plain character vector or scalar is the whole action name and carries no
                // values.
                case DT.Zc:
                case DT.Char:
                case DT.Ucs:
                    CseRargActionText = rArg.GetString();
                    CseRargActionValues = null;
                    break;

                // A vector of strings works like the nested case: the first string is the action
                // and the rest become a string-valued Aval.
                case DT.String:
                    if (rArg.Rank == 0)
                    {
                        CseRargActionText = rArg.GetString();
                        CseRargActionValues = null;
                    }
                    else
                    {
                        if (rArg.Shape[0] == 0)
                        {
                            throw new LengthError("Right argument invalid: Insufficient elements");
                        }

                        var ls = new List<string>();
                        for (var i = 0; i < rArg.Shape[0]; i++)
                        {
                            ls.Add(((Aval)rArg.Pick(i)).GetString());
                        }

                        CseRargActionText = ls[0];
                        CseRargActionValues = new Aval(ls.Skip(1));
                    }

                    break;
                default:
                    throw new DomainError("Right argument invalid");
            }

            // Handle empty Cse Action Text
            if (CseRargActionText.Length == 0 || string.IsNullOrWhiteSpace(CseRargActionText))
            {
                // Whitespace-only text is rejected as well, which the IsNullOrWhiteSpace test
                // already covers together with the length test.
                throw new DomainError("Cse action text cannot be empty");
            }

            // Special handling for help text
            if ("?" == CseRargActionText.Substring(0, 1))
            {
                // A leading '?' asks for help on the named action; for example '?init' sets the
                // flag and leaves 'INIT' to be classified like a normal action.
                CseIsRequestForHelpText = true;
                CseRargActionText = CseRargActionText.Substring(1);
            }

            // Force to uppercase
            CseRargActionText = CseRargActionText.ToUpper();

            // Get Cse action type
            if (CseTools.GetCseActionNamesAsList(isCseObject ? "Object" : "Instance", "Method").Contains(CseRargActionText))
            {
                // The method list is checked before the property list, so a name in both is
                // treated as a method. The '#' left argument selects the Object lists instead of
                // the Instance ones.
                CseRargActionType = CseRargActionTypes.Method;
            }
            else if (CseTools.GetCseActionNamesAsList(isCseObject ? "Object" : "Instance", "Property").Contains(CseRargActionText))
            {
                CseRargActionType = CseRargActionTypes.Property;
            }
            else
            {
                // Names that appear only among events are not looked up here, so they fail as
                // unknown.
                throw new CseError("Right argument action text unknown");
            }

            // Handle special case of INIT: Optional 2nd argument as a port number
            if ((CseRargActionText == "INIT") || (CseRargActionText == "INITSTA") || (CseRargActionText == "INITERR"))
            {
                // The port comes from the last value only when it is an integer; otherwise the
                // default is kept. For example, ('INIT' 'NS1' 'NS2' 5000) gives port 5000, while
                // ('INIT' 'NS1') keeps the default port.
                var bTakeDefaultPortNumber = false;
                CsePortNum = defaultPortNum;

                if (CseRargActionValues == null || CseRargActionValues.Shape[0] == 0 || CseRargActionValues.Pick(CseRargActionValues.Shape[0] - 1).Type != DT.Int)
                {
                    CsePortNum = defaultPortNum;
                    bTakeDefaultPortNumber = true;
                }
                else
                {
                    CsePortNum = CseRargActionValues.Pick(CseRargActionValues.Shape[0] - 1).GetInt();
                }

                // The result replaces the action values, so after INIT the values hold only the
                // namespace strings, possibly none.
                var lsNamespaces = new List<string>();

                // The action values are looped over below, excluding a trailing integer port, and
                // GetString on a non-text item is turned into the namespaces error.
                if (CseRargActionValues != null 
                    && 0 < CseRargActionValues.Shape[0] - (!bTakeDefaultPortNumber ? 1 : 0))
                {

                    // Loop though all the Cse action values and extract the text elements to turn it into a string array called CseNamespaces
                    for (var i = 0; i < CseRargActionValues.Shape[0] - (!bTakeDefaultPortNumber ? 1 : 0); i++)
                    {
                        try
                        {
                            // A nested item is expanded one level, so ('INIT' ('A' 'B') 'C')
                            // yields the namespaces A, B and C.
                            if (CseRargActionValues.Pick(i).Type == DT.Aval)
                            {
                                for (var j = 0; j < CseRargActionValues.Pick(i).Nelm; j++)
                                {
                                    lsNamespaces.Add(CseRargActionValues.Pick(i).Pick(j).GetString());
                                }
                            }
                            else
                            {
                                lsNamespaces.Add((CseRargActionValues.Pick(i).GetString()));
                            }

                        }
                        catch
                        {
                            // Any failure while reading an item as text, such as a number placed
                            // before the port, is reported as this single error.
                            throw new CseError("Right argument: Namespaces must be text type");
                        }
                    }
                }

                // Move the namespace value over as the cse action values
                CseRargActionValues = new Aval(lsNamespaces);
            }
        }
    }
}

/*
 * Implements a group of interpreter system functions as static members of the partial Quad class:
 * ⎕EDIT, ⎕EDITEVENTS, ⎕EDITINFO, ⎕EDSS, ⎕ELX, ⎕EM and ⎕EMBRCS. Each entry point takes the Apl
 * session and its left and right arguments. It checks their type, rank and shape, and throws
 * RankError, LengthError or DomainError on a mismatch. It then hands the extracted values to a
 * session method (OnEdit, OnEdSs, EditInfoGet, EditInfoSet, EditInfoIds), reads or writes session
 * state (QuadElx, QuadDm, the editEventsObject subscription list), or copies an embedded resource
 * to disk. The editor-related calls refuse to run when apl.IsRunTime is set, and most of them
 * return null once their side effect is done.
 */
#define BitArray
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using NS = BrideTo.Data.ArrayOperations.NumOperation;
using BrideTo.Data;
using BrideTo.Core;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// Opens an editor through apl.OnEdit. The right argument is either simple text naming the
        /// object, or a nested vector holding that name, a caret row/column pair and an optional
        /// five-item modal geometry. Values not supplied keep the zero/false defaults declared
        /// below.
        /// </summary>
        [DevStatus(Q.EDIT, "CodeBy: Alex", "CodeBy: Sam", "Done", null, null, null, null, null, null, 10)]
        internal static Aval EDIT(Apl apl, Aval avLeft, Aval avRight) // ⎕EDIT usage syntax summary
        {
            // calls apl.OnEdit:  rightText is left argument of apl.OnEdit
            //                    ⎕EDIT returns null to caller


            if (apl.IsRunTime)  // runtime currently cannot support these modeless "Programmer Session" GUIs
            { throw new DomainError("⎕EDIT: Not available in APL64 runtime which does not provide the APL64 Programmer Session GUI"); }

            // string to be execuited when ⎕EDIT Event occurs

            string       rightText     = string.Empty;

            // modal (i.e., synchronous) option parameters

            double       caretRow      = 0;
            // Both caret values stay 0 when the right argument is simple text; only the nested
            // form's second item sets them.
            double       caretCol      = 0;

            // Becomes true only when the nested right argument has a third item, so a two-item
            // vector always opens a modeless editor.
            bool         isModal       = false;

            // These four sizes and the maximized flag are passed to OnEdit even in the modeless
            // case, where they keep their zero/false defaults.
            double       height        = 0;
            double       width         = 0;
            double       top           = 0;
            double       left          = 0;

            bool         maximized     = false;

            // The right argument's type alone decides between the plain-name form and the nested
            // form.
            switch (avRight.Type)
            {

            // Surrounding whitespace is trimmed before the help check, so " ? " also returns the
            // syntax summary instead of opening an editor.
            case DT.String:  // simple char scalar (server frame) or char vector (newer clients)
            case DT.Char:
            case DT.Ucs:
            case DT.Zc:     // a char vector of one-byte chars

                // simple character vector, or ⎕SE SubmitResult

                rightText     = avRight.GetString().Trim();

                // "?" means show syntax summary

                if (rightText == "?") return SyntaxDocSummary();

                break;

            // In the nested form the name, caret pair and optional geometry are positional, and
            // each is validated separately.
            case DT.Aval:  // nested vector

                // vector of string, used in a function editor,
                // containing exactly two elements: spanData (string) and selRowCol (pair of ints)
                // exact contents of these elements determined by the apl.OnEdit method

                if (avRight.Rank != 1)
                { throw new RankError("⎕EDIT: Right Argument rank must be 1"); }

                // Only 2 or 3 items are accepted; for example a four-item vector raises
                // LengthError before any item is read.
                if (avRight.Shape[0] < 2 || avRight.Shape[0] > 3)
                { throw new LengthError("⎕EDIT: Right Argument shape must be 2 or 3"); }

                // The name item is trimmed the same way as in the simple-text case.
                rightText = avRight.Pick(0).GetString().Trim();

                Aval avRtRC = avRight.Pick(1);

                // The caret pair must be a two-item vector; a scalar or a longer vector is
                // rejected here, before its type is checked.
                if (avRtRC.Rank != 1)                                                                     { throw new RankError  ("⎕EDIT: Right Argument: 2nd Element: Caret Row & Column specification: Rank not 1"); }
                if (avRtRC.Shape[0] != 2)                                                                 { throw new LengthError("⎕EDIT: Right Argument: 2nd Element: Caret Row & Column specification: Shape not 2"); }

                switch (avRtRC.Type)
                {
                // Boolean, integer and float vectors are all read with PickInt, so 0 1 and 3 7 are
                // both valid caret pairs; the results are stored in the double fields.
                case DT.Bool  : case DT.Int  : case DT.Double  : caretRow = avRtRC.PickInt(0);
                                                              caretCol = avRtRC.PickInt(1);  break;

                default      : throw new DomainError("⎕EDIT: Right Argument: 2nd Element: Caret Row & Column specification");
                }

                // A third item switches the editor to modal and supplies its geometry.
                if (avRight.Shape[0] == 3)
                {
                    Aval aval = avRight.Pick(2);

                    if (aval.Rank != 1)                                                                   { throw new RankError  ("⎕EDIT: Right Argument: 3rd Element: Modal Editor Specification: Rank not 1"); }
                    // All five geometry values are required; for example 400 600 10 10 (four
                    // items) raises LengthError.
                    if (aval.Shape[0] != 5)                                                               { throw new LengthError("⎕EDIT: Right Argument: 3rd Element: Modal Editor Specification: Five elements required"); }

                    switch (aval.Type)
                    {
                    // A nested five-item vector is also accepted; each item is then read with
                    // PickDouble or PickBool, the same as in the simple numeric case.
                    case DT.Int : case DT.Double : case DT.Aval:

                                  isModal   = true;

                                  height    = aval.PickDouble(0);
                                  width     = aval.PickDouble(1);
                                  top       = aval.PickDouble(2);
                                  left      = aval.PickDouble(3);
                                  // The fifth item is read as a boolean, so the maximized flag
                                  // comes in as 0 or 1.
                                  maximized = aval.PickBool  (4);

                                  break;

                    default: throw new DomainError   ("⎕EDIT: Right Argument: 3rd Element: Modal Editor Specification");
                    }
                }

                break;

            // Any type other than text or nested, such as a simple numeric vector, ends here.
            default: throw new DomainError("⎕EDIT: Right Argument");  // Length error caught earlier thru the nested case's length check
            }

            // "char": code to be executed afer ⎕EDIT event occurs

            apl.OnEdit(new Chars(rightText), isModal, 
                                       new object[] { height, width, top, left, maximized }, 
                                       new double[] { caretRow, caretCol }, true, true, false);

            return null;
        }

        /// <summary>
        /// Builds the help text with AppendLine, so the lines are separated by Environment.NewLine
        /// inside one string.
        /// </summary>
        private static Aval SyntaxDocSummary()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("⎕EDIT Syntax Summary");

            sb.AppendLine("(APL Expression) ⎕EDIT ObjectName (caretRow caretCol) (Height Width Top Left Maximized)");
            sb.AppendLine("Right Argument: 1st Element: Name of APL object to edit.");
            sb.AppendLine("Right Argument: 2nd Element: Optional (caretRow caretCol) applies only to a function editor");
            sb.AppendLine("                3rd Element: Optional modal editor specification: (Height Width Top Left Maximized)");
            sb.AppendLine("                             Height, Width, Top and Left in 1/96\" units");
            sb.AppendLine("                             Maximized: 0/N 1/Y");
            sb.AppendLine("                             If not provided, the editor will not be modal.");
            sb.AppendLine("Left  Argument: Text containing the APL executable expression to be executed when the editor is closed.");

            // Unlike the help output of EDITEVENTS and EDITINFO, which stacks lines with OVER,
            // this result is a single character vector that contains embedded line breaks.
            return new Aval(sb.ToString().ToCharArray()).DemoteCharToZc();
        }

        /// <summary>
        /// A monadic call (avLeft null) only serves the help request. A dyadic call subscribes or
        /// unsubscribes one handler for one edit event type through apl.editEventsObject.
        /// </summary>
        [DevStatus(Q.EDITEVENTS, "CodeBy: Alex", "Done", null, null, null, null, null, null, null, 9)]
        internal static Aval EDITEVENTS(Apl apl, Aval avLeft, Aval avRight) {
            if (apl.IsRunTime) throw new DomainError("⎕EDITINFO: Not available in runtime");

            bool subscribe;
            string edevType;
            object edevTypeObj;
            string edTarg;
            Core.EditEvents.EditEventSubscription.EditEventHandlerTypes ehType;

            // With no left argument only "Help" or "?" (any case) in a text scalar or vector is
            // valid; every other monadic form raises DomainError with an empty message.
            if (avLeft == null)  {
                if (avRight.IsCharOrZc() || avRight.Type == DT.Ucs) {
                    if (avRight.Rank == 0 || avRight.Rank == 1) {
                        string param = avRight.GetString();
                        if (param.Equals("Help", StringComparison.InvariantCultureIgnoreCase)
                            || param.Equals("?", StringComparison.InvariantCultureIgnoreCase)) {
                            string[] lines = new string[] {
                                "Subscribe(bool) ⎕EditEvents eventName ehText [ehType]",
                                "Notes:",
                                "(a) Subscribe : 0/Unsubscribe 1/Subscribe",
                                "(a) EventNames: EditEnded, EditSaved, EditStarted, ObjectNameSelected, PreviewObjectNameSelection",
                                "(b) ehText    : Name of monadic event handler function or executable statement event handler",
                                "(c) ehType    : F/Function(default) S/Statement" };
                            // The title starts the result, and each help line is combined beneath
                            // it with OVER, one line at a time in array order.
                            Aval result = new Aval("⎕EditEvents Documentation".ToCharArray());
                            foreach (string line in lines)
                                result = OVER(apl, result, new Aval(line.TrimEnd().ToCharArray()));
                            return result;
                        }
                        else throw new DomainError("");
                    }
                    else throw new DomainError("");
                }
                else throw new DomainError("");
            }


            // process ⎕EDITEVENTS left
            if (avLeft.IsNum()) {
                // The left argument may be a scalar or a vector, but only its first item is read,
                // as the subscribe flag.
                if (avLeft.Rank > 1)
                    throw new RankError("⎕EDITEVENTS: Right argument");
                subscribe = avLeft.PickBool(0);
            }
            else
                throw new DomainError("⎕EDITEVENTS: Left argument");
            // process ⎕EDITEVENTS right
            if (avRight.Type != DT.Aval) throw new DomainError("⎕EDITEVENTS: Right argument");
            if (avRight.Rank != 1) throw new RankError("⎕EDITEVENTS: Right argument");
            if (avRight.Shape[0] != 2 && avRight.Shape[0] != 3)
                throw new LengthError("⎕EDITEVENTS: Right argument");

            // The event name may be any char form; a Ucs item must be a scalar, that is, a single
            // string.
            switch (avRight.Pick(0).Type) {
                case DT.String: case DT.Char: case DT.Zc:
                    edevType = avRight.Pick(0).GetString();
                    break;
                case DT.Ucs:
                    if (avRight.Pick(0).Rank != 0)
                        throw new RankError("⎕EDITEVENTS: Right argument: 1st element");
                    edevType = avRight.Pick(0).GetString();
                    break;
                default:
                    throw new DomainError("⎕EDITEVENTS: Right argument: 1st element");
            }
            
            // Parses the event name case-insensitively against EditEventTypes, so "editsaved"
            // matches EditSaved. Enum.TryParse also accepts numeric strings, so a digit string
            // naming an enum value passes this check.
            if (!Enum.TryParse(typeof(Core.EditEvents.EditEventSubscription.EditEventTypes), edevType, true, out edevTypeObj))
                throw new DomainError("⎕EDITEVENTS: Right argument: 1st element");

            // The second item is the handler text, either a function name or a statement. It goes
            // through the same char/Ucs-scalar validation as the event name.
            switch (avRight.Pick(1).Type) {
                case DT.String: case DT.Char: case DT.Zc:
                    edTarg = avRight.Pick(1).GetString();
                    break;
                case DT.Ucs:
                    if (avRight.Pick(1).Rank != 0)
                        throw new RankError("⎕EDITEVENTS: Right argument: 2nd element");
                    edTarg = avRight.Pick(1).GetString();
                    break;
                default:
                    throw new DomainError("⎕EDITEVENTS: Right argument: 2nd element");
            }
            // Function is the default handler type whenever the third item is absent.
            ehType = Core.EditEvents.EditEventSubscription.EditEventHandlerTypes.Function;
            if (avRight.Shape[0] == 3)
            {
                string eht = avRight.Pick(2).GetString();
              // The test is case-sensitive and matches anywhere in the text: "S" or "Statement"
              // selects Statement, while "s" or "F" leave Function.
              if (eht.Contains("S"))
                ehType = Core.EditEvents.EditEventSubscription.EditEventHandlerTypes.Statement;
            }

            // Passes the subscribe flag so that the same call adds or removes the subscription; no
            // result is returned.
            apl.editEventsObject.SubscribeEditEvent((Core.EditEvents.EditEventSubscription.EditEventTypes)edevTypeObj, edTarg, ehType, subscribe);
            return null;
        }

        /// <summary>
        /// Returns information on edit events and function editors. The right argument supplies an
        /// action name plus an optional second string, held in type, that is either an event type
        /// or a function editor id. It can come as simple text, as a Ucs scalar or a one- or
        /// two-string Ucs vector, or as a one- or two-item nested vector of text.
        /// </summary>
        [DevStatus(Q.EDITINFO, "CodeBy: Alex", "Done")]
        internal static Aval EDITINFO(Apl apl, Aval left, Aval right) {
            if (apl.IsRunTime) throw new DomainError("⎕EDITINFO: Not available in runtime");
            // type stays empty when only the action is given. An empty type means "all types" for
            // DeleteSubs/GetSubs and is an error for GetFnText/SetFnText.
            String action = "", type = "";
            switch (right.Type) {
                case DT.String: case DT.Char: case DT.Zc:
                    // Simple text can be a scalar or a vector, and its whole content becomes the
                    // action.
                    if(right.Rank != 0 && right.Rank != 1) throw new RankError("⎕EDITINFO: Right argument");
                    action = right.GetString();
                    type = "";
                    break;
                case DT.Ucs:
                    switch (right.Rank) {
                        case 0:
                            action = right.GetString();
                            type = "";
                            break;
                        case 1:
                            // For example, a two-string Ucs vector "GetFnText" "3" gives action
                            // "GetFnText" and type "3".
                            switch (right.Shape[0]) {
                                case 1:
                                    action = right.StringValues[0];
                                    break;
                                case 2:
                                    action = right.StringValues[0];
                                    type = right.StringValues[1];
                                    break;
                                default:
                                    throw new LengthError("⎕EDITINFO: Right argument");
                            }
                            break;
                        default:
                            throw new RankError("⎕EDITINFO: Right argument");
                    }
                    break;
                // The nested form mirrors the Ucs vector form, except that each item is
                // type-checked separately.
                case DT.Aval:
                    if (right.Rank != 1) throw new RankError("⎕EDITINFO: Right argument");
                    switch (right.Shape[0]) {
                        case 1:
                            switch (right.AvalValues[0].Type) {
                                case DT.String: case DT.Char: case DT.Zc: action = right.AvalValues[0].GetString(); break;
                                case DT.Ucs: action = right.AvalValues[0].GetString(); break;
                                default: throw new DomainError("⎕EDITINFO: Right argument");
                            }
                            break;
                        case 2:
                            switch (right.AvalValues[0].Type) {
                                case DT.String: case DT.Char: case DT.Zc: action = right.AvalValues[0].GetString(); break;
                                case DT.Ucs: action = right.AvalValues[0].GetString(); break;
                                default: throw new DomainError("⎕EDITINFO: Right argument");
                            }
                            switch (right.AvalValues[1].Type) {
                                case DT.String: case DT.Char: case DT.Zc: type = right.AvalValues[1].GetString(); break;
                                case DT.Ucs: type = right.AvalValues[1].GetString(); break;
                                default: throw new DomainError("⎕EDITINFO: Right argument");
                            }
                            break;
                        default:
                            throw new LengthError("⎕EDITINFO: Right argument");
                    }
                    break;
                default:
                    throw new DomainError("⎕EDITINFO: Right argument");
            }

            // The action is upper-cased before matching, so the comparison ignores case; several
            // actions also accept a longer alias.
            switch (action.ToUpper()) {
                case "HELP": case "?":
                    string[] lines = new string[] { 
                        "subscriptionInfo(charMat)    ←                           ⎕EditInfo \"GetSubs\"     [EventType]",
                        "                                                         ⎕EditInfo \"DeleteSubs\"  [EventType]",
                        "ObjectName(char)             ←                           ⎕EditInfo \"GetObjName\"  ",
                        "Int32[]                      ←                           ⎕EditInfo \"GetObjTypes\" ",
                        "(fnEdIds index)              ←                           ⎕EditInfo \"GetFnEdIds\"  ",
                        "(fnText selSegsMat caretOff) ←                           ⎕EditInfo \"GetFnText\"   fnEdId",
                        "                               (FnText, SelVec caretOff) ⎕EditInfo \"SetFnText\"   fnEdId",
                        "Notes:",
                        "(a) EventTypes : EditEnded, EditSaved, EditStarted, ObjectNameSelected, PreviewObjectNameSelection",
                        "(b) GetObjName : Available only in edit event handler",
                        "(c) GetObjTypes: Available only in edit event handler"
                    };
                    Aval result = new Aval("⎕EditInfo Documentation".ToCharArray());                    
                    foreach (String line in lines)
                        result = OVER(apl, result, new Aval(line.TrimEnd().ToCharArray()));
                    return result;
                // With no type a fresh empty list replaces the subscriptions. With a type, a new
                // filtered list keeps every subscription of the other types. In both cases a new
                // list object is assigned instead of editing the old one in place.
                case "DELETEEDITEVENTSSUBSCRIPTIONS": case "DELETESUBS":
                    if(String.IsNullOrEmpty(type))
                        apl.editEventsObject.EditEventsSubscriptionList = new List<Core.EditEvents.EditEventSubscription>();
                    else {
                        object edevTypeObj;
                        if (!Enum.TryParse(typeof(Core.EditEvents.EditEventSubscription.EditEventTypes), type, true, out edevTypeObj))
                            throw new DomainError("⎕EDITINFO: Right argument: EventType " + type + " not recognized");
                        apl.editEventsObject.EditEventsSubscriptionList = apl.editEventsObject.EditEventsSubscriptionList.Where(e => e.EditEventType != (Core.EditEvents.EditEventSubscription.EditEventTypes)edevTypeObj).ToList();
                    }
                    return null;
                case "GETSUBS": case "GETEDITEVENTSSUBSCRIPTIONS":
                    // Without a type filter this refers to the live subscription list itself; it
                    // is only read below.
                    List<Core.EditEvents.EditEventSubscription> subsList = apl.editEventsObject.EditEventsSubscriptionList;
                    if (!String.IsNullOrEmpty(type)) {
                        object edevTypeObj;
                        if (!Enum.TryParse(typeof(Core.EditEvents.EditEventSubscription.EditEventTypes), type, true, out edevTypeObj))
                            throw new DomainError("⎕EDITINFO: Right argument: EventType " + type + " not recognized");
                        subsList = apl.editEventsObject.EditEventsSubscriptionList.Where(e => e.EditEventType == (Core.EditEvents.EditEventSubscription.EditEventTypes)edevTypeObj).ToList();
                    }
                    int count = subsList.Count;
                    // Builds a count×3 matrix filled by flat index: row i uses cells 3i, 3i+1 and
                    // 3i+2 for handler text, event type name and handler type name. For example,
                    // the second subscription (i=1) fills cells 3, 4 and 5.
                    Aval resultList = new Aval(DT.Zc, new int[] { count, 3 });
                    for (int i = 0; i < count; i++) {
                        Core.EditEvents.EditEventSubscription sub = subsList[i];
                        resultList.UnPick(3 * i, Aval.Demote(Aval.MakeChars(sub.EhText)));
                        resultList.UnPick(1 + 3 * i, Aval.Demote(Aval.MakeChars(sub.EditEventType.ToString())));
                        resultList.UnPick(2 + 3 * i, Aval.Demote(Aval.MakeChars(sub.EhType.ToString())));
                    }
                    // IpDemote is applied once, after every cell has been filled.
                    resultList.IpDemote();
                    return resultList;
                case "GETOBJNAME": case "GETEDITEVENTSOBJNAME":
                    // The object name and types come from editEventsObject, which the help notes
                    // describe as meaningful only inside an edit event handler.
                    return Aval.MakeChars(apl.editEventsObject.EditEventsObjectName);
                case "GETOBJTYPES": case "GETEDITEVENTSOBJTYPES":
                    return new Aval(apl.editEventsObject.EditEventsObjectTypes);
                // Returns the function editor ids as built by apl.EditInfoIds.
                case "GETFNEDIDS":
                    return apl.EditInfoIds("Function");
                case "GETFNTEXT":
                    // GetFnText must be called monadically, and the editor id travels in the right
                    // argument's second string.
                    if (left != null) throw new DomainError("⎕EDITINFO: Left argument for 'Get' action not supported");
                    if (String.IsNullOrEmpty(type)) throw new DomainError("⎕EDITINFO: Right argument for 'GetFnText' action: Function Editor Id required");
                    return apl.EditInfoGet("Function", type);
                case "SETFNTEXT":
                    // SetFnText needs a three-item nested left argument: the new function text, a
                    // caret vector of 2 or 4 numbers, and a boolean that is passed on as the last
                    // argument of EditInfoSet.
                    String fnText = "";
                    if (left == null) throw new DomainError("⎕EDITINFO: Left argument");
                    switch (left.Type) {
                        case DT.Aval:
                            if(left.Rank != 1) throw new RankError("⎕EDITINFO: Right argument");
                            if (left.Shape[0] != 3) throw new LengthError("⎕EDITINFO: Left argument");
                            switch (left.AvalValues[0].Type) {
                                case DT.String: case DT.Char: case DT.Zc:
                                    // Char text may be a scalar or a vector, but a Ucs item must
                                    // be a scalar holding one string.
                                    if(left.AvalValues[0].Rank > 1) throw new DomainError("⎕EDITINFO: Left argument: 1st element");
                                    fnText = left.AvalValues[0].GetString();
                                    break;
                                case DT.Ucs:
                                    if(left.AvalValues[0].Rank > 0) throw new DomainError("⎕EDITINFO: Left argument: 1st element");
                                    fnText = left.AvalValues[0].GetString();
                                    break;
                                default:
                                    throw new DomainError("⎕EDITINFO: Left argument: 1st element");
                            }
                            break;
                        default:
                            throw new DomainError("⎕EDITINFO: Left argument");
                    }
                    List<int> caret = new List<int>();
                    // These checks come after the switch has confirmed a three-item nested left
                    // argument, so AvalValues[1] and [2] are known to exist.
                    if(left.AvalValues[1].Rank != 1) throw new RankError("⎕EDITINFO: Left argument: 2nd element");
                    if(left.AvalValues[1].Shape[0] != 2 && left.AvalValues[1].Shape[0] != 4) throw new LengthError("⎕EDITINFO: Left argument: 2nd element");
                    switch (left.AvalValues[1].Type) {
                        case DT.Bool: case DT.Int: case DT.Double:
                            // Each number is converted with Num.getis and collected in order; for
                            // example 1 5 yields the int array {1, 5}.
                            for (int i = 0; i < left.AvalValues[1].Nelm; i++) {
                                caret.Add(Num.getis(left.AvalValues[1].Pick(i)));
                            }
                            break;
                        default:
                             throw new DomainError("⎕EDITINFO: Left argument: 2nd element");
                    }
                    // The third item is read with GetBool.
                    bool action2 = left.AvalValues[2].GetBool();
                    // The editor id is checked only after the left argument is fully validated, so
                    // a bad left argument is reported before a missing id.
                    if (String.IsNullOrEmpty(type)) throw new DomainError("⎕EDITINFO: Right argument for 'SetFnText' action: Function Editor Id required");
                    apl.EditInfoSet("Function", type, fnText, caret.ToArray(), action2);                    
                    return null;
                default:
                    throw new DomainError("⎕EDITINFO: Right argument: Action unknown");
            }
        }

        /// <summary>
        /// Validates that the right argument names a suitable variable, then passes the name and
        /// its value to apl.OnEdSs. The value OnEdSs returns is not passed on; the function returns
        /// null.
        /// </summary>
        [DevStatus(Q.EDSS, "CodeBy: Alex")]
        internal static Aval EDSS(Apl apl, Aval avLeft, Aval avRight) // 2-Way Edit Support
        {
            string avalName = "";
            Aval avalArg = null;
            // avalName and avalArg are filled through ref by the validator, which throws on any
            // problem.
            ValidateEdssArgs(apl, avLeft, avRight, "⎕EDSS", ref avalName, ref avalArg);
            Aval result = apl.OnEdSs(avalName, avalArg, "⎕EDSS");
            return null;
        }

        /// <summary>
        /// errPrefix is put at the start of each message so that the error names the calling
        /// function. An empty name raises ValueError, and every rejection from GetEdssAval is
        /// raised as DomainError carrying its message.
        /// </summary>
        internal static void ValidateEdssArgs(Apl apl, Aval avLeft, Aval avRight, string errPrefix, ref string avalName, ref Aval avalArg)
        {
            if (apl.IsRunTime) throw new DomainError(errPrefix + ": Available only APL64 Developer version");
            avalName = avRight.GetString();
            if (string.IsNullOrEmpty(avalName)) throw new ValueError(errPrefix + ": Non-empty right argument must be provided");
            avalArg = null;
            string errMsg = string.Empty;
            if (!GetEdssAval(apl, avalName, errPrefix, out avalArg, out errMsg)) throw new DomainError(errMsg);
        }

        /// <summary>
        /// Only a name with no definition throws, raising ValueError. The other checks return false
        /// with errMsg set, and they run in a fixed order: existing variable, non-empty, no ⍬
        /// inside, rank at most 2, and finally nested content.
        /// </summary>
        internal static bool GetEdssAval(Apl apl, string avalName, string errPrefix, out Aval avalArg, out string errMsg)
        {
            avalArg = null;
            errMsg = string.Empty;
            Sym sym = apl.ParseName(avalName, ParseNameFlags.Throw);
            SymDef symDef = sym.Def;
            if (symDef == null) throw new ValueError(errPrefix + ": Cannot access object with name " + avalName);
            // The value is fetched before the kind check, so avalArg can hold a value even when
            // the method returns false.
            avalArg = symDef.GetAval(apl);
            if (symDef.Kind != SymKind.Var || avalArg == null)
            {
                errMsg = errPrefix + ": Object with name " + avalName + " must be an existing variable";
                return false;
            }
            if (avalArg.IsEmpty)
            {
                errMsg = errPrefix + ": Object with name " + avalName + " cannot be empty";
                return false;
            }
            if (avalArg.ContainsZilde)
            {
                errMsg = errPrefix + ": Cannot edit object " + avalName + " which contains ⍬";
                return false;
            }
            // Scalars, vectors and matrices (rank 0, 1 or 2) are accepted.
            if (avalArg.Rank > 2)
            {
                errMsg = errPrefix + ": Object with name " + avalName + " must have rank less than three";
                return false;
            }
            // The helper returns true when it finds a problem, which is why a true result here
            // means rejection.
            if (EdssCheckForNestedNonChar(avalArg, avalName, errPrefix, ref errMsg)) return false;
            return true;
        }

        /// <summary>
        /// Returns true if any top-level item is itself nested, or is a non-scalar that is not a
        /// character scalar or vector. Scalar items of any type pass. The loop keeps going after a
        /// failure, so errMsg describes the last offending item; for example, in ('abc' 5 (1 2 3))
        /// only the numeric vector fails.
        /// </summary>
        internal static bool EdssCheckForNestedNonChar(Aval aval, string avalName, string errPrefix, ref string errMsg)
        {
            bool result = false;
            // A simple array has no nested items to inspect, so it passes with false.
            if (aval.HasNested)
            {
                for (int i = 0; i < aval.AvalValues.Length; i++)
                {
                    Aval subArray = aval.Pick(i);
                    if (subArray.HasNested)
                    {
                        result = true;
                        errMsg = $"{errPrefix} failed: {avalName} contains nested element of type: {subArray.Type} with rank: {subArray.Rank}";
                    }
                    else if (subArray.Rank > 0)
                    {
                        switch (subArray.Type)
                        {
                            case DT.String:
                            case DT.Char:
                            case DT.Zc:
                                if (subArray.Rank > 1)
                                {
                                    result = true;
                                    errMsg = $"{errPrefix} failed: {avalName} contains nested element of type: {subArray.Type} with rank: {subArray.Rank}";
                                }
                                break;
                            default:
                                result = true;
                                errMsg = $"{errPrefix} failed: {avalName} contains nested element of type: {subArray.Type}";
                                break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The getter returns the stored value as is; all conversion happens in the setter.
        /// </summary>
        [DevStatus(Q.ELX, "CodeBy: Sam", "Done", "TestBy: Alex", "CheckBy: Alex", null, null, null, null ,null, 10)]
        internal static Aval ELX(Apl apl)
        {
            return apl.QuadElx;
        }
        /// <summary>
        /// Ensures the text is stored as a rank-1 non-Ucs character vector. A scalar, a matrix or a
        /// Ucs value is rebuilt from its GetString text, while a rank-1 char vector is stored
        /// unchanged. CheckChars is applied first, whatever the form.
        /// </summary>
        internal static void ELX(Apl apl, Aval av)
        {
            av.CheckChars();
            if (av.Rank != 1 || av.Type == DT.Ucs)
            {
                string s = av.GetString();
                av = Aval.MakeChars(s);
            }
            apl.QuadElx = av;
        }

        /// <summary>
        /// Returns the text of QuadDm before its first carriage return. For example, "DOMAIN
        /// ERROR\r..." yields "DOMAIN ERROR".
        /// </summary>
        [DevStatus(Q.EM, "CodeBy: Sam", "Done", "TestBy: Alex", "CheckBy: Alex", null, null, null, null, null, 9)]
        internal static Aval EM(Apl apl)  // Event Message: empty if no Event else first row of QuadDm
        {
            string s = apl.QuadDm.GetString();
            // Only '\r' counts as a break: a text without one, including one broken only by '\n',
            // is returned whole as the stored QuadDm value.
            int p = s.IndexOf('\r');
            if (p < 0)
            {
                return apl.QuadDm;  // no Event, return QuadEm as empty vector
            }
            return Aval.MakeChars(s.Substring(0, p));
        }


        /// <summary>
        /// Text arguments (a char scalar or vector, or a Ucs scalar) go to EMBRCS_ProcessStringArg.
        /// A nested vector must start with an action name, and only "SRTF" (any case) is
        /// recognised.
        /// </summary>
        [DevStatus(Q.EMBRCS, "CodeBy: Alex", "Done")]
        internal static Aval EMBRCS(Apl apl, Aval left, Aval right)
        {
            string action = string.Empty;

            switch (right.Type)
            {
            case DT.String: case DT.Char: case DT.Zc:

                if (right.Rank > 1) throw new RankError(""); 

                action = right.GetString();

                return EMBRCS_ProcessStringArg(apl, action);


            case DT.Ucs:  // single string answer

                if (right.Rank > 0) throw new RankError(""); 

                action = right.GetString();

                return EMBRCS_ProcessStringArg(apl, action);


            case DT.Aval: // vector of strings: action, resource name, destination path, overwrite flag

                if (right.Rank != 1) throw new RankError(""); 

                string s = right.PickString(0).ToUpper();

                switch (s)
                {
                // In a developer session SRTF returns null without touching any file, so only the
                // runtime reaches EMBRCS_SaveResourceToFile.
                case "SRTF": if (!apl.IsRunTime) return null; break;  // live Developer version
                       
                default: throw new DomainError("⎕EMBRCS failed: Unknown action " + s);
                }

                return EMBRCS_SaveResourceToFile(apl, right);
            }

            // Any other argument type, such as a numeric array, falls through to here.
            throw new DomainError("");
        }

        /// <summary>
        /// Expects four items: the action, the resource name, the destination path and the
        /// overwrite flag. It copies the named manifest resource of the entry assembly to the
        /// destination file.
        /// </summary>
        private static Aval EMBRCS_SaveResourceToFile(Apl apl, Aval rArg)
        {
            if (rArg.Rank  != 1) throw new RankError("");
            if (rArg.Nelm  != 4) throw new LengthError(""); 

            string srcName = rArg.Pick(1).GetString();

            // The resource name is trimmed unless PathCase is set; the destination path is never
            // trimmed.
            if (!apl.aplSysState.PathCase)
            {
                srcName = srcName.Trim();
            }

            string dstName = rArg.Pick(2).GetString();

            bool shouldOverWrite = rArg.PickBool(3);

            //------------------------------
            //  Overwrite Preparations
            //------------------------------
            try
            {
                // If the file exists and overwrite is off, the method returns null and leaves the
                // file alone. This step runs before the resource name is looked up, so with
                // overwrite on the old file is already deleted when an unknown resource raises
                // DomainError.
                if (System.IO.File.Exists(dstName))  // if file exists
                    if (shouldOverWrite)
                        System.IO.File.Delete(dstName); // then delete, if allowed by caller's overwrite setting
                    else
                        return null; // else exits, as we are not supposed to overwrite a pre-existing destination file
                // GetDirectoryName gives an empty string for a bare file name, in which case no
                // directory is created; CreateDirectory does nothing if the folder already exists.
                string dstDir = System.IO.Path.GetDirectoryName(dstName);
                if (!string.IsNullOrEmpty(dstDir))
                    System.IO.Directory.CreateDirectory(dstDir);  // and where necessary create the directory for it
            }
            catch (Exception e)
            {
                // Any file-system failure during preparation is reported as DomainError carrying
                // the exception message.
                throw new DomainError("⎕EMBRCS failed:\n" + e.Message);
            }


            // ------------------------------
            // Get the stream of data by resource name
            // ------------------------------
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();  // get a handle to the currently running Assembly

            // The name must match a manifest resource name exactly, since List.Contains compares
            // strings case-sensitively.
            List<string> resList = assembly.GetManifestResourceNames().ToList();

            if (!resList.Contains(srcName)) throw new DomainError("⎕EMBRCS failed: Resource name " + srcName + " not found");

            // Both streams are in using blocks, so they are closed even when the copy fails.
            using (System.IO.Stream stream = assembly.GetManifestResourceStream(srcName))  // open input (part 1) stream
            {
                // ------------------------------
                // Write out a File to disk
                // ------------------------------
                using (System.IO.FileStream fileStream = System.IO.File.Create(dstName))   // open output (part 2) stream
                {
                    try
                    {
                        // Rewinds the resource stream so that the copy starts from its first byte.
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        stream.CopyTo(fileStream);
                    }
                    catch (Exception e)
                    {
                        // Read or write errors during the copy are reported the same way as the
                        // preparation errors.
                        throw new DomainError("⎕EMBRCS failed:\n" + e.Message);
                    }
                }
            }
            // Success returns null, the same as the overwrite-refused case, so the caller cannot
            // tell the two results apart.
            return null;
        }
    }
}

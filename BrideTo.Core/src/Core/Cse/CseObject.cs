/*
 * Implements the ⎕CSE system function. The left argument names an instance or is # for the system
 * object itself, the right argument is parsed by CseRarg into an action and its values, and QdCse
 * routes the call to help text, action-name lists, system-object actions or the named instance.
 * Instances live in a static dictionary keyed by name that every CseObject shares; INIT and
 * INITSTA create or reinitialise entries, while CLOSE and RESET close and remove them. Valid
 * action names and their help text come from one embedded XML resource loaded on first use, which
 * CseRarg also queries to classify an action. QdCse stores its Apl argument, which TOBOOL later
 * passes to Quad.SPLIT.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using AlbeTix.CseOptions;
using BrideTo.Base;
using BrideTo.Data;

namespace BrideTo.Core.Cse
{
    // CSE System Object
    internal class CseObject
    {
        /// <summary>
        /// Static, so all CseObject objects see the same instances. Entries are added on INIT or
        /// INITSTA and dropped by CLOSE, RESET, RemoveCseInstanceFromDictionary and
        /// ClearCseInstancesIndex, which clears without closing.
        /// </summary>
        static Dictionary<string, CseInstance> dictCseInstances = new
            ();
        public CseObjectOptions cseObjectOptions { get; set; } = new
            CseObjectOptions();
        private Apl apl;
        private CseInstance currentCseInstance;
        /// <summary>
        /// Fallback instance name used by ParseLeftArg when the left argument is missing or empty.
        /// </summary>
        public string CSelf { get; set; } = string.Empty;
        public Aval CArg { get; set; } = Aval.Const(0);

        public CseInstanceOptions DefaultCseInstanceOptions { get; set; } = new
            CseInstanceOptions();

        public CseObject()
        {

        }
        public CseObject(CseObjectOptions _cseObjectOptions)
        {
            cseObjectOptions = _cseObjectOptions;
        }

        public void ClearCseInstancesIndex()
        {
            dictCseInstances.Clear();
        }

        private static XElement _CseHelpStringsElt;

        public ISchedulerProvider SchedulerProvider { get; set; } 

        /// <summary>
        /// On first access, loaded from the resource named after the executing assembly's simple
        /// name plus .Cse.CseHelpStrings.xml, then cached in the static field. Its HelpText
        /// elements, with CseObjectType, CseActionType and Name attributes, drive both help lookup
        /// and action validation.
        /// </summary>
        private static XElement CseHelpStringsElt
        {
            get
            {
                if (_CseHelpStringsElt == null)
                {
                    var myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                    string executingAssemblyName = myAssembly.GetName().Name;
                    using (var resStream = myAssembly.GetManifestResourceStream(executingAssemblyName + ".Cse.CseHelpStrings.xml"))
                    {
                        _CseHelpStringsElt = XElement.Load(resStream);
                    }
                }
                return _CseHelpStringsElt;
            }
        }

        public static void RemoveCseInstanceFromDictionary(string cseInstanceName)
        {
            if (dictCseInstances.ContainsKey(cseInstanceName))
                dictCseInstances.Remove(cseInstanceName);
        }

        #region ⎕CSE implementation

        #region ⎕CSE QdCse(Apl apl, Aval leftArg, Aval rightArg)

        public Aval QdCse(Apl apl, Aval leftArg, Aval rightArg)
        {
            this.apl = apl;

            // Parse object left argument
            Aval res = null;
            var cseLeftArgText = ParseLeftArg(leftArg);
            // # selects the system object. For an instance name, any action other than INIT,
            // INITSTA, CLOSE or SELF fails with DomainError unless the name is registered. This
            // check comes before help and name-list requests, so 'foo' ⎕CSE 'METHODS' fails while
            // no instance foo exists.
            bool isCseObject = "#" == cseLeftArgText;

            // Parse object right argument
            var cseRarg = new CseRarg(rightArg, DefaultCseInstanceOptions.CsePortNum, isCseObject);

            // validate left argument cse instance exists
            if (!dictCseInstances.ContainsKey(cseLeftArgText) && !isCseObject &&
                !((cseRarg.CseRargActionText == "INIT") || (cseRarg.CseRargActionText == "INITSTA") || 
                  (cseRarg.CseRargActionText == "CLOSE") || (cseRarg.CseRargActionText == "SELF")))
                throw new DomainError($"Cse instance named {cseLeftArgText} does not exist");

            // Branch order matters. A help request wins over everything, so ?INIT returns text (or
            // null when no HelpText matches) without initialising anything. The METHODS,
            // PROPERTIES and EVENTS lists come next, then # actions, then SELF, which returns the
            // name if it is registered and an empty character vector otherwise.
            if (cseRarg.CseIsRequestForHelpText) return GetCseDocElt(cseLeftArgText, cseRarg, isCseObject);

            else if (cseRarg.CseRargActionText == "METHODS")
                return GetCseActionNames(isCseObject ? "Object" : "Instance", "Method");

            else if (cseRarg.CseRargActionText == "PROPERTIES")
                return GetCseActionNames(isCseObject ? "Object" : "Instance", "Property");

            else if (cseRarg.CseRargActionText == "EVENTS")
                return GetCseActionNames(isCseObject ? "Object" : "Instance", "Event");

            else if (isCseObject)
                return CseObjectAction(cseRarg);

            else if (cseRarg.CseRargActionText == "SELF")
                return Aval.MakeChars(dictCseInstances.ContainsKey(cseLeftArgText) ? cseLeftArgText : "");

            else
            {
                // Create cse instance if necessary
                if (cseRarg.CseRargActionText == "INIT" || cseRarg.CseRargActionText == "INITSTA")
                {
                    // An existing instance is closed and reinitialised in place rather than
                    // replaced, and keeps its dictionary entry. Its parsed port is overridden with
                    // 0, and it is passed true where a new instance gets false.
                    bool isNewCseInstance = true;
                    if (dictCseInstances.ContainsKey(cseLeftArgText))
                    {
                        currentCseInstance = dictCseInstances[cseLeftArgText];
                        cseRarg.CsePortNum = 0;
                        currentCseInstance.CloseInstance(currentCseInstance);
                        isNewCseInstance = false;
                        // Each initialisation gets CseInstanceOptions.DeepClone of the defaults
                        // rather than the shared DefaultCseInstanceOptions object. A non-null
                        // result from InitCseInstance is returned at once in place of the name.
                        res = currentCseInstance.InitCseInstance(cseLeftArgText, cseRarg, CseInstanceOptions.DeepClone(DefaultCseInstanceOptions), cseObjectOptions, true);
                        if (res != null) return res;
                    }

                    if (isNewCseInstance)
                    {
                        currentCseInstance = new CseInstance(apl);
                        res = currentCseInstance.InitCseInstance(cseLeftArgText, cseRarg, CseInstanceOptions.DeepClone(DefaultCseInstanceOptions), cseObjectOptions, false);
                        if (res != null) return res;
                        // Registration happens only after a null result, so a failed new instance
                        // never enters the dictionary; the key is the name the instance reports.
                        dictCseInstances.Add(currentCseInstance.CseInstanceName, currentCseInstance);
                    }
                    // A successful INIT or INITSTA returns the instance name as a character
                    // vector.
                    res = Aval.MakeChars(cseLeftArgText);
                }

                // Else look up the cse instance
                else
                {
                    // Special handling for CLOSE action, as instance can preexist closed
                    if (cseRarg.CseRargActionText == "CLOSE")
                    {
                        // CLOSE of an unknown name is accepted silently, and both outcomes return
                        // the same Boolean Aval.
                        if (dictCseInstances.ContainsKey(cseLeftArgText))
                        {
                            currentCseInstance = dictCseInstances[cseLeftArgText];
                            currentCseInstance.CloseInstance(currentCseInstance);
                            dictCseInstances.Remove(cseLeftArgText);
                        }
                        return new Aval(DT.Bool, 0, 0);
                    }

                    if (!dictCseInstances.ContainsKey(cseLeftArgText))
                        throw new DomainError($"CSE instance name (left argument) not found: {cseLeftArgText}");

                    currentCseInstance = dictCseInstances[cseLeftArgText];

                    Debug.WriteLine("\n>>>CseInstanceAction right={" + rightArg.ToString(10000) + "}\n");

                    // Process the cse right argument
					Exception exception = null;
					// The instance action runs inside apl.Wait, with a label built from the
					// instance name and action. Exceptions thrown by the action are captured in
					// the closure and rethrown after Wait returns, so they reach the ⎕CSE caller;
					// res is also assigned inside the delegate.
					apl.Wait(Who.Cse, Who.Any, si => $"<[⎕CSE:{cseLeftArgText};{cseRarg.CseRargActionText}]", () =>
                    {
                        try
                        {
                            Debug.WriteLine("\n>>>before currentCseInstance.CseInstanceAction: " + cseRarg.CseRargActionText + "\n");

                            res = currentCseInstance.CseInstanceAction(cseRarg);

                            Debug.WriteLine("\n>>>after currentCseInstance.CseInstanceAction: " + cseRarg.CseRargActionText + "\n");
                        }
                        catch (Exception ex)
						{
                            Debug.WriteLine($"\n>>>caught currentCseInstance.CseInstanceAction exception={ex}\n");
                            exception = ex;
                        }
                    }
					, null);

					if (exception != null)
					{
						throw exception;
					}

                    Debug.WriteLine("\n>>>after CseInstanceAction res={" + res?.ToString(10000) + "}\n");

                    // Return response from cse instance action if present
                    return res; // May be null
                }
                return res;
            }
        }

        #endregion

        #region Ancillary methods

        /// <summary>
        /// Resolves the instance name. A null left argument counts as empty, and an empty name
        /// falls back to CSelf (DomainError if that is empty too). The result must be # or give a
        /// non-empty Apl.CheckName result; for example, with no left argument and CSelf set to
        /// inst1, the name is inst1.
        /// </summary>
        private string ParseLeftArg(Aval leftArg)
        {
            if (leftArg != null)
            {
                // Only text types are accepted, at rank 0 or 1.
                if (!(leftArg.Type == DT.Zc || leftArg.Type == DT.Char || leftArg.Type == DT.Ucs || leftArg.Type == DT.String))
                    throw new DomainError("CSE left argument");
                if (leftArg.Rank > 1) throw new RankError("CSE left argument");
            }
            else leftArg = new Aval("");

            var res = leftArg.GetString();
            if (string.IsNullOrEmpty(res))
            {
                if (string.IsNullOrEmpty(CSelf)) throw new DomainError("CSE left argument and CSELF empty");
                res = CSelf;
            }

            if (res != "#" && string.IsNullOrEmpty(Apl.CheckName(res))) throw new SyntaxError("CSE left argument");

            return res;
        }

        public Aval GetCseDocElt(string cseLeftArgText,
            CseRarg cseRarg, bool isCseObject)
        {
            // Get matching help object
            var cseObjectType = isCseObject ? "Object" : "Instance";
            var cseActionType = cseRarg.CseRargActionType.ToString();
            // Matches on object type, action type and the upper-cased Name attribute. CseRarg has
            // already upper-cased the action text and stripped its ?, so the lookup ignores case.
            // CseRarg only ever sets Method or Property, so Event help is not reached this way.
            var helpTexts = from e in CseHelpStringsElt.Elements("HelpText")
                where e.Attribute("CseObjectType").Value == cseObjectType &&
                      e.Attribute("CseActionType").Value == cseActionType &&
                      e.Attribute("Name").Value.ToUpper() == cseRarg.CseRargActionText
                select e;

            // The first match's trimmed text becomes the result; with no match, null is returned.
            if (helpTexts.Count() > 0)
                return CseInstance.StringToAval(helpTexts.First().Value.ToString().Trim(), true);

            return null;
        }

        /// <summary>
        /// Builds a nested vector of lower-cased names and demotes it in place; an empty list gives
        /// an empty DT.Ucs vector instead.
        /// </summary>
        public Aval GetCseActionNames(string objectType, string actionType)
        {
            var csecsvList = GetCseActionNamesAsList(objectType, actionType);

            if (csecsvList.Count() == 0) return new Aval(DT.Ucs, 0);

            var res = new Aval(DT.Aval, csecsvList.Count());
            for (var cnt = 0; cnt < csecsvList.Count(); cnt++)
            {
                res.UnPick(cnt, Aval.MakeChars(csecsvList[cnt].ToLowerInvariant()));
            }

            res.IpDemote();
            return res;
        }

        /// <summary>
        /// Names are upper-cased so that callers can compare them against upper-cased action text,
        /// as CseRarg does.
        /// </summary>
        public static List<string> GetCseActionNamesAsList(string objectType,
            string actionType)
        {
            var names = from x in CseHelpStringsElt.Elements("HelpText")
                where x.Attribute("CseObjectType").Value == objectType &&
                      x.Attribute("CseActionType").Value == actionType
                select x.Attribute("Name").Value.ToUpper();
            return names.ToList();
        }

        #endregion
        #region ⎕CSE CseObjectAction(CseRarg cseRarg)

        /// <summary>
        /// Actions on # itself; anything else raises DomainError naming the action.
        /// </summary>
        private Aval CseObjectAction(CseRarg cseRarg)
        {
            switch (cseRarg.CseRargActionText)
            {
                case "RESET":
                    return CseObjectReset(cseRarg);
                case "INSTANCES":
                    return CseObjectInstances(cseRarg);
                case "TOBOOL":
                    return CseObjectToBool(cseRarg);
                default: throw new DomainError("CSE system object " + cseRarg.CseRargActionText + " method or property not found");
            }
        }

        #endregion

        #region Cse Object methods
        #region Aval CseObjectReset(CseRarg cseRarg)
		/// <summary>
		/// Closes every registered instance before clearing the index, and returns null. The
		/// argument is never read, which lets the public overload pass null.
		/// </summary>
		private Aval CseObjectReset(CseRarg cseRarg)
        {
            if (dictCseInstances.Count > 0)
            {
                foreach (var inst in dictCseInstances.Values)
                    inst.CloseInstance(inst);
                dictCseInstances.Clear();
            }

            return null;
        }

        public void CseObjectReset()
        {
            CseObjectReset(null);
        }

        #endregion

        #region Aval CseObjectInstances(CseRarg cseRarg)

        private Aval CseObjectInstances(CseRarg cseRarg)
        {
            // Order follows the dictionary's key enumeration, not creation order guaranteed by the
            // code.
            // With no instances the empty result still holds its prototype, an empty name.
            if (dictCseInstances.Count == 0) return Aval.MakeEmpty([0], Aval.MakeChars(""));
            var res = new Aval(DT.Aval, dictCseInstances.Count());
            var instanceNames = dictCseInstances.Keys.ToList();
            for (var cnt = 0; cnt < instanceNames.Count(); cnt++)
                res.UnPick(cnt, Aval.MakeChars(instanceNames[cnt]));
            return res;
        }

        #endregion
        #region Aval CseObjectToBool(CseRarg cseRarg)

        /// <summary>
        /// TOBOOL takes at most one value, held in a rank-1 vector, and converts that vector's
        /// first item.
        /// </summary>
        private Aval CseObjectToBool(CseRarg cseRarg)
        {
            if (cseRarg.CseRargActionValues.Rank != 1)
                throw new RankError("");

            if (cseRarg.CseRargActionValues.Shape[0] > 1)
                throw new LengthError("");

            Aval avalTextValues = cseRarg.CseRargActionValues.AvalValues[0];
            return CseObjectToBoolSub(avalTextValues);
        }

        /// <summary>
        /// Maps each item to the text true or false while keeping the shape of simple arrays.
        /// Numbers are true when non-zero (0 3.5 gives false true), and strings are true when they
        /// equal TRUE after trimming, ignoring case. Nested items are converted recursively, and
        /// other types raise DomainError.
        /// </summary>
        private Aval CseObjectToBoolSub(Aval elt)
        {
            Aval resValues = new Aval(DT.String, elt.Shape);
            string text;
            switch (elt.Type)
            {
                case DT.Bool:
                    var bools = elt.BoolValues;
                    for (var cnt = 0; cnt < bools.Length; cnt++)
                        resValues.UnPickString(cnt, bools[cnt] ? "true" : "false");
                    break;
                case DT.Int:
                    for (var cnt = 0; cnt < elt.IntValues.Length; cnt++)
                        resValues.UnPickString(cnt, Convert.ToBoolean(elt.IntValues[cnt]) ? "true" : "false");
                    break;
                case DT.Double:
                    for (var cnt = 0; cnt < elt.DoubleValues.Length; cnt++)
                        resValues.UnPickString(cnt, Convert.ToBoolean(elt.DoubleValues[cnt]) ? "true" : "false");
                    break;
                case DT.String:
                    for (var cnt = 0; cnt < elt.StringValues.Length; cnt++)
                    {
                        text = elt.StringValues[cnt].Trim().ToUpper();
                        resValues.UnPickString(cnt, text == "TRUE" ? "true" : "false");
                    }
                    break;
                case DT.Zc:
                case DT.Ucs:
                    // Character data is read as text rather than character by character. A scalar
                    // is always false and a vector is compared as one string. A matrix is split
                    // into rows by Quad.SPLIT, using the Apl stored by QdCse, and each row gives
                    // one result.
                    switch (elt.Rank)
                    {
                        case 0:
                            resValues = new Aval("false");
                            break;
                        case 1:
                            text = elt.GetString();
                            resValues = new Aval(DT.String, new int[1]);
                            resValues = new Aval("true" == text.Trim().ToLower() ? "true" : "false");
                            break;
                        case 2:
                            var split = Quad.SPLIT(apl, null, elt);
                            resValues = new Aval(DT.String, new int[] { split.Shape[0] });
                            for (var cnt = 0; cnt < split.Shape[0]; cnt++)
                            {
                                text = split.AvalValues[cnt].GetString();
                                resValues.UnPickString(cnt, "true" == text.Trim().ToLower() ? "true" : "false");
                            }
                            break;
                        default:
                            throw new RankError("");
                    }
                    break;
                case DT.Aval:
                    for (var cnt = 0; cnt < elt.AvalValues.Length; cnt++)
                        resValues.UnPick(cnt, CseObjectToBoolSub(elt.AvalValues[cnt]));
                    break;
                default:
                    throw new DomainError("");
            }
            return resValues;
        }
        #endregion
        #endregion
        #endregion

    }
}

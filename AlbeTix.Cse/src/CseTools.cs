using AlbeTix.Common;
using AlbeTix.CseOptions;
using AlbeTix.Core.Interfaces;
using BrideTo.Base;
using BrideTo.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace AlbeTix.Cse
{
    /// <summary>
    /// Registered as a singleton, but the instance dictionary and help XML are static, so all
    /// CseTools objects share them.
    /// </summary>
    [RegisterAs(Lifespan.Singleton)]
    public class CseTools : ICseTools
    {
        private ICseAplHost host;
        private CseInstance currentCseInstance;

        // Cse XML help file
        private static XElement? _CseHelpStringsElt;

        /// <summary>
        /// Cse instances by name
        /// </summary>
        private static Dictionary<string, CseInstance> dictCseInstances = new Dictionary<string, CseInstance>();

        public CseObjectOptions CseObjectOptions { get; set; } = new CseObjectOptions();

        /// <summary>
        /// CSELF at the object level: Default CSE cast instance name
        /// </summary>
        public string CSelf { get; set; } = string.Empty;

        /// <summary>
        /// CARG at the object level: The last cse action that has a left argument
        /// </summary>
        public Aval CArg { get; set; } = Aval.Const(MC.MC0RHO0);
        public CseInstanceOptions DefaultCseInstanceOptions { get; set; } = new CseInstanceOptions();

        public CseTools()
        {
        }

        public CseTools(CseObjectOptions _cseObjectOptions)
        {
            CseObjectOptions = _cseObjectOptions;
        }

        /// <summary>
        /// Set the host environment for hosting this object
        /// </summary>
        /// <param name="cseAplHost"></param>
        public void Attach(ICseAplHost cseAplHost)
        {
            host = cseAplHost;
        }

        /// <summary>
        /// Scheduler provider
        /// </summary>
        public ISchedulerProvider? SchedulerProvider { get; set; }

        /// <summary>
        /// The help strings loaded from the embedded CseHelpStrings.xml resource
        /// </summary>
        private static XElement CseHelpStringsElt =>
            _CseHelpStringsElt ??= LoadCseHelpStrings();

        private static XElement LoadCseHelpStrings()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string? resource = assembly.GetManifestResourceNames()
                .FirstOrDefault(n => n.EndsWith("CseHelpStrings.xml", StringComparison.Ordinal));
            if (resource == null)
            {
                throw new InvalidOperationException(
                    $"The ⎕CSE help strings resource is missing from {assembly.FullName}.");
            }

            using Stream stream = assembly.GetManifestResourceStream(resource)!;
            return XElement.Load(stream);
        }

        /// <summary>
        /// Absent names are ignored, so removal of an already removed instance does not throw.
        /// </summary>
        public static void RemoveCseInstanceFromDictionary(string cseInstanceName)
        {
            if (dictCseInstances.ContainsKey(cseInstanceName))
            {
                dictCseInstances.Remove(cseInstanceName);
            }
        }

        /// <summary>
        ///     Create a new .NET instance or query existing one
        ///     When calling this method, currentCseName will be set to it.
        /// </summary>
        /// <param name="leftArg">cse action instance name</param>
        /// <param name="rightArg">GetProperty/SetProperty/CallMethod/GetMethod info</param>
        /// <returns>Action: Return value</returns>
        /// <exception cref="DomainError"></exception>
        public Aval Cse(Aval? leftArg, Aval? rightArg)
        {
            Aval res = null; 

            string cseLeftArgText = ParseLeftArg(leftArg);
            // "#" selects the object-level handler rather than a named instance.
            bool bIsCseObject = "#" == cseLeftArgText;

            // Parse the right argument
            CseRarg cseRarg = new CseRarg(rightArg, DefaultCseInstanceOptions.CsePortNum, bIsCseObject);

            // The left-argument instance must exist, except when we are
            // pre-initialising it (INIT/INITSTA/INITERR/SELF) or closing it.
            if (!dictCseInstances.ContainsKey(cseLeftArgText)
                && !bIsCseObject                       // Is it the CSE object handler?
                && !(cseRarg.CseRargActionText == "INIT")
                && !(cseRarg.CseRargActionText == "INITSTA")
                && !(cseRarg.CseRargActionText == "INITERR")
                && !(cseRarg.CseRargActionText == "CLOSE")
                && !(cseRarg.CseRargActionText == "SELF"))
            {
                throw new DomainError($"Cse instance named {cseLeftArgText} does not exist");
            }

            // User action text help information
            if (cseRarg.CseIsRequestForHelpText)
            {
                return GetCseDocElt(cseLeftArgText, cseRarg, bIsCseObject);
            }

            // Get available Cse methods
            if (cseRarg.CseRargActionText == "METHODS")
            {
                return GetCseActionNames(bIsCseObject ? "Object" : "Instance", "Method");
            }

            if (cseRarg.CseRargActionText == "PROPERTIES")
            {
                return GetCseActionNames(bIsCseObject ? "Object" : "Instance", "Property");
            }

            if (cseRarg.CseRargActionText == "EVENTS")
            {
                return GetCseActionNames(bIsCseObject ? "Object" : "Instance", "Event");
            }

            if (bIsCseObject)
            {
                return CseObjectAction(cseRarg);
            }
            else
            {
                // Check if left argument is SELF. It means, make this the default cast instance name
                if (cseRarg.CseRargActionText == "SELF")
                {
                    // Returns: Either ThiscseCallInstanceName or "" if not found
                    return Aval.MakeChars(dictCseInstances.ContainsKey(cseLeftArgText) ? cseLeftArgText : "");
                }

                // Check if INIT. It means pre-initialise the instance (as opposed to 
                // doing it lazy while executing the cse action)
                if (cseRarg.CseRargActionText == "INIT" || cseRarg.CseRargActionText == "INITSTA" || cseRarg.CseRargActionText == "INITERR")
                {
                    // Initialise when dictionary does not contain the namespace
                    var bInitialise = true;
                    var bIsError = false;
                    var strMessageErrors = cseLeftArgText;
                    var strResPort = cseLeftArgText;

                    // Yes the namespace already exists, grab the CseProcess from the dictionary first
                    if (dictCseInstances.ContainsKey(cseLeftArgText))
                    {
                        currentCseInstance = dictCseInstances[cseLeftArgText];

                        cseRarg.CsePortNum = 0;

                        // Always close instance to reset port number
                        currentCseInstance.CloseInstance(currentCseInstance);

                        bInitialise = false;
                        (bIsError, strMessageErrors, strResPort) = currentCseInstance.InitCseInstance(cseLeftArgText, cseRarg, CseInstanceOptions.DeepClone(DefaultCseInstanceOptions), CseObjectOptions, true);
                    }

                    // Initialise a new one, first
                    if (bInitialise)
                    {
                        currentCseInstance = new CseInstance(host, this);
                        (bIsError, strMessageErrors, strResPort) = currentCseInstance.InitCseInstance(cseLeftArgText, cseRarg, CseInstanceOptions.DeepClone(DefaultCseInstanceOptions), CseObjectOptions, false);

                        // A new instance is registered only when initialisation succeeds, so a
                        // failed INIT leaves no entry behind.
                        if (!bIsError)
                        {
                            dictCseInstances.Add(currentCseInstance.CseInstanceName, currentCseInstance);
                        }
                    }

                    // INIT and INITSTA return the port text, or -1 on error; INITERR returns a
                    // three-item result of error flag, messages and port.
                    if (cseRarg.CseRargActionText == "INIT" || cseRarg.CseRargActionText == "INITSTA")
                    {
                        if (bIsError)
                        {
                            res = new Aval(-1);
                        }
                        else
                        {
                            res = Aval.MakeChars(strResPort);
                        }
                    }
                    else
                    {
                        res = new Aval(new Aval(bIsError), 
                            Aval.MakeChars(strMessageErrors),
                            Aval.MakeChars((strResPort)));
                    }
                }
                else
                {
                    if (cseRarg.CseRargActionText == "CLOSE")
                    {
                        // CLOSE on an unknown name is accepted and still returns the empty boolean
                        // result.
                        if (dictCseInstances.ContainsKey(cseLeftArgText))
                        {
                            currentCseInstance = dictCseInstances[cseLeftArgText];
                            currentCseInstance.CloseInstance(currentCseInstance);

                            dictCseInstances.Remove(cseLeftArgText);
                        }
                        return new Aval(DT.Bool, 0, 0); 
                    }
                    else
                    {
                        // Normal processing
                        if (!dictCseInstances.ContainsKey(cseLeftArgText))
                        {
                            throw new DomainError($"CSE instance name (left argument) not found: {cseLeftArgText}");
                        }

                        currentCseInstance = dictCseInstances[cseLeftArgText];

                        // Run the action through the host so that it can call
                        // back through ⎕CSE; any exception is rethrown afterwards.

                        Exception? exception = null;
                        // The first delegate supplies a label for the run; the second does the
                        // work.
                        host.RunAllowingCallbacks(
                            () => $"<[⎕CSE:{cseLeftArgText};{cseRarg.CseRargActionText}]",
                            () =>
                            {
                                // Encapsulate exceptions for finally block to work
                                try
                                {
                                    res = currentCseInstance.CseInstanceAction(cseRarg);
                                }
                                catch (Exception ex)
                                {
                                    exception = ex;
                                }
                            }
                        );

                        if (exception != null)
                        {
                            throw exception;
                        }
                    }

                    return res;
                }

            }

            res.IpDemote();  // Do a final demote in case any of the processing returned an unboxed item
            return res;
        }

        /// <summary>
        /// Parse ⎕CSE left argument: ⎕CSE dnI ⎕CSE dnC ⎕CSE DnO ⎕CSE Danyref | 'cse_instance_name'
        /// </summary>
        /// <param name="leftArg"></param>
        /// <returns></returns>
        /// <exception cref="DomainError"></exception>
        private string ParseLeftArg(Aval? leftArg)
        {
            // Left argument check
            if (leftArg != null)
            {
                // Only text types are accepted, and a matrix is rejected as rank error.
                if ((leftArg.Type != DT.Char) && (leftArg.Type != DT.String) && (leftArg.Type != DT.Ucs) && (leftArg.Type != DT.Zc))
                {
                    throw new DomainError($"CSE left argument");
                }

                if (leftArg.Rank > 1)
                {
                    throw new RankError($"CSE left argument");
                }
            }
            else
            {
                leftArg = new Aval(string.Empty);
            }

            // Check left arg CseName 
            string cseLeftArgText = leftArg.GetString();

            // Use CSelf if left argument empty
            if (string.IsNullOrEmpty(cseLeftArgText))
            {
                if (string.IsNullOrEmpty(CSelf))
                {
                    throw new DomainError($"CSE left argument and CSELF empty");
                }

                cseLeftArgText = CSelf;
            }

            // System level. Is it supported?
            if (cseLeftArgText != "#")  // "#" = Object level call
            {
                // Throws a syntax error if not a valid name
                if (string.IsNullOrEmpty(host.ValidateAplName(cseLeftArgText)))
                {
                    throw new SyntaxError($"CSE left argument");
                }
            }

            return cseLeftArgText;
        }

        public Aval GetCseDocElt(string cseLeftArgText, CseRarg cseRarg, bool isCseObject)
        {
            var objectType = isCseObject ? "Object" : "Instance";
            var actionType = cseRarg.CseRargActionType.ToString();

            // Get doc text for user
            var usageText = CseHelpStringsElt
                .Elements("HelpText")
                .Where(e => e.Attribute("CseObjectType").Value == objectType
                           && e.Attribute("CseActionType").Value == actionType
                           && e.Attribute("Name").Value.ToUpper() == cseRarg.CseRargActionText);

            if (usageText.Count() > 0)
            {
                return CseInstance.StringToAval(usageText.First().Value.ToString().Trim());
            }

            // Returns null when no help entry exists for that object type, action type and name.
            return null;
        }

        public Aval GetCseActionNames(string objectType, string actionType)
        {
            var hsMethodNames = GetCseActionNamesAsList(objectType, actionType);

            // No names gives an empty character vector instead of an empty boxed vector.
            if (hsMethodNames.Count() == 0)
            {
                return new Aval(DT.Char, 0);
            }
            else
            {
                var rv = new Aval(DT.Aval, hsMethodNames.Count());

                for (var i = 0; i < hsMethodNames.Count(); i++)
                {
                    // Names are stored uppercase for matching but listed to the user in lowercase.
                    rv.UnPick(i, Aval.MakeChars(hsMethodNames[i].ToLowerInvariant()));
                }

                rv.IpDemote();

                return rv;
            }
        }

        public static List<string> GetCseActionNamesAsList(string objectType, string actionType)
        {
            return CseHelpStringsElt.Elements("HelpText")
                .Where(e => e.Attribute("CseObjectType").Value == objectType
                           && e.Attribute("CseActionType").Value == actionType)
                .Select(x => x.Attribute("Name").Value.ToUpper())
                .ToList();
        }

        private Aval CseObjectAction(CseRarg cseRarg)
        {
            Aval res;

            switch (cseRarg.CseRargActionText)
            {
                case "RESET":
                    res = CseObjectReset(cseRarg);
                    break;

                case "INSTANCES":
                    res = CseObjectInstances(cseRarg);
                    break;

                case "TOBOOL":
                    res = CseObjectToBool(cseRarg);
                    break;

                default:
                    throw new DomainError($"CSE system object {cseRarg.CseRargActionText} method or property not found");
            }

            return res;
        }

        private Aval CseObjectReset(CseRarg cseRarg)
        {
            // Every instance is closed before the dictionary is cleared.
            if (CseTools.dictCseInstances.Count > 0)
            {
                foreach (var hs in CseTools.dictCseInstances.Values)
                {
                    hs.CloseInstance(hs);
                }

                CseTools.dictCseInstances.Clear();
            }

            // Returns NULL as nothing to return. It is because none of cse instances are known at the object level
            return null;
        }

        public void Reset()
        {
            // The argument is unused by CseObjectReset, so passing null is accepted.
            CseObjectReset(null);
        }

        public void OnWorkspaceCleared()
        {
            CSelf = string.Empty;
        }

        private Aval CseObjectInstances(CseRarg cseRarg)
        {
            Aval rv;

            // With no instances the empty result still holds its prototype, an empty name.
            if (dictCseInstances.Count == 0) return Aval.MakeEmpty([0], Aval.MakeChars(""));
            rv = new Aval(DT.Aval, dictCseInstances.Count());

            List<string> lsInstances = dictCseInstances.Keys.ToList();

            for (var i = 0; i < lsInstances.Count; i++)
            {
                rv.UnPick(i, Aval.MakeChars(lsInstances[i]));
            }

            return rv;
        }

        private Aval CseObjectToBool(CseRarg cseRarg)
        {
            // TOBOOL takes exactly one value; none or more than one is a length error.
            if (cseRarg.CseRargActionValues is null)
            {
                throw new LengthError("");
            }

            if (cseRarg.CseRargActionValues.Rank != 1)
            {
                throw new RankError("");
            }

            if (cseRarg.CseRargActionValues.Shape[0] > 1)
            {
                throw new LengthError("");
            }

            var to_convert = cseRarg.CseRargActionValues.AvalValues[0];

            return CseObjectToBoolSub(to_convert);
        }

        /// <summary>
        /// Apply ToBool
        /// </summary>
        /// <param name="elt"></param>
        /// <returns></returns>
        private Aval CseObjectToBoolSub(Aval elt)
        {
            // boolean, integer, floating: non-zero gives "true"
            // string items: 'TRUE' in any case gives "true"
            // text char vector, e.g 'False' gives "false"
            // text char matrix: each row is converted
            // nested: each item is converted

            Aval res = new Aval(DT.String, elt.Shape);

            switch (elt.Type)
            {
                case DT.Bool:
                    var el = elt.BoolValues;

                    for (int i = 0; i < el.Length; i++)
                    {
                        res.UnPickString(i, el[i] ? "true" : "false");
                    }
                    break;

                case DT.Int:
                    for (int i = 0; i < elt.IntValues.Length; i++)
                    {
                        // Convert.ToBoolean treats any non-zero number as true, so 2 or -0.5 both
                        // give "true".
                        res.UnPickString(i, Convert.ToBoolean(elt.IntValues[i]) ? "true" : "false");
                    }
                    break;

                case DT.Double:
                    for (int i = 0; i < elt.DoubleValues.Length; i++)
                    {
                        res.UnPickString(i, Convert.ToBoolean(elt.DoubleValues[i]) ? "true" : "false");
                    }
                    break;

                case DT.String:
                    for (int i = 0; i < elt.StringValues.Length; i++)
                    {
                        var strTmp = elt.StringValues[i].Trim().ToUpper();
                        // Only the exact word TRUE, after trimming and ignoring case, gives
                        // "true"; any other text, "yes" or "1" included, gives "false".
                        res.UnPickString(i, strTmp == "TRUE" ? "true" : "false");
                    }
                    break;

                case DT.Zc:
                case DT.Char:
                    string strTmp2;

                    switch (elt.Rank)
                    {
                        // A single character can never spell "true", so a scalar is always
                        // "false".
                        case 0:
                            res = new Aval("false");
                            break;
                        case 1:
                            strTmp2 = elt.GetString();
                            res = new Aval(DT.String, new int[1]);
                            // A char vector is one word, so the result is a single string, not one
                            // per character.
                            res = new Aval("true" == strTmp2.Trim().ToLower() ? "true": "false");
                            break;
                        case 2:
                            // Each row of a char matrix becomes one string, so a 3-row matrix
                            // gives 3 results.
                            var eltSplit = host.SplitCharMatrix(elt);

                            res = new Aval(DT.String, new int[] { eltSplit.Shape[0] });
                            for (int i = 0; i < eltSplit.Shape[0]; i++)
                            {
                                strTmp2 = eltSplit.AvalValues[i].GetString();
                                res.UnPickString(i, "true" == strTmp2.Trim().ToLower() ? "true" : "false");
                            }
                            break;
                        default:
                            throw new RankError("");
                    }
                    break;

                case DT.Aval:
                    for (int i = 0; i < elt.AvalValues.Length; i++)
                    {
                        // Nested items are converted recursively, keeping the nesting of the
                        // input.
                        res.UnPick(i, CseObjectToBoolSub(elt.AvalValues[i]));
                    }
                    break;
                default:
                    throw new DomainError("");
            }

            return res;
        }
    }
}

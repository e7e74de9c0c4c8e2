/*
 * Implements the ⎕SKD string-key dictionary system function. QdSkd dispatches on an action name to
 * one of three things: help lookups read from an embedded XML resource, operations on the registry
 * of named instances, or operations on one instance's DictSkdInstance. The registry is a static
 * dictionary, so every SkdObject shares the same named instances. The help XML is loaded once on
 * first use and cached in a static field. Per-instance actions need the left argument to name an
 * instance made earlier by NEW or CREATE, and file actions persist values as XML through
 * SkdAvalToXML and SkdAvalFromXml.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using BrideTo.Data;

namespace BrideTo.Core.Skd {
	public class SkdObject {
		public string SkdSelf { get; set; } = string.Empty;
		/// <summary>
		/// Its single member's name, turned into text by GetSkdDocElt, is matched against the
		/// SkdActionType attribute of the help entries.
		/// </summary>
		public enum SkdActionTypes { Action };
		static XElement _SkdHelpStringsElt;
		/// <summary>
		/// Static registry from instance name (the left argument) to its SkdInstance, shared by all
		/// SkdObject objects in the process.
		/// </summary>
		static Dictionary<string, SkdInstance> dictSkdInstances = new();
		/// <summary>
		/// Set during QdSkd to the instance named by the left argument, just before the
		/// per-instance switch uses it.
		/// </summary>
		SkdInstance skdInstance;
		/// <summary>
		/// Lazily loads the help strings from the manifest resource named after the assembly plus
		/// ".Skd.SkdHelpStrings.xml", then returns the cached root element on later calls.
		/// </summary>
		static XElement SkdHelpStringsElt {
			get {
				if (_SkdHelpStringsElt == null) {                                // we might need it
					Assembly assembly = Assembly.GetExecutingAssembly();         // assembly reflecting on
					string ns = assembly.GetName().Name;                         // namespace name
					using (Stream skdFile = assembly.GetManifestResourceStream(ns + ".Skd.SkdHelpStrings.xml")) {
						_SkdHelpStringsElt = XElement.Load(skdFile);             // load ⎕SKD information
					}
				}
				return _SkdHelpStringsElt;
			}
		}
		/// <summary>
		/// Returns the help-entry names for an object type and action type as an APL vector of
		/// character vectors, demoted after being filled item by item.
		/// </summary>
		internal Aval GetSkdActionNames(Apl apl, string objectType, string actionType) {
			List<string> names = GetSkdActionNamesAsList(objectType, actionType);
			Aval ret = new(DT.Aval, names.Count);
			for (int i = 0; i < names.Count; i++) {
				ret.UnPick(i, Aval.MakeChars(names[i], true));
			}
			return Aval.Demote(ret);
		}
		/// <summary>
		/// Filters the HelpText children whose SkdObjectType and SkdActionType attributes match
		/// exactly, case-sensitively, and returns their Name attributes in document order; no match
		/// yields an empty list.
		/// </summary>
		public static List<string> GetSkdActionNamesAsList(string objectType, string actionType) {
			var helpElements = SkdHelpStringsElt.Elements("HelpText");
			helpElements = helpElements.Where(e => e.Attribute("SkdObjectType").Value == objectType);
			helpElements = helpElements.Where(e => e.Attribute("SkdActionType").Value == actionType);
			return helpElements.Select(x => x.Attribute("Name").Value).ToList();
		}
		/// <summary>
		/// Runs one ⎕SKD action and returns its APL result, or null for actions that give no
		/// result. A null right argument means none was given, and several actions reject a
		/// non-null one with LengthError.
		/// </summary>
		internal Aval QdSkd(Apl apl,            // thread state
					string skdLarg,             // left argument
					string skdAction,           // action
					bool isSkdObject,           // true if this is an SKD object
					Aval skdActionArgs) {       // right argument

			string skdRarg = string.Empty;
			List<string> skdKeys = new();
			Aval skdValue = null;
			string fileName = string.Empty;
			FileStream sf = null;
			Aval skdDictVal = null;
			Aval outVal = null;
			Aval retVal = null;
			bool tryRet;
			bool overwrite;
			Aval elt;

			// look into help first
			if ((@"?" == skdAction.Substring(0, 1)) && (skdAction.Length > 1)) {
				retVal = GetSkdDocElt(skdLarg, skdAction.Substring(1), isSkdObject); 
			} else if ("ACTIONS" == skdAction) {
				// The help entry type depends on whether the call is on the SKD object itself
				// ("Object") or on an instance ("Instance").
				retVal = GetSkdActionNames(apl, isSkdObject ? "Object" : "Instance", "Action");
			} else if (isSkdObject) {               // sentences with skd object
				switch (skdAction) {
					case "INSTANCES":
						// Actions on the SKD object itself work on the whole registry, not on one
						// instance.
						skdKeys = dictSkdInstances.Keys.ToList();
						// With no instances, the result is an empty vector built by reshaping to
						// length 0 the enclosed constant, so its prototype comes from that
						// constant.
						if (skdKeys.Count == 0) 
							retVal = Prim.Reshape(apl, new Aval(0), Prim.Enclose(apl, Aval.Const(MC.MC0RHOC)))
								.DemoteCharToZc();
						else {
							Aval arr = new(DT.Aval, skdKeys.Count);
							for(int i = 0; i < dictSkdInstances.Count; i++) {
								arr.UnPick(i, Aval.MakeChars(skdKeys[i], true));
							}
							retVal = Aval.Demote(arr);
						}
						break;
					case "CLEAR":
						dictSkdInstances.Clear();
						retVal = null;                        // indicate success
						break;
					case "COUNT":
						retVal = new Aval(dictSkdInstances.Count);
						break;
					default: throw new DomainError("⎕SKD: Right argument: SKD object action unknown");
				}
			} else if ("NEW" == skdAction) {
				// NEW refuses an existing name, while CREATE below replaces the existing instance
				// with an empty one; both return the name as text.
				if (skdActionArgs is not null)
					throw new LengthError("⎕SKD: Right argument");
				if (dictSkdInstances.ContainsKey(skdLarg)) {
					throw new DomainError("⎕SKD: Left argument: SKD instance " + skdLarg + " already exists");
				} else {
					dictSkdInstances.Add(skdLarg, new SkdInstance());
				}
				retVal = new Aval(skdLarg).ConvertToChar().DemoteCharToZc();
			} else if ("CREATE" == skdAction) {             
				if (skdActionArgs is not null)
					throw new LengthError("⎕SKD: Right argument");
				if (dictSkdInstances.ContainsKey(skdLarg)) {
					dictSkdInstances[skdLarg] = new SkdInstance();
				} else {
					dictSkdInstances.Add(skdLarg, new SkdInstance());
				}
				retVal = new Aval(skdLarg).ConvertToChar().DemoteCharToZc();
			} else if (skdAction == "SELF") {
				if (skdActionArgs is not null)
					throw new LengthError("⎕SKD: Right argument");
				// SELF returns the name when the instance exists, otherwise an empty character
				// vector.
				retVal = Aval.MakeChars(dictSkdInstances.ContainsKey(skdLarg) ? skdLarg : "", true);
			} else {                                        // now we check if skdLarg is a valid key
				// Every remaining action needs an existing instance, except DELETE, which answers
				// 0 instead of raising an error for an unknown name.
				if (!dictSkdInstances.ContainsKey(skdLarg)) {
					if (skdAction == "DELETE") {
						retVal = Aval.BoolZero;
					} else {
						throw new DomainError("⎕SKD: Left argument: SKD instance " + skdLarg + " does not exist");
					}
				} else {                       // if the skdLarg key exists then it is the current dict
					skdInstance = dictSkdInstances[skdLarg];
					// These actions all read the right argument, so a missing one is a LengthError
					// before the switch runs.
					if (skdActionArgs is null && skdAction is "ADD" or "TRYADD" or "UPDATEITEM" or "REMOVE" or "CONTAINSKEY" or "CONTAINSKEYS"
						or "TRYGETVALUE" or "TRYGETVALUES" or "ELEMENTAT" or "FROMARRAY" or "FROMFILEXML" or "TOFILEXML")
						throw new LengthError("⎕SKD: Right argument");
					switch (skdAction) {
						case "ADD":
							// The right argument must be a key/value pair; the key is read as text
							// from its first item.
							if (skdActionArgs.Shape[0] != 2) {
								throw new LengthError("⎕SKD: Right argument");
							}
							skdRarg = skdActionArgs.Pick(0).GetString();
							skdValue = skdActionArgs.Pick(1);
							try {
								// A duplicate key makes Add throw; ADD turns that into a
								// DomainError carrying the library message, while TRYADD below
								// answers 0.
								skdInstance.DictSkdInstance.Add(skdRarg, skdValue);
							} catch (Exception e) {
								throw new DomainError("⎕SKD: " + e.Message);
							}
							retVal = null;                       // indicate this is supposed to be null value
							break;
						case "TRYADD":
							if (skdActionArgs.Shape[0] != 2) {
								throw new LengthError("⎕SKD: Right argument");
							}
							skdRarg = skdActionArgs.Pick(0).GetString();
							skdValue = skdActionArgs.Pick(1);
							try {
								skdInstance.DictSkdInstance.Add(skdRarg, skdValue);
								retVal = Aval.BoolOne;
							} catch {
								retVal = Aval.BoolZero;
							}
							break;
						case "CLEAR":
							if (skdActionArgs is not null)
								throw new LengthError("⎕SKD: Right argument");
							skdInstance.DictSkdInstance.Clear();
							retVal = null;                           // request null result
							break;
						case "CONTAINSKEY":
							skdRarg = skdActionArgs.Pick(0).GetString();
							// The key is read from the argument's first item, so a key vector
							// passed here tests only one key.
							retVal = Aval.Const(skdInstance.DictSkdInstance.ContainsKey(skdRarg));
							break;
						case "CONTAINSKEYS":
							// Gathers the keys to test: a character scalar or vector or a string
							// scalar gives one key, while a string vector or nested vector gives
							// one key per item.
							switch (skdActionArgs.Pick(0).Type) {
								case DT.Zc:
								case DT.Char: 
									skdKeys.Add(skdActionArgs.Pick(0).GetString());
									break;
								case DT.String:
									if (skdActionArgs.Pick(0).Rank == 0) {
										// Reads the string from its first item, like the CHAR
										// branch.
										skdKeys.Add(skdActionArgs.Pick(0).GetString());
										break;
									}
									if (skdActionArgs.Pick(0).Rank == 1) {
										for (int i = 0; i < skdActionArgs.Pick(0).Shape[0]; i++) {
											skdKeys.Add(skdActionArgs.Pick(0).Pick(i).GetString());
										}
										break;
									}
									throw new RankError("⎕SKD: Right argument: Keys Vector");
								case DT.Aval:
									if (skdActionArgs.Pick(0).Rank != 1)
										throw new RankError("⎕SKD: Right argument: Keys Vector");
									for (int i = 0; i < skdActionArgs.Pick(0).Shape[0]; i++) {
										skdKeys.Add(skdActionArgs.Pick(0).Pick(i).GetString());
									}
									break;
								default:
									throw new DomainError("⎕SKD: Right argument: Keys Vector");
							}
							// Answers a Boolean vector with one item per requested key, in the
							// order given; duplicated keys are tested and answered again.
							List<bool> rBl = new List<bool>();
							for (int i = 0; i < skdKeys.Count; i++) {
								rBl.Add(skdInstance.DictSkdInstance.ContainsKey(skdKeys[i]));
							}
							retVal = new Aval(Aval.ToArray(rBl));
							break;
						case "COUNT":
							if (skdActionArgs is not null)
								throw new LengthError("⎕SKD: Right argument");
							retVal = new Aval(skdInstance.DictSkdInstance.Count);
							break;
						case "DELETE":
							if (skdActionArgs is not null)
								throw new LengthError("⎕SKD: Right argument");
							// DELETE removes the whole instance from the registry, not a key, and
							// answers 1.
							retVal = Aval.Const(dictSkdInstances.Remove(skdLarg));
							break;
						case "ELEMENTAT":
							// The index honours ⎕IO: with ⎕IO=1 an argument of 1 gives myi 0, and
							// anything outside 0 to Count-1 is a DomainError. Position follows the
							// enumeration order of DictSkdInstance.
							int myi = skdActionArgs.PickInt(0) - apl.QuadIO;
							if (myi < 0 || myi > skdInstance.DictSkdInstance.Count - 1) {
								throw new DomainError("⎕SKD: Right argument: Elt #2: Index out of range");
							}
							KeyValuePair<string, Aval> kvp = skdInstance.DictSkdInstance.ElementAt(myi);
							retVal = KeyValuePairToAval(kvp);
							break;
						case "FIRST":
							if (skdActionArgs is not null)
								throw new LengthError("⎕SKD: Right argument");
							// An empty instance gives a null result instead of an error.
							if (skdInstance.DictSkdInstance.Any()) {
								var first = skdInstance.DictSkdInstance.ElementAt(0);
								retVal = KeyValuePairToAval(first);
							} else retVal = null;                      // when instance empty return null
							break;
						case "FROMARRAY":
							// Expects a three-item vector: a two-column key/value matrix, a
							// Boolean clear flag and a Boolean overwrite flag.
							if (skdActionArgs.Rank != 1)
								throw new RankError("⎕SKD: Right argument: Must be a vector");
							if (skdActionArgs.Shape[0] != 3)
								throw new LengthError("⎕SKD: Right argument: Must have four elements");
							if (skdActionArgs.Pick(0).Rank != 2)
								throw new RankError("⎕SKD: Right argument: Elt #2: SourceArray: Must be a matrix");
							if (skdActionArgs.Pick(0).Shape[1] != 2)
								throw new LengthError("⎕SKD: Right argument: Elt #2: SourceArray: Must have 2 columns");
							if (skdActionArgs.Pick(1).Rank != 0)
								throw new RankError("⎕SKD: Right argument: Elt #3: ClearTargetDict: Must be a scalar");
							if (!skdActionArgs.Pick(1).IsNum())
								throw new DomainError("⎕SKD: Right argument: Elt #3: ClearTargetDict: Must be Boolean");
							if (skdActionArgs.Pick(2).Rank != 0)
								throw new RankError("⎕SKD: Right argument: Elt #4: OverwriteValuesWithSameKey: Must be a scalar");
							if (!skdActionArgs.Pick(2).IsNum())
								throw new DomainError("⎕SKD: Right argument: Elt #4: OverwriteValuesWithSameKey: Must be Boolean");
							overwrite = skdActionArgs.Pick(2).GetBool();
							// Clearing happens before any row is read, so with the clear flag set,
							// later rows are added to an empty instance.
							if (skdActionArgs.Pick(1).GetBool()) skdInstance.DictSkdInstance.Clear();

							// SPLIT turns the matrix into a vector of rows, so each row's first
							// item is its key and its second is its value.
							elt = Quad.SPLIT(apl, null, skdActionArgs.Pick(0));
							List<KeyValuePair<string, Aval>> li = new();
							HashSet<string> kk = new();

							// Walks the rows from last to first, inserting at the front and
							// skipping keys already seen, so each key keeps its last row while key
							// order follows those rows. For rows (k1,a),(k2,b),(k1,c): j=2 adds
							// (k1,c), j=1 puts (k2,b) before it, and j=0 is skipped, giving
							// [(k2,b),(k1,c)].
							for (int j = skdActionArgs.Pick(0).Shape[0] - 1; j >= 0; j--) {
								try {
									skdRarg = elt.Pick(j).Pick(0).GetString();
									skdValue = elt.Pick(j).Pick(1);
									if(!kk.Contains(skdRarg)) {
										li.Insert(0, new KeyValuePair < string, Aval>(skdRarg, skdValue));
										kk.Add(skdRarg);
									}
								} catch(Exception e) {
									throw new DomainError("⎕SKD: Right arg: Elt#2: Row#" + j + ": " + e.Message);
								}
							}
							// Keys new to the instance are added; existing keys are replaced only
							// when the overwrite flag is set.
							foreach (KeyValuePair<string, Aval> kv in li) {
								if (skdInstance.DictSkdInstance.ContainsKey(kv.Key)) {
									if (overwrite) skdInstance.DictSkdInstance[kv.Key] = kv.Value;
								} else {
									skdInstance.DictSkdInstance.Add(kv.Key, kv.Value);
								}
							}
							retVal = null;
							break;
						case "FROMFILEXML":
							// The right argument is a filename (a character scalar or vector, or a
							// string scalar), a clear flag and an overwrite flag, checked in that
							// order.
							if (skdActionArgs.Rank != 1)
								throw new RankError("⎕SKD: Right argument: Must be a vector");
							if (skdActionArgs.Shape[0] != 3)
								throw new LengthError("⎕SKD: Right argument: Must have four elements");
							if (!AvalIsText(skdActionArgs.Pick(0)))
								throw new DomainError("⎕SKD: Right argument: Elt #2: Filename must be text");
							if (skdActionArgs.Pick(0).Type == DT.String && skdActionArgs.Pick(0).Rank != 0)
								throw new RankError("⎕SKD: Right argument: Elt #2: Filename string: Mmust be a scalar");
							if (AvalIsZcOrChar(skdActionArgs.Pick(0)) && skdActionArgs.Pick(0).Rank > 1)
								throw new RankError("⎕SKD: Right argument: Elt #2: Filename char: Must be scalar or vector");
							fileName = skdActionArgs.Pick(0).GetString();
							if (skdActionArgs.Pick(1).Rank != 0)
								throw new RankError("⎕SKD: Right argument: Elt #3: ClearTargetDict: Must be a scalar");
							if (!skdActionArgs.Pick(1).IsNum())
								throw new DomainError("⎕SKD: Right argument: Elt #3: ClearTargetDict: Must be Boolean");
							if (skdActionArgs.Pick(2).Rank != 0)
								throw new RankError("⎕SKD: Right argument: Elt #4: OverwriteValuesWithSameKey: Must be a scalar");
							if (!skdActionArgs.Pick(2).IsNum())
								throw new DomainError("⎕SKD: Right argument: Elt #4: OverwriteValuesWithSameKey: Must be Boolean");
							overwrite = skdActionArgs.Pick(2).GetBool();
							// The clear flag is applied before the file is opened.
							if (skdActionArgs.Pick(1).GetBool()) skdInstance.DictSkdInstance.Clear();

							try {
								try {
									// The file holds an XmlSerializer list of SkdDictEntry, each
									// with a key and its value's XML text, which SkdAvalFromXml
									// rebuilds into an Aval.
									sf = File.Open(fileName, FileMode.Open, FileAccess.Read);
									sf.Position = 0;

									XmlSerializer xsr = new(typeof(List<SkdDictEntry>));
									List<SkdDictEntry> e2 = (List<SkdDictEntry>)xsr.Deserialize(sf);
									foreach (SkdDictEntry avx in e2) {
										if (skdInstance.DictSkdInstance.ContainsKey(avx.key)) {
											if (overwrite)
												skdInstance.DictSkdInstance[avx.key] = SkdAvalFromXml(avx.avalXmlValue, avx.key);
										} else {
											skdInstance.DictSkdInstance.Add(avx.key, SkdAvalFromXml(avx.avalXmlValue, avx.key));
										}
									}
								} catch (Exception e) {
									// Open, parse and value-decoding failures all reach the caller
									// as a RankError prefixed with the action name.
									throw new RankError("⎕SKD: FromFileXml: " + e.Message);
								}
							} finally {
								// sf stays null if File.Open throws, so the finally block closes
								// only a stream that was opened.
								if (sf != null) sf.Close();
							}
							retVal = null;
							break;
						case "KEYS":
							if (skdActionArgs is not null)
								throw new LengthError("⎕SKD: Right argument");
							// Keys are returned as a string-typed vector, one item per key.
							List<string> rKeys = skdInstance.DictSkdInstance.Keys.ToList();
							outVal = new(DT.String, new int[] { skdInstance.DictSkdInstance.Count });
							for (int i = 0; i < rKeys.Count; i++) {
								outVal.UnPickString(i, rKeys[i]);
							}
							retVal = outVal;
							break;
						case "LAST":
							if (skdActionArgs is not null)
								throw new LengthError("⎕SKD: Right argument");
							if (skdInstance.DictSkdInstance.Any()) {
								// LAST takes the final element in enumeration order and, like
								// FIRST, answers null for an empty instance.
								int last = skdInstance.DictSkdInstance.Count - 1;
								var kvp2 = skdInstance.DictSkdInstance.ElementAt(last);
								retVal = KeyValuePairToAval(kvp2);
							} else retVal = null;                      // when instance empty return null
							break;
						case "REMOVE":
							skdRarg = skdActionArgs.Pick(0).GetString();
							// REMOVE deletes one key and answers 1 when it was present and 0
							// otherwise.
							retVal = Aval.Const(skdInstance.DictSkdInstance.Remove(skdRarg));
							break;
						case "TOARRAY":
							// Each entry becomes a demoted two-item pair, and DiscloseT then turns
							// the vector of pairs into a matrix with one row per entry.
							outVal = new(DT.Aval, new int[] { skdInstance.DictSkdInstance.Count });
							for (int i = 0; i < skdInstance.DictSkdInstance.Count; ++i) {
								var pair = skdInstance.DictSkdInstance.ElementAt(i);
								Aval outeach = new(DT.Aval, new int[] { 2 });
								outeach.UnPickString(0, pair.Key);
								outeach.UnPick(1, pair.Value);
								outeach.IpDemote();
								outVal.UnPick(i, outeach);
							}
							// An empty instance gives the pair prototype, so the result is 0 by 2.
							if (outVal.Nelm == 0) outVal.SetProto(KeyValuePairToAval(new(string.Empty, Aval.MakeChars(string.Empty))));
							outVal.IpDemote();
							retVal = Prim.DiscloseT(apl, outVal);
							break;
						case "TOFILEXML":
							// The right argument must be a single filename, accepted in the same
							// text forms as FROMFILEXML.
							if (skdActionArgs.Shape[0] != 1)
								throw new LengthError("⎕SKD: Right argument: Elt #2");
							if (!AvalIsText(skdActionArgs.Pick(0)))
								throw new DomainError("⎕SKD: Right argument: Elt #2");
							if (AvalIsZcOrChar(skdActionArgs.Pick(0)) && skdActionArgs.Pick(0).Rank > 1)
								throw new RankError("⎕SKD: Right argument: Elt #2");
							if (skdActionArgs.Pick(0).Type == DT.String && skdActionArgs.Pick(0).Rank != 0)
								throw new RankError("⎕SKD: Right argument: Elt #2");
							fileName = skdActionArgs.Pick(0).GetString();

							try {
								try {
									// Every value is converted to XML before the file is opened,
									// so a value that cannot be serialized raises its error before
									// an existing file is truncated by FileMode.Create.
									List<SkdDictEntry> e2 = new();
									foreach (string skey in skdInstance.DictSkdInstance.Keys) {
										string xml = SkdAvalToXML(skdInstance.DictSkdInstance[skey], skey);
										e2.Add(new SkdDictEntry(skey, xml));
									}

									sf = File.Open(fileName, FileMode.Create, FileAccess.ReadWrite);
									XmlSerializer xsr = new(typeof(List<SkdDictEntry>));
									xsr.Serialize(sf, e2);
									sf.Flush();
								} catch (Exception e) {
									throw new RankError("⎕SKD: ToFileXml:\n" + e.Message);
								}
							} finally {
								if (sf != null) sf.Close();
							}
							retVal = null;
							break;
						case "TRYGETVALUE":
							skdRarg = skdActionArgs.Pick(0).GetString();
							// The result pairs a Boolean found flag with the value, or with an
							// empty character vector when the key is absent.
							tryRet = skdInstance.DictSkdInstance.TryGetValue(skdRarg, out skdDictVal);
							outVal = new(DT.Aval, new int[] { 2 });
							outVal.UnPickBool(0, tryRet);
							if (tryRet) {
								outVal.UnPick(1, skdDictVal);
							} else outVal.UnPick(1, Aval.MakeChars("", true));
							retVal = outVal;
							break;
						case "TRYGETVALUES":
							// Collects keys with the same rules as CONTAINSKEYS.
							switch (skdActionArgs.Pick(0).Type) {
								case DT.Zc:
								case DT.Char:
									skdKeys.Add(skdActionArgs.Pick(0).GetString());
									break;
								case DT.String:
									if (skdActionArgs.Pick(0).Rank == 0) {
										skdKeys.Add(skdActionArgs.Pick(0).GetString());
										break;
									}
									if (skdActionArgs.Pick(0).Rank == 1) {
										for (int i = 0; i < skdActionArgs.Pick(0).Shape[0]; i++) {
											skdKeys.Add(skdActionArgs.Pick(0).Pick(i).GetString());
										}
										break;
									}
									throw new RankError("⎕SKD: Right argument: Keys Vector");
								case DT.Aval:
									if (skdActionArgs.Pick(0).Rank != 1)
										throw new RankError("⎕SKD: Right argument: Keys Vector");
									for (int i = 0; i < skdActionArgs.Pick(0).Shape[0]; i++) {
										skdKeys.Add(skdActionArgs.Pick(0).Pick(i).GetString());
									}
									break;
								default:
									throw new DomainError("⎕SKD: Right argument: Keys Vector");
							}
							// Builds one found/value pair per key, then discloses them into a
							// matrix with one row per requested key.
							outVal = new(DT.Aval, new int[] { skdKeys.Count });
							for (int i = 0; i < skdKeys.Count; i++) {
								skdRarg = skdKeys[i];
								tryRet = skdInstance.DictSkdInstance.TryGetValue(skdRarg, out skdDictVal);
								Aval outeach = new(DT.Aval, new int[] { 2 });
								outeach.UnPickBool(0, tryRet);
								if (tryRet) {
									outeach.UnPick(1, skdDictVal);
								} else outeach.UnPick(1, Aval.MakeChars("", true));
								outeach.IpDemote();
								outVal.UnPick(i, outeach);
							}
							outVal = Prim.DiscloseT(apl, outVal);
							retVal = outVal;
							break;
						case "UPDATEITEM":
							if (skdActionArgs.Shape[0] != 2) {
								throw new LengthError("⎕SKD: Right argument");
							}
							skdRarg = skdActionArgs.Pick(0).GetString();
							skdValue = skdActionArgs.Pick(1);
							// UPDATEITEM inserts or replaces: an existing key gets the new value
							// and a missing key is added.
							if (skdInstance.DictSkdInstance.ContainsKey(skdRarg)) skdInstance.DictSkdInstance[skdRarg] = skdValue;
							else skdInstance.DictSkdInstance.Add(skdRarg, skdValue);
							retVal = null;
							break;
						case "VALUES":
							if (skdActionArgs is not null)
								throw new LengthError("⎕SKD: Right argument");
							// Values come out in the enumeration order of the instance, matching
							// KEYS.
							outVal = new(DT.Aval, skdInstance.DictSkdInstance.Count);
							for (int i = 0; i < skdInstance.DictSkdInstance.Count; ++i) {
								outVal.UnPick(i, skdInstance.DictSkdInstance.ElementAt(i).Value);
							}
							// An empty instance yields an empty vector whose prototype is an empty
							// character vector.
							if (outVal.Nelm == 0) outVal.SetProto(Aval.MakeChars(string.Empty));
							retVal = outVal;
							break;
						case "FROMFILE":
						case "TOFILE":
							// Both binary file actions always raise DeprecatedFeature; the XML
							// actions take their place.
							throw new DeprecatedFeature("Binary Serialization deprecated by Microsoft");
						default: throw new DomainError("⎕SKD: Right argument: SKD instance action " + skdAction + " unknown");
					}
				}
			}
			return retVal;
		}
		# region SkdAvalToXML(Aval aval)
		/// <summary>
		/// Writes the value's XML form into a memory stream, rewinds it and reads it back as UTF-8
		/// text; any failure becomes a DomainError naming the key.
		/// </summary>
		string SkdAvalToXML(Aval aval, string key) {
			MemoryStream ms = null;
			StreamReader sr = null;
			try {
				ms = new MemoryStream();
				Aval.ToXml(ms, aval);
				ms.Seek(0, SeekOrigin.Begin);
				sr = new(ms, Encoding.UTF8);
				string s = sr.ReadToEnd();
				return s;
			} catch (Exception e) {
				throw new DomainError($"⎕SKD: Cannot XML serialize SKD value associated with key: {key}: {e.Message}");
			} finally {
				if (sr != null) sr.Close();
				if (ms != null) ms.Close();
			}
		}
		#endregion
		#region Aval SkdAvalFromXml(string xml)
		/// <summary>
		/// Reverses SkdAvalToXML by encoding the text as UTF-8 bytes and parsing them with
		/// Aval.FromXml; failures are reported with the key.
		/// </summary>
		Aval SkdAvalFromXml(string xml, string key) {
			MemoryStream ms = null;
			try {
				UTF8Encoding ue = new UTF8Encoding();
				ms = new MemoryStream(ue.GetBytes(xml));

				Aval ret1 = Aval.FromXml(ms);
				return ret1;
			} catch (Exception e) {
				throw new DomainError($"⎕SKD: Cannot XML deserialize SKD value associated with key: {key}: {e.Message}");
			} finally {
				if (ms != null) ms.Close();
			}
		}
		#endregion

		/// <summary>
		/// Builds a two-item vector of the key, stored as a string, and the value, demoted in
		/// place; FIRST, LAST, ELEMENTAT and the empty TOARRAY prototype all use it.
		/// </summary>
		Aval KeyValuePairToAval(KeyValuePair<string,Aval> kvp) {
			Aval av = new(DT.Aval, 2);
			av.UnPickString(0, kvp.Key);
			av.UnPick(1, kvp.Value);
			av.IpDemote();
			return av;
		}
		/// <summary>
		/// Returns a character matrix with one row per child element of the help XML, taking its
		/// text with tabs and line breaks removed, followed by fixed notes on key handling.
		/// </summary>
		public Aval GetSkdDocSummary() {
			IEnumerable<XElement> helpTexts = SkdHelpStringsElt.Elements();
			List<string> lines = helpTexts.Select(x => x.Value.ToString().
				Replace("\t","").		   // remove tabs
				Replace("\n", "").		   // remove \n
				Replace("\r", "")).ToList();		   // remove \r
			lines.Add("");				   // add empty line
			lines.Add("Notes: ");
			lines.Add("(1) The []SKD actions Add, ContainsKey, ContainsKeys, FromArray, Remove, TryAdd, TryGetValue, TryGetValues and UpdateItem");
			lines.Add("    accept a key argument which is a text scalar, text vector or string.");
			lines.Add("    Where applicable (i.e. multiple keys in the argument), a vector (possibly mixed) of these datatypes is accepted.");
			lines.Add("(2) The keys of an []SKD string key dictionary are always stored and returned as strings.");
			lines.Add("    For example, the []SKD First, Keys, Last and ToArray actions provide keys as string datatypes.");
			Aval aval = Aval.MakeCharMat(lines, true);
			return aval;
		}
		/// <summary>
		/// Text containing the platform newline becomes a character matrix, one row per piece left
		/// after splitting on each newline character; other text becomes a character vector.
		/// </summary>
		public Aval StringToAval(string s) {
			if (s.Contains(Environment.NewLine))
				return Aval.MakeCharMat(s.Split(Environment.NewLine.ToCharArray()), true);
			else
				return Aval.MakeChars(s, true);
		}
		/// <summary>
		/// Character scalars, character vectors and strings all count as text here.
		/// </summary>
		public bool AvalIsText(Aval aval) {
			return (aval.Type == DT.Zc || aval.Type == DT.Char || aval.Type == DT.String);
		}
		public bool AvalIsZcOrChar(Aval aval) { 
			return (aval.Type == DT.Zc || aval.Type == DT.Char); 
		}
		#region GetSkdDocElt() 
		/// <summary>
		/// Finds the first help entry of the given object type and action type whose name equals
		/// the requested action without regard to case, and returns its trimmed text through
		/// StringToAval.
		/// </summary>
		public Aval GetSkdDocElt(string skdLarg, string skdAction, bool isSkdObject) {
			var skdActionType = SkdActionTypes.Action;
			string skdObjectType = isSkdObject ? "Object" : "Instance";
			IEnumerable<XElement> helpTexts = SkdHelpStringsElt.Elements("HelpText")
				.Where(e => e.Attribute("SkdObjectType").Value == skdObjectType &&
							e.Attribute("SkdActionType").Value == skdActionType.ToString() &&
							e.Attribute("Name").Value.ToUpperInvariant() == skdAction.ToUpperInvariant());
			if (helpTexts.Any()) return StringToAval(helpTexts.First().Value.ToString().Trim());
			else return null;
		}
		#endregion

		/// <summary>
		/// Removes duplicates by tracking items already seen in a HashSet, so equality follows the
		/// default comparer of T.
		/// </summary>
		public static List<T> RemoveDuplicatesG<T>(List<T> items, bool fromLater = true) {
			List<T> result = new();
			HashSet<T> alreadySeenObjects = new();
			// When fromLater is true, the first occurrence of each item is kept in its original
			// order: [a,b,a,c] gives [a,b,c].
			if (fromLater) {
				// iterate in forward order, keeping the first occurrence of each item
				for (int i = 0; i < items.Count; i++) {
					if (!alreadySeenObjects.Contains(items[i])) {
						result.Add(items[i]);
						alreadySeenObjects.Add(items[i]);
					}
				}
			} else {
				// iterate in reverse order, keeping the last occurrence of each item
				for (int i = items.Count - 1; i >= 0; i--) {
					if (!alreadySeenObjects.Contains(items[i])) {
						result.Add(items[i]);
						alreadySeenObjects.Add(items[i]);
					}
				}
			}
			return result;
		}
	}
}

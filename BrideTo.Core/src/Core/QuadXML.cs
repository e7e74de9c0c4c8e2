/*
 * Implements the ⎕XML system function as one method that dispatches on an action name taken from
 * the right argument and works on LINQ to XML objects held in apl.xmlObject.XmlItemDict, a keyed
 * store shared across calls. Create, load, parse and lookup actions build or find a document,
 * element, attribute, comment, CDATA node, declaration or namespace and hand it to
 * XmlItemDictReplaceItem under a caller-chosen key, usually the left argument, so later calls can
 * refer to it by that key. Mutating actions look up their keys, check the stored content-type tag,
 * change the object in place and store the changed container again. Query actions return counts,
 * flags, text or name-value pairs, and actions that only store or change objects return null. In
 * most actions, exceptions raised inside the try block are rethrown as ArgumentError carrying the
 * original message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using BrideTo.Data;
using BrideTo.Core.Xml;
namespace BrideTo.Core
{
	internal partial class Quad
	{
		/// <summary>
		/// Entry point for ⎕XML. avLeft is optional and, in actions that store a new object,
		/// supplies the key. avRight carries the action name as its first item, followed by that
		/// action's operands. The result is null for actions that only store, change or remove
		/// objects.
		/// </summary>
		[DevStatus(Q.XML, "CodeBy: Dana", "Done")]
		internal static Aval? XML(Apl apl, Aval? avLeft, Aval avRight)
		{
		// The action name is either the scalar right argument itself or the first item of a
		// vector. A scalar carries no operands, so any action below that requires rank 1 rejects
		// it.
		string axis = "";
			switch (avRight.Rank)
			{
				case 0: axis = avRight.GetString(); break;
				case 1: axis = avRight.Pick(0).GetString(); break;
				default: throw new RankError(@"⎕XML: Right Arg: Rank > 1");
			}
			// Upper-casing makes action names case-insensitive, so "eltcreate" matches
			// "ELTCREATE". Many actions also accept reordered aliases, such as CREATEELT.
			axis = axis.ToUpper();
			// Stays null unless the chosen action assigns it, and that null is what store-only
			// actions return.
			Aval? r = null;

			switch(axis)
			{
				// Right argument is action, attribute name and value; the left argument is the
				// key. The APL type of the value decides the .NET value: text becomes a string, an
				// integer scalar an int, a 7-item integer vector a UTC DateTime, and the double
				// and bool types map directly.
				case "ATTCREATE":
				case "CREATEATT":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length not 3");
					string xAttName = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xAttName)) throw new DomainError("⎕XML: xAttName is empty");
					if (avLeft is null) throw new ValenceError("⎕XML: key is required");
					string key = avLeft.GetString();
					// Placeholder only: every branch of the type switch below either overwrites it
					// or throws.
					object attValue = new object();

					// Char, Zc and Ucs values are all taken as text.
					switch (avRight.Pick(2).Type)
					{
						case DT.Char:
						case DT.Zc:
						case DT.Ucs:
							attValue = avRight.Pick(2).GetString();
							break;
						case DT.Int:
							switch (avRight.Pick(2).Rank)
							{
								case 0:
									attValue = avRight.PickInt(2);
									break;
								case 1:
									// The 7 items are read as year, month, day, hour, minute,
									// second and millisecond. Invalid parts make the DateTime
									// constructor throw before the try block below, so that error
									// is not rewrapped as ArgumentError.
									if (avRight.Pick(2).Shape[0] != 7) throw new LengthError("⎕XML: attValue: Int32[]: Must be 7-element ⎕TS format date");
									attValue = new DateTime(avRight.Pick(2).PickInt(0), avRight.Pick(2).PickInt(1), avRight.Pick(2).PickInt(2), avRight.Pick(2).PickInt(3), avRight.Pick(2).PickInt(4), avRight.Pick(2).PickInt(5), avRight.Pick(2).PickInt(6), DateTimeKind.Utc);
									break;
								default: throw new RankError("⎕XML: attValue: Int32: Rank");
							}
							break;
						case DT.Double:
							attValue = avRight.PickDouble(2);
							break;
						case DT.Bool:
							attValue = avRight.PickBool(2);
							break;
						default: throw new ArgumentError("⎕XML: attValue: Unsupported datatype");
					}

					try
					{
						// XAttribute converts the int, double, bool or DateTime to XML text
						// itself, so the stored attribute holds a string value from the start.
						XAttribute xAtt = new XAttribute(xAttName, attValue);
						// Storing goes through XmlItemDictReplaceItem with the key and a
						// content-type tag. Later actions check that tag before they cast the
						// content.
						apl.xmlObject.XmlItemDictReplaceItem(key, new XmlItem()
						{
							XmlContent = xAtt,
							XmlContentType = XmlItem.XmlContentTypes.xAtt
						});
					}
					catch (Exception ex)
					{
						// Failures such as an invalid XML name come back as an APL ArgumentError
						// that keeps the .NET message.
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, attribute key and an optional boolean (default 1) that
				// turns type guessing on. The result is a two-item nested vector holding the
				// attribute's name and its value.
				case "ATTGETVAL":
				case "ATTVALGET":
				case "GETATTVAL":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2 && avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length not 2 or 3");
					var xKeyXAtt = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyXAtt)) throw new DomainError("⎕XML: keyXAtt is empty");
					// Lookups check that the key is present and then check its tag. A missing key
					// raises ValueError, and an entry of the wrong kind raises DomainError.
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyXAtt))
						throw new ValueError("⎕XML: " + xKeyXAtt + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyXAtt].XmlContentType != XmlItem.XmlContentTypes.xAtt)
						throw new DomainError("⎕XML: " + xKeyXAtt + " is not an XAttribute");
					var xatt = apl.xmlObject.XmlItemDict[xKeyXAtt].XmlContent as XAttribute;
					if (xatt is null) throw new DomainError("⎕XML: " + xKeyXAtt + " is not an XAttribute");
					var guessType = true;
					if (avRight.Shape[0] == 3) guessType = avRight.PickBool(2);
					try
					{
						// A two-item Zc vector is built first and then filled by UnPick at
						// positions 0 and 1.
						var res = new Aval(DT.Zc, new int[] { 2 });
						// Item 0 is the attribute's expanded name, so a namespaced attribute
						// prints as {uri}local.
						res.UnPick(0, new Aval(xatt.Name.ToString()));
						if (guessType)
						{
						// Guessing tries int, then double, then bool, then DateTime, and falls
						// back to the raw string. The order matters: "42" becomes int 42, "4.5"
						// fails as int and parses as double, and "true" fails both numeric tests
						// before reaching bool. Parsing uses the current culture.
						if (int.TryParse(xatt.Value, out int int32Val))
						{
								res.UnPick(1, new Aval(int32Val));
								res.IpDemote();
								r = res;
								// This break leaves the whole action switch, so the later tests
								// and the break after the catch are skipped.
								break;
						}
						else if (double.TryParse(xatt.Value, out double float64Val))
						{
								res.UnPick(1, new Aval(float64Val));
								res.IpDemote();
								r = res;
								break;
						}
						else if (bool.TryParse(xatt.Value, out bool boolVal))
						{
								res.UnPick(1, new Aval(boolVal));
								res.IpDemote();
								r = res;
								break;
						}
						else if (DateTime.TryParse(xatt.Value, null, System.Globalization.DateTimeStyles.RoundtripKind, out DateTime dateTimeVal))
						{
							// Date text is turned into a 7-item integer vector in ⎕TS order, with
							// milliseconds last. RoundtripKind keeps whatever kind the text
							// states.
							var dt = new Aval(new int[7]);
							dt.UnPickInt(0, dateTimeVal.Year);
							dt.UnPickInt(1, dateTimeVal.Month);
							dt.UnPickInt(2, dateTimeVal.Day);
							dt.UnPickInt(3, dateTimeVal.Hour);
							dt.UnPickInt(4, dateTimeVal.Minute);
							dt.UnPickInt(5, dateTimeVal.Second);
							dt.UnPickInt(6, dateTimeVal.Millisecond);
							res.UnPick(1, dt);
							res.IpDemote();
							r = res;
							break;
						}
						else
						{
								res.UnPick(1, new Aval(xatt.Value));
								res.IpDemote();
								r = res;
								break;
						}
					}
						else
						{
							// With guessing off, the value always comes back as its raw string.
							res.UnPick(1, new Aval(xatt.Value));
							res.IpDemote();
							r = res;
						}
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action and CDATA text; the left argument is the key under
				// which the new XCData node is stored.
				case "CDATACREATE":
				case "CREATECDATA":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					string xCDataValue = avRight.Pick(1).GetString();
					// Empty CDATA text is rejected, and so is an empty key.
					if (string.IsNullOrEmpty(xCDataValue)) throw new DomainError("⎕XML: xCDataValue is empty");
					if (avLeft is null) throw new ValenceError("⎕XML: Left arg: keyXCData is required.");
					string keyXData = avLeft.GetString();
					if (string.IsNullOrEmpty(keyXData)) throw new DomainError("⎕XML: keyXCData is empty.");
					try
					{
						var xData = new XCData(xCDataValue);
						apl.xmlObject.XmlItemDictReplaceItem(keyXData, new XmlItem()
						{
							XmlContent = xData,
							XmlContentType = XmlItem.XmlContentTypes.xCData
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Returns the CDATA text without the <![CDATA[ ]]> wrapper, whereas the text
				// actions further down return it with the wrapper.
				case "CDATAGETVAL":
				case "CDATAVALGET":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					string xKeyXData = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyXData)) throw new DomainError("⎕XML: keyXCData is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyXData))
						throw new ValueError("⎕XML: " + xKeyXData + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyXData].XmlContentType != XmlItem.XmlContentTypes.xCData)
						throw new DomainError("⎕XML: " + xKeyXData + " is not an XCData");
					try
					{
						var xData = apl.xmlObject.XmlItemDict[xKeyXData].XmlContent as XCData;
						// An entry tagged as CDATA whose content is not an XCData yields an empty
						// string instead of an error.
						if (xData is null) { r = new Aval(""); break; }
						r = new Aval(xData.Value.ToString());
					}
					catch(Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, CDATA key and new text. A new XCData node replaces the
				// stored one under the same key, so a CDATA node already placed in a tree keeps
				// its old text there.
				case "SETCDATAVAL":
				case "CDATASETVAL":
				case "CDATAVALSET":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length≠3");
					string xKeyCData = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyCData)) throw new DomainError("⎕XML: keyXCData is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyCData))
						throw new ValueError("⎕XML: " + xKeyCData + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyCData].XmlContentType != XmlItem.XmlContentTypes.xCData)
						throw new DomainError("⎕XML: " + xKeyCData + " is not an XCData");
					var xCData = apl.xmlObject.XmlItemDict[xKeyCData].XmlContent as XCData;
					if (xCData is null) throw new DomainError("⎕XML: " + xKeyCData+ " is not an XCData");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length≠3");
					string xCDataValue_s = avRight.Pick(2).GetString();
					if (string.IsNullOrEmpty(xCDataValue_s)) throw new DomainError("⎕XML: xCDataValue is empty");
					try
					{
						 xCData = new XCData(xCDataValue_s);
						apl.xmlObject.XmlItemDictReplaceItem(xKeyCData, new XmlItem()
						{
							XmlContent = xCData,
							XmlContentType = XmlItem.XmlContentTypes.xCData
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action and comment text. Unlike CDATA, empty comment text is
				// accepted. The left argument gives the key.
				case "COMCREATE":
				case "CREATECOM":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length not 2");
					string xComValue = avRight.Pick(1).GetString();
					if (avLeft is null) throw new ValenceError("⎕XML: keyXCom key is required");
					string xKeyXCom = avLeft.GetString();
					try
					{
						// Any failure in building or storing the comment becomes ArgumentError.
						var xCom = new XComment(xComValue);
						apl.xmlObject.XmlItemDictReplaceItem(xKeyXCom, new XmlItem()
						{
							XmlContent = xCom,
							XmlContentType = XmlItem.XmlContentTypes.xComm
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, version, encoding and standalone flag. The flag is
				// written into the declaration as "yes" or "no".
				case "DECLCREATE":
				case "CREATEDECL":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 4) throw new LengthError(@"⎕XML: Right Arg: Length≠4");
					string xDeclVersion = avRight.Pick(1).GetString();
					string xDeclEncoding = avRight.Pick(2).GetString();
					bool xDeclStandAlone = avRight.PickBool(3);
					if (avLeft is null) throw new ValenceError("⎕XML: keyXDecl is required");
					string xKeyDecl = avLeft.GetString();
					try
					{
						var xDecl = new XDeclaration(xDeclVersion, xDeclEncoding, xDeclStandAlone? "yes":"no");
						apl.xmlObject.XmlItemDictReplaceItem(xKeyDecl, new XmlItem()
						{
							XmlContent = xDecl,
							XmlContentType = XmlItem.XmlContentTypes.xDecl
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action and key. A non-empty key removes that one entry, and an
				// unknown key is ignored. An empty key clears every entry in the store. Only
				// dictionary entries are removed; nodes already placed in a tree stay there.
				case "DICTDISPOBJ":
				case "DICTOBJDISP":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					string xKeyXObj = avRight.Pick(1).GetString();
					if (!string.IsNullOrEmpty(xKeyXObj))
					{
						if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyXObj))
						{
							r = null;
							break;
						}
						try
						{
							apl.xmlObject.XmlItemDict.Remove(xKeyXObj);
						}
						catch (Exception ex)
						{
							throw new ArgumentError("⎕XML: DictDisposeObj failed:  " + ex.Message);
						}
					}
					else
					{
						try
						{
							apl.xmlObject.XmlItemDict.Clear();
						}
						catch (Exception ex)
						{
							throw new ArgumentError("⎕XML: DictDisposeObj failed:  " + ex.Message);
						}
					}
					r = null;
					break;
				// Right argument is action and key; an empty key reports every entry. A single key
				// yields one DictGetKeyAndType result. An empty key yields a vector of such
				// results in the dictionary's enumeration order.
				case "DICTOBJINFO":
				case "DICTINFOOBJ":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					string xKeyDictObj = avRight.Pick(1).GetString();
					Aval? resInfo;
					if (!string.IsNullOrEmpty(xKeyDictObj))
					{
						if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyDictObj))
							throw new ValueError("⎕XML: " + xKeyDictObj + " does not exist");
						try
						{
							resInfo = apl.xmlObject.DictGetKeyAndType(apl, xKeyDictObj);
						}
						catch (Exception ex)
						{
							throw new ArgumentError("⎕XML: DictObjInfo failed:  " + ex.Message);
						}
					}
					else
					{
						try
						{
							// Allocates one slot per stored entry, so an empty store gives an
							// empty vector.
							resInfo = new Aval(DT.Zc, new int[] { apl.xmlObject.XmlItemDict.Count });
							// Keys are copied to a list first so they can be indexed by position
							// while the slots are filled.
							List<string> keys = apl.xmlObject.XmlItemDict.Keys.ToList();
							for (int i = 0; i < keys.Count; i++)
							{
								var keyItem = keys[i];
								// Each slot receives the description built for one key.
								resInfo.UnPick(i, apl.xmlObject.DictGetKeyAndType(apl, keyItem));
							}

						}
						catch (Exception ex)
						{
							throw new ArgumentError("⎕XML: DictObjInfo failed:  " + ex.Message);
						}
					}
					resInfo.IpDemote();
					r = resInfo;
					break;
				// Right argument is action and root element name. It creates an XDocument holding
				// only that empty root element and stores it under the left-argument key. The name
				// must be a valid XML name; otherwise XElement throws, which becomes
				// ArgumentError.
				case "DOCCREATE":
				case "CREATEDOC":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length ≠ 2");
					string rootElementName = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(rootElementName)) throw new DomainError("⎕XML: rootEltName is empty.");
					if (avLeft is null) throw new ValenceError("⎕XML: keyXDoc is required");
					string xKeyDoc = avLeft.GetString();
					try
					{
						var xDoc = new XDocument();
						if (!string.IsNullOrEmpty(rootElementName)) xDoc.Add(new XElement(rootElementName));
						apl.xmlObject.XmlItemDictReplaceItem(xKeyDoc, new XmlItem()
						{
							XmlContent = xDoc,
							XmlContentType = XmlItem.XmlContentTypes.xDoc
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action and document key; the left argument names a new key for
				// the document's declaration. A document without a declaration stores null under
				// that key.
				case "GETDOCDECL":
				case "DOCDECLGET":
				case "DOCGETDECL":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					string xKeyDoc_gd = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyDoc_gd)) throw new DomainError("⎕XML: keyXDoc is empty");
					if (avLeft is null) throw new ValenceError("⎕XML: keyXDecl is required");
					string xKeyDecl_gd = avLeft.GetString();
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyDoc_gd))
						throw new ValueError("⎕XML: " + xKeyDoc_gd + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyDoc_gd].XmlContentType != XmlItem.XmlContentTypes.xDoc)
						throw new DomainError("⎕XML: " + xKeyDoc_gd + " is not an XDocument");
					try
					{
						var xDoc = apl.xmlObject.XmlItemDict[xKeyDoc_gd].XmlContent as XDocument;
						XDeclaration xDecl = xDoc.Declaration;
						apl.xmlObject.XmlItemDictReplaceItem(xKeyDecl_gd, new XmlItem()
						{
							XmlContent = xDecl,
							XmlContentType = XmlItem.XmlContentTypes.xDecl
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, document key and declaration key, and both entries
				// must exist with the right tags. The stored declaration is assigned to the
				// document, and the document is stored again under its own key.
				case "SETDOCDECL":
				case "DOCDECLSET":
				case "DOCSETDECL":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length≠3");
					string xKeyDoc_sd = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyDoc_sd)) throw new DomainError("⎕XML: keyXDoc is empty");
					string xKeyDecl_sd = avRight.Pick(2).GetString();
					if (string.IsNullOrEmpty(xKeyDecl_sd)) throw new DomainError("⎕XML: keyXDecl is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyDoc_sd))
						throw new ValueError("⎕XML: " + xKeyDoc_sd + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyDoc_sd].XmlContentType != XmlItem.XmlContentTypes.xDoc)
						throw new DomainError("⎕XML: " + xKeyDoc_sd + " is not an XDocument");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyDecl_sd))
						throw new ValueError("⎕XML: " + xKeyDecl_sd + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyDecl_sd].XmlContentType != XmlItem.XmlContentTypes.xDecl)
						throw new DomainError("⎕XML: " + xKeyDecl_sd + " is not an XDeclaration");
					try
					{
						var xDoc = apl.xmlObject.XmlItemDict[xKeyDoc_sd].XmlContent as XDocument;
						var xDecl = apl.xmlObject.XmlItemDict[xKeyDecl_sd].XmlContent as XDeclaration;
						xDoc.Declaration = xDecl;
						apl.xmlObject.XmlItemDictReplaceItem(xKeyDoc_sd, new XmlItem()
						{
							XmlContent = xDoc,
							XmlContentType = XmlItem.XmlContentTypes.xDoc
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, document key, element key, key of the node to insert,
				// and BEFORE or AFTER. The node is inserted as a sibling of the element, so the
				// element needs a parent. The document entry is checked and stored again
				// afterwards, but the insertion itself goes through the element.
				case "DOCINSERT":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 5) throw new LengthError(@"⎕XML: Right Arg: Length not 5");
					string xKeyDoc_add = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyDoc_add)) throw new DomainError("⎕XML: xKeyDoc key is required");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyDoc_add))
						throw new ValueError("⎕XML: " + xKeyDoc_add + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyDoc_add].XmlContentType != XmlItem.XmlContentTypes.xDoc)
						throw new DomainError("⎕XML: " + xKeyDoc_add + " is not an XDocument");
					var xDoc_add = apl.xmlObject.XmlItemDict[xKeyDoc_add].XmlContent as XDocument;
					if (xDoc_add is null) throw new DomainError("⎕XML: " + xKeyDoc_add + " is not an XDocument");
					string xKeyElt_add = avRight.Pick(2).GetString();
					if (string.IsNullOrEmpty(xKeyElt_add)) throw new DomainError("⎕XML: xKeyElt key is required");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyElt_add))
						throw new ValueError("⎕XML: " + xKeyElt_add + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyElt_add].XmlContentType != XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyElt_add + " is not an XElement");
					var xElt_add = apl.xmlObject.XmlItemDict[xKeyElt_add].XmlContent as XElement;
					if (xElt_add is null) throw new DomainError("⎕XML: " + xKeyElt_add + " is not an XElement");
					string xKeyCom_add = avRight.Pick(3).GetString();
					if (string.IsNullOrEmpty(xKeyCom_add)) throw new DomainError("⎕XML: xKeyCom key is required");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyCom_add))
						throw new ValueError("⎕XML: " + xKeyCom_add + " does not exist");
					// dynamic lets a single AddBeforeSelf or AddAfterSelf call take whichever
					// XElement, XComment or XCData the switch picks at run time. Documents,
					// attributes, declarations and namespaces are refused.
					dynamic? xObj_add = null;
					switch (apl.xmlObject.XmlItemDict[xKeyCom_add].XmlContentType)
					{
						case XmlItem.XmlContentTypes.xDoc:
							throw new DomainError("⎕XML: " + xKeyCom_add + " is an XDocument");
						case XmlItem.XmlContentTypes.xElt:
							xObj_add = apl.xmlObject.XmlItemDict[xKeyCom_add].XmlContent as XElement;
							break;
						case XmlItem.XmlContentTypes.xAtt:
							throw new DomainError("⎕XML: " + xKeyCom_add + " is an XAttribute");
						case XmlItem.XmlContentTypes.xDecl:
							throw new DomainError("⎕XML: " + xKeyCom_add + " is an XDeclaration");
						case XmlItem.XmlContentTypes.xComm:
							xObj_add = apl.xmlObject.XmlItemDict[xKeyCom_add].XmlContent as XComment;
							break;
						case XmlItem.XmlContentTypes.xNs:
							throw new DomainError("⎕XML: " + xKeyCom_add + " is an XNamespace");
						case XmlItem.XmlContentTypes.xCData:
							xObj_add = apl.xmlObject.XmlItemDict[xKeyCom_add].XmlContent as XCData;
							break;
						default:
							throw new DomainError("⎕XML: " + xKeyCom_add + " type not supported");
					}
					string xInsertionOrder_add = avRight.Pick(4).GetString();
					if (string.IsNullOrEmpty(xInsertionOrder_add)) throw new DomainError("⎕XML: InsertionOrder is required");
					try
					{
						// The order text is trimmed and upper-cased, so " before " matches BEFORE.
						// Only BEFORE and AFTER insert anything.
						switch (xInsertionOrder_add.Trim().ToUpperInvariant())
						{
							case "BEFORE":
								// LINQ to XML throws when the element has no parent, and that
								// throw becomes ArgumentError. It inserts a copy when the node to
								// insert already has a parent.
								xElt_add.AddBeforeSelf(xObj_add);
								break;
							case "AFTER":
								xElt_add.AddAfterSelf(xObj_add);
								break;
						}
						// The document is stored again under its own key after its tree has
						// changed.
						apl.xmlObject.XmlItemDictReplaceItem(xKeyDoc_add, new XmlItem()
						{
							XmlContent = xDoc_add,
							XmlContentType = XmlItem.XmlContentTypes.xDoc
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:" + ex.Message);
					}
					break;
				// Right argument is action, file path or URI, and a preserve-whitespace flag; the
				// left argument is the key.
				case "DOCLOAD":
				case "LOADDOC":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length≠3");
					var xmlDocFilePath = avRight.Pick(1).GetString();
					var preserveWhitespace = avRight.PickBool(2);
					// Here a missing left argument raises DomainError, not the ValenceError that
					// several create actions use.
					if (avLeft is null) throw new DomainError("⎕XML: keyXDoc is required");
					var xKeyDoc_load = avLeft.GetString();
					if (string.IsNullOrEmpty(xKeyDoc_load)) throw new DomainError("⎕XML: keyXDoc is empty");
					try
					{
						// LoadOptions.None drops insignificant whitespace, while
						// PreserveWhitespace keeps it as text nodes.
						LoadOptions xmlLoadOptions = LoadOptions.None;
						if (preserveWhitespace) xmlLoadOptions = LoadOptions.PreserveWhitespace;
						XDocument xDoc = XDocument.Load(xmlDocFilePath, xmlLoadOptions);
						apl.xmlObject.XmlItemDictReplaceItem(xKeyDoc_load, new XmlItem()
						{
							XmlContent = xDoc,
							XmlContentType = XmlItem.XmlContentTypes.xDoc
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Works like DOCLOAD but parses the XML text given as the second item. Malformed
				// text makes XDocument.Parse throw, which becomes ArgumentError.
				case "DOCPARSE":
					if(avRight.Rank != 1) throw new RankError("");
					if(avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length≠3");
					string xmlText = avRight.Pick(1).GetString();
					if(string.IsNullOrEmpty(xmlText)) throw new DomainError("⎕XML: xmlText is empty");
					bool preserveWS = avRight.PickBool(2);
					if(avLeft is null) throw new DomainError("⎕XML: keyXDoc is required");
					string keyXDoc = avLeft.GetString();
					if(string.IsNullOrEmpty(keyXDoc)) throw new DomainError("⎕XML: keyXDoc is empty");
					try
					{
						LoadOptions parseOptions = LoadOptions.None;
						if (preserveWS) parseOptions = LoadOptions.PreserveWhitespace;
						XDocument xDoc = XDocument.Parse(xmlText,parseOptions);
						apl.xmlObject.XmlItemDictReplaceItem(keyXDoc, new XmlItem()
						{
							XmlContent = xDoc,
							XmlContentType = XmlItem.XmlContentTypes.xDoc
						});
					}
					catch(Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);	
					}
					break;
				// Right argument is action, document key, and key of the object to remove. The
				// object is detached from whatever parent it has, whether or not that parent is in
				// the named document. The object's own entry stays in the dictionary.
				case "DOCREMOVE":
				case "DOCREMOVEXOBJ":
				case "DOCXOBJREMOVE":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length not 3");
					var xKeyDoc_rem = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyDoc_rem)) throw new DomainError("⎕XML: xKeyDoc key is required");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyDoc_rem))
						throw new ValueError("⎕XML: " + xKeyDoc_rem + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyDoc_rem].XmlContentType != XmlItem.XmlContentTypes.xDoc)
						throw new DomainError("⎕XML: " + xKeyDoc_rem + " is not an XDocument");
					var xDoc_rem = apl.xmlObject.XmlItemDict[xKeyDoc_rem].XmlContent as XDocument;
					if (xDoc_rem is null) throw new DomainError("⎕XML: " + xKeyDoc_rem + " is not an XDocument");
					string xKeyCom_rem = avRight.Pick(2).GetString();
					if (string.IsNullOrEmpty(xKeyCom_rem)) throw new DomainError("⎕XML: xKeyCom key is required");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyCom_rem))
						throw new ValueError("⎕XML: " + xKeyCom_rem + " does not exist");
					try
					{
						// DomainErrors thrown here for unsupported types are caught below and
						// reach the caller as ArgumentError.
						switch (apl.xmlObject.XmlItemDict[xKeyCom_rem].XmlContentType)
						{
							case XmlItem.XmlContentTypes.xDoc:
								throw new DomainError("⎕XML: " + xKeyCom_rem + " is an XDocument");
							case XmlItem.XmlContentTypes.xElt:
								var xElt_rem = apl.xmlObject.XmlItemDict[xKeyCom_rem].XmlContent as XElement;
								// Remove throws when the node or attribute has no parent.
								xElt_rem.Remove();
								break;
							case XmlItem.XmlContentTypes.xAtt:
								var xAtt_rem = apl.xmlObject.XmlItemDict[xKeyCom_rem].XmlContent as XAttribute;
								xAtt_rem.Remove();
								break;
							case XmlItem.XmlContentTypes.xDecl:
								throw new DomainError("⎕XML: " + xKeyCom_rem + " is an XDeclaration");
							case XmlItem.XmlContentTypes.xComm:
								var xComm_rem = apl.xmlObject.XmlItemDict[xKeyCom_rem].XmlContent as XComment;
								xComm_rem.Remove();
								break;
							case XmlItem.XmlContentTypes.xNs:
								throw new DomainError("⎕XML: " + xKeyCom_rem + " is an XNamespace");
							case XmlItem.XmlContentTypes.xCData:
								var xData_rem = apl.xmlObject.XmlItemDict[xKeyCom_rem].XmlContent as XCData;
								xData_rem.Remove();
								break;
							default:
								throw new DomainError("⎕XML: " + xKeyCom_rem + " type not supported");
						}
						apl.xmlObject.XmlItemDictReplaceItem(xKeyDoc_rem, new XmlItem()
						{
							XmlContent = xDoc_rem,
							XmlContentType = XmlItem.XmlContentTypes.xDoc
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:" + ex.Message);
					}
					break;
				// Right argument is action and document key. The document's root element itself,
				// not a copy, is stored under the left-argument key, so changes made through that
				// key show up in the document. A document with no root stores null.
				case "GETDOCROOT":
				case "DOCROOTGET":
				case "DOCGETROOT":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					var xKeyDoc_grt = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyDoc_grt)) throw new DomainError("⎕XML: keyXDoc is empty");
					if (avLeft is null) throw new DomainError("⎕XML: keyRoot is required");
					var keyRoot = avLeft.GetString();
					if (string.IsNullOrEmpty(keyRoot)) throw new DomainError("⎕XML: keyRoot is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyDoc_grt))
						throw new ValueError("⎕XML: " + xKeyDoc_grt + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyDoc_grt].XmlContentType != XmlItem.XmlContentTypes.xDoc)
						throw new DomainError("⎕XML: " + xKeyDoc_grt + " is not an XDocument");
					try
					{
						var xDoc = apl.xmlObject.XmlItemDict[xKeyDoc_grt].XmlContent as XDocument;
						XElement xRoot = xDoc.Root;
						apl.xmlObject.XmlItemDictReplaceItem(keyRoot, new XmlItem()
						{
							XmlContent = xRoot,
							XmlContentType = XmlItem.XmlContentTypes.xElt
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, document key, file path, disable-formatting flag and
				// omit-duplicate-namespaces flag. The two flags combine into one SaveOptions
				// value, so with both set the file is written unindented and repeated namespace
				// declarations are dropped.
				case "DOCSAVE":
				case "SAVEDOC":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 5) throw new LengthError(@"⎕XML: Right Arg: Length≠5");
					var xKeyDoc_save = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyDoc_save)) throw new DomainError("⎕XML: keyXDoc is empty");
					var xmlFilePath = avRight.Pick(2).GetString();
					var disableFormatting = avRight.PickBool(3);
					var omitDuplicateNamespaces = avRight.PickBool(4);
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyDoc_save))
						throw new ValueError("⎕XML: " + xKeyDoc_save + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyDoc_save].XmlContentType != XmlItem.XmlContentTypes.xDoc)
						throw new DomainError("⎕XML: " + xKeyDoc_save + " is not an XDocument");
					try
					{
						var xDoc = apl.xmlObject.XmlItemDict[xKeyDoc_save].XmlContent as XDocument;
						SaveOptions xmlSaveOptions = SaveOptions.None;
						if (disableFormatting) xmlSaveOptions = SaveOptions.DisableFormatting;
						if (omitDuplicateNamespaces)
							xmlSaveOptions = xmlSaveOptions | SaveOptions.OmitDuplicateNamespaces;
						// An existing file at the path is overwritten.
						xDoc.Save(xmlFilePath, xmlSaveOptions);
						r = null;
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, target element key, key of the object to add, and an
				// optional location (default LAST). Attributes, elements, comments and CDATA can
				// be added, and the target entry is stored again afterwards.
				case "ELTADD":
				case "ELTADDXOBJ":
				case "ELTXOBJADD":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3 && avRight.Shape[0] != 4) throw new LengthError(@"⎕XML: Right Arg: Length ≠ 3 or 4");
					var xKeyTgtElt = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyTgtElt)) throw new DomainError("⎕XML: keyTgtXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyTgtElt))
						throw new ValueError("⎕XML: " + xKeyTgtElt + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyTgtElt].XmlContentType != XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyTgtElt + " is not an XElement");
					var xEltTgt = apl.xmlObject.XmlItemDict[xKeyTgtElt].XmlContent as XElement;
					if (xEltTgt is null) throw new DomainError("⎕XML: " + xKeyTgtElt + " is not an XElement");
					// dynamic lets one Add call accept whichever node type the switch below picks.
					dynamic xObj = null;
					var xKeyAdd = avRight.Pick(2).GetString();
					if (string.IsNullOrEmpty(xKeyAdd)) throw new DomainError("⎕XML: xKeyObj is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyAdd))
						throw new ValueError("⎕XML: " + xKeyAdd + " does not exist");
					switch (apl.xmlObject.XmlItemDict[xKeyAdd].XmlContentType)
					{
						case XmlItem.XmlContentTypes.xAtt:
							xObj = apl.xmlObject.XmlItemDict[xKeyAdd].XmlContent as XAttribute;
							if (xObj is null) throw new DomainError("⎕XML: xKeyObj is not an XAttribute.");
							break;
						case XmlItem.XmlContentTypes.xElt:
							xObj = apl.xmlObject.XmlItemDict[xKeyAdd].XmlContent as XElement;
							if (xObj is null) throw new DomainError("⎕XML: xKeyObj is not an XElement.");
							break;
						case XmlItem.XmlContentTypes.xComm:
							xObj = apl.xmlObject.XmlItemDict[xKeyAdd].XmlContent as XComment;
							if (xObj is null) throw new DomainError("⎕XML: xKeyObj is not an XComment.");
							break;
						case XmlItem.XmlContentTypes.xCData:
							xObj = apl.xmlObject.XmlItemDict[xKeyAdd].XmlContent as XCData;
							if (xObj is null) throw new DomainError("⎕XML: xKeyObj is not an XCdata.");
							break;
						default: throw new DomainError($"⎕XML: xKeyObj type {apl.xmlObject.XmlItemDict[xKeyAdd].XmlContentType} is not supported.");
					}
					// LAST appends as the final child and FIRST inserts as the first child.
					// BEFORESELF and AFTERSELF insert as siblings of the target. Matching ignores
					// case and surrounding spaces.
					string location = "last";
					if (avRight.Shape[0] == 4) location = avRight.Pick(3).GetString();
					location = location.Trim().ToUpperInvariant();
					try
					{
						switch (location)
						{
							case "LAST":
								// LINQ to XML adds a copy when the object already has a parent, so
								// the copy, not the stored object, ends up under the target.
								// Adding an attribute name the element already has throws.
								xEltTgt.Add(xObj);
								break;
							case "FIRST":
								xEltTgt.AddFirst(xObj);
								break;
							case "BEFORESELF":
								xEltTgt.AddBeforeSelf(xObj);
								break;
							case "AFTERSELF":
								xEltTgt.AddAfterSelf(xObj);
								break;
							default:
								// This DomainError is thrown inside the try, so the caller sees it
								// as ArgumentError.
								throw new DomainError("⎕XML: location not recognized.");
						}
						// For BEFORESELF and AFTERSELF it is the target's parent that changed, not
						// the target itself.
						apl.xmlObject.XmlItemDictReplaceItem(xKeyTgtElt, new XmlItem() { XmlContent = xEltTgt, XmlContentType = XmlItem.XmlContentTypes.xElt });
					}
					catch(Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);	
					}
					break;
				// Right argument is action, element key and attribute name; the left argument is
				// the result key. Attribute returns null for a name the element lacks, and that
				// null is stored under the key.
				case "ELTATTGET":
				case "ELTGETATT":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length≠3");
					var xKeyJustValAddedElt = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyJustValAddedElt)) throw new DomainError("⎕XML: keySrcXElt is empty");
					var xAttName_g = avRight.Pick(2).GetString();
					if (string.IsNullOrEmpty(xAttName_g)) throw new DomainError("⎕XML: xAttName is empty");
					if (avLeft is null) throw new DomainError("⎕XML: keyXAtt is required");
					var xKeyAtt_g = avLeft.GetString();
					if (string.IsNullOrEmpty(xKeyAtt_g)) throw new DomainError("⎕XML: keyXAtt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyJustValAddedElt))
						throw new ValueError("⎕XML: " + xKeyJustValAddedElt + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyJustValAddedElt].XmlContentType !=
						XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyJustValAddedElt + " is not an XDocument");
					try
					{
						var xElt_g = apl.xmlObject.XmlItemDict[xKeyJustValAddedElt].XmlContent as XElement;
						var xAtt_g = xElt_g.Attribute(xAttName_g);
						apl.xmlObject.XmlItemDictReplaceItem(xKeyAtt_g, new XmlItem()
						{
							XmlContent = xAtt_g,
							XmlContentType = XmlItem.XmlContentTypes.xAtt
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, element key and attribute name. The named attribute is
				// detached from the element. When the element has no such attribute, Attribute
				// returns null, the Remove call fails, and the caller gets ArgumentError.
				case "ELTATTREMOVE":
				case "ELTREMOVEATT":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length≠3");
					var xKeyElt_rAtt = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyElt_rAtt)) throw new DomainError("⎕XML: keySrcXElt is empty");
					var xAttName_rAtt = avRight.Pick(2).GetString();
					if (string.IsNullOrEmpty(xAttName_rAtt)) throw new DomainError("⎕XML: xAttName is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyElt_rAtt))
						throw new ValueError("⎕XML: " + xKeyElt_rAtt + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyElt_rAtt].XmlContentType !=
						XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyElt_rAtt + " is not an XElement");
					var xElt_rAtt = apl.xmlObject.XmlItemDict[xKeyElt_rAtt].XmlContent as XElement;
					if (xElt_rAtt is null) throw new DomainError("⎕XML: " + xKeyElt_rAtt + " is not an XElement");
					try
					{
						xElt_rAtt.Attribute(xAttName_rAtt).Remove();
						apl.xmlObject.XmlItemDictReplaceItem(xKeyElt_rAtt, new XmlItem()
						{
							XmlContent = xElt_rAtt,
							XmlContentType = XmlItem.XmlContentTypes.xElt
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, element name, and an optional N×3 namespace table
				// whose rows hold a namespace key, a prefix and a default flag. Rows with an empty
				// prefix declare the default namespace. Prefixed rows add xmlns:prefix attributes,
				// and a prefixed row with its flag set puts the element's own name into that
				// namespace.
				case "ELTCREATE":
				case "CREATEELT":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2 && avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length ≠ 2 or 3");
					string xElementName = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xElementName)) throw new DomainError("⎕XML: XEltName  is empty");
					List<NameSpaceInfo> nameSpaceInfo_e = new List<NameSpaceInfo>();
					NameSpaceInfo? defaultNS = null;
					XNamespace? xDefaultNS = null;
					if (avRight.Shape[0] == 3)
					{
						if (avRight.Pick(2).Rank != 2) throw new RankError("⎕XML: nameSpaceInfo");
						if (avRight.Pick(2).Shape[1] != 3) throw new LengthError("⎕XML: nameSpaceInfo: #Columns must be 3.");
						// The table is read through Pick on its ravel, so row i's columns are
						// items 3i, 3i+1 and 3i+2; for row 1 these are items 3, 4 and 5.
						for (int i = 0; i < avRight.Pick(2).Shape[0]; i++)
						{
							// Each namespace key must already hold an XNamespace, such as one made
							// by NSCREATE.
							var xKeyNs = avRight.Pick(2).Pick(3*i).GetString();
							if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyNs)) throw new DomainError($"⎕XML: {xKeyNs} does not exist.");
							if (apl.xmlObject.XmlItemDict[xKeyNs].XmlContentType != XmlItem.XmlContentTypes.xNs) throw new DomainError($"⎕XML: {xKeyNs} is not an XNamespace.");
							XNamespace? xNs = apl.xmlObject.XmlItemDict[xKeyNs].XmlContent as XNamespace;
							if (xNs == null) throw new DomainError($"⎕XML: {xKeyNs} is not an XNamespace.");
							var nsPrefix = avRight.Pick(2).Pick(1 + 3*i).GetString();
							var actionAsThisNsDefault = avRight.Pick(2).Pick(2 + 3*i).GetBool();
							// When more than one prefixed row is flagged, the last one wins.
							if (!string.IsNullOrEmpty(nsPrefix) & actionAsThisNsDefault) xDefaultNS = xNs;
							// When several rows have an empty prefix, the last one becomes the
							// default namespace.
							if (string.IsNullOrEmpty(nsPrefix))
							{
								defaultNS = new NameSpaceInfo()
								{
									nsPrefix = nsPrefix,
									xKeyNs = xKeyNs,
									xNs = xNs
								};
							}
							else
							{
								var p_nsInfo = new NameSpaceInfo()
								{
									nsPrefix = nsPrefix,
									xKeyNs = xKeyNs,
									xNs = xNs
								};
								nameSpaceInfo_e.Add(p_nsInfo);
							}
						}
					}
					// The left-argument key is checked only after the namespace table has been
					// validated, so table errors are reported first.
					if (avLeft is null) throw new ValenceError("⎕XML: keyXElt is required");
					string xEltKey = avLeft.GetString();
					try
					{
						XElement? xElt = null;
						// Without namespace rows, the element gets a plain local name with no
						// namespace.
						if (nameSpaceInfo_e.Count == 0 && defaultNS == null) xElt = new XElement(xElementName);
						else
						{
							if(defaultNS != null)
							{
								// With a default namespace, the name goes into it unless a flagged
								// prefixed row chose another, and an xmlns attribute declares the
								// default in both cases. Without a default namespace, the flagged
								// prefixed namespace is used if there is one, otherwise no
								// namespace.
								if(xDefaultNS == null) xElt = new XElement(defaultNS.xNs + xElementName,new XAttribute("xmlns",defaultNS.xNs));
								else xElt = new XElement(xDefaultNS + xElementName,new XAttribute("xmlns",defaultNS.xNs));
							}
							else xElt = new XElement((xDefaultNS ?? XNamespace.None) + xElementName);
							// Each prefixed row adds an xmlns:prefix declaration, so serialization
							// writes that prefix for names in the namespace.
							foreach (var nsInfo in nameSpaceInfo_e)
							{
								xElt.Add(new XAttribute(XNamespace.Xmlns + nsInfo.nsPrefix, nsInfo.xNs));
							}
						}
						apl.xmlObject.XmlItemDictReplaceItem(xEltKey, new XmlItem()
						{
							XmlContent = xElt,
							XmlContentType = XmlItem.XmlContentTypes.xElt
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// All these aliases run the same code, and the text produced depends on the type
				// stored under the key, not on the alias used. Right argument is action and key.
				case "GETXMLTEXT":
				case "GETDOCXMLTEXT":
				case "DOCGETXMLTEXT":
				case "DOCXMLTEXTGET":
				case "GETELTXMLTEXT":
				case "ELTGETXMLTEXT":
				case "ELTXMLTEXTGET":
				case "GETATTXMLTEXT":
				case "ATTGETXMLTEXT":
				case "ATTXMLTEXTGET":
				case "GETCDATAXMLTEXT":
				case "CDATAGETXMLTEXT":
				case "CDATAXMLTEXTGET":
				case "GETCOMXMLTEXT":
				case "COMGETXMLTEXT":
				case "COMXMLTEXTGET":
				case "GETDECLXMLTEXT":
				case "DECLGETXMLTEXT":
				case "DECLXMLTEXTGET":
				case "GETNSXMLTEXT":
				case "NSGETXMLTEXT":
				case "NSXMLTEXTGET":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					var xKeyObj = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyObj)) throw new DomainError("⎕XML: keyXObj is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyObj))
						throw new ValueError("⎕XML: " + xKeyObj + " does not exist");
					{
						try
						{
							switch (apl.xmlObject.XmlItemDict[xKeyObj].XmlContentType)
							{
								case XmlItem.XmlContentTypes.xDoc:
									// Documents and elements are serialized through the xmlObject
									// helpers. The other types use their own ToString: attributes
									// give name="value", CDATA includes its <![CDATA[ ]]> wrapper,
									// declarations and comments give their markup, and a namespace
									// gives its URI.
									var xDoc = apl.xmlObject.XmlItemDict[xKeyObj].XmlContent as XDocument;
									// An entry whose content does not match its tag yields an
									// empty string.
									if (xDoc == null) { r = new Aval(""); break; }
									r = new Aval(apl.xmlObject.XDocToString(xDoc));
									break;
								case XmlItem.XmlContentTypes.xElt:
									var xElt = apl.xmlObject.XmlItemDict[xKeyObj].XmlContent as XElement;
									if (xElt == null) { r = new Aval(""); break; }
									r = new Aval(apl.xmlObject.XEltToString(xElt));
									break;
								case XmlItem.XmlContentTypes.xAtt:
									var xAtt_txt = apl.xmlObject.XmlItemDict[xKeyObj].XmlContent as XAttribute;
									if (xAtt_txt == null) { r = new Aval(""); break; }
									r = new Aval(xAtt_txt.ToString());
									break;
								case XmlItem.XmlContentTypes.xDecl:
									var xDecl = apl.xmlObject.XmlItemDict[xKeyObj].XmlContent as XDeclaration;
									if (xDecl == null) { r = new Aval(""); break; }
									r = new Aval(xDecl.ToString());
									break;
								case XmlItem.XmlContentTypes.xComm:
									var xComm = apl.xmlObject.XmlItemDict[xKeyObj].XmlContent as XComment;
									if (xComm == null) { r = new Aval(""); break; }
									r = new Aval(xComm.ToString());
									break;
								case XmlItem.XmlContentTypes.xNs:
									var xNs = apl.xmlObject.XmlItemDict[xKeyObj].XmlContent as XNamespace;
									if (xNs == null) { r = new Aval(""); break; }
									r = new Aval(xNs.ToString());
									break;
								case XmlItem.XmlContentTypes.xCData:
									var xData = apl.xmlObject.XmlItemDict[xKeyObj].XmlContent as XCData;
									if (xData == null) { r = new Aval(""); break; }
									r = new Aval(xData.ToString());
									break;
								default:
									throw new DomainError("⎕XML: " + xKeyObj + " type not supported");
							}
						}
						catch (Exception ex)
						{
							throw new ArgumentError("⎕XML:  " + ex.Message);
						}
						break;
					}
				// Right argument is action, source element key, child name, and an optional
				// namespace URI; the left argument is the result key. Only direct children are
				// searched. The first match is stored, and if nothing matches, null is stored.
				case "GETELT":
				case "GETFIRSTELT":
				case "ELTGET":
				case "ELTGETELT":
				case "ELTGETELTBYNAME":
				case "ELTGETFIRSTELT":
				case "ELTGETFIRSTELTBYNAME":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3 && avRight.Shape[0] != 4) throw new LengthError(@"⎕XML: Right Arg: Length ≠ 3 or 4");
					var xKeySrcJustValAddedElt = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeySrcJustValAddedElt)) throw new DomainError("⎕XML: keySrcXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeySrcJustValAddedElt))
						throw new ValueError("⎕XML: " + xKeySrcJustValAddedElt + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeySrcJustValAddedElt].XmlContentType !=
						XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeySrcJustValAddedElt + " is not an XElement");
					var xSrcJustAddedElt = apl.xmlObject.XmlItemDict[xKeySrcJustValAddedElt].XmlContent as XElement;
					if (xSrcJustAddedElt == null)
						throw new DomainError(
							"⎕XML: " + xKeySrcJustValAddedElt + " is not an XElement"
						);
					var xEltTgtName_g = avRight.Pick(2).GetString();
					if (string.IsNullOrEmpty(xEltTgtName_g)) throw new DomainError("⎕XML: xEltTgtName is empty");
					if (avLeft is null) throw new DomainError("⎕XML: keyXElt is required");
					var keyXElt_g = avLeft.GetString();
					if (string.IsNullOrEmpty(keyXElt_g)) throw new DomainError("⎕XML: keyXElt is empty");
					XNamespace? xNSElement_g = XNamespace.None;
					// The string converts implicitly to an XNamespace, so the lookup uses that
					// namespace plus the local name. With only three items, the name has no
					// namespace.
					if (avRight.Shape[0] == 4) xNSElement_g = avRight.Pick(3).GetString();
					try
					{
						XElement? xFirstFoundElt_g = null;
							xFirstFoundElt_g = xSrcJustAddedElt.Element(xNSElement_g+xEltTgtName_g);
						apl.xmlObject.XmlItemDictReplaceItem(keyXElt_g, new XmlItem()
						{
							XmlContent = xFirstFoundElt_g,
							XmlContentType = XmlItem.XmlContentTypes.xElt
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, element key, name and namespace URI. It returns how
				// many elements in the subtree, the element itself included, match the name. An
				// empty name counts all of them, so an element with two children and one
				// grandchild gives 4.
				case "NDESCENDANTSANDSELF":
				case "NDESC&SELF":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 4) throw new LengthError(@"⎕XML: Right Arg: Length ≠ 4");
					var xKeyTgt = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyTgt)) throw new DomainError("⎕XML: keyTgtXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyTgt))
						throw new ValueError("⎕XML: " + xKeyTgt + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyTgt].XmlContentType !=
						XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyTgt + " is not an XElement");
					var xElt_ndas = apl.xmlObject.XmlItemDict[xKeyTgt].XmlContent as XElement;
					if (xElt_ndas == null)
						throw new DomainError(
							"⎕XML: " + xKeyTgt + " is not an XElement"
						);
					var nameDescn_ndas = avRight.Pick(2).GetString();
					// The namespace item is always read but is only used when a name is given.
					XNamespace xNameSpace_ndas = avRight.Pick(3).GetString();
					try
					{
						var descendantCount = 0;
						IEnumerable<XElement>? elements_ndas;
						// With a name, both the local name and the namespace must match, and an
						// empty namespace item means no namespace.
						if (string.IsNullOrEmpty(nameDescn_ndas))
							elements_ndas = xElt_ndas.DescendantsAndSelf();
						else
							elements_ndas = xElt_ndas.DescendantsAndSelf(
								xNameSpace_ndas + nameDescn_ndas);
						if (elements_ndas != null) descendantCount = elements_ndas.Count();
						r = new Aval(descendantCount);
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, element key, name, namespace URI and index; the left
				// argument is the result key. Matches are counted in document order, with the
				// element itself first when it matches. So index 0 with an empty name stores the
				// element itself.
				case "DESCENDANTANDSELF":
				case "DESCN&SELF":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 5) throw new LengthError(@"⎕XML: Right Arg: Length ≠ 5");
					var xKeyTgtJustAddedElt = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyTgtJustAddedElt)) throw new DomainError("⎕XML: keyTgtXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyTgtJustAddedElt))
						throw new ValueError("⎕XML: " + xKeyTgtJustAddedElt + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyTgtJustAddedElt].XmlContentType !=
						XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyTgtJustAddedElt + " is not an XElement");
					var xTgtElt_dan = apl.xmlObject.XmlItemDict[xKeyTgtJustAddedElt].XmlContent as XElement;
					if (xTgtElt_dan == null)
						throw new DomainError(
							"⎕XML: " + xKeyTgtJustAddedElt + " is not an XElement"
						);
					var nameDesc_dan = avRight.Pick(2).GetString();
					XNamespace xNSdescn_dan = avRight.Pick(3).GetString();
					// The index is zero-based and is not adjusted by ⎕IO, unlike the BYINDEX
					// actions.
					var descNum_dan = avRight.Pick(4).GetInt();
					if (descNum_dan < 0)
						throw new DomainError(
							$"⎕XML: Descendant# {descNum_dan} < 0");
					if (avLeft is null) throw new DomainError("⎕XML: keyXElt is required");
					var xKeyDescn_dan = avLeft.GetString();
					try
					{
						int descCnt_dan = 0;
						IEnumerable<XElement>? elements_dan;
						if (string.IsNullOrEmpty(nameDesc_dan))
							elements_dan = xTgtElt_dan.DescendantsAndSelf();
						else
							elements_dan = xTgtElt_dan.DescendantsAndSelf(
								xNSdescn_dan + nameDesc_dan);
						if (elements_dan != null) descCnt_dan = elements_dan.Count();
						// These DomainErrors are raised inside the try and so reach the caller as
						// ArgumentError. With 3 matches, valid indices are 0 to 2.
						if (descCnt_dan == 0)
							throw new DomainError(
								$"⎕XML: No such Descendant# {descNum_dan}");
						if (descNum_dan > descCnt_dan - 1)
							throw new DomainError(
								$"⎕XML: Descendant# {descNum_dan} must be in range [0, {descCnt_dan - 1}]");
						// ToList walks the sequence again, and it yields the same elements that
						// were counted because nothing changes in between.
						XElement? xFndDesc_dan = elements_dan.ToList()[descNum_dan];
						apl.xmlObject.XmlItemDictReplaceItem(xKeyDescn_dan, new XmlItem()
						{
							XmlContent = xFndDesc_dan,
							XmlContentType = XmlItem.XmlContentTypes.xElt
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Works like NDESC&SELF but counts descendants only, leaving out the element
				// itself, so the two-children-one-grandchild example gives 3.
				case "NDESCENDANTS":
				case "NDESCS":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 4) throw new LengthError(@"⎕XML: Right Arg: Length ≠ 4");
					var xKeyTgt_nds = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyTgt_nds)) throw new DomainError("⎕XML: keyTgtXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyTgt_nds))
						throw new ValueError("⎕XML: " + xKeyTgt_nds + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyTgt_nds].XmlContentType !=
						XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyTgt_nds + " is not an XElement");
					var xElt_nds = apl.xmlObject.XmlItemDict[xKeyTgt_nds].XmlContent as XElement;
					if (xElt_nds == null)
						throw new DomainError(
							"⎕XML: " + xKeyTgt_nds + " is not an XElement"
						);
					var nameDescn_nds = avRight.Pick(2).GetString();
					XNamespace xNs_nds = avRight.Pick(3).GetString();
					try
					{
						int descnCount_nds = 0;
						IEnumerable<XElement>? elements_nds;
						if (string.IsNullOrEmpty(nameDescn_nds))
							elements_nds = xElt_nds.Descendants();
						else
							elements_nds = xElt_nds.Descendants(
								xNs_nds + nameDescn_nds);
						if (elements_nds != null) descnCount_nds = elements_nds.Count();
						r = new Aval(descnCount_nds);
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Works like DESCN&SELF but the element itself is never a candidate, so index 0 is
				// its first matching descendant in document order.
				case "DESCENDANT":
				case "DESCN":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 5) throw new LengthError(@"⎕XML: Right Arg: Length ≠ 5");
					var xKeyTgtJustAddedElt_d = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyTgtJustAddedElt_d)) throw new DomainError("⎕XML: keyTgtXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyTgtJustAddedElt_d))
						throw new ValueError("⎕XML: " + xKeyTgtJustAddedElt_d + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyTgtJustAddedElt_d].XmlContentType !=
						XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyTgtJustAddedElt_d + " is not an XElement");
					var xTgtElt_d = apl.xmlObject.XmlItemDict[xKeyTgtJustAddedElt_d].XmlContent as XElement;
					if (xTgtElt_d == null)
						throw new DomainError(
							"⎕XML: " + xKeyTgtJustAddedElt_d + " is not an XElement"
						);
					var nameDesc_d = avRight.Pick(2).GetString();
					XNamespace xNSdescn_d = avRight.Pick(3).GetString();
					var descNum_d = avRight.Pick(4).GetInt();
					if (descNum_d < 0)
						throw new DomainError(
							$"⎕XML: Descendant# {descNum_d} < 0");
					if (avLeft is null) throw new DomainError("⎕XML: keyXElt is required");
					var xKeyDescn_d = avLeft.GetString();
					try
					{
						int descCnt_d = 0;
						IEnumerable<XElement>? elements_d;
						if (string.IsNullOrEmpty(nameDesc_d))
							elements_d = xTgtElt_d.Descendants();
						else
							elements_d = xTgtElt_d.Descendants(xNSdescn_d + nameDesc_d);
						if (elements_d != null) descCnt_d = elements_d.Count();
						if (descCnt_d == 0)
							throw new DomainError(
								$"⎕XML: No such Descendant# {descNum_d}");
						if (descNum_d > descCnt_d - 1)
							throw new DomainError(
								$"⎕XML: Descendant# {descNum_d} must be in range [0, {descCnt_d - 1}]");
						XElement? xFndDesc_d = elements_d.ToList()[descNum_d];
						apl.xmlObject.XmlItemDictReplaceItem(xKeyDescn_d, new XmlItem()
						{
							XmlContent = xFndDesc_d,
							XmlContentType = XmlItem.XmlContentTypes.xElt
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, element key and attribute index; the left argument is
				// the result key. The index follows ⎕IO: with ⎕IO 1, index 1 becomes 0 and picks
				// the first attribute. An index past the last attribute, or an element with none,
				// stores null.
				case "ELTGETATTBYINDEX":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length≠3");
					var xKeyJustValAddedElt_attByIndex = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyJustValAddedElt_attByIndex)) throw new DomainError("⎕XML: keySrcXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyJustValAddedElt_attByIndex))
						throw new ValueError("⎕XML: " + xKeyJustValAddedElt_attByIndex + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyJustValAddedElt_attByIndex].XmlContentType !=
						XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyJustValAddedElt_attByIndex + " is not an XElement");
					var xSrcJustAddedElt_attByIndex = apl.xmlObject.XmlItemDict[xKeyJustValAddedElt_attByIndex].XmlContent as XElement;
					if (xSrcJustAddedElt_attByIndex == null)
						throw new DomainError(
							"⎕XML: " + xKeyJustValAddedElt_attByIndex + " is not an XElement"
						);
					var indexAtt_attByIndex = avRight.Pick(2).GetInt();
					// The error message shows the index as the caller gave it, by adding ⎕IO back.
					indexAtt_attByIndex = indexAtt_attByIndex - apl.QuadIO;
					if (indexAtt_attByIndex < 0)
						throw new DomainError(
							$"⎕XML: {indexAtt_attByIndex + apl.QuadIO}");
					if (avLeft is null) throw new DomainError("⎕XML: keyXAtt is required");
					var xKeyAtt_attByIndex = avLeft.GetString();
					if (string.IsNullOrEmpty(xKeyAtt_attByIndex)) throw new DomainError("⎕XML: keyXAtt is empty");
					try
					{
						XAttribute? xElt_attByIndex = null;
						if (xSrcJustAddedElt_attByIndex.HasAttributes)
						{
							var xGetAtts_attByIndex = xSrcJustAddedElt_attByIndex.Attributes();
							// ElementAtOrDefault gives null rather than throwing for an index past
							// the end.
							xElt_attByIndex = xGetAtts_attByIndex.ElementAtOrDefault(indexAtt_attByIndex);
						}
						apl.xmlObject.XmlItemDictReplaceItem(xKeyAtt_attByIndex, new XmlItem()
						{
							XmlContent = xElt_attByIndex,
							XmlContentType = XmlItem.XmlContentTypes.xAtt
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Uses the same scheme as ELTGETATTBYINDEX but for direct child elements. The
				// ⎕IO-adjusted index picks among Elements() in document order, and an index past
				// the end stores null.
				case "ELTGETBYINDEX":
				case "ELTGETELTBYINDEX":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length≠3");
					var xKeyJustValAddedElt_byIndex = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyJustValAddedElt_byIndex)) throw new DomainError("⎕XML: keySrcXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyJustValAddedElt_byIndex))
						throw new ValueError("⎕XML: " + xKeyJustValAddedElt_byIndex + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyJustValAddedElt_byIndex].XmlContentType !=
						XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyJustValAddedElt_byIndex + " is not an XElement");
					var xSrcJustAddedElt_byIndex = apl.xmlObject.XmlItemDict[xKeyJustValAddedElt_byIndex].XmlContent as XElement;
					if (xSrcJustAddedElt_byIndex == null)
						throw new DomainError(
							"⎕XML: " + xKeyJustValAddedElt_byIndex + " is not an XElement"
						);
					var indexElt_byIndex = avRight.Pick(2).GetInt();
					indexElt_byIndex = indexElt_byIndex - apl.QuadIO;
					if (indexElt_byIndex < 0)
						throw new DomainError(
							$"⎕XML: {indexElt_byIndex + apl.QuadIO}");
					if (avLeft is null) throw new DomainError("⎕XML: keyXElt is required");
					var xKeyElt_byIndex = avLeft.GetString();
					if (string.IsNullOrEmpty(xKeyElt_byIndex)) throw new DomainError("⎕XML: keyXElt is empty");
					try
					{
						XElement? xElt_byIndex = null;
						if (xSrcJustAddedElt_byIndex.HasElements)
						{
							var xGetElts_byIndex = xSrcJustAddedElt_byIndex.Elements();
							xElt_byIndex = xGetElts_byIndex.ElementAtOrDefault(indexElt_byIndex);
						}
						apl.xmlObject.XmlItemDictReplaceItem(xKeyElt_byIndex, new XmlItem()
						{
							XmlContent = xElt_byIndex,
							XmlContentType = XmlItem.XmlContentTypes.xElt
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, element key and an optional guess flag (default 1).
				// Works like ATTGETVAL but on the element's Value, which joins the text of all
				// descendant text nodes. So an element with child elements yields their
				// concatenated text.
				case "GETELTVAL":
				case "GETELTVALUE":
				case "ELTGETVALUE":
				case "ELTGETVAL":
				case "ELTVALUEGET":
				case "ELTVALGET":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2 && avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length not 2 or 3");
					var xKeyXElt_gev = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyXElt_gev)) throw new DomainError("⎕XML: keyXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyXElt_gev))
						throw new ValueError("⎕XML: " + xKeyXElt_gev + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyXElt_gev].XmlContentType != XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyXElt_gev + " is not an XElement");
					var xelt_gev = apl.xmlObject.XmlItemDict[xKeyXElt_gev].XmlContent as XElement;
					if (xelt_gev is null) throw new DomainError("⎕XML: " + xKeyXElt_gev + " is not an XElement");
					var guessType_gev = true;
					if (avRight.Shape[0] == 3) guessType_gev = avRight.PickBool(2);
					try
					{
						var res_gev = new Aval(DT.Zc, new int[] { 2 });
						res_gev.UnPick(0, new Aval(xelt_gev.Name.ToString()));
						// Guessing uses the same order as for attributes: int, double, bool,
						// DateTime, then the raw string. Each branch breaks out of the action
						// switch.
						if (guessType_gev)
						{
							if (int.TryParse(xelt_gev.Value, out int int32Val_ellGetVal))
							{
								res_gev.UnPick(1, new Aval(int32Val_ellGetVal));
								res_gev.IpDemote();
								r = res_gev;
								break;
							}
							else if (double.TryParse(xelt_gev.Value, out double float64Val_eltGetVal))
							{
								res_gev.UnPick(1, new Aval(float64Val_eltGetVal));
								res_gev.IpDemote();
								r = res_gev;
								break;
							}
							else if (bool.TryParse(xelt_gev.Value, out bool boolVal_eltGetVal))
							{
								res_gev.UnPick(1, new Aval(boolVal_eltGetVal));
								res_gev.IpDemote();
								r = res_gev;
								break;
							}
							else if (DateTime.TryParse(xelt_gev.Value, null, System.Globalization.DateTimeStyles.RoundtripKind, out DateTime dateTimeVal_eltGetVal))
							{
								var dt = new Aval(new int[7]);
								dt.UnPickInt(0, dateTimeVal_eltGetVal.Year);
								dt.UnPickInt(1, dateTimeVal_eltGetVal.Month);
								dt.UnPickInt(2, dateTimeVal_eltGetVal.Day);
								dt.UnPickInt(3, dateTimeVal_eltGetVal.Hour);
								dt.UnPickInt(4, dateTimeVal_eltGetVal.Minute);
								dt.UnPickInt(5, dateTimeVal_eltGetVal.Second);
								dt.UnPickInt(6, dateTimeVal_eltGetVal.Millisecond);
								res_gev.UnPick(1, dt);
								res_gev.IpDemote();
								r = res_gev;
								break;
							}
							else
							{
								res_gev.UnPick(1, new Aval(xelt_gev.Value));
								res_gev.IpDemote();
								r = res_gev;
								break;
							}
						}
						else
						{
							res_gev.UnPick(1, new Aval(xelt_gev.Value));
							res_gev.IpDemote();
							r = res_gev;
						}
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action and element key. Returns the number of attributes, or 0
				// when there are none.
				case "ELTNATTS":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					var xKeyXElt_nats = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyXElt_nats)) throw new DomainError("⎕XML: keyXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyXElt_nats))
						throw new ValueError("⎕XML: " + xKeyXElt_nats + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyXElt_nats].XmlContentType != XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyXElt_nats + " is not an XElement");
					var xelt_nats = apl.xmlObject.XmlItemDict[xKeyXElt_nats].XmlContent as XElement;
					if (xelt_nats is null) throw new DomainError("⎕XML: " + xKeyXElt_nats + " is not an XElement");
					try
					{
						var countAtts = 0;
						// Namespace declarations such as xmlns:p are counted as attributes too.
						if (xelt_nats.HasAttributes) countAtts = xelt_nats.Attributes().Count();
						r = new Aval(countAtts);
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Returns HasAttributes as a boolean, so an element carrying only an xmlns
				// declaration reports true.
				case "ELTHASATTS":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					var xKeyXElt_hats = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyXElt_hats)) throw new DomainError("⎕XML: keyXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyXElt_hats))
						throw new ValueError("⎕XML: " + xKeyXElt_hats + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyXElt_hats].XmlContentType != XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyXElt_hats + " is not an XElement");
					var xelt_hats = apl.xmlObject.XmlItemDict[xKeyXElt_hats].XmlContent as XElement;
					if (xelt_hats is null) throw new DomainError("⎕XML: " + xKeyXElt_hats + " is not an XElement");
					try
					{
						r = new Aval(xelt_hats.HasAttributes);
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Counts direct child elements only; text, comments and deeper descendants are not
				// counted.
				case "ELTNELTS":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					var xKeyXElt = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyXElt)) throw new DomainError("⎕XML: keyXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyXElt))
						throw new ValueError("⎕XML: " + xKeyXElt + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyXElt].XmlContentType != XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyXElt + " is not an XElement");
					var xelt = apl.xmlObject.XmlItemDict[xKeyXElt].XmlContent as XElement;
					if (xelt is null) throw new DomainError("⎕XML: " + xKeyXElt + " is not an XElement");
					try
					{
						var countElts = 0;
						if (xelt.HasElements) countElts = xelt.Elements().Count();
						r = new Aval(countElts);
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Reports whether the element has at least one child element; text content alone
				// gives false.
				case "ELTHASELTS":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					var xKeyXElt_hes = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyXElt_hes)) throw new DomainError("⎕XML: keyXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyXElt_hes))
						throw new ValueError("⎕XML: " + xKeyXElt_hes + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyXElt_hes].XmlContentType !=
						XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyXElt_hes + " is not an XElement");
					var xelt_hes = apl.xmlObject.XmlItemDict[xKeyXElt_hes].XmlContent as XElement;
					if (xelt_hes == null) throw new DomainError("⎕XML: " + xKeyXElt_hes + " is not an XElement");
					try
					{
						r = new Aval(xelt_hes.HasElements);
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// IsEmpty is true only for an element with no content at all, which serializes as
				// <name/>. An element holding an empty string is not empty, and attributes do not
				// count.
				case "ELTISEMPTY":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					var xKeyXElt_ie = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyXElt_ie)) throw new DomainError("⎕XML: keyXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyXElt_ie))
						throw new ValueError("⎕XML: " + xKeyXElt_ie + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyXElt_ie].XmlContentType !=
						XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyXElt_ie + " is not an XElement");
					var xelt_ie = apl.xmlObject.XmlItemDict[xKeyXElt_ie].XmlContent as XElement;
					if (xelt_ie == null) throw new DomainError("⎕XML: " + xKeyXElt_ie + " is not an XElement");
					try
					{
						r = new Aval(xelt_ie.IsEmpty);
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Works like DOCLOAD but loads the file's root as a stand-alone XElement, so no
				// document or declaration is kept.
				case "ELTLOAD":
				case "LOADELT":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length≠3");
					var xmlEltFilePath = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xmlEltFilePath)) throw new DomainError("⎕XML: xmlElementFilePath is empty");
					var preserveWhitespace_l = avRight.PickBool(2);
					if (avLeft is null) throw new DomainError("⎕XML: keyXElt is required");
					var keyXElt_l = avLeft.GetString();
					if (string.IsNullOrEmpty(keyXElt_l)) throw new DomainError("⎕XML: keyXElt is empty");
					try
					{
						LoadOptions loadEltsOptions = LoadOptions.None;
						if (preserveWhitespace_l) loadEltsOptions = LoadOptions.PreserveWhitespace;
						XElement xElement_load = XElement.Load(xmlEltFilePath, loadEltsOptions);
						apl.xmlObject.XmlItemDictReplaceItem(keyXElt_l, new XmlItem()
						{
							XmlContent = xElement_load,
							XmlContentType = XmlItem.XmlContentTypes.xElt
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Parses XML text into a stand-alone XElement, and the text must contain exactly
				// one root element.
				case "ELTPARSE":
				case "PARSEELT":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length≠3");
					var xmlTextElt = avRight.Pick(1).GetString();
					if(string.IsNullOrEmpty(xmlTextElt)) throw new DomainError("⎕XML: xmlText is empty");
					var preserveWhitespace_p = avRight.PickBool(2);
					if(avLeft is null) throw new DomainError("⎕XML: keyXElt is required");
					var keyXElt_p = avLeft.GetString();
					if(string.IsNullOrEmpty(keyXElt_p)) throw new DomainError("⎕XML: keyXElt is empty");
					try
					{
						LoadOptions parseOptions_p = LoadOptions.None;
						if (preserveWhitespace_p) parseOptions_p = LoadOptions.PreserveWhitespace;
						XElement xElement_parse = XElement.Parse(xmlTextElt, parseOptions_p);
						apl.xmlObject.XmlItemDictReplaceItem(keyXElt_p, new XmlItem()
						{
							XmlContent = xElement_parse,
							XmlContentType = XmlItem.XmlContentTypes.xElt
						});
					}
					catch(Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);	
					}
					break;
				// Right argument is action, element key, child name, namespace URI, and an
				// optional zero-based index (default 0). Removes the matching descendant at that
				// index in document order. When the index is past the last match, or nothing
				// matches, nothing is removed and the result is null.
				case "ELTREMOVE":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 4 && avRight.Shape[0] != 5) throw new LengthError(@"⎕XML: Right Arg: Length≠ 4 or 5");
					var xKeyTgtElt_r = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyTgtElt_r)) throw new DomainError("⎕XML: keyTgtXElt  is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyTgtElt_r))
						throw new ValueError("⎕XML: " + xKeyTgtElt_r + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyTgtElt_r].XmlContentType != XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyTgtElt_r + " is not an XElement");
					var xElt_r = apl.xmlObject.XmlItemDict[xKeyTgtElt_r].XmlContent as XElement;
					if (xElt_r == null) throw new DomainError("⎕XML: " + xKeyTgtElt_r + " is not an XElement");
					var xEltName_rem = avRight.Pick(2).GetString();
					if (string.IsNullOrEmpty(xEltName_rem)) throw new DomainError("⎕XML: childEltName is empty");
					XNamespace xNaamSpace = avRight.Pick(3).GetString();
					var eltIndex_r = 0;
					// The index is read only when there are exactly 5 items. With 4 items it stays
					// 0.
					if (avRight.Shape[0] == 5)
					{
						eltIndex_r = avRight.Pick(4).GetInt();
						if (eltIndex_r < 0) throw new DomainError($"⎕XML: eltIndex {eltIndex_r} invalid");
					}
					try
					{
						var count = 0;
						// Descendants searches the whole subtree, not only direct children. The
						// sequence is lazy, so Count and ElementAt each walk it again.
						var elements = xElt_r.Descendants(xNaamSpace + xEltName_rem);
						if (elements == null)
						{
							r = null;
							break;
						}
						count = elements.Count();
						// With 2 matches, index 0 or 1 removes one; index 2 returns null with
						// nothing removed.
						if (eltIndex_r > count - 1)
						{
							r = null;
							break;
						}
						// The removed element stays in any dictionary entry that refers to it, now
						// without a parent.
						elements.ElementAt(eltIndex_r).Remove();
						apl.xmlObject.XmlItemDictReplaceItem(xKeyTgtElt_r, new XmlItem()
						{
							XmlContent = xElt_r,
							XmlContentType = XmlItem.XmlContentTypes.xElt
						});
						r = null;
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// RemoveAll clears both the element's attributes and all its child nodes, leaving
				// only its name.
				case "ELTREMOVEALL":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					var xKeyXElt_rall = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyXElt_rall)) throw new DomainError("⎕XML: keyXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyXElt_rall))
						throw new ValueError("⎕XML: " + xKeyXElt_rall + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyXElt_rall].XmlContentType != XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyXElt_rall + " is not an XElement");
					var xelt_rall = apl.xmlObject.XmlItemDict[xKeyXElt_rall].XmlContent as XElement;
					if (xelt_rall == null) throw new DomainError("⎕XML: " + xKeyXElt_rall + " is not an XElement");
					try
					{
						xelt_rall.RemoveAll();
						apl.xmlObject.XmlItemDictReplaceItem(xKeyXElt_rall, new XmlItem()
						{
							XmlContent = xelt_rall,
							XmlContentType = XmlItem.XmlContentTypes.xElt
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Drops every attribute, namespace declarations included, and keeps the child
				// nodes.
				case "ELTREMOVEATTS":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					var xKeyTgtElt_ratts = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyTgtElt_ratts)) throw new DomainError("⎕XML: keyXElt is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyTgtElt_ratts))
						throw new ValueError("⎕XML: " + xKeyTgtElt_ratts + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyTgtElt_ratts].XmlContentType != XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyTgtElt_ratts + " is not an XElement");
					try
					{
						var xElt_ratts = apl.xmlObject.XmlItemDict[xKeyTgtElt_ratts].XmlContent as XElement;
						xElt_ratts.RemoveAttributes();
						apl.xmlObject.XmlItemDictReplaceItem(xKeyTgtElt_ratts, new XmlItem()
						{
							XmlContent = xElt_ratts,
							XmlContentType = XmlItem.XmlContentTypes.xElt
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Takes the same operands and options as DOCSAVE but saves an element, which
				// becomes the root of the written file.
				case "ELTSAVE":
				case "SAVEELT":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 5) throw new LengthError(@"⎕XML: Right Arg: Length≠5");
					var xKeyXElt_s = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyXElt_s)) throw new DomainError("⎕XML: keyXElt is empty");
					var xmlFilePath_s = avRight.Pick(2).GetString();
					var disableFormatting_s = avRight.PickBool(3);
					var omitDuplicateNamespaces_s = avRight.PickBool(4);
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyXElt_s))
						throw new ValueError("⎕XML: " + xKeyXElt_s + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyXElt_s].XmlContentType != XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyXElt_s + " is not an XElement");
					try
					{
						var xElt = apl.xmlObject.XmlItemDict[xKeyXElt_s].XmlContent as XElement;
						SaveOptions xmlSaveOptions = SaveOptions.None;
						if (disableFormatting_s) xmlSaveOptions = SaveOptions.DisableFormatting;
						if (omitDuplicateNamespaces_s)
							xmlSaveOptions = xmlSaveOptions | SaveOptions.OmitDuplicateNamespaces;
						xElt.Save(xmlFilePath_s, xmlSaveOptions);
						r = null;
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, element key, attribute name and optional value.
				// Without a value, SetAttributeValue receives null and removes the attribute; with
				// a value, it sets the attribute or adds it.
				case "SETELTATTVAL":
				case "ELTSETATTVAL":
				case "ELTATTVALSET":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3 && avRight.Shape[0] != 4) throw new LengthError(@"⎕XML: Right Arg: Length≠ 3 or 4");
					var xKeyTgtElt_satts = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyTgtElt_satts)) throw new DomainError("⎕XML: keyTgtXElt  is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyTgtElt_satts))
						throw new ValueError("⎕XML: " + xKeyTgtElt_satts + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyTgtElt_satts].XmlContentType != XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyTgtElt_satts + " is not an XElement");
					var xElt_satts = apl.xmlObject.XmlItemDict[xKeyTgtElt_satts].XmlContent as XElement;
					if (xElt_satts == null) throw new DomainError("⎕XML: " + xKeyTgtElt_satts + " is not an XElement");
					var xAttName_satts = avRight.Pick(2).GetString();
					if (string.IsNullOrEmpty(xAttName_satts)) throw new DomainError("⎕XML: attName is empty");
					object? xAttValue = null;
					if (avRight.Shape[0] == 4)
					{
						// Values are converted by APL type. A 7-item integer vector becomes UTC
						// text of the form yyyy-MM-ddTHH:mm:ss.fffZ, so a millisecond item of 7
						// ends the text in .007Z.
						switch (avRight.Pick(3).Type)
						{
							case DT.Char:
							case DT.Zc:
							case DT.Ucs:
								xAttValue = avRight.Pick(3).GetString();
								break;
							case DT.Double:
								switch (avRight.Pick(3).Rank)
								{
									case 0:
										xAttValue = avRight.PickDouble(3);
										break;
									default:
										throw new RankError("");
								}
								break;
							case DT.Int:
								switch (avRight.Pick(3).Rank)
								{
									case 0:
										xAttValue = avRight.PickInt(3);
										break;
									case 1:
										{
											if(avRight.Pick(3).Shape[0] != 7) throw new LengthError("");
											var dt = new DateTime(avRight.Pick(3).PickInt(0), avRight.Pick(3).PickInt(1), avRight.Pick(3).PickInt(2), avRight.Pick(3).PickInt(3), avRight.Pick(3).PickInt(4), avRight.Pick(3).PickInt(5), avRight.Pick(3).PickInt(6), DateTimeKind.Utc);
											// The explicit format fixes the text form, whereas
											// ATTCREATE passes the DateTime itself and lets
											// XAttribute format it.
											xAttValue = dt.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
											break;
										}
									default:
										throw new RankError("");
								}
								break;
							case DT.Bool:
								xAttValue = avRight.Pick(3).GetBool();
								break;
							default: throw new DomainError("⎕XML: attVal data type not supported");
						}
					}
					try
					{
						xElt_satts.SetAttributeValue(xAttName_satts, xAttValue);
						apl.xmlObject.XmlItemDictReplaceItem(xKeyTgtElt_satts, new XmlItem()
						{ XmlContent = xElt_satts, XmlContentType = XmlItem.XmlContentTypes.xElt });
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, element key, child element name and optional value.
				// SetElementValue acts on the first child with that name. Null removes that child;
				// otherwise the child's value is set, or a new child is appended when none exists.
				case "ELTSETELTVAL":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3 && avRight.Shape[0] != 4) throw new LengthError(@"⎕XML: Right Arg: Length≠ 3 or 4");
					var xKeyTgtElt_sets = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyTgtElt_sets)) throw new DomainError("⎕XML: keyTgtXElt  is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyTgtElt_sets))
						throw new ValueError("⎕XML: " + xKeyTgtElt_sets + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyTgtElt_sets].XmlContentType != XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyTgtElt_sets + " is not an XElement");
					var xElt_sets = apl.xmlObject.XmlItemDict[xKeyTgtElt_sets].XmlContent as XElement;
					if (xElt_sets == null) throw new DomainError("⎕XML: " + xKeyTgtElt_sets + " is not an XElement");
					var xEltName_sets = avRight.Pick(2).GetString();
					if (string.IsNullOrEmpty(xEltName_sets)) throw new DomainError("⎕XML: childEltName is empty");
					object? xChildEltVal_sets = null;
					if (avRight.Shape[0] == 4)
					{
						switch (avRight.Pick(3).Type)
						{
							case DT.Char:
							case DT.Zc:
							case DT.Ucs:
								xChildEltVal_sets = avRight.Pick(3).GetString();
								break;
							case DT.Double:
								switch (avRight.Pick(3).Rank)
								{
									case 0:
										xChildEltVal_sets = avRight.PickDouble(3);
										break;
									default:
										throw new RankError("");
								}
								break;
							case DT.Int:
								switch (avRight.Pick(3).Rank)
								{
									case 0:
										xChildEltVal_sets = avRight.PickInt(3);
										break;
									case 1:
										{
											if(avRight.Pick(3).Shape[0] != 7) throw new LengthError("");
											var dt = new DateTime(avRight.Pick(3).PickInt(0), avRight.Pick(3).PickInt(1), avRight.Pick(3).PickInt(2), avRight.Pick(3).PickInt(3), avRight.Pick(3).PickInt(4), avRight.Pick(3).PickInt(5), avRight.Pick(3).PickInt(6), DateTimeKind.Utc);
											xChildEltVal_sets = dt.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
											break;
										}
									default:
										throw new RankError("");
								}
								break;
							case DT.Bool:
								xChildEltVal_sets = avRight.Pick(3).GetBool();
								break;
							default: throw new DomainError("⎕XML: childEltVal data type not supported");
						}
					}
					try
					{
						xElt_sets.SetElementValue(xEltName_sets, xChildEltVal_sets);
						apl.xmlObject.XmlItemDictReplaceItem(xKeyTgtElt_sets, new XmlItem()
						{
							XmlContent = xElt_sets,
							XmlContentType = XmlItem.XmlContentTypes.xElt
						});
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
						break;
				// Right argument is action, element key and value; here the value is required, and
				// its text replaces all of the element's content. The value is converted before
				// the key is looked up, so a bad value type is reported even for an unknown key.
				case "SETELTVAL":
				case "ELTSETVAL":
				case "ELTVALSET":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length≠3");
					var xKeyTgtElt_sv = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyTgtElt_sv)) throw new DomainError("⎕XML: keyXElt is empty");
					object? eltVal = null;
					switch (avRight.Pick(2).Type)
					{
						case DT.Char:
						case DT.Zc:
						case DT.Ucs:
							eltVal = avRight.Pick(2).GetString();
							break;
						case DT.Double:
							switch (avRight.Pick(2).Rank)
							{
								case 0:
									eltVal = avRight.PickDouble(2);
									break;
								default:
									throw new RankError("");
							}
							break;
						case DT.Int:
							switch (avRight.Pick(2).Rank)
							{
								case 0:
									eltVal = avRight.PickInt(2);
									break;
								case 1:
									{
										if(avRight.Pick(2).Shape[0] != 7) throw new LengthError("");
								var dt = new DateTime(avRight.Pick(2).PickInt(0), avRight.Pick(2).PickInt(1), avRight.Pick(2).PickInt(2), avRight.Pick(2).PickInt(3), avRight.Pick(2).PickInt(4), avRight.Pick(2).PickInt(5), avRight.Pick(2).PickInt(6), DateTimeKind.Utc);
								eltVal = dt.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
										break;
									}
								default:
									throw new RankError("");
							}
							break;
						case DT.Bool:
							eltVal = avRight.Pick(2).GetBool();
							break;
						default: throw new DomainError("⎕XML: eltVal data type not supported");
					}
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyTgtElt_sv))
						throw new ValueError("⎕XML: " + xKeyTgtElt_sv + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyTgtElt_sv].XmlContentType != XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyTgtElt_sv + " is not an XElement");
					var xElt_sv = apl.xmlObject.XmlItemDict[xKeyTgtElt_sv].XmlContent as XElement;
					if (xElt_sv == null) throw new DomainError("⎕XML: " + xKeyTgtElt_sv + " is not an XElement");
					try
					{
						// SetValue turns the int, double, bool or string into text, and a date
						// vector has already been formatted as ISO text above.
						xElt_sv.SetValue(eltVal);
						apl.xmlObject.XmlItemDictReplaceItem(xKeyTgtElt_sv, new XmlItem()
						{ XmlContent = xElt_sv, XmlContentType = XmlItem.XmlContentTypes.xElt });
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action and namespace URI text. The resulting XNamespace is
				// stored under the left-argument key, ready for ELTCREATE's namespace table.
				case "NSCREATE":
				case "CREATENS":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					var nsText = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(nsText)) throw new DomainError("⎕XML: nsText is empty");
					if (avLeft is null) throw new DomainError("⎕XML: keyXNs is required");
					var keyXNs = avLeft.GetString();
					if (string.IsNullOrEmpty(keyXNs)) throw new DomainError("⎕XML: keyXNs is empty");
					try
					{
						// The string converts implicitly to an XNamespace. XNamespace instances
						// are atomized, so keys made from the same URI refer to the same object.
						XNamespace ns = nsText;
						apl.xmlObject.XmlItemDictReplaceItem(keyXNs, new XmlItem() { XmlContent = ns, XmlContentType = XmlItem.XmlContentTypes.xNs });
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action, source element key and XPath expression; the left
				// argument is the result key. The first element selected, with the source element
				// as context, is stored, and the action returns null.
				case "XPATHSELECTELT":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 3) throw new LengthError(@"⎕XML: Right Arg: Length not 3");
					var xKeyJustAddedElt_txp = avRight.Pick(1).GetString();
					if (string.IsNullOrEmpty(xKeyJustAddedElt_txp)) throw new DomainError("⎕XML: keySrcXElt  is empty");
					if (!apl.xmlObject.XmlItemDict.ContainsKey(xKeyJustAddedElt_txp))
						throw new ValueError("⎕XML: " + xKeyJustAddedElt_txp + " does not exist");
					if (apl.xmlObject.XmlItemDict[xKeyJustAddedElt_txp].XmlContentType !=
						XmlItem.XmlContentTypes.xElt)
						throw new DomainError("⎕XML: " + xKeyJustAddedElt_txp + " is not an XElement");
					var xSrcJustAddedElt_txp = apl.xmlObject.XmlItemDict[xKeyJustAddedElt_txp].XmlContent as XElement;
					if (xSrcJustAddedElt_txp is null) throw new DomainError("⎕XML: " + xKeyJustAddedElt_txp + " is not an XElement");
					var xPath = avRight.Pick(2).GetString();
					if (string.IsNullOrEmpty(xPath)) throw new DomainError("⎕XML: xPathText is empty");
					if (avLeft is null) throw new DomainError("⎕XML: keyXObj is required");
					var xAlsoElt_txp = avLeft.GetString();
					if (string.IsNullOrEmpty(xAlsoElt_txp)) throw new DomainError("⎕XML: keyXElt is empty");
					XElement? xPathElt;
					try
					{
						// XPathSelectElement evaluates the expression relative to the source
						// element and returns the first element selected, or null.
						xPathElt = System.Xml.XPath.Extensions.XPathSelectElement(xSrcJustAddedElt_txp, xPath);
					}
					catch (Exception ex)
					{
						// XPath syntax errors and similar failures are reported as DomainError
						// here, instead of the ArgumentError used by most other actions.
						throw new DomainError("⎕XML: " + ex.Message);
					}
					// An expression that selects nothing raises DomainError, rather than storing
					// null as GETELT does.
					if (xPathElt == null) throw new DomainError("⎕XML: XPath returned null result");
					var nodeType = xPathElt.NodeType;
					switch (nodeType)
					{
						case XmlNodeType.Element:
							apl.xmlObject.XmlItemDictReplaceItem(xAlsoElt_txp, new XmlItem()
							{
								XmlContent = xPathElt,
								XmlContentType = XmlItem.XmlContentTypes.xElt
							});
							break;
						default:
							throw new DomainError(
								$"⎕XML: XPath returned unsupported Node Type: {nodeType}");
					}
					r = null;
					break;
				// Right argument is action and XML text. The text is loaded into an XmlDocument
				// and converted to JSON by Newtonsoft.Json, and the key store is not used.
				case "XMLTOJSON":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					var xmlString_toj = avRight.Pick(1).GetString();
					try
					{
						// Malformed XML makes LoadXml throw, which becomes ArgumentError.
						var doc = new XmlDocument();
						doc.LoadXml(xmlString_toj);
						// SerializeXmlNode follows Newtonsoft.Json's mapping, in which attributes
						// appear as properties prefixed with @.
						var jsonText = Newtonsoft.Json.JsonConvert.SerializeXmlNode(doc);
						r = new Aval(jsonText);
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Right argument is action and JSON text. Newtonsoft.Json builds an XmlDocument
				// from the text, and its InnerXml is returned as text without touching the key
				// store.
				case "JSONTOXML":
					if (avRight.Rank != 1) throw new RankError("");
					if (avRight.Shape[0] != 2) throw new LengthError(@"⎕XML: Right Arg: Length≠2");
					var jsonText_tox = avRight.Pick(1).GetString();
					try
					{
						var xDoc = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(jsonText_tox);
						var xmlText_tox = xDoc.InnerXml;
						var avResult = new Aval(xmlText_tox);
						avResult.IpDemote();
						r = avResult;
					}
					catch (Exception ex)
					{
						throw new ArgumentError("⎕XML:  " + ex.Message);
					}
					break;
				// Returns the help text from GetQuadXMLDoc, and any further right-argument items
				// are ignored.
				case "?":
				case "HELP":
					r = GetQuadXMLDoc(apl);
					break;
				default:
					// Any other name, after upper-casing, is rejected.
					throw new DomainError("⎕XML: Action unknown");
			}
			// Returns whatever the chosen action assigned, or null.
			return r;
		}
	}
}

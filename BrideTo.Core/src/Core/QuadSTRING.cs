/*
 * Implements the ⎕STRING system function, which applies .NET string methods to APL character data.
 * STRING first derives an upper-cased action name from the right argument, either the whole
 * character vector or its element 0, and then switches on that name. Most actions take their
 * subject text from the left argument and read further parameters from right-argument elements 1
 * onward. The element count (Shape[0], the name included) picks the matching .NET overload.
 * Positions supplied by the user are made zero-based by subtracting apl.QuadIO, and indexes
 * returned by searches go back out through ReturnIndexWithIO together with apl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Provides methods for the public procedures of Apl
/// </summary>
internal partial class Quad
{


    #region public
    /// <summary>
    /// ⎕STRING system function  
    /// </summary>
    /// <returns>Apl Value</returns>
    [DevStatus(Q.STRING, "CodeBy: Sam", "Done")]
    internal static Aval STRING(Apl apl, Aval avLeft, Aval avRight)
    {

        // Action name, upper-cased with the invariant culture so that 'compare', 'Compare' and
        // 'COMPARE' all select the same case below.
        string cAction = string.Empty;
        // A simple character right argument is the action name itself, such as 'LENGTH'. A nested
        // or string right argument carries the name in element 0, and the cases below read the
        // action's parameters from elements 1 onward with Pick, PickInt, PickString, PickChar or
        // PickBool.
        switch(avRight.Type)
        {
            case DT.Char:
            case DT.Ucs:
            case DT.Zc:
                cAction = avRight.GetString().ToUpperInvariant();
                break;  
            case DT.String:
            case DT.Aval:
                // For nested input only element 0 decides the action; the remaining elements stay
                // in avRight and each case reads them by position.
                cAction = avRight.Pick(0).GetString().ToUpperInvariant();
                break;  
            // Any other right-argument type, such as a numeric array, has no action name to read.
            default:
                throw new DomainError("⎕STRING: Right Argument");
        } // switch (avRight.Type) 
        // Each branch of the action switch below either assigns this or throws before the return
        // at the end.
        Aval avResult = null;
        // Dispatch on the action name. Most actions raise ValenceError when the left argument is
        // absent. The right argument's element count, with the name counted as element 0, chooses
        // the overload; a count with no matching overload raises LengthError.
        switch(cAction)
        {
            case "COMPARE":
            {
                // A monadic call has no string to compare, so it is a valence error rather than a
                // domain error.
                if (avLeft == null) throw new ValenceError("");

                var cLeftArg = avLeft.GetString();

                // Shape[0] counts the action name, so 2 means one extra parameter. Example: left
                // 'abc', right ('COMPARE' 'abd') gives a negative integer because 'c' sorts before
                // 'd'.
                switch(avRight.Shape[0])
                {
                    // string.Compare without a StringComparison uses the current culture, so the
                    // ordering can depend on the machine's culture settings.
                    case 2:
                    {
                        // compare full strings
                        avResult = new Aval(string.Compare(cLeftArg, avRight.Pick(1).GetString()
                                                    ));
                        break;
                    } // case 2:
                    // Element 2 is read as the ignoreCase flag: with a true value 'ABC' and 'abc'
                    // compare equal and the result is 0.
                    case 3:
                    {
                        // compare strings with rules
                        avResult = new Aval(string.Compare(cLeftArg, avRight.Pick(1).GetString(),
                                                avRight.PickBool(2)
                                                    ));
                        break;
                    } // case 3:
                    // Both start positions are given in the user's index origin and made
                    // zero-based by subtracting apl.QuadIO; element 4 is the number of characters
                    // compared. Example with ⎕IO=1: left 'xabc', right ('COMPARE' 2 'abc' 1 3)
                    // compares 'abc' with 'abc' and gives 0.
                    case 5:
                    {
                        // compare parts of two strings

                        avResult = new Aval(string.Compare(cLeftArg, avRight.PickInt(1) - apl.QuadIO,
                                                avRight.Pick(2).GetString(), avRight.PickInt(3) - apl.QuadIO,
                                                avRight.PickInt(4)
                                            ));
                        break;
                    } // case 5:
                    // Same layout as the five-element form, with element 5 added as the ignoreCase
                    // flag.
                    case 6:
                    {
                        // compare parts of two strings with rules
                        avResult = new Aval(string.Compare(cLeftArg, avRight.PickInt(1) - apl.QuadIO,
                                                avRight.Pick(2).GetString(), avRight.PickInt(3) - apl.QuadIO,
                                                avRight.PickInt(4),
                                                avRight.PickBool(5)
                                            ));
                        break;
                    } // case 6:  
                    // Counts such as 1 or 4 have no matching overload and are rejected here.
                    default:
                        throw new LengthError("⎕STRING: Right Argument: #Elts incorrect");
                } // switch(avRight.Shape[0])
            break;  
            } // COMPARE
            case "COMPAREORDINAL":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                // Ordinal comparison orders by UTF-16 code unit values, independent of culture.
                // Only the two-element and five-element forms exist here. Example: 'B' against 'a'
                // is negative because 'B' is 66 and 'a' is 97.
                switch (avRight.Shape[0])
                {
                    case 2:
                    {
                        avResult = new Aval(string.CompareOrdinal(cLeftArg, avRight.Pick(1).GetString()));
                        break;
                    } // case 2:

                    case 5:

                    {
                        // Positions are as in COMPARE: origin-adjusted start in the left string,
                        // element 2 the other string, origin-adjusted start in it, then element 4
                        // the length compared.
                        avResult = new Aval(string.CompareOrdinal(cLeftArg, avRight.PickInt(1) - apl.QuadIO,
                                                avRight.Pick(2).GetString(), avRight.PickInt(3) - apl.QuadIO,
                                                avRight.PickInt(4)
                                                ));
                        break;
                    } // case 5:
                    default:
                        throw new LengthError("⎕STRING: Right Argument: #Elts incorrect");
                } // switch (avRight.Shape[0])
                break;
            } // COMPAREORDINAL 
            case "CONCAT":
            {
                if (avLeft == null) throw new ValenceError("");
                // The left string always comes first in the result, and the right-argument pieces
                // are appended after it in order.
                var cLeftArg = avLeft.GetString();

                // create a list of strings. Initialize with the first arg
                List<string> t4HostStringList = new List<string> { cLeftArg };

                // Must be a vector
                if (avRight.Rank != 1) throw new RankError("");
                // Once the rank check above has passed, the vector's length selects how the extra
                // pieces are read.
                switch (avRight.Shape[0])
                {
                    // With one extra element, that element may itself hold several pieces. A
                    // string array contributes every string, a character vector one string, and a
                    // nested vector one string per item. Example: left 'a', right ('CONCAT' ('bb'
                    // 'cc')) gives 'abbcc'.
                    case 2:
                        switch (avRight.Pick(1).Type)
                        {
                            case DT.String: 
                                t4HostStringList.AddRange(avRight.Pick(1).StringValues);
                                break;
                            case DT.Char: 
                            case DT.Ucs: 
                            case DT.Zc: 
                                t4HostStringList.Add(avRight.Pick(1).GetString());
                                break;
                            case DT.Aval:
                                foreach (var v in avRight.Pick(1).AvalValues)
                                {
                                    t4HostStringList.Add(v.GetString());
                                } // foreach (var v in avRight.Pick(1).AvalValues)
                                break;
                            default:
                            throw new DomainError("");
                        } // switch (avRight.Pick(1).Type)
                        break;

                    // case 2:

                    case 3:
                        // Two or three extra elements are each converted with GetString; more than
                        // three extra pieces fall to the LengthError below.
                        t4HostStringList.AddRange(new List<string> {
                            avRight.Pick(1).GetString(),
                            avRight.Pick(2).GetString()
                        });
                        break;  // case 3:
                    case 4:
                        t4HostStringList.AddRange(new List<string> {
                            avRight.Pick(1).GetString(),
                            avRight.Pick(2).GetString(),
                            avRight.Pick(3).GetString()
                        });
                        break;  // case 4:

                    default:
                        throw new LengthError("");
                } // switch (avRight.Shape[0])
                // string.Concat joins the collected pieces with no separator between them.
                avResult = new Aval(string.Concat(t4HostStringList));
                break;
            } // CONCAT


            case "CONTAINS":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                // CONTAINS does not check the element count and reads only element 1, so any later
                // elements are ignored. A character element uses the char overload and a string
                // element the string overload; any other type is a domain error.
                switch(avRight.Pick(1).Type)
                {
                    case DT.Char:
                    case DT.Ucs:
                    case DT.Zc:
                        // Contains matches code unit by code unit with no case folding, so 'A' is
                        // not found in 'abc'.
                        avResult= Aval.Const(cLeftArg.Contains(avRight.PickChar(1)));                  
                    break;
                    case DT.String:
                        avResult= Aval.Const(cLeftArg.Contains(avRight.PickString(1)));                  
                    break;
                    default:
                        throw new DomainError("");
                } // switch (avRight.Pick(1).Type)
            break;
            } // CONTAINS

            case "ENDSWITH":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                switch(avRight.Shape[0])
                {
                    case 2:
                    {
                        // EndsWith(char) compares the last character ordinally, while
                        // EndsWith(string) uses the current culture.
                        switch (avRight.Pick(1).Type)
                        {
                            case DT.Char:
                            case DT.Ucs:
                            case DT.Zc:
                                avResult = Aval.Const(cLeftArg.EndsWith(avRight.PickChar(1)));
                                break;
                            case DT.String:  
                                avResult = Aval.Const(cLeftArg.EndsWith(avRight.PickString(1)));
                                break;
                            default:
                                throw new DomainError("⎕STRING: Right Argument: 2nd elt");
                        } // switch (avRight.Pick(1).Type)
                        break;  
                    } // case 2:
                    case 3:
                    {
                        // The three-element form passes element 2 as ignoreCase with the invariant
                        // culture, and only a string element 1 is accepted here; a single
                        // character must use the two-element form.
                        switch (avRight.Pick(1).Type)
                        {
                            case DT.String:
                                avResult = Aval.Const(cLeftArg.EndsWith(avRight.PickString(1),
                                                        avRight.PickBool(2),
                                                        System.Globalization.CultureInfo.InvariantCulture));
                                break;  
                            default:
                                throw new DomainError("⎕STRING: Right Argument: 2nd elt");
                        } // switch (avRight.Pick(1).Type)
                        break;
                    } // case 3:
                    default:
                        throw new LengthError("⎕STRING: Right Argument: Must have 2 or 3 elts");

                } // switch(avRight.Shape[0])
                break;  
            } // ENDSWITH
            case "EQUALS":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();                

                // string.Equals(string) is an ordinal, case-sensitive test, so 'abc' against 'ABC'
                // gives false; no element after 1 is read.
                avResult =  Aval.Const(cLeftArg.Equals(avRight.PickString(1)));
            break;
            } // EQUALS
            case "FORMAT":
            {
                int error = 0;
                var cReason = string.Empty;
                // The whole right argument is converted to .NET objects, so element 0 of the array
                // is the action name itself and is dropped by Skip(1) below. This conversion runs
                // before the left-argument check, so a conversion error is reported even for a
                // monadic call.
                object[] z = Aval.AvalToNet(avRight, out error, out cReason) as object[];
                if(error != 0) throw new AplError("⎕STRING: Right Argument: \n" + cReason);

                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                // The left string is the composite format template. Example: left 'a={0}, b={1}',
                // right ('FORMAT' 'x' 'y') gives 'a=x, b=y'; a placeholder index beyond the
                // supplied values makes string.Format throw FormatException.
                avResult = new Aval(string.Format(cLeftArg, z.Skip(1).ToArray()));
                break;  
            } // FORMAT
            case "GETCULTUREINFO":
            {
                // Every culture known to the runtime is listed, neutral and specific alike; this
                // action reads neither the left argument nor any right-argument element after the
                // name.
                var cltuure = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures);

                // A three-item row of column headings starts the table. Each culture below is
                // built as a row in the same column order (English name, culture name, display
                // name).
                avResult = new Aval(DT.Aval, new int[1] { 3 });

                avResult.UnPick(0, new Aval("English Name".ToCharArray()));
                avResult.UnPick(1, new Aval("languageCode-CountryCode".ToCharArray()));
                avResult.UnPick(2,new Aval("Display Name".ToCharArray()));
                avResult.IpDemote();

                for (int i = 0; i < cltuure.Length; i++)
                {
                    var culture = cltuure[i];
                    var z = new Aval(DT.Aval, new int[1] { 3 });
                    z.UnPick(0, new Aval(culture.EnglishName.ToCharArray()));
                    z.UnPick(1, new Aval(culture.Name.ToCharArray()));
                    z.UnPick(2, new Aval(culture.DisplayName.ToCharArray()));
                    z.IpDemote();

                    // Each pass hands the table so far and the new row to Quad.OVER and keeps its
                    // result, so rows are added in the order GetCultures returned the cultures.
                    avResult = Quad.OVER(apl, avResult, z);
                }
                avResult.IpDemote();
                break;
            } // GETCULTUREINFO
            case "GETHASHCODE":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                // string.GetHashCode is not guaranteed to give the same value across processes or
                // runtime versions, so a value stored now cannot be expected to match one computed
                // in a later session.
                avResult = new Aval(cLeftArg.GetHashCode());
                break;
            } // GETHASHCODE
            // '?' and 'HELP' both return the value built by GetQuadStringDoc and need no left
            // argument.
            case "?":
            case "HELP":
                avResult =  GetQuadStringDoc(apl);
            break;

            case "INDEXOF":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();
                string cRightArg;
                // Element 1 is the text searched for. A single character is turned into a
                // one-character string, so every form below uses the string overloads.
                switch(avRight.Pick(1).Type)
                {
                    case DT.Char:
                    case DT.Ucs:
                    case DT.Zc:
                        cRightArg = avRight.PickChar(1).ToString();
                        break;
                    case DT.String:
                        cRightArg = avRight.PickString(1);
                    break;
                    default:
                        throw new DomainError("⎕STRING: Right Argument: 1st Elt");
                } // switch (avRight.Pick(1).Type)
                // IndexOf(string) compares using the current culture. Start positions come in
                // origin-adjusted, and the zero-based index found (or -1 on a miss) goes out
                // through ReturnIndexWithIO. Example with ⎕IO=1: left 'hello', right ('INDEXOF'
                // 'l' 4) starts at zero-based 3, and IndexOf returns 3.
                switch (avRight.Shape[0])
                {
                    case 2:
                        avResult =  ReturnIndexWithIO(apl, cLeftArg.IndexOf(cRightArg));
                        break;

                    case 3:
                        avResult =  ReturnIndexWithIO(apl, cLeftArg.IndexOf(cRightArg, avRight.PickInt(2) - apl.QuadIO));
                        break;

                    // Element 3 is the count of characters examined from the start position; a
                    // start or range outside the string makes IndexOf throw
                    // ArgumentOutOfRangeException.
                    case 4:
                        avResult =  ReturnIndexWithIO(apl,cLeftArg.IndexOf(cRightArg, avRight.PickInt(2) - apl.QuadIO,
                                                avRight.PickInt(3)
                                                ));
                        break;  

                    default:
                        throw new LengthError("⎕STRING: Right Argument: Must have 2, 3 or 4 elts");
                } // switch(avRight.Shape[0])
                break;  
            } // INDEXOF
            
            case "INDEXOFANY":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();
                string cRightArg;

                // Element 1 is a set of characters, any one of which ends the search; a character
                // vector and a string both become that set. Example: left 'hello', right
                // ('INDEXOFANY' 'ol') gets zero-based 2 from IndexOfAny, the first 'l'.
                switch(avRight.Pick(1).Type)
                {
                    case DT.Char:
                    case DT.Ucs:
                    case DT.Zc:
                        cRightArg = avRight.Pick(1).GetString();
                    break;
                    case DT.String:
                        cRightArg = avRight.PickString(1);
                    break;
                    default:
                        throw new DomainError("⎕STRING: Right Argument");
                } // switch (avRight.Pick(1).Type)
                switch(avRight.Shape[0])
                {
                    case 2:
                        avResult = ReturnIndexWithIO(apl, cLeftArg.IndexOfAny(cRightArg.ToCharArray()));
                    break;
                    case 3:
                        // The origin-adjusted start is where the forward search begins; characters
                        // before it are not examined.
                        avResult = ReturnIndexWithIO(apl, cLeftArg.IndexOfAny(cRightArg.ToCharArray(), avRight.PickInt(2)- apl.QuadIO));
                    break;
                    case 4:
                        // Element 3 limits how many characters, counting from the start, are
                        // examined.
                        avResult = ReturnIndexWithIO(apl,
                                                cLeftArg.IndexOfAny(cRightArg.ToCharArray(), 
                                                avRight.PickInt(2) - apl.QuadIO,
                                                avRight.PickInt(3)
                                                ));
                    break;
                    default:
                        throw new LengthError("⎕STRING: Right Argument: Must have 2, 3 or 4 elts");

                } // switch(avRight.Shape[0])
                break;
            } // INDEXOFANY

            case "INSERT":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                switch(avRight.Shape[0])
                {
                    case 3:
                        // The insertion point is origin-adjusted and must lie between 0 and the
                        // string length, else Insert throws ArgumentOutOfRangeException. Example
                        // with ⎕IO=1: left 'abc', right ('INSERT' 2 'X') inserts at zero-based 1
                        // and gives 'aXbc'.
                        avResult = new Aval(cLeftArg.Insert(avRight.PickInt(1) - apl.QuadIO, avRight.PickString(2)));
                    break;
                    default:
                        throw new LengthError("⎕STRING: Right Argument must have 3 elts");
                } // switch(avRight.Shape[0])
                break;
            } // INSERT
            case "ISNORMALIZED":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                // IsNormalized with no argument tests for Unicode normalization form C.
                avResult = Aval.Const(cLeftArg.IsNormalized());
                break;
            } // ISNORMALIZED

            case "ISNULLOREMPTY":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();
                // This test and ISNULLORWHITESPACE look only at the left argument, yet a monadic
                // call is still a valence error.
                avResult = Aval.Const(string.IsNullOrEmpty(cLeftArg));
                break;
            } // ISNULLOREMPTY
            case "ISNULLORWHITESPACE":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                // White space here is judged by Char.IsWhiteSpace, so a string of only spaces or
                // tabs gives true.
                avResult = Aval.Const(string.IsNullOrWhiteSpace(cLeftArg));
                break;
            } // ISNULLORWHITESPACE
            case "JOIN":
            {
                if (avLeft == null) throw new ValenceError("");
                // The left argument supplies the pieces to be joined. A string array gives one
                // piece per string, a character vector one piece, and a nested vector one piece
                // per item.
                List<string> t4HostStringList = new List<string> { };
                switch (avLeft.Type)
                {
                        case DT.String:
                        t4HostStringList.AddRange(avLeft.StringValues);
                        break;  

                    case DT.Char:  
                    case DT.Ucs:
                    case DT.Zc:
                        t4HostStringList.Add(avLeft.GetString());
                        break;  
                    case DT.Aval:
                        foreach (Aval rr in avLeft.AvalValues)
                        {
                            t4HostStringList.Add(rr.GetString());
                        } // foreach (Aval rr in avLeft.AvalValues)
                        break;
                    default:
                        throw new DomainError("");
                } // switch (avLeft.Type)

                // Element 1 is the separator placed between pieces, either a single character or a
                // string.
                var cRightArg1 = string.Empty;
                var dStart = 0;
                switch(avRight.Pick(1).Type)
                {
                    case DT.Char:
                    case DT.Ucs:
                    case DT.Zc:
                        cRightArg1 = avRight.PickChar(1).ToString();
                    break;
                    case DT.String:
                        cRightArg1 = avRight.PickString(1);
                    break;
                    default:
                        throw new DomainError("⎕STRING: Right Argument: 2nd Elt");
                } // switch (avRight.Pick(1).Type)

                switch(avRight.Shape[0])
                {
                    case 2:
                        // Example: left ('aa' 'bb'), right ('JOIN' ', ') gives 'aa, bb'.
                        avResult = new Aval(String.Join(cRightArg1,t4HostStringList.ToArray()));
                    break;
                    case 4:
                        // The four-element form joins a run of pieces: element 2 is the
                        // origin-adjusted first piece and element 3 the count, clipped to the
                        // pieces left after the start. Example with ⎕IO=1: left ('aa' 'bb' 'cc'),
                        // right ('JOIN' '-' 2 9) gives start 1, count min(3-1,9)=2, and 'bb-cc'.
                        dStart = avRight.PickInt(2) - apl.QuadIO;
                        avResult = new Aval(String.Join(cRightArg1,
                                                t4HostStringList.ToArray(),
                                                dStart,
                                                Math.Min(avLeft.Shape[0]- dStart,
                                                        avRight.PickInt(3)
                    ))); break;
                    default:
                        throw new LengthError("⎕STRING: Right Argument: Must have 2 or 4 elts");
                } // switch(avRight.Shape[0])
                break;  
            } // JOIN
            case "LASTINDEXOF":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();
                var cRightArg1 = string.Empty;
                switch(avRight.Pick(1).Type)
                {
                    case DT.Char:
                    case DT.Ucs:
                    case DT.Zc:
                        cRightArg1 = avRight.PickChar(1).ToString();
                    break;
                    case DT.String:
                        cRightArg1 = avRight.PickString(1);
                    break;
                    default:
                        throw new DomainError("⎕STRING: Right Argument: 1st Elt");
                } // switch (avRight.Pick(1).Type)
                switch(avRight.Shape[0])
                {
                    case 2:
                        // LastIndexOf searches backward. The zero-based position found goes out
                        // through ReturnIndexWithIO, as in the forward searches.
                        avResult = ReturnIndexWithIO(apl, cLeftArg.LastIndexOf(cRightArg1));
                    break;
                    case 3:
                        // The origin-adjusted start is where the backward search begins, so a
                        // match lying after it is not found. Example with ⎕IO=1: left 'abab',
                        // right ('LASTINDEXOF' 'b' 3) starts at zero-based 2 and finds 'b' at 1.
                        avResult = ReturnIndexWithIO(apl,cLeftArg.LastIndexOf(cRightArg1,avRight.PickInt(2) - apl.QuadIO));
                    break;
                    case 4:
                        // Element 3 is how many characters, counting backward from the start, are
                        // examined.
                        avResult = ReturnIndexWithIO(apl,cLeftArg.LastIndexOf(cRightArg1, 
                                                avRight.PickInt(2)- apl.QuadIO,
                                                avRight.PickInt(3)
                                                ));
                    break;
                    default:
                        throw new LengthError("⎕STRING: Right Argument: Must have 2, 3 or 4 elts");
                } // switch(avRight.Shape[0])
                break;  
            } // LASTINDEXOF
            case "LASTINDEXOFANY":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();
                var cRightArg1 = string.Empty;

                switch(avRight.Pick(1).Type)
                {
                    case DT.Char:
                    case DT.Ucs:
                    case DT.Zc:
                        cRightArg1 = avRight.Pick(1).GetString();
                    break;
                    case DT.String:
                        cRightArg1 = avRight.PickString(1);
                    break;
                    default:
                        throw new DomainError("⎕STRING: Right Argument: 1st Elt");
                } // switch (avRight.Pick(1).Type)
                switch (avRight.Shape[0])
                {
                    case 2:
                        // Same layout as INDEXOFANY, but the last position holding any character
                        // of the set is returned. Example: left 'hello', right ('LASTINDEXOFANY'
                        // 'hl') gives zero-based 3.
                        avResult = ReturnIndexWithIO(apl, cLeftArg.LastIndexOfAny(cRightArg1.ToCharArray()));
                        break;

                    case 3:
                        avResult = ReturnIndexWithIO(apl, cLeftArg.LastIndexOfAny(cRightArg1.ToCharArray(),
                                                avRight.PickInt(2)- apl.QuadIO
                                                ));
                        break;

                    case 4:
                        avResult = ReturnIndexWithIO(apl, cLeftArg.LastIndexOfAny(cRightArg1.ToCharArray(),
                                                avRight.PickInt(2)- apl.QuadIO,
                                                avRight.PickInt(3)));
                        break;  

                    default:
                        throw new LengthError("⎕STRING: Right Argument: Must have 2, 3 or 4 elts");

                } // switch(avRight.Shape[0])
            break;
            } // LASTINDEXOFANY
            case "LENGTH":
            {
                if (avLeft == null) throw new ValenceError("");

                var cLeftArg = avLeft.GetString();
                    // Length counts UTF-16 code units, so a character outside the Basic
                    // Multilingual Plane counts as 2.
                    avResult = new Aval(cLeftArg.Length);                
                break;
            } // LENGTH

            case "NORMALIZE":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                // Normalize with no argument converts to Unicode normalization form C.
                avResult = new Aval(cLeftArg.Normalize());
                break;
            } // NORMALIZE
            case "PADLEFT":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                switch(avRight.Shape[0])
                {
                    case 2:
                        // Element 1 is the total width. A width not above the current length
                        // returns the string unchanged, and a negative width makes PadLeft throw.
                        // Example: left 'ab', right ('PADLEFT' 5) gives '   ab'.
                        avResult = new Aval(cLeftArg.PadLeft(avRight.PickInt(1)
                                                ));
                    break;
                    case 3:
                        // Element 2 replaces the default space as pad character: ('PADLEFT' 5 '*')
                        // on 'ab' gives '***ab'.
                        avResult = new Aval(cLeftArg.PadLeft(avRight.PickInt(1),
                                                avRight.PickChar(2)
                                                ));
                    break;
                    default:
                        throw new LengthError("⎕STRING: Right Argument: Must have 2 or 3 elts");
                } // switch(avRight.Shape[0])
                break;  
            } // PADLEFT
            case "PADRIGHT":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                switch(avRight.Shape[0])
                {
                    case 2:
                        // Padding goes on the right: left 'ab', right ('PADRIGHT' 4) gives 'ab  '.
                        avResult = new Aval(cLeftArg.PadRight(avRight.PickInt(1)));
                    
                    break;
                    case 3:
                        // Element 2 is the pad character, so ('PADRIGHT' 4 '.') on 'ab' gives
                        // 'ab..'.
                        avResult = new Aval(cLeftArg.PadRight(avRight.PickInt(1), avRight.PickChar(2)));

                    break;
                    default:
                        throw new LengthError("⎕STRING: Right Argument: Must have 2 or 3 elts");

                } // switch(avRight.Shape[0])
                break;
            } // PADRIGHT

            case "REMOVE":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                // Element 1, the first position removed, is made zero-based here and shared by
                // both forms below.
                var dStart = avRight.PickInt(1) - apl.QuadIO;
                switch(avRight.Shape[0])
                {
                    case 2:
                        // With only a start, everything from that position to the end is removed.
                        // Example with ⎕IO=1: left 'abcdef', right ('REMOVE' 3) gives 'ab'.
                        avResult = new Aval(cLeftArg.Remove(dStart));
                    break;
                    case 3:
                        // The count is clipped to the characters remaining after the start, so an
                        // oversized count removes to the end: ('REMOVE' 3 10) on 'abcdef' removes
                        // min(6-2,10)=4 characters and gives 'ab'.
                        avResult = new Aval(cLeftArg.Remove(dStart, Math.Min(cLeftArg.Length - dStart,
                                                avRight.PickInt(2)))
                                                );

                    break;
                    default:
                        throw new LengthError("⎕STRING: Right Argument: Must have 2 or 3 elts");
                } // switch(avRight.Shape[0])
                break;
            } // REMOVE

            case "REPLACE":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                var cRightArg1 = string.Empty;
                // Element 1 is the text to find and element 2 its replacement. Each may be a
                // single character or a string, and both are read before the element count is
                // checked.
                switch(avRight.Pick(1).Type)
                {
                    case DT.Char:
                    case DT.Ucs:
                    case DT.Zc:
                        cRightArg1 = avRight.PickChar(1).ToString();
                    break;
                    case DT.String:
                        cRightArg1 = avRight.PickString(1);
                    break;
                    default:
                        throw new DomainError("⎕STRING: Right Argument: 2nd elt");
                } // switch (avRight.Pick(1).Type)
                var cRightArg2 = string.Empty;
                switch(avRight.Pick(2).Type)
                {
                    case DT.Char:
                    case DT.Ucs:
                    case DT.Zc:
                        cRightArg2 = avRight.PickChar(2).ToString();
                    break;
                    case DT.String:
                        cRightArg2 = avRight.PickString(2);
                    break;
                    default:
                        throw new DomainError("⎕STRING: Right Argument: 3rd elt");
                } // switch (avRight.Pick(2).Type)

                switch(avRight.Shape[0])
                {
                    case 3:
                    {
                        // The three-element form replaces every occurrence with an ordinal,
                        // case-sensitive match; an empty search text makes Replace throw
                        // ArgumentException.
                        avResult = new Aval(cLeftArg.Replace(cRightArg1, cRightArg2));
                        break;
                    } // case 3:
                    case 4:
                        {
                            // Element 3 is the ignoreCase flag, used with the invariant culture;
                            // left 'aAa', right ('REPLACE' 'a' 'b' 1) gives 'bbb'.
                            avResult = new Aval(cLeftArg.Replace(cRightArg1, cRightArg2,
                                                avRight.PickBool(3),
                                                System.Globalization.CultureInfo.InvariantCulture
                            ));
                            break;
                        } // case 4:
                    default:
                        throw new LengthError("⎕STRING: Right Argument: Must have 3 or 4 elts");

                } // switch(avRight.Shape[0])
                break;
            } // REPLACE

            case "SORTINDEX":
            {
                if (avLeft == null) throw new ValenceError("");
                string dir;
                List<List<string>> x;
                string pad = null;

                List<int> result = new List<int>();
                // GetSortArgs fills in the direction, the data to sort and the pad value from both
                // arguments. dir equal to "A" is passed to each comparer below as its true/false
                // flag.
                GetSortArgs(apl, avLeft, avRight, out dir, out x,out pad);

                // With a single list, its strings are the items sorted. With several lists, each
                // inner list is one item, and the lists are ordered as wholes by
                // StringListComparer or ListIntVectComparer.
                if(x.Count == 1)
                {
                    // One item needs no sorting, so its index is just the index origin.
                    if(x[0].Count == 1)
                    {
                        avResult = new Aval(apl.QuadIO);
                        break;
                    }

                    // only need to sort on first dim
                    var y = x[0].ToArray();
                    List<string> z;
                    // Without a pad value, the strings are compared through StringComparer.Ordinal
                    // under the direction flag. With a pad value, each string is first turned into
                    // an int array by GetIntVectArrayFromStringVect, and IntVectComparer compares
                    // those arrays.
                    if(string.IsNullOrWhiteSpace(pad))
                    {
                        var scc = new StringComparerWithSelectedComparer(StringComparer.Ordinal, dir == "A");

                        SortWithIndices(x[0], out z, out result, scc);
                    }
                    else
                    {   
                        IntVectComparer t = new IntVectComparer(dir == "A");
                        var xx = GetIntVectArrayFromStringVect(x[0].ToArray(),pad);

                        List<int[]> o;
                        SortWithIndices(xx, out o, out result, t);
                    } // if(string.IsNullOrWhiteSpace(pad))

                }
                else
                {
                    // Several lists: the same choice between ordinal string comparison and padded
                    // int arrays applies, but to whole lists.
                    if(string.IsNullOrWhiteSpace(pad))
                    {
                        var scc = new StringComparerWithSelectedComparer(StringComparer.Ordinal, dir == "A");
                        StringListComparer t = new StringListComparer(scc, dir == "A");
                        List<List<string>> q;
                        SortWithIndices(x, out q, out result, t);
                    }
                    else
                    {   
                        ListIntVectComparer t = new ListIntVectComparer(dir == "A");
                        var xx = GetListIntVectArrayFromListStringList(x,pad);

                        List<List<int[]>> q;
                        SortWithIndices(xx, out q, out result, t);
                    } // if(string.IsNullOrWhiteSpace(pad))
                }

                // The indices in result are treated as zero-based: they stay as they are for ⎕IO=0
                // and are raised by one for ⎕IO=1. Example: 2 0 1 becomes 3 1 2.
                var s = result.ToArray();

                if (apl.QuadIO == 1)
                {
                    for (int i = 0; i < result.Count; i++)
                    {
                        s[i]++;
                    }
                } // if (apl.QuadIO == 1)

                avResult = new Aval(s);
            break;
            } // SORTINDEX
            case "SPLIT":
            {
                if (avLeft == null) throw new ValenceError("");

                var cLeftArg = avLeft.GetString();
                // Element 1 gives the separators. A character scalar or vector is one separator, a
                // string scalar one separator, and a string vector several, any of which splits
                // the text.
                string[] separator = new string[0];
                int count;
                StringSplitOptions options;
                switch(avRight.Pick(1).Type)
                {
                    case DT.Char:
                    case DT.Ucs:
                    case DT.Zc:
                        switch (avRight.Pick(1).Rank)
                        {
                            case 0:
                                separator  = new string[] { avRight.PickChar(1).ToString()};
                            break;
                            case 1:
                                separator  = new string[] { avRight.Pick(1).GetString()};
                            break;  
                            default:
                                throw new RankError("⎕STRING: Right Argument: 2nd elt");
                        } // switch (avRight.Pick(1).Rank)
                    break;  
                    case DT.String:
                        switch (avRight.Pick(1).Rank)
                        {
                            case 0:
                                separator  = new string[] { avRight.PickString(1)};
                                break;
                            case 1:
                                separator  = avRight.Pick(1).StringValues;
                                break;  
                            default:
                                throw new RankError("⎕STRING: Right Argument: 2nd elt");
                        } // switch (avRight.Pick(1).Rank)
                        break;
                    default:
                        throw new DomainError("⎕STRING: Right Argument: 2nd elt");

                } // switch (avRight.Pick(1).Type)
                // Element 2 is always read and is the maximum number of pieces, with -1 meaning no
                // limit. Other negatives make Split throw ArgumentOutOfRangeException, and 0 gives
                // an empty result.
                count = avRight.PickInt(2);

                // Element 3, when present, selects RemoveEmptyEntries. Example: left 'a,,b', right
                // ('SPLIT' ',' -1) gives 'a' '' 'b', while ('SPLIT' ',' -1 1) gives 'a' 'b'.
                if(avRight.Shape[0] < 4) options = StringSplitOptions.None;
                else options = avRight.PickBool(3) ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None;

                if (count == -1)
                {
                    avResult = new Aval(cLeftArg.Split(separator,options));
                }
                else
                {
                    // With a count, the last piece holds the unsplit rest: 'a,b,c' with count 2
                    // gives 'a' 'b,c'.
                    avResult = new Aval(cLeftArg.Split(separator,count,options));
                } // if(count == -1)
                break;
            } // SPLIT



            case "STARTSWITH":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();                    

                switch(avRight.Shape[0])
                {
                    case 2:
                    {
                        // StartsWith(char) compares the first character ordinally, while
                        // StartsWith(string) uses the current culture.
                        switch (avRight.Pick(1).Type)
                        {
                            case DT.Char:
                            case DT.Ucs:  
                            case DT.Zc:
                                avResult =  Aval.Const(cLeftArg.StartsWith(avRight.PickChar(1)));                                
                                break;  
                            case DT.String:
                                avResult = Aval.Const(cLeftArg.StartsWith(avRight.PickString(1)));                            
                                break;  
                            default:
                                throw new DomainError("⎕STRING: Right Argument: 2nd elt");
                        } // switch (avRight.Pick(1).Type)
                        break;  
                    } // case 2:
                    case 3:
                    {
                        // The three-element form checks that element 2 is numeric, since it is
                        // read as the ignoreCase flag with the invariant culture; element 1 is
                        // then read as a string.
                        switch (avRight.Pick(2).Type)
                        {
                            case DT.Bool:  
                            case DT.Int:  
                            case DT.Double:  
                                avResult = Aval.Const(cLeftArg.StartsWith(avRight.PickString(1),
                                                            avRight.PickBool(2),
                                                            System.Globalization.CultureInfo.InvariantCulture));
                                break;  
                            default:
                                throw new DomainError("⎕STRING: Right Argument: 3rd elt");
                        } // switch (avRight.Pick(2).Type)
                        break;  
                    } // case 3:
                    default:
                        throw new LengthError("⎕STRING: Right Argument: Must have 2 or 3 elts");
                } // switch(avRight.Shape[0])
                break;
            } // STARTSWITH
            case "SUBSTRING":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                var dStart = 0;
                var dLength = 0;

                // check for the parameters from the right
                if (avRight.Shape[0] <2 || avRight.Shape[0] > 3)
                {
                    throw new LengthError("⎕STRING: Right Argument: Must have 2 or 3 elts");
                } // if (avRight.Shape[0] <2 || avRight.Shape[0] > 3)

                // Element 1, the start, must be a single numeric scalar. A vector such as (2 3) is
                // a rank error before any length or type check.
                if (avRight.Pick(1).Rank != 0) throw new RankError("⎕STRING: Right Argument: 2nd elt");
                if (avRight.Pick(1).Nelm > 1) throw new LengthError("⎕STRING: Right Argument: 2nd elt");
                switch(avRight.Pick(1).Type)
                {
                    case DT.Bool: 
                    case DT.Int:
                    case DT.Double:
                        dStart = avRight.PickInt(1) - apl.QuadIO;
                    break;
                    default:
                        throw new DomainError("⎕STRING: Right Argument: 2nd elt");
                } // switch (avRight.Pick(1).Type)
                // Without a length the whole string length is used, and the clip below reduces it
                // to the characters after the start.
                dLength = cLeftArg.Length;                

                if (avRight.Shape[0] == 3)
                {
                    if (avRight.Pick(2).Rank != 0) throw new RankError("⎕STRING: Right Argument: 3rd elt");
                    if (avRight.Pick(2).Nelm > 1) throw new LengthError("⎕STRING: Right Argument: 3rd elt");
                    switch(avRight.Pick(2).Type)
                    {
                        case DT.Bool: 
                        case DT.Int: 
                        case DT.Double: 
                            dLength = avRight.PickInt(2);
                        break;  
                        default:
                            throw new DomainError("⎕STRING: Right Argument: 3rd elt");
                    } // switch (avRight.Pick(2).Type)
                } // if (avRight.Shape[0] == 3)

                // The length is clipped so a request past the end stops at the end. Example with
                // ⎕IO=1: left 'abcdef', right ('SUBSTRING' 2 3) gives start 1, length min(3,5)=3,
                // 'bcd'; ('SUBSTRING' 2) gives min(6,5)=5, 'bcdef'. A start past the end still
                // makes Substring throw.
                avResult = new Aval(
                    cLeftArg.Substring(dStart, Math.Min(dLength, cLeftArg.Length - dStart))
                );
                break;
            } // SUBSTRING
            case "TOCHARARRAY":
            {
                var cStart = 0; 
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                // A character right argument here is the bare action name, so the whole string is
                // converted; a nested one-element right argument does the same.
                switch(avRight.Type)
                {
                    case DT.Char:
                    case DT.Ucs:
                    case DT.Zc:
                        avResult = new Aval(cLeftArg.ToCharArray());
                    break;
                    case DT.String:
                    case DT.Aval:
                        switch(avRight.Shape[0])
                        {
                            case 1:
                                avResult = new Aval(cLeftArg.ToCharArray());
                            break;
                            case 3:
                                try
                                {
                                    // The start is origin-adjusted and the count clipped to what
                                    // remains. Any exception from the conversion, such as one for
                                    // a start outside the string, is re-raised as a DomainError
                                    // carrying its message.
                                    cStart = avRight.PickInt(1) - apl.QuadIO;
                                    avResult = new Aval(cLeftArg.ToCharArray(cStart,
                                                            Math.Min(cLeftArg.Length - cStart, avRight.PickInt(2))));
                                }
                                catch (Exception f)
                                {
                                    throw new DomainError("⎕STRING: Right Argument:\r" + f.Message);
                                }
                            break;
                            default:
                                throw new LengthError("⎕STRING: Right Argument");
                        } // switch(avRight.Shape[0])
                    break;
                    default:
                        throw new DomainError("⎕STRING: Right Argument: Must have 1 or 3 elts");

                } // switch(avRight.Type)
                break;
            } // TOCHARARRAY
            case "TOLOWER":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                // && binds tighter than ||, so the culture form is taken for any nested right
                // argument, or for a string vector of exactly two elements. A bare action name
                // uses the current culture.
                if (avRight.Type == DT.Aval || avRight.Type == DT.String && avRight.Rank == 1 && avRight.Shape[0] == 2)
                {
                    // with culture 
                    var culture = avRight.Pick(1).GetString();
                    // Element 1 is a culture name such as 'tr-TR'. An unknown name makes the
                    // CultureInfo constructor throw CultureNotFoundException, which is re-raised
                    // as a DomainError with its message.
                    try
                    {
                        
                        avResult = new Aval(
                            cLeftArg.ToLower(new System.Globalization.CultureInfo(culture)
                                                ));
                    }
                    catch (Exception f)
                    {
                        throw new DomainError("⎕STRING:ToLower failed:\r" + f.Message);
                    }
                }
                else
                {
                    avResult = new Aval(
                        cLeftArg.ToLower()
                                        );
                } // if (avRight.Type == DT.Aval || avRight.Type == DT.String && avRight.Rank == 1 && avRight.Shape[0] == 2)
                break;
            } // TOLOWER
            case "TOLOWERINVARIANT":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();
                // Lower-casing follows the invariant culture, so the result does not depend on the
                // machine's culture settings.
                avResult = new Aval(cLeftArg.ToLowerInvariant());
                break;
            } // TOLOWERINVARIANT
            case "TOUPPER":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                // Same culture selection as TOLOWER.
                if (avRight.Type == DT.Aval || avRight.Type == DT.String && avRight.Rank == 1 && avRight.Shape[0] == 2)
                {
                    // with culture 
                    var culture = avRight.Pick(1).GetString();
                    try
                    {
                        
                        avResult = new Aval(
                            cLeftArg.ToUpper(new System.Globalization.CultureInfo(culture)
                            ));
                    }
                    catch (Exception f)
                    {
                        throw new DomainError("⎕STRING:ToUpper failed:\r" + f.Message);
                    }
                }
                else
                {
                    avResult = new Aval(
                        cLeftArg.ToUpper()
                                        );
                } // if (avRight.Type == DT.Aval || avRight.Type == DT.String && avRight.Rank == 1 && avRight.Shape[0] == 2)
                break;
            } // TOUPPER
            case "TOUPPERINVARIANT":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();
                // Upper-casing follows the invariant culture, the same mapping used for the action
                // name at the top.
                avResult = new Aval(cLeftArg.ToUpperInvariant());
                break;
            } // TOUPPERINVARIANT
            case "TRIM":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                // The bare right argument 'TRIM' is a character vector of length 4, so it takes
                // this branch and white space is trimmed from both ends. Otherwise element 1 gives
                // the characters to strip.
                if (avRight.Shape[0] == 4)
                {
                    avResult = new Aval(cLeftArg.Trim());
                }
                else
                {
                    switch (avRight.Pick(1).Type)
                    {
                        case DT.Char:
                        case DT.Ucs:
                        case DT.Zc:
                            switch (avRight.Pick(1).Rank)
                            {
                                case 0:
                                    // A single character is stripped from both ends: left '**ab*',
                                    // right ('TRIM' '*') gives 'ab'.
                                    avResult = new Aval(cLeftArg.Trim(avRight.PickChar(1)));
                                break;
                                case 1:
                                    // Each character of a vector is stripped, in any order:
                                    // ('TRIM' '*-') on '-*ab*' gives 'ab'.
                                    avResult = new Aval(cLeftArg.Trim(avRight.Pick(1).GetString().ToCharArray()));
                                break;  
                                default:
                                    throw new RankError("⎕STRING: Right Argument: 2nd elt");
                            } // switch (avRight.Pick(1).Rank)
                            break;
                        default:
                            throw new DomainError("⎕STRING: Right Argument: 2nd elt");
                    } // switch (avRight.Pick(1).Type)
                } // if(avRight.Shape[0] == 4)
                break;
            } // TRIM
                
            case "TRIMEND":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();

                // 'TRIMEND' is seven characters long, so the bare action name takes this branch
                // and trailing white space is trimmed.
                if (avRight.Shape[0] == 7)
                {
                    avResult = new Aval(cLeftArg.TrimEnd());
                }
                else
                {
                    switch (avRight.Pick(1).Type)
                    {
                        case DT.Char:
                        case DT.Ucs:
                        case DT.Zc:
                            switch (avRight.Pick(1).Rank)
                            {
                                case 0:
                                    // Only the end of the string is stripped: left 'ab**', right
                                    // ('TRIMEND' '*') gives 'ab'.
                                    avResult = new Aval(cLeftArg.TrimEnd(avRight.PickChar(1)));
                                break;
                                case 1:
                                    avResult = new Aval(cLeftArg.TrimEnd(avRight.Pick(1).GetString().ToCharArray()));
                                break;  
                                default:
                                    throw new RankError("⎕STRING: Right Argument: 2nd elt");
                            } // switch (avRight.Pick(1).Rank)
                            break;
                        default:
                            throw new DomainError("⎕STRING: Right Argument: 2nd elt");
                    } // switch (avRight.Pick(1).Type)
                } // if(avRight.Shape[0] == 7)

                break;
            } // TRIMEND
            case "TRIMSTART":
            {
                if (avLeft == null) throw new ValenceError("");
                var cLeftArg = avLeft.GetString();
                    // 'TRIMSTART' is nine characters long, so the bare action name takes this
                    // branch and leading white space is trimmed.
                    if (avRight.Shape[0] == 9)
                    {
                        avResult = new Aval(cLeftArg.TrimStart());
                    }
                    else
                    {
                        switch (avRight.Pick(1).Type)
                        {
                            case DT.Char: 
                            case DT.Ucs: 
                            case DT.Zc:
                                switch (avRight.Pick(1).Rank)
                                {
                                    case 0:
                                        // Only the start is stripped: left '**ab*', right
                                        // ('TRIMSTART' '*') gives 'ab*'.
                                        avResult = new Aval(cLeftArg.TrimStart(avRight.PickChar(1)));
                                    break;
                                    case 1:
                                        avResult = new Aval(cLeftArg.TrimStart(avRight.Pick(1).GetString().ToCharArray()));
                                    break;  
                                    default:
                                        throw new RankError("⎕STRING: Right Argument: 2nd elt");
                                } // switch (avRight.Pick(1).Rank)
                            break;
                            default:
                                throw new DomainError("⎕STRING: Right Argument: 2nd elt");
                        } // switch (avRight.Pick(1).Type)
                    } // if(avRight.Shape[0] == 9)
                break;
            } // TRIMSTART
            default:
                // An upper-cased name that matches none of the cases above is a domain error.
                throw new DomainError("⎕STRING: Right Argument: 1st Elt: Action unknown");

        } // switch(cAction)
        // Every path that reaches this point has set avResult in the branch that matched.
        return avResult;
    } // internal static Aval STRING

    #endregion public
} // internal partial class Quad

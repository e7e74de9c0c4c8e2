/*
 * Marks a method as a primitive and, through Classify, reads the method name as a kind prefix, a
 * type signature and option letters, then checks that those letters describe the method's real
 * parameters and return type. The kind prefix names an MSF value when the signature has two
 * letters and a DSF value when it has three. Member must be set before Classify runs, which
 * PrimDefs.AddToList does. Any problem is recorded on the instance and in the shared static flag
 * rather than thrown.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using AlbeTix.Common;
using BrideTo.Data;
using static BrideTo.Core.Prim;

namespace BrideTo.Core;

/// <summary>
/// Describes a primitive built-in function (or DSF).
/// </summary>
[System.AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
public class PrimAttribute : System.Attribute
{
    /// <summary>
    /// Shared by every instance and set by any LogError call; nothing here resets it, and PrimDefs
    /// reports it once loading is done.
    /// </summary>
    internal static bool HasErrors;

    internal bool HasError;
    internal string Error;
    internal bool CanOverflow; // Flags that it can overflow
    internal bool NeedCT;
    internal bool NeedApl;
    /// <summary>
    /// Holds an MSF or DSF value after a successful Classify; stays null when the kind or signature
    /// length fails.
    /// </summary>
    public object Fn;
    public string Sig;
    internal string Opts;
    internal string    FilePath;
    internal int       FileLine;
    internal Type       Type    { get; set; } // The type it's declared in
    internal MemberInfo Member  { get; set; } // The method declared, null if missing
    internal string     Name    { get; set; } // Fn name
    /// <summary>
    /// PrimDefs uses this text as its dictionary key, so two attributes from the same file and line
    /// count as one entry.
    /// </summary>
    internal string     Loc     => $"{DevUtil.RelativePath(FilePath)}({FileLine})";

    /// <summary>
    /// The compiler fills these in at the place where the attribute is applied, not where it is
    /// defined.
    /// </summary>
    public PrimAttribute([CallerLineNumber] int fileLine = 0, [CallerFilePath] string filePath = "") {
        FilePath = filePath;
        FileLine = fileLine;
    }

    internal void Classify() {
        Name = Member.Name;

        int at = 0;
        for(int i = 0; i<Name.Length; i++) {
            char ch = Name[i];
            if(!Char.IsUpper(ch)) {
                at = i;
                break;
            }
        }
        // at stays 0 both when the name starts with a non-uppercase character and when it is all
        // uppercase, because the loop never breaks.
        if(at==0) {
            LogError("Ill-formed method name");
            return;
        }

        int sigEnd = at;
        // sigEnd ends just after the last lowercase letter, so for a name XYiidT the kind is XY,
        // the signature is iid and the options are T.
        for(int i = at; i<Name.Length; i++) {
            char ch = Name[i];
            if(Char.IsLower(ch)) {
                sigEnd = i+1;
            }
        }

        int sigLen = sigEnd - at;
        string kindName = Name.Substring(0, at);
        Sig   =  Name.Substring(at,  sigLen);
        Opts  =  Name.Substring(sigEnd);

        switch(sigLen) {
            case 2: {
                if(Enum.TryParse(kindName, out MSF msf)) {
                    Fn = msf;
                } else {
                    LogError($"MSF.{kindName} does not exist");
                    return;
                }
                break;
            }
            case 3: {
                if(Enum.TryParse(kindName, out DSF dsf)) {
                    Fn = dsf;
                } else {
                    LogError($"DSF.{kindName} does not exist");
                    return;
                }
                break;
            }
            default: {
                LogError($"Argument signature should be 2 or 3 characters long");
                return;
            }
        }

        var argT = new System.Text.StringBuilder();

        string res    = String.Empty;
        int    count  = 0;
        foreach(char ch in Sig+Opts) {
            // The last signature letter is the result; all earlier signature letters and every
            // option letter are parameters. For XYiidT the parameters are Int32, Int32 and Double
            // (from T), and the result is Double.
            bool res_arg = ++count == sigLen;
            string argType = LetterToTypename(ch);
            if(String.IsNullOrEmpty(argType)) {
                // A null result means an unknown letter; an empty string (from 'O') means a letter
                // that adds no parameter.
                if(argType==null) {
                    if(res_arg) {
                        LogError($"Invalid result type '{ch}'");
                    } else {
                        LogError($"Invalid argument type '{ch}'");
                    }
                    return;
                } else if(argType.Length==0) {
                    continue; // skip unprototyped args
                }
            }
            if(res_arg) {
                res = argType;
            } else {
                if(argT.Length > 0) argT.Append(", ");
                argT.Append(argType);
            }
        }
        string fnsig = $"{res} {this.Name}({argT})";
        string vsig = this.Member.ToString();
        // The check compares text, so the type names produced by LetterToTypename must match how
        // Member.ToString prints them.
        if(fnsig!=vsig) {
            LogError($"Declared signature {{{fnsig}}} doesn't match implemention {{{vsig}}}");
        }
    }

    private string LetterToTypename(char t) {
        switch(t) {
            case 'z': return "Byte";
            case 'c': return "Char";
            case 'u': return "UInt32";
            case 's': return "System.String";
            case 'b': return "Boolean";
            case 'i': return "Int32";
            case 'd': return "Double";
            case 'a': return "BrideTo.Data.Aval";
            case 'O': return "";
            case 'P': return "ScexPath";
            case 'T': NeedApl = NeedCT = true; return "Double";
            case 'A': NeedApl = true; return "BrideTo.Core.Apl";
        }
        return null;
    }

    internal void LogError(string msg) {
        HasErrors =
        HasError  = true;
        // Strips one path prefix from the location to shorten the message.
        Error     = "Error @ " + Loc.Replace("Engine\\BrideTo.Core\\Prim\\", "")+": "+msg;
    }

    /// <summary>
    /// As a debugging aid this gives what we know
    /// about the defined primitive in readable order.
    /// </summary>
    public override string ToString() {
        if(HasError) {
            return "[Prim]"+ Name + " " + Error;
        }
        if(this.Fn is DSF dsf) {
            return $"[Prim]{Name} DSF.{dsf} Sig={Sig} Opts={Opts} Member={Member}";
        } else if(this.Fn is MSF msf) {
            return $"[Prim]{Name} MSF.{msf} Sig={Sig} Opts={Opts} Member={Member}";
        } else {
            return "[Prim]"+ Name + " function not defined as DSF or MSF";
        }
    }
}

/*
 * Declares a class-level attribute that records where it was applied and checks that a member's
 * name encodes its signature. Classify splits the member name into an all-caps prefix, a
 * type-letter signature and trailing option letters. It maps each letter to a type name, rebuilds
 * a signature string and compares it with the member's own ToString text. Failures go through
 * LogError, which sets both this instance's error flag and a static flag shared by every instance.
 */
#pragma warning disable IDE0060

using System;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Text;


#nullable disable

namespace BrideTo.Data;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public class SerAttribute : Attribute
{
    //---- User initialized -------------------------------------------------

    // [Ser] on a class=> Use the class's constructor to create an instance
    //                    of that class, then call the class method to
    //                    serialize an instance.

    public SerAttribute([CallerLineNumber] int fileLine=0, [CallerFilePath] string filePath="")
    {
        // The compiler fills these caller parameters at the [Ser] usage site, so each attribute
        // knows its own source location.
        FilePath=filePath;
        FileLine=fileLine;
    }

    //---- Set by setters -------------------------------------------------
    internal Type             Type      { get; set; }
    internal MemberInfo       Member    { get; set; }
    internal string           Name      { get; set; }

    //---- State tracking --------------------------------------------------
    internal static bool      HasErrors;
    /// <summary>
    /// Only LogError sets HasErrors, and nothing here ever clears it.
    /// </summary>
    internal        bool      HasError;
    internal        string    Error;
    internal        bool      CanOverflow;
    internal        bool      NeedCT;
    internal        bool      NeedApl;


    /// <summary>
    /// For example, ADDiid yields the prefix ADD and Sig "iid", which gives "Double ADDiid(Int32,
    /// Int32)".
    /// </summary>
    internal void Classify()
    {
        if (Member == null) return;
        Name = Member.Name;
        var i = 0;
        for(; i<Name.Length; i++)
        {
            var ch = Name[i];
            if (!char.IsUpper(ch)) break;
        }
        // The name needs at least one leading capital followed by at least one more character.
        if (i == 0 || i == Name.Length) { LogError("Ill-formed method name"); return; }

        var end=i;
        for(var j=i; j<Name.Length; j++)
        {
            var ch = Name[j];
            // End lands just past the last lowercase letter, so capitals between lowercase letters
            // stay in Sig and only trailing capitals become Opts.
            if(char.IsLower(ch)) end=j+1;
        }
        var l = end-i;
        var fnName = Name.Substring(0, i);
        Sig = Name.Substring(i, l);
        Opts = Name.Substring(end);
        var sb = new StringBuilder();
        var result_type = string.Empty;
        var cnt=0;
        foreach(var t in Sig+Opts)
        {
            // The l-th letter, the last one in Sig, is the result type; Opts letters after it
            // become further arguments.
            var loopEnd=++cnt==l;
            var tn = LetterToTypename(t);
            if (tn=="" || tn==null)
            {
                // O is skipped, but cnt has already counted it.
                if(t=='O') continue; // argument that we don't want to see

                if(loopEnd) LogError($"Invalid result type '{t}'");
                else LogError($"Invalid argument type '{t}'");
                return;
            }
            if(loopEnd) { result_type = tn; }
            else
            {
                if (sb.Length>0) sb.Append(", ");
                sb.Append(tn);
            }
        }
        var sig1 = $"{result_type} {Name}({sb})";
        var sig2 = Member.ToString();
        if (sig1 != sig2)
        {
            LogError($"Declared signature {{{sig1}}} doesn't match implemention {{{sig2}}}");
        }
    }
    internal object           Fn;
    internal string           Sig;
    internal string           Opts;

    /// <summary>
    /// T and A also set NeedApl, and T sets NeedCT, as a side effect of the lookup.
    /// </summary>
    string LetterToTypename(char t) => t switch
    {
        'z' => "Byte",
        'c' => "Char",
        'u' => "UInt32",
        's' => "System.String",
        'b' => "Boolean",
        'i' => "Int32",
        'd' => "Double",
        'a' => "BrideTo.Data.Aval",
        'O' => "",
        'P' => "ScexPath",
        'T' => (NeedApl=NeedCT=true,"Double").Item2,
        'A' => (NeedApl=true,"BrideTo.Core.Apl").Item2,
        _   => null
    };

    internal void LogError(string msg)
    {
        HasErrors=HasError=true;
        Error="Error @ "+Loc.Replace("Engine\\BrideTo.Core\\Prim\\","")+": "+msg;
    }

    internal string FilePath;
    internal int    FileLine;
    internal string Loc => "";

    public override string ToString() => "SerAttribute(?)";
}

/*
 * Defines groups of string constants, each tag value starting with its category prefix such as
 * "CodeBy: ", plus a base attribute for assembly-level markers. The attribute holds an optional
 * target type and member, a display name, a source file path and line, and a flat list of extra
 * values. ItemName and ToString build asterisk-marked text from whichever of these are set, and
 * Loc formats the location through DevUtil.RelativePath. The protected SaveArgs lets subclasses
 * record the values they were given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BrideTo.Core
{
    public class Todo
    {
        public const string A64 = "Implemented as APL32 proxy that needs to be ported to APL64";
        public const string Doc = "Need to do documentation";
        public const string Done = "Done";
        public const string Dyadic = "Need to do dyadic case";
        public const string Exp = "Experimental feature";
        public const string Fixme = "Need to resolve some **FIXME** item(s)";
        public const string Fpof = "Need to use FPOF result filtering on some cases";
        public const string Impl = "Need to do implementation";
        public const string More = "Partially done but **MORE** to do";
        public const string Optim = "Consider optimization";
        public const string Scope = "Need to support name scoping";
        public const string Test = "Need to do unit testing";
        public const string Ics = "ICS task (might be excluded from release)";
    }

    public class CodeBy
    {
        public const string Frank = "CodeBy: Avery";
        public const string Jairo = "CodeBy: Blake";
        public const string Joe = "CodeBy: Casey";
        public const string John = "CodeBy: Drew";
        public const string Patrick = "CodeBy: Emery";
        public const string Tesa = "CodeBy: Finley";
        /// <summary>
        /// An interpolated string with no placeholders is a constant expression, so it can still be
        /// declared const.
        /// </summary>
        public const string NOBODY = $"CodeBy: NOBODY";
    }

    public class CheckBy
    {
        public const string Frank = "CheckBy: Avery";
        public const string Jairo = "CheckBy: Blake";
        public const string Joe = "CheckBy: Casey";
        public const string John = "CheckBy: Drew";
        public const string Patrick = "CheckBy: Emery";
        public const string Tesa = "CheckBy: Finley";
    }

    public class TestBy
    {
        public const string Frank = "TestBy: Avery";
        public const string Jairo = "TestBy: Blake";
        public const string Joe = "TestBy: Casey";
        public const string John = "TestBy: Drew";
        public const string Patrick = "TestBy: Emery";
        public const string Tesa = "TestBy: Finley";
    }

    public class DocBy
    {
        public const string NoDoc = $"DocBy: _NoDoc_";
        public const string Todo = $"DocBy: _Todo_";
        public const string Existing = $"DocBy: _Existing_";
        public const string Frank = "DocBy: Avery";
        public const string Jairo = "DocBy: Blake";
        public const string Joe = "DocBy: Casey";
        public const string John = "DocBy: Drew";
        public const string Patrick = "DocBy: Emery";
        public const string Tesa = "DocBy: Finley";
    }

    /// <summary>
    /// Only assemblies can carry these attributes, and AllowMultiple lets one assembly carry many
    /// instances of the same subclass.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly,
        AllowMultiple = true, Inherited = true)]
    public class DevBaseAttribute : Attribute
    {
        // Let subclass constructors set to non-null
        internal Type? ProxyFor { get; set; } = null;
        internal Type? Type { get; set; }
        internal MemberInfo? Member { get; set; }
        internal string? DisplayName { get; set; }
        internal string? FilePath { get; set; }
        internal int FileLine { get; set; }
        internal List<object?>? Args { get; set; }
        /// <summary>
        /// Gives the path from DevUtil.RelativePath followed by the line in parentheses, so
        /// FileLine 42 ends the text with "(42)".
        /// </summary>
        internal string Loc => $"{DevUtil.RelativePath(FilePath)}({FileLine})";
        internal string ItemName
        {
            get
            {
                var sb = new System.Text.StringBuilder();
                if (DisplayName != null)
                {
                    // A name that already contains '*' is taken to carry its own markup and is
                    // used unchanged; "Foo" without one becomes "**Foo**".
                    if (DisplayName.Contains('*'))
                    {
                        sb.Append(DisplayName);
                    }
                    else
                    {
                        sb.Append($"**{DisplayName}**");
                    }
                }
                else if (Type != null)
                {
                    // With Type Bar and Member Baz the result is "Bar.**Baz**". When DisplayName
                    // and Type are both null, the result is the empty string.
                    if (Member != null)
                    {
                        sb.Append($"{Type.Name}.**{Member.Name}**");
                    }
                    else
                    {
                        sb.Append($"**{Type.Name}**");
                    }
                }
                return sb.ToString();
            }
        }


        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("**[");
            sb.Append(GetType().Name);
            // Removes the last nine characters, so the type name must end in "Attribute"; a
            // subclass named FooAttribute yields "**[Foo]**".
            sb.Length -= "Attribute".Length;
            sb.Append("]**");
            if (FilePath != null)
            {
                sb.Append($" at {Loc}");
            }
            if (Type != null)
            {
                sb.Append(" on **");
                // FullName includes the namespace, unlike ItemName, which uses only the short
                // Name.
                sb.Append(Type.FullName);
                if (Member != null)
                {
                    sb.Append('.');
                    sb.Append(Member.Name);
                }
                sb.Append("**");
            }
            return sb.ToString();
        }

        protected void SaveArg(object? arg)
        {
            if (arg != null)
            {
                // The list is created on the first non-null value, so Args stays null if every
                // value given is null.
                Args ??= new List<object?>();
                // Arrays are flattened one level: an int[] {1, 2} adds two boxed entries, and null
                // elements inside an array are kept.
                if (arg is Array array)
                {
                    foreach (var e in array.Cast<object>())
                    {
                        Args.Add(e);
                    }
                }
                else
                {
                    Args.Add(arg);
                }
            }
        }

        protected void SaveArgs(object? arg0 = null, object? arg1 = null, object? arg2 = null, object? arg3 = null,
            object? arg4 = null, object? arg5 = null, object? arg6 = null, object? arg7 = null, object? arg8 = null,
            object? arg9 = null)
        {
            // Top-level nulls are skipped rather than stored, so positions shift: SaveArgs("a",
            // null, "b") gives Args of ["a", "b"].
            SaveArg(arg0);
            SaveArg(arg1);
            SaveArg(arg2);
            SaveArg(arg3);
            SaveArg(arg4);
            SaveArg(arg5);
            SaveArg(arg6);
            SaveArg(arg7);
            SaveArg(arg8);
            SaveArg(arg9);
        }
    }
}

/*
 * Renders a function's statement lines as numbered listings with their statement flags shown as a
 * bracketed prefix, and parses such prefixed lines back into code and flags. MergeFlags and
 * ParseFlags are inverses: combined flags are written like "[Stop,Trace]x←1" and read back with a
 * case-insensitive enum parse.
 */
using System;
using System.Linq;
using System.Text;

using BrideTo.Data;

namespace BrideTo.Core
{
  internal class Fn
  {
    public static void WriteLines(string[] lines, FnStmtFlags[] flags, int indent = 0)
    {
      var sb = new StringBuilder();

      FmtLines(sb, lines, flags, indent);
      Console.WriteLine(sb.ToString());
    }

    public static void FmtLines(StringBuilder sb, string[] lines, FnStmtFlags[] flags, int indent = 0)
    {
      if (lines.Length == 0)
      {
        return;
      }

      var _indent = new string(' ', indent);

      for (var x = 0; x < lines.Length; x++)
      {
        sb.AppendLine($"{_indent}{$"[{x}]",-6}{MergeFlags(lines[x], flags[x])}");
      }

      // Drops the newline after the last line; the early return for zero lines keeps Length from
      // going negative.
      sb.Length -= Environment.NewLine.Length;
    }

    public static string MergeFlags(string code, FnStmtFlags flags)
    {
      if (flags == FnStmtFlags.None)
      {
        return code;
      }

      // Enum.ToString joins combined flags as "Stop, Trace"; removing the spaces gives
      // "Stop,Trace", which Enum.TryParse still accepts.
      return "[" + flags.ToString().Replace(" ", "") + "]" + code;
    }

    public static string[] MergeFlags(string[] code, FnStmtFlags[] flags)
    {
      var result = new string[code.Length];

      for (var x = 0; x < code.Length; x++)
      {
        result[x] = MergeFlags(code[x], flags[x]);
      }

      return result;
    }

    public static bool ParseFlags(string line, out string code, out FnStmtFlags flags)
    {
      code = line;
      flags = FnStmtFlags.None;

      if (line.Contains("[") && line[0] == '[' && line.Contains("]"))
      {
        var xb = line.IndexOf("]");
        var sFlags = line.Substring(1, xb - 1);

        // If the bracket text is not a flag name, the line fails to parse and code keeps the whole
        // line.
        if (!Enum.TryParse<FnStmtFlags>(sFlags, ignoreCase: true, out flags))
        {
          return false;
        }

        code = line.Substring(xb + 1);
      }

      return true;
    }

    public static bool ParseFlags(string[] lines, out string[] code, out FnStmtFlags[] flags)
    {
      code = new string[lines.Length];
      flags = new FnStmtFlags[lines.Length];

      for (var x = 0; x < lines.Length; x++)
      {
        // Stops at the first bad line, so later entries of code and flags stay unset.
        if (!ParseFlags(lines[x], out code[x], out flags[x]))
        {
          return false;
        }
      }

      return true;
    }
  }
}

/*
 * Holds a method header (its symbol and its result and argument tokens) and generates C# source
 * for a wrapper method. The wrapper converts its parameters with FromCs, calls the method by name
 * through CallMethod, and converts the result back with ToCs. GetIntellisense turns ⍝∇ comment
 * lines from the method's code block into XML doc comments, and GenerateCs emits these ahead of
 * the signature. Local names in the generated body are chosen so they never collide with header
 * symbol names.
 */
using System;
using System.Linq;
using System.Text;

using BrideTo.Data;

namespace BrideTo.Core
{
  internal class MethodDef
  {
    internal Sym Sym { get; private set; }

    internal HeaderToken[] ResTokens { get; private set; }
    internal HeaderToken[] ArgTokens { get; private set; }

    /// <summary>
    /// Number of results in headder
    /// </summary>
    internal int ResCount { get; private set; }
    /// <summary>
    /// Number  of arguments in headder
    /// </summary>
    internal int ArgCount { get; private set; }
    /// <summary>
    /// Does the header have results?
    /// </summary>
    internal bool HasRes => ResCount > 0;
    internal bool HasArg => ArgCount > 0;
    internal bool HasTupleRes => ResCount > 1;
    internal bool HasTupleArg => ArgCount > 1;

    internal MethodDef(Sym sym, HeaderToken[] resTokens, HeaderToken[] argTokens)
    {
      this.Sym = sym;

      this.ResTokens = resTokens;
      // A null token array counts as zero entries, so the Has properties stay false for it.
      this.ResCount = resTokens != null ? resTokens.Length : 0;

      this.ArgTokens = argTokens;
      this.ArgCount = argTokens != null ? argTokens.Length : 0;
    }

    internal StringBuilder GetIntellisense()
    {
      var cbCodeBlock = Sym.GetCodeBlock();

      var lines = cbCodeBlock.GetLines();
      // Only lines whose first non-blank text is ⍝∇ are considered. The kind letter after ⍝∇ (S,
      // P, R or ⍝) picks the XML element, matched without regard to case.
      lines = lines.Where(e => e.TrimStart().StartsWith("⍝∇")).ToArray();

      var sb = new StringBuilder();

      if (lines.Count() > 0)
      {
        var rgCommentLines = lines.Where(e => e.TrimStart().StartsWith("⍝∇S", StringComparison.InvariantCultureIgnoreCase)).ToArray();

        // One matching line becomes an inline summary element, and several become a block with one
        // /// line each.
        if (rgCommentLines.Count() == 1)
        {
          sb.AppendLine($"/// <summary>{rgCommentLines[0].Substring(3).TrimStart()}</summary>");
        }
        else if (rgCommentLines.Count() > 1)
        {
          sb.AppendLine("/// <summary>");

          foreach (var line in rgCommentLines)
          {
            sb.AppendLine($"/// {line.Substring(3).TrimStart()}");
          }

          sb.AppendLine("/// </summary>");
        }

        rgCommentLines = lines.Where(e => e.TrimStart().StartsWith("⍝∇P", StringComparison.InvariantCultureIgnoreCase)).ToArray();

        if (rgCommentLines.Count() > 0)
        {
          var ended = false;

          // A ⍝∇PC line adds continuation text to the open param. Any other ⍝∇P line of the form
          // "name: text" closes the open param and starts a new one. For example, "⍝∇P count:
          // items" emits `<param name="count">items`.
          for (var x = 0; x < rgCommentLines.Count(); x++)
          {
            var line = rgCommentLines[x];

            if (line.StartsWith("⍝∇PC", StringComparison.InvariantCultureIgnoreCase))
              sb.AppendLine($"/// {line.Substring(4).Trim()}");
            else
            {
              if (ended)
                sb.AppendLine($"/// </param>");

              var sComment = line.Substring(3).TrimStart();

              if (!string.IsNullOrWhiteSpace(sComment) && sComment.Contains(":"))
              {
                // Only the text between the first and second colons is kept, so "x: a:b" yields
                // "a".
                var rgComments = sComment.Split(':');
                string sComment_ = "";

                if (rgComments.Count() > 1)
                  sComment_ = rgComments[1].Trim();

                sb.AppendLine($"/// <param name=\"{rgComments[0].Trim()}\">{sComment_}");
                ended = true;
              }
            }
          }

          // Closes the last param left open by the loop.
          if (ended)
            sb.AppendLine($"/// </param>");
        }

        rgCommentLines = lines.Where(e => e.TrimStart().StartsWith("⍝∇R", StringComparison.InvariantCultureIgnoreCase)).ToArray();

        if (rgCommentLines.Count() == 1)
        {
          sb.AppendLine($"/// <returns>{rgCommentLines[0].Substring(3).TrimStart()}</returns>");
        }
        else if (rgCommentLines.Count() > 1)
        {
          sb.AppendLine("/// <returns>");

          foreach (var line in rgCommentLines)
          {
            sb.AppendLine($"/// {line.Substring(3).TrimStart()}");
          }

          sb.AppendLine("/// </returns>");
        }

        // ⍝∇⍝ lines become remarks, with the same rule as summary and returns: one line inline,
        // several as a block.
        rgCommentLines = lines.Where(e => e.TrimStart().StartsWith("⍝∇⍝", StringComparison.InvariantCultureIgnoreCase)).ToArray();

        if (rgCommentLines.Count() == 1)
        {
          sb.AppendLine($"/// <remarks>{rgCommentLines[0].Substring(3).Trim()}</remarks>");
        }
        else if (rgCommentLines.Count() > 1)
        {
          sb.AppendLine("/// <remarks>");

          foreach (var line in rgCommentLines)
          {
            sb.AppendLine($"/// {line.Substring(3).TrimStart()}");
          }

          sb.AppendLine("/// </remarks>");
        }
      }

      return sb;
    }

    internal string GenerateCs()
    {
      var sb = GetIntellisense();

      var sbControl = new StringBuilder();
      var sbBody = new StringBuilder();
      var sbBodyPost = new StringBuilder();
      var sbReturn = new StringBuilder();

      string argName = null;
      string resName = null;

      // argName is picked first while resName is still null, so resName is then checked against
      // the chosen argName as well.
      argName = UniqueName("arg");
      resName = UniqueName("res");
      var exName = UniqueName("e");

      sb.Append("public ");

      if (ResCount == 0)
      {
        sb.Append("void ");

        sbBody.Append("    ");
      }
      else
      {
        // The call statement in sbBody continues this assignment, so the CallMethod result lands
        // in the res local.
        sbBody.Append($"    var @{resName} = ");

        sbReturn.Append("    return ");

        var isTuple = ResCount > 1;

        // Tuple results are unpacked by index from the res value into out variables declared
        // inline. The method then returns a C# tuple built from those variables.
        if (isTuple)
        {
          sb.Append('(');
          sbReturn.Append('(');

          var x = 0;

          foreach (var f in ResTokens)
          {
            sbBodyPost.AppendLine($"    this._a_p_l_e_n_g_i_n_e_.ToCs(@{resName}[{x++}], out {f.Format(emitName: true)});");
            sbReturn.Append($"@{f.Sym.Name}, ");
          }

          // Removes the trailing ", " after the last tuple element; the same trim follows the
          // signature loops below.
          sbReturn.Length -= 2;
          sbReturn.Append(");");
        }
        else
        {
          var am = ResTokens[0];

          sbBodyPost.AppendLine($"    this._a_p_l_e_n_g_i_n_e_.ToCs(@{resName}, out {am.Format(emitName: true)});");
          sbReturn.Append($"@{am.Sym.Name};");
        }

        foreach (var f in ResTokens)
        {
          // Element names are emitted only inside a tuple type. A single result is just a bare
          // type such as double.
          sb.Append(f.Format(emitName: isTuple));
          sb.Append(", ");
        }

        sb.Length -= 2;

        if (isTuple)
          sb.Append(')');

        sb.Append(" ");
      }

      sb.Append($"@{this.Sym.Name}");

      sb.Append('(');

      if (ArgCount > 0)
      {
        if (ArgCount > 1)
        {
          // Several arguments are packed into a new value of ArgCount items, one slot per
          // parameter in header order. A single argument is converted and passed directly.
          sbControl.AppendLine($"    var @{argName} = this._a_p_l_e_n_g_i_n_e_.NewAval({ArgCount});");

          var x = 0;

          foreach (var am in ArgTokens)
          {
            sb.Append(am.Format(emitName: true));
            sb.Append(", ");

            sbControl.AppendLine($"    @{argName}[{x++}] = this._a_p_l_e_n_g_i_n_e_.FromCs(@{am.Sym.Name});");
          }

          sb.Length -= 2;
        }
        else
        {
          var am = ArgTokens[0];

          sb.Append(am.Format(emitName: true));

          sbControl.AppendLine($"    var @{argName} = this._a_p_l_e_n_g_i_n_e_.FromCs(@{am.Sym.Name});");
        }

        sbBody.AppendLine($"this._a_p_l_e_n_g_i_n_e_.CallMethod(\"{this.Sym.Name}\", @{argName});");
      }
      else
      {
        // With no arguments, null is passed to CallMethod.
        sbBody.AppendLine($"this._a_p_l_e_n_g_i_n_e_.CallMethod(\"{this.Sym.Name}\", null);");
      }


      sb.AppendLine(")");

      sb.AppendLine("{");

      sb.AppendLine("try");
      sb.AppendLine("{");

      sb.Append(sbControl);
      sb.Append(sbBody);

      if (sbReturn.Length > 0)
      {
        sbBodyPost.AppendLine(sbReturn.ToString());
      }

      sb.Append(sbBodyPost);

      sb.AppendLine("}");

      sb.AppendLine($"catch (Exception @{exName})");
      sb.AppendLine("{");
      // Any exception is rethrown as a plain Exception that carries only the original message.
      sb.AppendLine($"throw new Exception(@{exName}.Message);");
      sb.AppendLine("}");

      sb.Append("}");

      return sb.ToString();

      string UniqueName(string name)
      {
        // Appends underscores until the name matches neither the names already picked nor any
        // header symbol. For example, "arg" with symbols arg and arg_ becomes "arg__".
        while (name == argName || name == resName ||
          (ResTokens?.Any(e => name == e.Sym.Name) ?? false) ||
          (ArgTokens?.Any(e => name == e.Sym.Name) ?? false))
        {
          name += "_";
        }

        return name;
      }
    }
  }
}

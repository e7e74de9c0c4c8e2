/*
 * Holds the compiled form of an APL function, typed method or expression: its source, its
 * statement array, parse nodes, header names and local symbols. Both serialization paths read only
 * the top-level fields and register a fixup. The fixup compiles the source through Apl.ConStruct
 * once the Apl instance is known. Child blocks share the parent's source, statements and nodes, so
 * a child stores only its Parent reference. Stop, trace and monitor prefixes are spliced into each
 * statement's code chain by ModifyPrefix, and ReflowStopTrace then recomputes jump targets.
 * Headers are parsed either by the fnslrt state table or, for 'public' headers, by
 * ParseMethodHeader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Numerics;
using BrideTo.Data;

namespace BrideTo.Core {
  /// <summary>
  /// A top-level block owns Src, Stmts and Nodes. A child block made by CreateChildBlock points at
  /// the same arrays, and it is identified only through Parent.
  /// </summary>
  [Serializable]
  [Ser(15)]
  internal class CodeBlock : IAplSer, ISerializable, ISerFixup {
    //
    // SerializationConstructor
    //
    protected CodeBlock(SerializationInfo info, StreamingContext context) {
      // Only a top-level block carries source and flags in the stream, so a child reads nothing
      // but Parent. lineInfo stays null for children and for streams that lack it.
      FnLineInfo[] lineInfo = null;
      Parent = (CodeBlock)info.GetValue("Parent", typeof(CodeBlock));
      if( Parent == null ) {
        Type = (CodeBlockType)info.GetValue("Type", typeof(CodeBlockType));
        Src = new Chars(info.GetString("Src"));
        Flags = (FnFlags)info.GetValue("Flags", typeof(FnFlags));
        Timestamp = (DateTime)info.GetValue("Timestamp", typeof(DateTime));
        // A stream without a LineInfo entry makes GetValue throw SerializationException. That case
        // is treated the same as a block with no stop or trace settings.
        try {
          lineInfo = (FnLineInfo[])info.GetValue("LineInfo", typeof(FnLineInfo[]));
        }
        catch( SerializationException ) {
          lineInfo = null; // LineInfo was added after the initial file format was defined
        }
      }
      // Compilation is deferred: the fixup runs once the graph is restored and receives lineInfo,
      // which may be null, as its data argument.
      AplSer.AddFixup(context, this, lineInfo);
    }

    protected CodeBlock() {
    }

    /// <summary>
    /// This mirrors the deserializing constructor exactly. A child writes only Parent, because its
    /// source and statements belong to the parent.
    /// </summary>
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
      info.AddValue("Parent", Parent);
      if( Parent == null ) {
        info.AddValue("Type", Type);
        info.AddValue("Src", Src+"");
        info.AddValue("Flags", Flags);
        info.AddValue("Timestamp", Timestamp);
        // GetLineInfo returns null when no statement has any flags, so in that case a null entry
        // is written.
        info.AddValue("LineInfo", GetLineInfo());
      }
    }

    /// <summary>
    /// If the parent is not yet bound to an Apl, the child queues itself again so that it is
    /// retried later. If the parent is already bound, a NonceError is thrown. A top-level block
    /// binds to the context's Apl and is then compiled.
    /// </summary>
    void IAplSer.Fixup(AplSer context, object data) {
      if( Parent != null ) {
        if( Parent.Apl == null ) {
          context.AddFixup(this);
        }
        else {
          throw new NonceError("FIXME IAplSer.Fixup child not done");
        }
      }
      else {
        Apl = (Apl)context.Apl;

        // An expression is compiled without line info. A function without saved line info takes
        // the plain DefineFunc path. Otherwise the saved line info is passed in so that stops and
        // traces are restored.
        if( Type == CodeBlockType.Expr ) {
          Apl.ConStruct.DefineExpr(this);
        }
        else if( data==null ) {
          Apl.ConStruct.DefineFunc(this, 0, null);
        }
        else {
          var lineInfo = (FnLineInfo[])data;
          Apl.ConStruct.DefineFunc(this, 0, null, lineInfo);
        }
      }
    }

    /// <summary>
    /// Rebinds this block, and every local definition it holds, to another Apl instance. Apl is
    /// assigned before the locals are visited, so a repeated or cyclic call to Patch with the same
    /// apl returns at once.
    /// </summary>
    internal void Patch(Apl apl) {
      if( Apl != apl ) {
        Apl = apl;

        if( Locals != null ) {
          foreach(Sym s in Locals ) {
            if( s.Def != null ) {
              s.Def.Patch(apl);
            }
          }
        }
      }
    }

    /// <summary>
    /// This matches the SerializationInfo constructor, but enums are stored as ints and the saved
    /// line info is filtered before it reaches the fixup.
    /// </summary>
    internal CodeBlock(Ser ser) {
      FnLineInfo[] lineInfo = null;
      Parent = (CodeBlock)ser.GetValue("Parent", typeof(CodeBlock));
      if( Parent == null ) {
        Type = (CodeBlockType)ser.GetInt32("Type");
        Src = new Chars(ser.GetString("Src"));
        Flags = (FnFlags)ser.GetInt32("Flags");
        Timestamp = (DateTime)ser.GetValue("Timestamp", typeof(DateTime));
        try {
          lineInfo = (FnLineInfo[])ser.GetValue("LineInfo", typeof(FnLineInfo[]));
          // Each entry keeps only its NonDebugFlags bits. An entry left with no flags becomes
          // null, and if every entry ends up null the whole array is dropped. The fixup then takes
          // the plain DefineFunc path.
          if( lineInfo != null ) {
            bool any = false;
            for( int i=0; i<lineInfo.Length; i++ ) {
              FnLineInfo info = lineInfo[i];
              if( info != null ) {
                info.Flags = info.Flags & FnStmtFlags.NonDebugFlags;
                if( info.Flags != 0 ) {
                  any = true;
                }
                else {
                  lineInfo[i] = null;
                }
              }
            }
            if( !any ) {
              lineInfo = null;
            }
          }
        }
        catch( SerError ) {
          lineInfo = null; // LineInfo was added after the initial file format was defined
        }
        // Older streams have no DceasInfo.
        if( ser.SerVersion >= Ser.Version201 ) {
          // For older stream versions DceasInfo keeps its field initializer value of null.
          DceasInfo = (DceasInfo)ser.GetValue("DceasInfo", typeof(DceasInfo));
        }
      }
      // The fixup receives the filtered lineInfo, or null.
      ser.AddFixup(this, lineInfo);
    }

    /// <summary>
    /// DceasInfo is always written for top-level blocks. The reader only reads it when SerVersion
    /// is at least Version201.
    /// </summary>
    internal void GetObjectData(Ser ser) {
      ser.AddValue("Parent", Parent);
      if( Parent == null ) {
        ser.AddInt32("Type", (int)Type);
        ser.AddValue("Src", Src+"");
        ser.AddInt32("Flags", (int)Flags);
        ser.AddValue("Timestamp", Timestamp);
        ser.AddValue("LineInfo", GetLineInfo());
        ser.AddValue("DceasInfo", DceasInfo);
      }
    }

    /// <summary>
    /// This follows the same rules as IAplSer.Fixup; only the source of the Apl instance differs.
    /// </summary>
    void ISerFixup.Fixup(Ser ser, object data) {
      if( Parent != null ) {
        if( Parent.Apl == null ) {
          ser.AddFixup(this);
        }
        else {
          throw new NonceError("FIXME ISerFixup.Fixup child not done");
        }
      }
      else {
        Apl = ser.Apl();

        if( Type == CodeBlockType.Expr ) {
          Apl.ConStruct.DefineExpr(this);
        }
        else if( data==null ) {
          Apl.ConStruct.DefineFunc(this, 0, null);
        }
        else {
          var lineInfo = (FnLineInfo[])data;
          Apl.ConStruct.DefineFunc(this, 0, null, lineInfo);
        }
      }
    }

    /// <summary>
    /// Creates an unbound, empty block. ReflowStopTrace uses one of these as a scratch target for
    /// recompiling the source.
    /// </summary>
    internal CodeBlock(Apl apl) {
      Apl = apl;
    }

    private CodeBlock(CodeBlock parent) {
      // This creates a FN that inherits the header and stmts of the parent.
      // All CodeBlocks except top level lambdas should be fn or method.
      // However a fn can still be an expr for ⎕OR and ⎕NR
      Type = CodeBlockType.Fn;
      // The Stmts and Nodes arrays are shared references. A prefix edit made through either block
      // changes the statement chains seen by both.
      Parent = parent;
      Apl = parent.Apl;
      Src = parent.Src;
      Stmts = parent.Stmts;
      Nodes = parent.Nodes;
    }

    internal CodeBlock CreateChildBlock() {
      return new CodeBlock(this);
    }

    /// <summary>
    /// Returns 0 when there is no HeapSize or the object was already counted, so a shared object
    /// adds only once. A child adds only the fixed base figure, because its source, statements and
    /// nodes are counted with the parent.
    /// </summary>
    internal long SizeOf(HeapSize hs) {
      if( hs == null || hs.Contains(this) ) return 0;
      long n = 232L; // base
      if( Parent == null ) {
        n += hs.SizeOf(Src);
        n += hs.SizeOf(Stmts);
        n += hs.SizeOf(Nodes);
      }
      return n;
    }

    internal Apl Apl { get; set; }
    internal CodeBlock Parent { get; private set; }
    internal CodeBlockType Type { get; set; }
    internal FnFlags Flags { get; set; }
    internal bool IsLocked { get { return Flags.HasFlag(FnFlags.Locked); } }
    /// <summary>
    /// Sets Locked on this block and, recursively, on the code of each initialized local that has
    /// code. Only the outermost call (parent true) strips the STOP and TRACE prefixes and masks the
    /// statement flags. Expects Locals to have been filled by FixLocals.
    /// </summary>
    internal void Lock(bool parent) {
      Flags |= FnFlags.Locked;
      foreach( Sym s in Locals ) {
        if( s.IsInit ) {
          SymDef d = s.Def;
          if( d != null && d.HasCode ) {
            CodeBlock cb = s.Def?.GetCodeBlock();
            cb?.Lock(/*parent:*/false);
          }
        }
      }
      if( parent ) {
        for( int i=0; i<Stmts.Length; i++ ) {
          ModifyPrefix(i, X.XSTOP, false);
          ModifyPrefix(i, X.XTRACE, false);
          // Only NoStop, RegClosed and the Debug_* bits survive, so the Stop and Trace bits
          // disappear together with their prefixes.
          Stmts[i].Flags &= FnStmtFlags.NoStop 
                          | FnStmtFlags.RegClosed
                          | FnStmtFlags.Debug_Susp
                          | FnStmtFlags.Debug_Run
                          | FnStmtFlags.Debug_Pend
                          | FnStmtFlags.Debug_Exit;
        }
        // Removing prefixes sets StopTraceChanged, so this recomputes the jumps around the
        // now-missing prefixes.
        ReflowStopTrace();
      }
    }

    internal Chars Src { get; set; }
    public string SrcName { get; set; }
    internal Sym BlockName { get; set; }
    /// <summary>
    /// A top-level block yields "SrcName:BlockName", or either part alone if the other is absent. A
    /// child yields its parent's full name, a dot, then its own name. For example, SrcName "f1"
    /// with block "g" gives "f1:g", and a child "h" under it gives "f1:g.h".
    /// </summary>
    internal string Name {
      get {
        string s;
        if( BlockName != null ) {
          s = BlockName.Name;
        }
        else {
          s = string.Empty;
        }
        if( Parent == null ) {
          if( SrcName == null ) {
            return s;
          }
          else if( s.Length > 0 ) {
            return $"{SrcName}:{s}";
          }
          else {
            return SrcName;
          }
        }
        else {
          return ParentName + s;
        }
      }
    }
    internal string ParentName {
      get {
        if( Parent == null ) {
          return string.Empty;
        }
        else return Parent.Name + ".";
      }
    }
    internal MethodDef MethodDef { get; set; }
    internal bool IsMethod { get { return MethodDef != null; } }

    internal Sym ResName { get; set; }
    internal Sym LeftName { get; set; }
    internal Sym RightName { get; set; }
    internal SymKind Kind { get; set; }
    internal Code.XStmt[] Stmts { get; set; }
    internal int StmtCount { get; set; }
    internal int HeadLine {get; set; }
    internal int TailLine {get; set; }
    /// <summary>
    /// Counts lines inclusively; for example, HeadLine 3 and TailLine 7 give 5.
    /// </summary>
    internal int LineCount { get { return TailLine + 1 - HeadLine; } }
    internal FnNode[] Nodes { get; set; }
    internal int StartStmt { get; set; }
    internal Code StartCode { get; set; }
    internal int HeadStmt { get; set; }
    internal int TailStmt { get; set; }

    /// <summary>
    /// A method block ends with XStmtEndMethod and any other block with XStmtEndFunc. InsertPrefix
    /// checks for XStmtEndFunc when it builds a terminal XEXIT.
    /// </summary>
    internal Code.XStmt GetStmtEnd() {
      if( MethodDef == null ) {
        return new Code.XStmtEndFunc(this);
      }
      else return new Code.XStmtEndMethod(this);
    }

    internal void AttachCode(int iStmt, Code code, bool keepPrefix, bool check) {
      // The purpose of this is to attach a code string to a stmt,
      // or extract last-prefix code from the old code and attach a new code string to that.
      //
      for( Code c=code; c != null; c=c.NextCode ) {
        c.StmtIndex = iStmt;
      }
      // Next holds the index of the following statement, with bit 0x40000000 as a flag. Wherever
      // it is used as an index, the flag is masked off with ~0x40000000.
      int next = Stmts[iStmt].Next;
      if( (next & 0x40000000) != 0 ) {
        // Stmt is the last in its line and will yield to the next line's leader.
        // Attach an XCONT.
        Code lastCode = null;
        for( Code c=code; c != null; c=c.NextCode ) {
          lastCode = c;
        }
        // An XCONT is appended unless the chain already ends with one. If the old tail was a jump
        // target, the chain is passed through OptimizeJumpTargets, which can return a different
        // head.
        if( lastCode is Code.XCONT == false ) {
          Code.XCONT xcont = new Code.XCONT(next, iStmt);
          if( lastCode != null ) {
            lastCode.NextCode = xcont;
            if( lastCode is Code.XJumpTarget ) {
              code = Parser.Wae.OptimizeJumpTargets(code);
            }
          }
          else {
            // An empty chain becomes just the XCONT, which carries the flagged Next value and the
            // statement index.
            code = xcont; // code is null
          }
        }
      }

      Code.XStmt stmt = Stmts[iStmt];
      Code prefix = stmt.FindLastPrefixCode();

      // This branch is reached only when the continuation flag is clear. With no prefix, the
      // statement links straight to the next statement's executable code; with a prefix, the
      // prefix keeps whatever it already links to.
      if( code == null ) {
        if( prefix == null ) {
          code = Stmts[next & ~0x40000000].GetExecCode();
        }
        else {
          // Rebinding old prefix code to a new statement, so reuse old code.
        }
      }
      else if( check ) {
        // Valence checks are gathered only from elements stamped with this statement's index. The
        // XCHECK is prepended only if at least one check was found.
        Code.XCHECK xcheck = new Code.XCHECK();
        for( Code c = code; c != null && c.StmtIndex == iStmt; c = c.NextCode ) {
          c.GatherValenceChecks(xcheck);
        }
        if( xcheck.Count > 0 ) {
          xcheck.StmtIndex = iStmt;
          xcheck.NextCode = code;
          code = xcheck;
        }
      }
      
      // With keepPrefix set, the new code hangs after the last debug prefix, so the stop, trace
      // and monitor settings survive and only this statement's targets are refreshed.
      if( prefix != null & keepPrefix ) {
        prefix.NextCode = code;
        stmt.FixupTargets(Stmts);
      }
      else {
        // The whole chain after the statement head is replaced. The leader of the new entry point
        // must then be pushed into the statements that jump here.
        stmt.NextCode = code;
        stmt.FixupTargets(Stmts);
        Code start = stmt.GetExecCode().Leader;
        // FixAbove counts the statements above that refer to this one. The loop walks upward,
        // subtracting what each FixupTargets patched. For example, with iStmt 5 and FixAbove 2,
        // statement 4 patches 1, statement 3 patches 0 and statement 2 patches 1, which ends the
        // loop with fix 0.
        int fix = stmt.FixAbove;
        if( fix > 0 ) {
          int j;
          for( j=iStmt - 1; (fix -= Stmts[j].FixupTargets(iStmt, start)) > 0 && --j >= 0; ) ;
          Debug.Assert(fix == 0);
        }

        // The downward walk starts at iStmt itself, so a statement that jumps to itself is patched
        // too. It stops once the FixBelow count is used up or the array ends.
        fix = stmt.FixBelow;
        if( fix > 0 ) {
          int j, n = Stmts.Length;
          for( j=iStmt; (fix -= Stmts[j].FixupTargets(iStmt, start)) > 0 && ++j < n; ) ;
          Debug.Assert(fix == 0);
        }

        // StartCode caches the leader of the entry statement, so replacing that statement's code
        // must refresh it.
        if( iStmt == StartStmt ) {
          StartCode = stmt.GetExecCode()?.Leader;
        }
      }
    }

    /// <summary>
    /// Keeps the prefixes of one statement in the order STOP, TRACE, XMonLine. Asking to insert a
    /// prefix that is already present does nothing, and asking to remove one that is present
    /// unlinks it. Otherwise the new prefix goes before the first existing prefix that ranks after
    /// it, or after the last prefix. For example, inserting STOP into [TRACE] puts it first;
    /// inserting TRACE into [STOP, XMonLine] puts it between them.
    /// </summary>
    internal void ModifyPrefix(int iStmt, X xc, bool insert) {
      Code prev = Stmts[iStmt];
      Code code = prev.NextCode;
      for( ; code != null && code.IsPrefix && code.StmtIndex == iStmt; code = code.NextCode ) {
        X x = code.X;
        if( x == xc ) {
          if( insert ) return;
          if( xc == X.XSTOP || xc == X.XTRACE ) StopTraceChanged = true;
          RemovePrefix(prev, code);
          return;
        }
        switch( xc ) {
        case X.XSTOP:
          switch( x ) {
          case X.XTRACE:
          case X.XMonLine:
            if( insert ) {
              StopTraceChanged = true;
              InsertPrefix(prev, new Code.XSTOP()); // insert before trace
            }
            return;
          default:
            Log.Assert(false, $"ModifiedPrefix unrecognized x: {x}");
            return;
          }
          break;
        case X.XTRACE:
          switch( x ) {
          case X.XSTOP: // always insert before trace, so replace when SETTING
            break;
          case X.XMonLine:
            if( insert ) {
              StopTraceChanged = true;
              InsertPrefix(prev, new Code.XTRACE()); // insert before mon
            }
            return;
          default:
            Log.Assert(false, $"ModifiedPrefix unrecognized x: {x}");
            return;
          }
          break;
        case X.XMonLine:
          switch( x ) {
          case X.XTRACE:
          case X.XSTOP:
            break;
          default:
            Log.Assert(false, $"ModifiedPrefix unrecognized x: {x}");
            return;
          }
          break;
        default:
          Log.Assert(false, $"ModifiedPrefix unrecognized xc: {xc}");
          return;
        }
        // prev trails code so that an insertion or removal can relink from the preceding element.
        prev = code;
      }
      // The end of the prefix run was reached without finding xc. Removal then has nothing to do,
      // and insertion appends after the last prefix. A monitor prefix records the statement's
      // positive line number.
      if( insert ) {
        switch( xc ) {
        case X.XSTOP:
          StopTraceChanged = true;
          code = new Code.XSTOP();
          break;
        case X.XTRACE:
          StopTraceChanged = true;
          code = new Code.XTRACE();
          break;
        case X.XMonLine:
          code = new Code.XMonLine(StmtToLine(iStmt));
          break;
        default:
          Log.Assert(false, $"ModifiedPrefix unrecognized xc: {xc}");
          return;
        }
        InsertPrefix(prev, code);
      }
    }
    /// <summary>
    /// insertCode must be a fresh prefix with no link and StmtIndex 0. When it goes directly after
    /// the statement head, entry points that referred to the head or to its old first code are
    /// redirected to it through UpdateCodes. That redirection happens only when DoUpdateCodes is
    /// set.
    /// </summary>
    private void InsertPrefix(Code prevCode, Code insertCode) {
      Debug.Assert(insertCode.IsPrefix, "InsertPrefix expected insertCode.IsPrefix == true");
      Debug.Assert(insertCode.StmtIndex == 0, "InsertPrefix expected insertCode.StmtIndex == 0");
      Debug.Assert(insertCode.NextCode == null, "InsertPrefix expected insertCode.NextCode == null");
      StopTraceChanged = true;
      int iStmt = prevCode.StmtIndex;
      var stmt = Stmts[iStmt];
      bool first = stmt == prevCode;
      Code nextCode = prevCode.NextCode;
      if( first ) {
        // An empty chain gets a terminal element: XEXIT after an end-of-function statement,
        // XCOMPILE otherwise. That element falls through to the next statement's executable code,
        // so the prefix always has a successor.
        if( nextCode == null ) {
          insertCode.StmtIndex = iStmt;
          Code code;
          if( stmt is Code.XStmtEndFunc ) {
            code = new Code.XEXIT(Stmts[iStmt]);
          }
          else {
            code = new Code.XCOMPILE();
          }
          code.StmtIndex = iStmt;
          code.NextCode = Stmts[stmt.Next & ~0x40000000].GetExecCode();
          insertCode.NextCode = code;
          prevCode.NextCode = insertCode;
          UpdateCodes(prevCode, insertCode);
        }
        else {
          insertCode.StmtIndex = iStmt;
          insertCode.NextCode = nextCode;
          prevCode.NextCode = insertCode;
          UpdateCodes(prevCode, insertCode);
          UpdateCodes(nextCode, insertCode);
        }
      }
      else {
        // An insertion further along the prefix run is a plain splice. Entry points target the
        // first prefix, so nothing else needs redirecting.
        Debug.Assert(prevCode.IsPrefix, "InsertPrefix expected prevCode.IsPrefix == true");
        insertCode.StmtIndex = iStmt;
        insertCode.NextCode = nextCode;
        prevCode.NextCode = insertCode;
      }
    }

    /// <summary>
    /// Unlinks removeCode. If it was the first element after the statement head, references to it
    /// are moved to its successor.
    /// </summary>
    private void RemovePrefix(Code prevCode, Code removeCode) {
      StopTraceChanged = true;
      int iStmt = prevCode.StmtIndex;
      Debug.Assert(iStmt == removeCode.StmtIndex, "RemovePrefix expected prevCode.StmtIndex == removeCode.StmtIndex");
      Debug.Assert(removeCode.IsPrefix, "RemovePrefix expected removeCode.IsPrefix == true");
      Debug.Assert(prevCode.NextCode == removeCode, "RemovePrefix expected prevCode.NextCode == removeCode");
      var stmt = Stmts[iStmt];
      bool first = stmt == prevCode;
      Code nextCode = removeCode.NextCode;
      if( first ) {
        // Below presumes removeCode.NextCode != null
        prevCode.NextCode = nextCode;
        UpdateCodes(removeCode, nextCode);
      }
      else {
        Debug.Assert(prevCode.IsPrefix, "RemoveCode expected prevCode.IsPrefix == true");
        prevCode.NextCode = nextCode;
      }
    }

    /// <summary>
    /// Does nothing unless DoUpdateCodes is set. References are compared by their UnLeader form.
    /// Execution pointers (current code, each pending frame's code, false branches and StartCode)
    /// receive the Leader form, while NextCode links receive newCode as given.
    /// </summary>
    private void UpdateCodes(Code oldCode, Code newCode) {
      // Scan this CodeBlock for oldCode and replace with newCode.
      if( DoUpdateCodes ) {
        oldCode = oldCode?.UnLeader;
        newCode = newCode?.UnLeader;
        // Scan the CodeBlock in the Si node for this function or expression.
        if( Apl.CurrCode?.UnLeader == oldCode ) {
          Apl.CurrCode = newCode?.Leader;
        }
        // Pending frames are walked back until the first FNEOS frame, so an SI stack containing
        // one is expected.
        for( Si si=Apl.Si.PrevSi; si.Type!=SiType.FNEOS; si=si.PrevSi ) {
          if( si.PendCurrCode?.UnLeader == oldCode ) {
            si.PendCurrCode = newCode?.Leader;
          }
        }
        for( int iStmt=HeadStmt; iStmt <= TailStmt; iStmt++ ) {
          Code.XStmt stmt = Stmts[iStmt];
          Code nextCode = null;
          for( Code code = stmt; code != null && code.StmtIndex == iStmt; code = nextCode ) {
            nextCode = code.NextCode;
            // The code != newCode test matters when newCode itself links to oldCode. For example,
            // InsertPrefix sets insertCode.NextCode to the old first code before calling
            // UpdateCodes, and without this test insertCode would link to itself.
            if( code.NextCode == oldCode  && code != newCode ) {
              code.NextCode = newCode;
            }
            if( code.GetFalse()?.UnLeader == oldCode ) {
              code.FixupFalse(newCode?.Leader);
            }
          }
        }
        if( StartCode?.UnLeader == oldCode ) {
          StartCode = newCode?.Leader;
        }
      }
    }
    /// <summary>
    /// Set by every prefix insertion or removal and cleared by ReflowStopTrace.
    /// </summary>
    private bool StopTraceChanged = false;

    /// <summary>
    /// Forces a reflow even when no prefix edit was recorded.
    /// </summary>
    internal void ReflowFlow() { StopTraceChanged = true; ReflowStopTrace(); }

    internal void ReflowStopTrace() {
      //  Recompute jumps around STOP and TRACE prefixes by creating a dummy fn=CodeBlock.
      if( StopTraceChanged ) {
        // The source is recompiled into a scratch block with the current line info, so that its
        // statements carry jump data computed with the present stops and traces. Only Next,
        // NextFalse, FixAbove and FixBelow are copied back, for HeadStmt..TailStmt. The live code
        // chains and prefixes are kept. This relies on the recompile producing the same statement
        // indexes.
        StopTraceChanged = false;
        var reflow = new CodeBlock(this.Apl);
        reflow.Src = this.Src;
        FnLineInfo[] lineInfo = GetLineInfo();
        Apl.ConStruct.DefineFunc(reflow, 0, null, lineInfo);
        // Patch stmts over HeadStmt..TailStmt
        var reflowStmts = reflow.Stmts;
        var actStmts = this.Stmts;
        for( int iStmt=HeadStmt; iStmt<=TailStmt; iStmt++ ) {
          var actStmt = actStmts[iStmt];
          var reflowedStmt = reflowStmts[iStmt];
          actStmt.Next = reflowedStmt.Next;
          actStmt.NextFalse = reflowedStmt.NextFalse;
          actStmt.FixAbove = reflowedStmt.FixAbove;
          actStmt.FixBelow = reflowedStmt.FixBelow;
          actStmt.FixupTargets(actStmts);
        }
      }
    }

    internal Code GetExecCode(int iStmt) {
      Code code = Stmts[iStmt].GetExecCode();
      return code;
    }

    /// <summary>
    /// A negative LineNo marks a statement that continues the line given by its absolute value, for
    /// example the second statement of a diamond-separated line. This returns the positive line in
    /// both cases.
    /// </summary>
    internal int StmtToLine(int iStmt) {
      int lineNo = Stmts[iStmt].LineNo;
      return lineNo < 0 ? -lineNo : lineNo;
    }

    /// <summary>
    /// Targets at or before HeadLine, or past TailLine, resolve to HeadStmt. Otherwise the first
    /// statement whose LineNo equals the target, which is the line's leading statement, is found by
    /// a linear scan and cached in LineMap. If the scan passes the target line without a match,
    /// DestinationError is thrown.
    /// </summary>
    internal int LineToStmt(int targetLine) {
      if( targetLine <= HeadLine || targetLine > TailLine ) {
        return HeadStmt;
      }
      else {
        if( LineMap == null ) {
          LineMap = new Dictionary<int, int>();
        }
        if( LineMap.TryGetValue(targetLine, out int iStmt) ) {
          return iStmt;
        }

        for( iStmt=HeadStmt; iStmt <= TailStmt; iStmt++ ) {
          int lineNo = Stmts[iStmt].LineNo;
          if( lineNo == targetLine ) {
            LineMap.Add(targetLine, iStmt);
            return iStmt;
          }
          if( lineNo < 0 ) {
            lineNo = -lineNo;
          }
          if( lineNo > targetLine ) break;
        }

        throw new DestinationError();
      }
    }

    internal CodeBlock LineToBlock(int iLine) {
      // return the lambda in this lambda containing iLine
      // assume caller checked that iLine is inside this lambda's legit range
      int iStmt = LineToStmt(iLine);
      // Node flags with nfTypeMask bits set mark non-function nodes. The loop climbs OwnerNode
      // links until it reaches a function node, or returns null when the chain runs out.
      int iNode = Stmts[iStmt].NodeIndex;
      FnNode node = Nodes[iNode];
      while( (node.Flags & FnNodeFlags.nfTypeMask) != 0 ) {
        iNode = node.OwnerNode;
        if( iNode < 0 ) {
          // iLine is in no lambda
          return null;
        }
        node = Nodes[iNode];
      }
      Debug.Assert((node.Flags & FnNodeFlags.nfTypeMask) == 0, "LineToBlock expected (node.Flags & FnNodeFlags.nfTypeMask) == FnNodeFlags.ntFunc");
      // Node 0 is this block itself. Any other function node is a nested lambda, whose block is
      // found through the header of its first statement.
      if( iNode == 0 ) {
        return this;
      }
      else {
        Code.XStmt stmt = Stmts[node.FirstStmt];
        return stmt.GetHeader();
      }
    }

    /// <summary>
    /// Caches the line-to-statement results of LineToStmt. It is created on first use.
    /// </summary>
    public Dictionary<int, int> LineMap { get; private set; }

    /// <summary>
    /// The error fields are filled while the block is compiled and are read back by
    /// GetOuterSyntaxInfo.
    /// </summary>
    internal int ErrorStatementIndex { get; set; }
    internal FnErr ErrorReason { get; set; }
    internal int ErrorAt { get; set; }
    internal int TestStmt { get; set; }

    /// <summary>
    /// A negative NextFalse means the statement has no separate false target, so both outcomes use
    /// Next. The value returned is the raw Next or NextFalse, and may include the 0x40000000 flag.
    /// </summary>
    internal int DecodeBranchStmtIndex(int iStmt, bool isTrue) {
      Code.XStmt stmt = Stmts[iStmt];
      if( isTrue || stmt.NextFalse < 0 ) {
        return stmt.Next;
      }
      else return stmt.NextFalse;
    }

    /// <summary>
    /// Builds an XCONT only if the current statement of the SI ends its line, as shown by the flag
    /// bit in Next.
    /// </summary>
    internal Code ConditionalCont() {
      // Return null or cont in current code block
      int iStmt = Apl.Si.CurrStmt;
      int next = Stmts[iStmt].Next;
      return (next & 0x40000000) == 0 ? null : new Code.XCONT(next, iStmt);
    }

    /// <summary>
    /// Replaces the entry code, so running the block raises the stored outer syntax error instead
    /// of executing statements.
    /// </summary>
    internal void SetOuterSyntaxError() {
      StartCode = new Code.XOSYNTAX().Leader;
    }

    /// <summary>
    /// The message comes from the first fnErrTab entry that matches ErrorReason. A "%s" is replaced
    /// by a position such as " at line [3.2]", by " at line [3]" when the statement number is 0, or
    /// by nothing when ErrorAt is 0. An empty message, or no match at all, yields "Unknown".
    /// </summary>
    internal void GetOuterSyntaxInfo(out int errLine, out int errStmt, out string errMsg) {
      LineAndStatementNumbersOfStatement(ErrorStatementIndex, out errLine, out errStmt);
      foreach( var err in ConStruct.fnErrTab ) {
        if( err.code == ErrorReason ) {
          errMsg = err.msg;
          if( string.IsNullOrEmpty(errMsg) ) break;
          if( errMsg.Contains("%s") ) {
            if( ErrorAt > 0 ) {
              LineAndStatementNumbersOfStatement(ErrorAt, out int atLine, out int atStmt);
              if( atStmt > 0 ) {
                errMsg = errMsg.Replace("%s", $" at line [{atLine}.{atStmt}]");
              }
              else {
                errMsg = errMsg.Replace("%s", $" at line [{atLine}]");
              }
            }
            else {
              errMsg = errMsg.Replace("%s", "");
            }
          }
          return;
        }
      }
      errMsg = "Unknown";
    }

    /// <summary>
    /// A leading statement reports its line with stmtOnLine 0. For a continuation, the count runs
    /// back to the leading statement. For example, statements 4, 5 and 6 with LineNo 2, -2 and -2
    /// give statement 5 → [2, 2] and statement 6 → [2, 3]. The backward walk never examines index
    /// 0. An index past TailStmt gives TailLine+1 and 0.
    /// </summary>
    internal void LineAndStatementNumbersOfStatement(int stmtIndex, out int line, out int stmtOnLine) {
      // We accept TailStmt+1 to get information about an error at the end of the function
      if( stmtIndex <= TailStmt ) {
        line = Stmts[stmtIndex].LineNo;
        if( line < 0 ) {
          line = -line;
          stmtOnLine = 1;
          for( int j = stmtIndex - 1; j > 0; j-- ) {
            ++stmtOnLine;
            if( line == Stmts[j].LineNo ) {
              break;
            }
          }
        }
        else {
          stmtOnLine = 0;
        }
      }
      else {
        line = TailLine + 1;
        stmtOnLine = 0;
      }
    }

    /// <summary>
    /// The first local with the same name decides the result: its definition if it is a SymInit,
    /// otherwise null.
    /// </summary>
    internal SymDef FindInnerSym(Sym outerSym) {
      string name = outerSym.Name;
      foreach( Sym sym in LocalsList ) {
        if( sym.Name == name ) {
          if( sym is SymInit ) {
            return sym.Def;
          }
          else return null;
        }
      }
      return null;
    }

    /// <summary>
    /// Produces one entry per leading statement, skipping continuations. An entry is a clone of the
    /// statement's Info, or null when its flags are zero. If every entry would be null, the result
    /// is null instead.
    /// </summary>
    internal FnLineInfo[] GetLineInfo() {
      var lines = new List<FnLineInfo>();
      bool any = false;
      for( int i = 0; i < Stmts.Length; i++ ) {
        var stmt = Stmts[i];
        int line = stmt.LineNo;
        if( line < 0 ) continue;
        var flags = stmt.Flags;
        if( flags != 0 ) {
          any = true;
          lines.Add(stmt.Info.Clone(true));
        }
        else {
          lines.Add(null);
        }
      }
      if( any ) {
        return lines.ToArray();
      }
      else return null;
    }

    /// <summary>
    /// With lineInfo given, each leading statement takes its line's entry, or FnLineInfo.Default,
    /// cloned. Each continuation takes the preceding leading statement's entry with its flags cut
    /// down to Trace. This expects the first statement to be a leading one.
    /// </summary>
    internal void ApplyStopsAndTraces(FnLineInfo[] lineInfo = null) {
      if( lineInfo != null ) {
        FnLineInfo defaultLine = null;
        for( int i = 0; i < Stmts.Length; i++ ) {
          var stmt = Stmts[i];
          int line = stmt.LineNo;
          if( line >= 0 ) {
            defaultLine = lineInfo[line];
            if( defaultLine == null ) {
              defaultLine = FnLineInfo.Default;
            }
          }
          else {
            defaultLine.Flags = defaultLine.Flags & FnStmtFlags.Trace;
          }
          stmt.Info = defaultLine.Clone(true);
        }
      }

      // Each leading statement sets both STOP and TRACE from its own flags. A continuation never
      // gets STOP but reuses the TRACE decision of the line it continues.
      bool doStop = false;
      bool doTrace = false;
      for( int i=0; i<Stmts.Length; i++ ) {
        var stmt = Stmts[i];
        var flags = stmt.Flags;
        int line = stmt.LineNo;
        if( line >= 0 ) {
          doStop = flags.HasFlag(FnStmtFlags.Stop);
          doTrace = flags.HasFlag(FnStmtFlags.Trace);
        }
        else {
          doStop = false;
        }
        ModifyPrefix(i, X.XSTOP, doStop);
        ModifyPrefix(i, X.XTRACE, doTrace);
      }
    }

    internal bool SetMon(bool set) { // note: "set" is contextual keyword, so avoid it in the signature
      if( IsLocked ) {
        MonEntries = null;
        return false;
      }
      for( int i=0; i<Stmts.Length; i++ ) {
        var stmt = Stmts[i];
        int line = stmt.LineNo;
        if( set && line > 0 ) {
          var kw = ConStruct.ClassifyStmt(Src, stmt.SrcOffset, out int _, out int _);
          ModifyPrefix(i, X.XMonLine, kw != KW.DEF);
        }
        else {
          ModifyPrefix(i, X.XMonLine, false);
        }
      }
      if( set ) {
        // One fresh MonEntry is created per line in HeadLine..TailLine, and the same array is
        // handed down to the nested code blocks.
        var monEntries = new MonEntry[LineCount];
        for( int i=0; i<monEntries.Length; i++ ) {
          monEntries[i] = new MonEntry();
        }
        SetMonEntries(monEntries);
      }
      else {
        SetMonEntries(null);
      }
      return true;
    }

    /// <summary>
    /// Assigns the same array reference to this block and, recursively, to every initialized local
    /// whose definition has a code block.
    /// </summary>
    private void SetMonEntries(MonEntry[] entries) {
      MonEntries = entries;
      foreach( Sym s in Locals ) {
        if( s.IsInit ) {
          SymDef d = s.Def;
          if( d != null && d.HasCode ) {
            CodeBlock cb = d.GetCodeBlock();
            if( cb != null ) {
              cb.SetMonEntries(entries);
            }
          }
        }
      }
    }

    /// <summary>
    /// Maps the header symbols and every local onto the target symbol table, then has each local's
    /// definition remap its own symbols. Expects BlockName and Locals' definitions to be set.
    /// </summary>
    internal void RenameSym(SymTab targetSymTab) {
      BlockName = targetSymTab.RemapSym(BlockName);
      ResName = targetSymTab.RemapSym(ResName);
      LeftName = targetSymTab.RemapSym(LeftName);
      RightName = targetSymTab.RemapSym(RightName);
      if( Locals != null ) {
        for( int i=0; i<Locals.Length; i++ ) {
          Locals[i] = targetSymTab.RemapSym(Locals[i]);
          if( Locals[i].Name != BlockName.Name ) {
            // don't continue on the block's own name
            Locals[i].Def.RemapSym(targetSymTab);
          }
        }
      }
    }

    /// <summary>
    /// Statements are scanned in order. Lower LineNo values, which include all continuations, are
    /// skipped, and a higher positive one ends the search with false. On the matching line, only
    /// the NonDebugFlags of the new info are kept. A STOP prefix changes only when the stop state
    /// flips.
    /// </summary>
    internal bool SetLineInfo(FnLineInfo info, int line) {
      foreach( var stmt in Stmts ) {
        if( stmt.LineNo < line ) continue;
        if( stmt.LineNo > line ) return false;
        // here when we've got the right line
        var curr = stmt.Info;
        bool wasBreak = curr.IsBreak;
        bool wasTrace = curr.IsTrace;
        stmt.Info = info.Clone(true);
        stmt.Info.Flags &= FnStmtFlags.NonDebugFlags;
        info = stmt.Info;
        bool isBreak = info.IsBreak;
        bool isTrace = info.IsTrace;
        if( isBreak != wasBreak ) {
          ModifyPrefix(stmt.StmtIndex, X.XSTOP, isBreak);
        }
        if( isTrace != wasTrace ) {
          // When trace flips, the continuations that directly follow, those with LineNo -line,
          // take the subset of the new flags shown here and get the same trace prefix change.
          var other = info.Flags & (FnStmtFlags.NoStop
                                  | FnStmtFlags.Trace     
                                  | FnStmtFlags.RegClosed 
                                  | FnStmtFlags.Debug_Susp
                                  | FnStmtFlags.Debug_Run 
                                  | FnStmtFlags.Debug_Pend
                                  | FnStmtFlags.Debug_Exit
                                  );
          ModifyPrefix(stmt.StmtIndex, X.XTRACE, isTrace);
          // fixup continuation statements
          for( int i=stmt.StmtIndex+1; i<Stmts.Length; i++ ) {
            var xs = Stmts[i];
            if( xs.LineNo != -line ) break;
            Stmts[i].Flags = other;
            ModifyPrefix(i, X.XTRACE, isTrace);
          }
        }
        // Any prefix edit above sets StopTraceChanged, so this reflows jumps only when something
        // actually changed.
        ReflowStopTrace();
        return true;
      }
      return false;
    }

    /// <summary>
    /// Token classes for the header scanner; each value is a column index into fnslrt.
    /// </summary>
    private const int F_BAD = 0;
    private const int F_WHITE = 1;
    private const int F_SEMI = 2;
    private const int F_LET = 3;
    private const int F_LBRACE = 4;
    private const int F_RBRACE = 5;
    private const int F_ID = 6;

    /// <summary>
    /// Classifies the leading keyword. DEF and CLASS set FnFlags.Def, PUBLIC hands off to
    /// ParseMethodHeader, and any keyword other than APL is rejected. The remaining characters are
    /// turned into F_* tokens that drive the fnslrt state machine, and certain states assign the
    /// result, left, block and right names and the Kind. Parsing ends on a character that moves an
    /// accepting state to 14. The character at that point must be a comment, a line end or the end
    /// of the source.
    /// </summary>
    internal void ParseFuncHeader(Chars src, ref int i, out int inext) {
      List<Sym> argNames = new List<Sym>();
      LocalsList = new List<Sym>();
      Kind = SymKind.Var;
      int iTokenend = -1;
      Sym nameSym = null;

      bool canAddPredefAndUndefNames = true;
      int iStart = i;
      int iLimit = src.Length;
      KW kw;
      int l, tphase;
      inext = i;
      kw = ConStruct.ClassifyStmt(src, i, out l, out tphase);
      if( kw != KW.APL ) {
        if( kw == KW.DEF || kw == KW.CLASS ) {
          Flags |= FnFlags.Def;
          i += l;
        }
        else if( kw == KW.PUBLIC ) {
          Flags |= FnFlags.Def | FnFlags.Public;
          i += l;
          ParseMethodHeader(ref i, ref inext, iStart, ref src, ref nameSym);
          return;
        }
        else throw new DefnError();
      }

      // An empty header (line end, NUL or end of source right after the keyword) is a DefnError.
      src.SkipWhite(ref i);           // there must be more tokens
      char c = src[i];
      if( c == '\r'
       || c == '\0'
       || i >= iLimit
        ) {
        throw new DefnError();
      }

      HeadLocOffset = -1;
      HeadComOffset = -1;
      tphase = 1;
      int ftoken;
      while( i < iLimit ) {
        c = src[i];
        switch( c ) {
        case '\t':
        case ' ':
          ftoken = F_WHITE;
          ++i;
          break;
        case ';':
          // HeadLocOffset records the first semicolon relative to the header start, marking where
          // the local-name list begins.
          if( HeadLocOffset < 0 ) {
            HeadLocOffset = i - iStart;
          }
          ftoken = F_SEMI;
          ++i;
          break;
        case '←':
          ftoken = F_LET;
          ++i;
          break;
        case '{':
          ftoken = F_LBRACE;
          ++i;
          break;
        case '}':
          ftoken = F_RBRACE;
          ++i;
          break;
        // A quad name counts as an identifier only if it is a variable, the watchpoint name, or a
        // name with Magic whose symbol name matches. Any other quad name becomes F_BAD.
        case '⎕':
          iTokenend = i++;
          string qName = Parser.ScanID(src, ref i).ToUpperInvariant();
          QDef qd = Parser.LookupQname(qName);
          if( qd == null ) {
            ftoken = F_BAD;
          }
          else {
            nameSym = qd.sym;
            if( nameSym.IsVar ) {
              ftoken = F_ID;
            }
            else if( qd.qnum == Q.WATCHPOINT ) {
              ftoken = F_ID;
            }
            else if( qd.Magic != null ) {
              if( nameSym.Name.ToUpper()=="⎕"+qName.ToUpper() ) {
                ftoken = F_ID;
              }
              else {
                ftoken = F_BAD;
              }
            }
            else {
              ftoken = F_BAD;
            }
          }
          break;
        default:
          // A character that cannot start a name becomes F_BAD without being consumed, so in an
          // accepting state it ends the header with i pointing at it.
          if( !Parser.IsLet(c) ) {
            ftoken = F_BAD;
          }
          else {
            iTokenend = i;
            nameSym = Apl.SymTab[Parser.ScanID(src, ref i)];
            ftoken = F_ID;
          }
          break;
        }
        // For example, "r←f y" runs 1 →(r) 7 →(←) 8 →(f) 13 →(space) 13 →(y) 9 →(line end) 14.
        // That leaves ResName r, BlockName f, RightName y and Kind Monad. "x f y" reaches state
        // 10, where the names shift to Left x, Block f and Right y.
        tphase = fnslrt[tphase, ftoken];
        switch( tphase ) {
        case 0:
          HeaderError = true;
          HeaderErrorOffset = i;
          throw new DefnError();
        case 2:
          ResName = BlockName;
          Kind = SymKind.Var;
          break;
        // States 2 to 6 handle a braced left argument, as in "{x} f y". State 4 takes the braced
        // name as LeftName and sets Kind to Ambi, which stays unless state 10 is reached later.
        case 4:
          Kind = SymKind.Ambi;
          LeftName = nameSym;
          break;
        case 5:
          BlockName = nameSym;
          break;
        case 6:
          RightName = nameSym;
          break;
        case 7:
          BlockName = nameSym;
          Kind = SymKind.Nilad;
          break;
        case 8:
          Kind = SymKind.Var;
          break;
        case 9:
          RightName = nameSym;
          Kind = SymKind.Monad;
          break;
        case 10:
          if( ftoken == F_WHITE ) break;
          LeftName = BlockName;
          BlockName = RightName;
          RightName = nameSym;
          Kind = Flags.HasFlag(FnFlags.Def) ? SymKind.Dyad : SymKind.Ambi;
          break;
        // States 11 and 12 read local names after a semicolon. The header argument names are added
        // to the list once, before the first local, so the arguments come first.
        case 12:
          if( ftoken == F_WHITE ) break;
          if( canAddPredefAndUndefNames ) {
            canAddPredefAndUndefNames = false;
            AddArgNames(argNames);
          }
          argNames.Add(nameSym);
          break;
        case 13:
          if( ftoken == F_WHITE ) break;
          ResName = BlockName;
          BlockName = nameSym;
          Kind = SymKind.Nilad;
          break;
        case 14:
          goto Done;
        // State 15 is reached when a fourth name follows a dyadic header. The error offset points
        // at the start of that name.
        case 15:
          HeaderError = true;
          HeaderErrorOffset = i = iTokenend;
          throw new DefnError();
        }
      }
      // If the source ends inside the header, the current state must be one whose F_BAD column
      // leads to 14, that is an accepting state.
      Done:
      if( tphase != 14 && fnslrt[tphase, 0] != 14 ) {
        HeaderError = true;
        HeaderErrorOffset = i;
        throw new DefnError();
      }

      // Without a local list, HeadLocOffset marks the end of the header.
      if( HeadLocOffset < 0 ) {
        HeadLocOffset = i - iStart; // tolerance
      }

      src.SkipWhite(ref i);
      switch( src[i] ) {
      case '⍝':
        // HeadComOffset is set back over the blanks before the comment, so it marks where the
        // header text ends. The comment is then skipped to its line end, and inext is placed after
        // CR, LF or CRLF.
        int comStart = i - 1; // extend back upto blanks at end of header
        while( Chars.IsWhite(src[comStart]) ) --comStart;
        HeadComOffset = comStart + 1 - iStart;
        ++i;
        while( !Parser.IsEOL(src[i]) ) ++i;
        if( src[i] == '\0' ) {
          i = inext = iLimit;
        }
        else if( src[i] == '\r' ) {
          inext = i + 1;
          if( src[inext] == '\n' ) ++inext;
        }
        else if( src[i] == '\n' ) {
          inext = i + 1;
        }
        break;
      case '\0':
        i = inext = iLimit;
        break;
      case '\r':
        inext = i + 1;
        if( src[inext] == '\n' ) ++inext;
        break;
      case '\n':
        inext = i + 1;     // the code block can continue right after the header
        break;
      // A closing ∇ or ⍫ is accepted only when nothing but whitespace follows it before the end of
      // the source.
      case '∇':
      case '⍫':
        inext = i + 1;
        src.SkipWhite(ref inext);
        if( src[inext] == '\0' ) {
          i = inext;
          break;
        }
        goto default;
      default:
        HeaderError = true;
        HeaderErrorOffset = i;
        throw new DefnError();
      }

      // A quad block name is allowed only for the watchpoint or for a system name that has Magic.
      if( BlockName.IsQuad ) {
        QDef qd = BlockName.Def.GetQDef();
        if( qd.qnum != Q.WATCHPOINT ) {
          if( qd.Magic == null ) {
            throw new DefnError();
          }
        }
      }

      if( canAddPredefAndUndefNames ) {
        AddArgNames(argNames);
      }

      // Every header name must be a variable or a name with code; otherwise DefnError is thrown. A
      // duplicate name is an OuterSyntaxError(34) for Def blocks and is ignored otherwise.
      foreach( Sym s in argNames ) {
        if( s.IsVar || s.HasCode ) {
          bool ok = AddLocal(s, null);
          if( !ok && Flags.HasFlag(FnFlags.Def) ) {
            throw new OuterSyntaxError(34);
          }
        }
        else {
          throw new DefnError(); // arg name is label
        }
      }
    }

    /// <summary>
    /// Converts the three arguments with FromCs into a three-element array, calls the engine method
    /// named "Foo" through the _a_p_l_e_n_g_i_n_e_ field, and converts its first two results back
    /// with ToCs.
    /// </summary>
    public (object, object) Foo(object arg, object AplArray, object a) {
        var args = _a_p_l_e_n_g_i_n_e_.NewAval(3);
        args[0] = _a_p_l_e_n_g_i_n_e_.FromCs(arg);
        args[1] = _a_p_l_e_n_g_i_n_e_.FromCs(AplArray);
        args[2] = _a_p_l_e_n_g_i_n_e_.FromCs(a);
        var retArray = _a_p_l_e_n_g_i_n_e_.CallMethod("Foo", args);
        _a_p_l_e_n_g_i_n_e_.ToCs(retArray[0], out object aplVariables);
        _a_p_l_e_n_g_i_n_e_.ToCs(retArray[1], out object gridResponse);
        return (aplVariables, gridResponse);
    }

    internal HeaderToken ParseHeaderToken(Chars src, ref int i, bool canHaveDefault) {
      src.SkipWhite(ref i);
      string name = Parser.ScanID(src, ref i);
      if( name.Length == 0 ) return null;
      HeaderToken argToken = null;
      src.SkipWhite(ref i);
      bool nsTag = false;
      while( src[i] == '.' ) {
        nsTag = true;
        ++i;
        src.SkipWhite(ref i);
        string label = Parser.ScanID(src, ref i);
        if( label.Length == 0 ) throw new DefnError();
        name += "." + label;
      }
      switch( src[i] ) {
      case '[':
        argToken = new HeaderToken{
          Type = ParseTypeName(ref name),
          Rank = ParseCastRank(src, ref i),
        };
        if( src[i] != '@' ) throw new DefnError();
        goto case '@';
      case '@':
        if( argToken == null ) argToken = new HeaderToken{ Type = ParseTypeName(ref name) };
        ++i;    // guaranteed to have '@'
        src.SkipWhite(ref i);
        name = Parser.ScanID(src, ref i);
        src.SkipWhite(ref i);
        if( name.Length == 0 ) throw new DefnError();
        argToken.Sym = Apl.SymTab[name];
        return argToken;
      case '←':
        if( canHaveDefault ) {
          throw new NonceError("Don't yet support default arguments");
        }
        break;
      }
      if( nsTag ) throw new DefnError();
      return new HeaderToken(Apl.SymTab[name]);
    }

    /// <summary>
    /// Each bracket pair adds to the rank: "[]" gives 1 and "[;]" gives 2. Repeated
    /// single-dimension pairs count downward as negative values, so "[][]" gives -2 and "[][][]"
    /// gives -3. Mixing a multi-dimension pair with any other pair, as in "[;][]" or "[][;]", is a
    /// DefnError.
    /// </summary>
    private static int ParseCastRank(Chars src, ref int i) {
      int rank = 0;
      src.SkipWhite(ref i);
      while( src[i] == '[' ) {
        ++i;
        src.SkipWhite(ref i);
        int dims = 1;
        while( src[i] == ';' ) {
          ++dims;
          ++i;
          src.SkipWhite(ref i);
        }
        if( src[i] != ']' ) throw new DefnError();

        if( rank == 0 ) {
          // First element with explicit rank
          rank = dims;
        }
        else if( rank > 0 ) {
          if( rank == 1 ) {
            if( dims > 1 ) {
              // Heterogeneous inputs
              throw new DefnError();
            }
            else {
              // Homogeneous inputs: Ambivalent
              rank = -2;
            }
          }
          else {
            // Previous input elements have explicit rank
            throw new DefnError();
          }
        }
        else if( rank < 0 ) {
          // Previous input elements have NEGATIVE ambivalent rank
          if( dims > 1 ) throw new DefnError();
          --rank;
        }

        ++i; // we know we must be at a ']'
        src.SkipWhite(ref i);
      }
      return rank;
    }

    /// <summary>
    /// Names must be unique within LocalsList; a clash returns false and adds nothing. A non-null
    /// init wraps the symbol in a SymInit.
    /// </summary>
    internal bool AddLocal(Sym sym, SymDef init) {
      string name = sym.Name;
      foreach( Sym p in LocalsList ) {
        if( p.Name == name ) {
          return false;
        }
      }
      if( init==null ) {
        LocalsList.Add(sym);
      }
      else {
        LocalsList.Add(new SymInit(sym, init));
      }
      return true;
    }

    /// <summary>
    /// The label's definition holds its line number. In Def blocks any name clash fails. Otherwise
    /// it replaces an uninitialized local or an earlier label of the same name, but not another
    /// initialized local.
    /// </summary>
    internal bool AddLabel(Sym sym, int lineNo) {
      string name = sym.Name;
      SymDef init = new SymDefLabel(sym, new Aval(lineNo));
      for( int i=0; i<LocalsList.Count; i++ ) {
        var s = LocalsList[i];
        if( s.Name == name ) {
          if( Flags.HasFlag(FnFlags.Def) ) {
            return false;
          }
          else if( !s.IsInit || s.IsLabel ) {
            LocalsList[i] = new SymInit(sym, init);
            return true;
          }
          else {
            return false;
          }
        }
      }
      LocalsList.Add(new SymInit(sym, init));
      return true;
    }

    /// <summary>
    /// Snapshots LocalsList into the Locals array that Lock, SetMonEntries, RenameSym and Patch
    /// walk.
    /// </summary>
    internal void FixLocals() {
      this.Locals = LocalsList?.ToArray();
    }

    /// <summary>
    /// Adds the result, left and right names in that order, skipping any already present. Using the
    /// same symbol for the left and right argument is a DefnError.
    /// </summary>
    private void AddArgNames(List<Sym> names) {
      if( ResName != null ) {
        names.Add(ResName);
      }

      if( LeftName != null && !names.Contains(LeftName) ) {
        if( RightName == LeftName ) {
          throw new DefnError(); // names too dup
        }
        names.Add(LeftName);
      }

      if( RightName != null && !names.Contains(RightName) ) {
        names.Add(RightName);
      }
    }

    /// <summary>
    /// LocalsList is built while the header and labels are parsed; Locals is its array snapshot
    /// taken by FixLocals.
    /// </summary>
    internal List<Sym> LocalsList;
    internal Sym[] Locals;
    /// <summary>
    /// One entry per line, shared by reference with the nested code blocks through SetMonEntries.
    /// </summary>
    internal MonEntry[] MonEntries;
    private AplEngine _a_p_l_e_n_g_i_n_e_;
    internal bool HeaderError = false;
    /// <summary>
    /// Offset into the source where header parsing failed; -1 when no failure has been recorded.
    /// </summary>
    internal int HeaderErrorOffset = -1;
    /// <summary>
    /// HeadLocOffset and HeadComOffset are relative to the header start; -1 means not yet found.
    /// </summary>
    internal int HeadLocOffset {
      get;
      set;
    } = -1;
    internal int HeadComOffset {
      get;
      set;
    } = -1;
    /// <summary>
    /// Holds the creation time in UTC, unless deserialization overwrites it.
    /// </summary>
    internal DateTime Timestamp = DateTime.UtcNow;
    internal DceasInfo DceasInfo = null;
    /// <summary>
    /// Gates UpdateCodes; while false, prefix edits leave external references untouched.
    /// </summary>
    internal bool DoUpdateCodes = false;

    internal string[] GetLines(out FnStmtFlags[] flags) {
      // This is called to extract the code of a lambda from it's parent
      int count = LineCount;
      var lines = new string[count];
      flags = new FnStmtFlags[count];
      int currLine = -1;
      int i = HeadStmt;
      for( ; i <= TailStmt; i++ ) {
        var stmt = Stmts[i];
        string line = stmt.GetSource(out string[] conts);
        int stmtLine = stmt.LineNo;
        if( stmtLine >= 0 ) {
          Debug.Assert(stmtLine == HeadLine + currLine + 1);
          currLine = stmtLine - HeadLine;
          Debug.Assert(lines[currLine] == null);
          lines[currLine] = line;
          flags[currLine] = stmt.Flags;
        }
        else {
          // November 2019: !!!IMPORTANT!!! This changed from space to diamond.
          // The value of continuing this way is about readability of the source code.
          Debug.Assert(lines[currLine] != null);
          lines[currLine] += "⋄" + line;
        }
        if( conts != null ) {
          foreach( string cont in conts ) {
            lines[++currLine] = cont;
          }
        }
      }
      Debug.Assert(currLine + HeadLine == TailLine);
      Debug.Assert(i == TailStmt + 1);
      return lines;
    }

    internal string[] GetLines(out FnLineInfo[] info) {
      // This is called to extract the code of a lambda from it's parent
      int count = LineCount;
      // Like the flags overload, but each slot gets a clone of the statement's Info, and the extra
      // physical lines get a fresh FnLineInfo.
      var lines = new string[count];
      info = new FnLineInfo[count];
      int currLine = -1;
      int i = HeadStmt;
      for( ; i <= TailStmt; i++ ) {
        var stmt = Stmts[i];
        string line = stmt.GetSource(out string[] conts);
        int stmtLine = stmt.LineNo;
        if( stmtLine >= 0 ) {
          Debug.Assert(stmtLine == HeadLine + currLine + 1);
          currLine = stmtLine - HeadLine;
          Debug.Assert(lines[currLine] == null);
          lines[currLine] = line;
          info[currLine] = stmt.Info.Clone(false);
        }
        else {
          // November 2019: !!!IMPORTANT!!! This changed from space to diamond.
          // The value of continuing this way is about readability of the source code.
          Debug.Assert(lines[currLine] != null);
          lines[currLine] += "⋄" + line;
        }
        if( conts != null ) {
          foreach( string cont in conts ) {
            lines[++currLine] = cont;
            info[currLine] = new FnLineInfo();
          }
        }
      }
      Debug.Assert(currLine + HeadLine == TailLine);
      Debug.Assert(i == TailStmt + 1);
      return lines;
    }

    internal string GetCode(out FnLineInfo[] info) {
      // This is called to extract the code of a lambda from it's parent
      int count = LineCount;
      // Builds the same text as GetLines as one string, with line breaks between lines; info
      // follows the same per-line rules.
      var code = new StringBuilder();
      info = new FnLineInfo[count];
      int currLine = -1;
      int i = HeadStmt;
      for( ; i <= TailStmt; i++ ) {
        var stmt = Stmts[i];
        string line = stmt.GetSource(out string[] conts);
        int stmtLine = stmt.LineNo;
        if( stmtLine >= 0 ) {
          Debug.Assert(stmtLine == HeadLine + currLine + 1);
          currLine = stmtLine - HeadLine;
          if( currLine > 0 )
            code.AppendLine();
          code.Append(line);
          info[currLine] = stmt.Info.Clone(false);
        }
        else {
          // November 2019: !!!IMPORTANT!!! This changed from space to diamond.
          // The value of continuing this way is about readability of the source code.
          code.Append("⋄" + line);
        }
        if( conts != null ) {
          foreach( string cont in conts ) {
            code.AppendLine();
            code.Append(cont);
            info[++currLine] = new FnLineInfo();
          }
        }
      }
      Debug.Assert(currLine + HeadLine == TailLine);
      Debug.Assert(i == TailStmt + 1);
      return code.ToString();
    }

    /// <summary>
    /// Convenience overload that discards the line info.
    /// </summary>
    internal string[] GetLines() {
      return GetLines(out FnLineInfo[] _);
    }

    /// <summary>
    /// Rows are parser states and columns are the F_* token classes. 0 means an error at the
    /// current position, 14 means the header has ended, and 15 means an error at the start of the
    /// last name. Rows with 14 under "bad" are the accepting states, where a header may end.
    /// </summary>
    private static byte[,] fnslrt = {
      //  bad white   ;   ←   {   }  id
      {   0,  0,  0,  0,  0,  0,  0, },   // 0
      {   0,  1,  0,  0,  2,  0,  7, },   // 1
      {   0,  2,  0,  0,  0,  0,  3, },   // 2
      {   0,  3,  0,  0,  0,  4,  0, },   // 3
      {   0,  4,  0,  0,  0,  0,  5, },   // 4
      {   0,  5,  0,  0,  0,  0,  6, },   // 5
      {  14,  6, 11,  0,  0,  0,  0, },   // 6
      {  14,  7, 11,  8,  0,  0,  9, },   // 7
      {   0,  8,  0,  0,  2,  0, 13, },   // 8
      {  14,  9, 11,  0,  0,  0, 10, },   // 9
      {  14, 10, 11,  0,  0,  0, 15, },   // 10
      {  14, 11, 11,  0,  0,  0, 12, },   // 11
      {  14, 12, 11,  0,  0,  0, 12, },   // 12
      {  14, 13, 11,  0,  0,  0,  9, },   // 13
    };

    /// <summary>
    /// Names before '←', either a parenthesized ';' list or a single name, go to args, and the name
    /// after '←' becomes the block name. A header with no '←' uses its first name as the block
    /// name. The right side is either a parenthesized list, which may be empty, or one optional
    /// name. Every argument name must be new (OuterSyntaxError 34 otherwise), and a ';' list of
    /// local names, including variable quad names, may follow.
    /// </summary>
    private void ParseMethodHeader(ref int i, ref int inext, int iStart, ref Chars src, ref Sym nameSym) {
      HeadLocOffset = -1;
      HeadComOffset = -1;
      List<HeaderToken> args = new List<HeaderToken>();
      HeaderToken res = null;
      List<HeaderToken> right = new List<HeaderToken>();
      src.SkipWhite(ref i);
      char c;
      if( src[i] == '(' ) {
        for(; ; ) {
          ++i;
          HeaderToken arg = ParseHeaderToken(src, ref i, /*canHaveDefault:*/false);
          if( arg==null  ) throw new DefnError();
          args.Add(arg);
          if( src[i] == ';' ) continue;
          if( src[i] == ')' ) {
            ++i;
            src.SkipWhite(ref i);
            if( src[i] == '←' ) {
              ++i;
              res = ParseHeaderToken(src, ref i, /*canHaveDefault:*/false);
            }
            else {
              throw new DefnError();
            }
            break;
          }
          else {
            throw new DefnError();
          }
        }
      }
      else {
        res = ParseHeaderToken(src, ref i, /*canHaveDefault:*/false);
        if( src[i] == '←' ) {
          args.Add(res);
          ++i;
          res = ParseHeaderToken(src, ref i, /*canHaveDefault:*/false);
        }
      }
      // ParseTypeName never returns DT.None, so this rejects a block name that was given a type
      // with '@'.
      if( res==null || res.Type != DT.None ) {
        throw new DefnError();
      }
      if( src[i] == '(' ) {
        for(; ;) {
          ++i;
          HeaderToken r = ParseHeaderToken(src, ref i, /*canHaveDefault:*/true);
          if( r != null ) {
            right.Add(r);
            if( src[i] == ';' ) continue;
            if( src[i] == ')' ) {
              ++i;
              src.SkipWhite(ref i);
              break;
            }
            else {
              throw new DefnError();
            }
          }
          else if( src[i] == ')' ) {
            ++i;
            src.SkipWhite(ref i);
            break;
          }
          else {
            throw new DefnError();
          }
        }
      }
      else {
        var rt = ParseHeaderToken(src, ref i, /*canHaveDefault:*/false);
        if( rt != null ) {
          right.Add(rt);
        }
      }
      foreach( HeaderToken a in args ) {
        if( !AddLocal(a.Sym, null) ) {
          throw new OuterSyntaxError(34);
        }
      }
      foreach( HeaderToken r in right ) {
        if( !AddLocal(r.Sym, null) ) {
          throw new OuterSyntaxError(34);
        }
      }
      if( src[i] == ';' ) {
        if( HeadLocOffset < 0 ) {
          HeadLocOffset = i - iStart; // tolerance
        }
        for(;;) {
          while( src[i] == ';' ) {
            ++i;
            src.SkipWhite(ref i);
          } 
          if( Parser.IsLet(src[i]) ) {
            nameSym = Apl.SymTab[Parser.ScanID(src, ref i)];
          }
          else if( src[i] == '⎕' ) {
            ++i;
            QDef qd = Parser.LookupQname(Parser.ScanID(src, ref i).ToUpperInvariant());
            if( qd == null ) throw new DefnError();
            nameSym = qd.sym;
            if( !nameSym.IsVar ) throw new DefnError();
          }
          else {
            break;
          }
          // Unlike argument names, a duplicate local name here is skipped silently.
          AddLocal(nameSym, null);
          src.SkipWhite(ref i);
        }
      }
      if( HeadLocOffset < 0 ) {
        HeadLocOffset = i - iStart; // tolerance
      }
      c = src[i];
      if( c == '⍝' ) {
        int comStart = i - 1; // extend back upto blanks at end of header
        while( Chars.IsWhite(src[comStart]) ) --comStart;
        HeadComOffset = comStart + 1 - iStart;
      }
      switch( c ) {
      case '⍝':
      case '\r':
      case '\n':
      case '\0':
        // ScanEOS sets inext past the comment and line end.
        Parser.ScanEOS(src, ref i, out inext, out int _);
        break;
      default:
          throw new DefnError();
      }
      BlockName = res.Sym;
      if( BlockName.Name == "_a_p_l_e_n_g_i_n_e_" ) {
          throw new DefnError();
      }
      // MethodDef decides the shape. A tuple result or argument uses Apl's shared MethodRes or
      // MethodArg symbol; a single one uses its own symbol. Kind becomes Method when there is an
      // argument and Nilad otherwise.
      MethodDef = new MethodDef(BlockName, args.ToArray(), right.ToArray());
      if( MethodDef.HasRes ) {
        if( MethodDef.HasTupleRes ) {
          ResName = Apl.MethodRes;
        }
        else {
          ResName = MethodDef.ResTokens.First().Sym;
        }
      }
      if( MethodDef.HasArg ) {
        Kind = SymKind.Method;
        if( MethodDef.HasTupleArg ) {
          RightName = Apl.MethodArg;
        }
        else {
          RightName = MethodDef.ArgTokens[0].Sym;
        }
      }
      else {
        Kind = SymKind.Nilad;
      }
    }

    /// <summary>
    /// Matching is case-insensitive after trimming, and name is rewritten to the lowercase
    /// spelling. An empty name gives DT.Zc, and any unknown type name is a DefnError.
    /// </summary>
    internal static DT ParseTypeName(ref string name) {
      switch( name.ToLowerInvariant().Trim() ) {
      case "char": name = "char"; return DT.Char;
      case "string": name = "string"; return DT.String;
      case "bool": name = "bool"; return DT.Bool;
      case "int": name = "int"; return DT.Int;
      case "double": name = "double"; return DT.Double;
      case "object": name = "object"; return DT.Other;
      case "": return DT.Zc;
      default: throw new DefnError();
      }
    }

    }

}

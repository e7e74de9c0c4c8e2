/*
 * Holds the code-generation state of the Wae tree walker and the machinery that turns
 * control-structure markers into patched jump codes. WalkTree resets per-statement state, walks
 * the tree and closes any structure still open. icsNiladic and icsMonadic map a marker to an
 * ICSType and call icsEmit, which pushes a node onto icsStack, checks the clause just emitted and
 * emits a jump or marker code. An itHead closes the structure, and icsPatch then pops the nodes
 * back to their itTail, pointing each pending jump leg at its target. Code positions are offsets
 * counted from the end of codes and are read through CodeAt.
 */
namespace BrideTo.Core;

internal partial class Parser
{
  internal partial class Wae
  {
    internal List<ICSNode>?           icsStack      { get; set; }   // List of effective ICS nodes
    internal ICSNode?                 ics           { get; set; }   // head of icsStack list
    internal ICSNode?                 icsTail       { get; set; }   // head of 'tail ICS node' queue
    internal Apl                      apl           { get; set; }
    internal Si                       si            { get; set; }
    /// <summary>
    /// Dispatch table built by Init_semantics in the constructor.
    /// </summary>
    private Wae.WaeDelegate[]         semantics          { get; set; }
    internal List<Code>               codes         { get; set; }
    internal Stack<Code>              xssInv        { get; set; }   // top-of-stack is innermost -1 index target
    internal List<Code>               errorCodes    { get; set; }
    internal bool                     is_last_statement_ { get; set; }
    internal SiType                   sie_type_     { get; set; }
    internal char                     wholeSubset_  { get; set; }
    internal int                      deltaVVP_     { get; set; }
    internal int                      eil;
    internal PTW                      ptw           { get; set; }
    internal BrideTo.Data.StackQueue<Sym> nameStack  { get; set; }

    private WaeDelegate[] Init_semantics()
    {
      // The table is positional, so adding or removing an entry shifts every later one; waenone
      // fills slots with no action, and the two leading slots use waeoops.
      WaeDelegate[] semantics = [
                                  waeoops,
                                  waeoops,
                                  waej0200,
                                  waej0300,
                                  waej0400,
                                  waej0500,
                                  waej0600,
                                  waej0700,
                                  waej0800,
                                  waenone,
                                  waej1000,
                                  waej1100,
                                  waej1200,
                                  waenone,
                                  waej1400,
                                  waenone,
                                  waej1600,
                                  waej1700,
                                  waej1800,
                                  waej1900,
                                  waej2000,
                                  waej2100,
                                  waenone,
                                  waej2300,
                                  waej2400,
                                  waej2500,
                                  waej2600,
                                  waej2700,
                                  waej2800,
                                  waej2900,
                                  waej3000,
                                  waej3100,
                                  waej3200,
                                  waej3300,
                                  waej3400,
                                  waej3500,
                                  waej3600,
                                  waej3700,
                                  waej3750,
                                  waej3800,
                                  waej3900,
                                  waej4000,
                                  waej4100,
                                  waej4300,
                                  waej4400,
                                  waej4500,
                                  waej4600,
                                  waej4700,
                                  waej4800,
                                  waej4900,
                                  waej5000,
                                  waej5100,
                                  waej5200
                                ];
      return semantics;
    }

    private int icsNiladic(Node a, Q qnum)
    {
      // ptw.vvp is advanced before the marker is checked, even if the qnum is then rejected.
      ptw.vvp++;
      switch (qnum)
      {
        case Q.CSTAIL:
          return icsEmit(a, ICSType.itTail);
        default:
          throw icsSysErr(a, "[1] icsNiladic called with unrecognized QCS* qnum");
      }
    }

    private int icsMonadic(Node a, Q qnum)
    {
      // Maps each monadic marker to the ICS node type it opens; qnum is passed on only where
      // icsEmit picks a variant from it.
      switch (qnum)
      {
        case Q.CSHEAD:
          return icsEmit(a, ICSType.itHead);
        case Q.CSAND:
        case Q.CSOR:
          return icsEmit(a, ICSType.itCond, qnum);
        case Q.CSCHOOSE:
        case Q.CSCHOOSETF:
          return icsEmit(a, ICSType.itChoose, qnum);
        case Q.CSTHEN:
          return icsEmit(a, ICSType.itThen);
        case Q.CSCASE:
        case Q.CSCASETHEN:
          return icsEmit(a, ICSType.itCase);
        case Q.CSELSE:
          return icsEmit(a, ICSType.itElse);
        case Q.CSRETURN:
        case Q.CSLEAVE:
        case Q.CSCONTINUE:
        case Q.CSGOTO:
          return icsEmit(a, ICSType.itStmt, qnum);
        default:
          throw icsSysErr(a, "[2] icsMonadic called with unrecognized QCS* qnum");
      }
    }

    private int CodeFind(Code code)
    {
      // Searches by reference and converts the list index to an offset: index 0 gives codes.Count
      // and the last element gives 1, the inverse of CodeAt.
      var _n = 0;
      foreach (Code t in this.codes)
      {
        if(object.ReferenceEquals(t, code)) return codes.Count - _n;
        _n++;
      }
      throw icsSysErr("Wae.CodeFind didn't find target");
    }

    /// <summary>
    /// Offset 1 is the last list element and offset codes.Count is index 0; an offset of 0 or above
    /// Count throws.
    /// </summary>
    private Code CodeAt(int index) { return codes[^index]; }

    private int CodeOffset() {
      // One past the largest offset in use; icsEmit stores it just before calling Emit and later
      // reads that code back through the same offset.
      return codes.Count + 1;
    }

    /// <summary>
    /// icsStack keeps its top at index 0, so counting from the end finds the node whose Index, its
    /// stack depth at creation, equals index.
    /// </summary>
    private ICSNode IcsAt(int index) { return icsStack![^(index + 1)]; }

    internal void icsInit()
    {
      icsStack = null;
      ics = icsTail = null;
    }

    internal void icsPush()
    {
      // The first push creates the node that serves as both the current node and the tail; later
      // pushes only move ics. Each node's Index is the stack size at creation, e.g. 0 for the
      // first node and 3 for the fourth.
      if (icsStack == null)
      {
        icsStack = [];
        ics = icsTail = new ICSNode(icsStack.Count);
        icsStack.Insert(0, icsTail);
      }
      else
      {
        ics = new ICSNode(icsStack.Count);
        icsStack.Insert(0, ics);
      }
    }

    internal bool icsPop()
    {
      // Removes the top node and makes the one below it current; it returns false with ics null
      // once the stack is empty, which ends the icsPatch loop.
      if (icsStack!.Count > 0)
      {
        icsStack.RemoveAt(0);
        if (icsStack.Count > 0)
        {
          ics = icsStack.First();
          return true;
        }
      }
      ics = null;
      return false;
    }

    private int icsEmit(Node a, ICSType type, Q qnum = Q.Undefined)
    {
      // The new node inherits the tail's code mark, the offset where the clause just finished
      // began.
      this.icsPush();
      this.ics!.pnode = a;
      this.ics.type = type;
      this.ics.code = this.icsTail!.code;

      bool emit = false;

      // size counts the codes emitted since that mark: with icsTail.code 5 and 7 codes, CodeOffset
      // is 8 and size is 3, so 0 means an empty clause.
      int size = this.CodeOffset() - this.icsTail.code;
      if (size < 0)
      {
  throw icsSysErr("[3] ICS node has negative-sized code block");
      }

      Code? target = null;
      int t;
      switch (type)
      {
        case ICSType.itHead:
          target = new Code.XCSHEAD();

          // An itHead must sit at least two levels above its itTail, so at least one clause node
          // lies between them.
          if (this.ics.Index <= this.icsTail.Index + 1) {
  throw icsSysErr("[4] itHead not preceded by at least itTail + one other node");
          }
          // The clause must start with an XJNS code, and DeEmit(1) is called before any leg codes
          // are emitted.
          if (size > 0)
          {
      var j = this.CodeAt(this.ics.code);
      if (j.X == X.XJNS) { this.DeEmit(1); }
      else {
        throw icsSysErr("[5.1] itHead node was not preceded by a properly formed XJNS xcode");
      }
          }
          else {
            throw icsSysErr("[5.2] itHead node was not preceded by a properly formed XJNS xcode");
          }
    // Consistency checks on the tail's counters: none may be negative, statements may not mix with
    // choose/then/else/case, conditions may not be followed by then, and there may be at most one
    // else.
    if (this.icsTail.Tail!.nCond < 0
        || this.icsTail.Tail.nStmt < 0
        || this.icsTail.Tail.nChoose < 0
        || this.icsTail.Tail.nThen < 0
        || this.icsTail.Tail.nElse < 0
        || this.icsTail.Tail.nCase < 0) {
            throw icsSysErr("[6] some nodes have negative counts");
    }
    if (this.icsTail.Tail.nStmt > 0 && (this.icsTail.Tail.nChoose > 0 || this.icsTail.Tail.nThen > 0 || this.icsTail.Tail.nElse > 0 || this.icsTail.Tail.nCase > 0)) {
      throw icsSysErr("[7] itStmt nodes cannot be mixed with itChoose, itThen, itCase, or itElse");
    }
    if (this.icsTail.Tail.nCond > 0 && this.icsTail.Tail.nThen > 0) {
      throw icsSysErr("[8] itCond cannot be followed by itThen... it should be followed by itChoose, itCase or itElse directly (or not at all)");
    }
          if (this.icsTail.Tail.nElse > 1){
        throw icsSysErr("[9] more than one itElse node");
          }

          // patch false leg triggered by itElse- if any
          if (this.icsTail.Tail.xcTrue == 0 || this.icsTail.Tail.xcFalse == 0)
          {
            // null true & false legs in Qtail (so false leg is triggered by itElse)
            if (this.icsTail.Tail.xcTrue > 0 || this.icsTail.Tail.xcFalse > 0)
            {
              // Exactly one leg is set here, so the missing one gets a fresh code: XCSNULL, or
              // XCSFALSE once an itStmt has set falsenull. A missing false leg also becomes the
              // else target.
              if (this.icsTail.Tail.xcTrue == 0)
                this.icsTail.Tail.xcTrue = this.CodeOffset();
              else
                this.icsTail.Tail.xcElse = this.icsTail.Tail.xcFalse = t = this.CodeOffset();
              Code k = (!this.icsTail.Tail.falsenull) ? new Code.XCSNULL() : new Code.XCSFALSE();
      this.Emit(k);
            }
    else if (this.icsTail.Tail.nCond > 0) {
            // Neither leg is set but conditions exist, so plain XCSTRUE and XCSFALSE codes become
            // the two targets.
            this.icsTail.Tail.xcTrue = this.CodeOffset();
            this.Emit(new Code.XCSTRUE());
            this.icsTail.Tail.xcFalse = this.CodeOffset();
            this.Emit(new Code.XCSFALSE());
    }
    else {
        throw icsSysErr("[9.1] both xcTrue and xcFalse are unmapped without any itCond nodes");
    }
          }
          // patch false leg triggered by itCase/itElse (if any) - if there is NO itElse node
          else if (this.icsTail.Tail.nChoose > 0 && this.icsTail.Tail.xcElse == 0)
          {
            // A choose without an else gets an XCSNULL as its else target, so icsPatch always has
            // one.
            this.icsTail.Tail.xcElse = this.CodeOffset();
            this.Emit(new Code.XCSNULL());
          }

          // apparently we've just terminated a subexpression involving JCIF/JTF/JCASE/JELSE so use the code of the original JCF/JBEG node
          this.icsTail.code = this.IcsAt(this.ics.Index - 1).code;
          // Linking the head to its tail lets icsPatch find the tail; the tail chain then steps
          // back to the enclosing structure's tail through pPrevTail.
          this.ics.Head!.pTail = this.icsTail;
          this.icsTail = this.icsTail.Tail.pPrevTail;
          break;
        case ICSType.itTail:
          // A tail emits a jump whose target is set in icsPatch, and it becomes the current tail
          // while remembering the enclosing one, so nested structures unwind in order.
          target = new Code.XCSJUMP();
          emit = true;
          this.ics.Tail!.pPrevTail = this.icsTail;
          this.icsTail = this.ics;
          break;
        case ICSType.itElse:
          target = new Code.XCSJUMP();
          emit = true;
          this.icsTail.Tail!.nElse++;
          // The else clause start becomes both the false and the else target. A non-empty clause
          // is closed by an XCSEOS whose offset is kept in eos; icsPatch turns it into XNOP when
          // lafvek holds.
          this.icsTail.Tail.xcElse = this.icsTail.Tail.xcFalse = t = this.icsTail.code;
          if (size > 0) { this.ics.eos = this.CodeOffset(); this.Emit(new Code.XCSEOS()); }
          else this.Emit(new Code.XCSNULL());
          break;
        case ICSType.itCase:
          target= new Code.XCSJUMP();
          emit = true;
          this.icsTail.Tail!.nCase++;
    // The case clause start becomes the true target; like an else, each case ends in an XCSJUMP
    // that icsPatch points at the head.
    this.icsTail.Tail.xcTrue = this.icsTail.code;
          if (size > 0) { this.ics.eos = this.CodeOffset(); this.Emit(new Code.XCSEOS()); }
          else this.Emit(new Code.XCSNULL());
          break;
        case ICSType.itChoose:
          if (this.icsTail.Tail!.nCase < 1) {
        throw icsSysErr("[9.2] itChoose requires at least one itCase");
          }
          switch (qnum) {
            case Q.CSCHOOSE:
              // A plain choose needs code to test; the TF form needs none and instead emits
              // XCSTRUE and XCSFALSE as its two legs.
              if (size == 0) {
        throw icsSyntax("conditional clause of :CHOOSE cannot be empty");
              }
              break;
            case Q.CSCHOOSETF:
              if (size != 0) {
        throw icsSysErr("[9.3] Q.CSCHOOSETF expects empty size");
              }
              this.icsTail.Tail.xcTrue = this.CodeOffset();
              this.Emit(new Code.XCSTRUE());
              this.icsTail.Tail.xcFalse = this.CodeOffset();
              this.Emit(new Code.XCSFALSE());
              break;
            default:
              throw icsSysErr("[9.4] unexpected itChoose qnum");
          }
          // XCSCHOOSE is sized by the number of cases counted so far.
          target = new Code.XCSCHOOSE(this.icsTail.Tail!.nCase);
          emit = true;
          this.icsTail.Tail.nChoose++;
          break;

        case ICSType.itThen:
          this.icsTail.Tail!.nThen++;
          // XCSJTF has two legs that icsPatch fills: leg 0 for false and leg 1 for true.
          target = new Code.XCSJTF();
          emit = true; // emit = code pending?
          if (size == 0) {
      throw icsSyntax("Conditional clause of :THEN cannot be empty");
          }
          break;

        case ICSType.itCond:
          switch (qnum) {
            case Q.CSAND:
              this.ics.Cond!.and = true;
              break;
            case Q.CSOR:
              this.ics.Cond!.and = false;
              break;
            default:
              throw icsSysErr("[10] icsEmit/itCond called with unrecognized QCS* qnum");
          }
          target = new Code.XCSJTF();
          emit = true; // emit = code pending?
          // t is the count before the increment, so the first condition fixes the and/or kind and
          // is marked last, because icsPatch pops newest first and reaches it last; every later
          // condition must match that kind.
          t = this.icsTail.Tail!.nCond++;
          if (t == 0) {
      this.ics.Cond!.last = true;
      this.icsTail.Tail.and = this.ics.Cond.and;
          }
          else {
            if (!Object.Equals(this.icsTail.Tail.and, this.ics.Cond!.and)) {
              throw icsSyntax("Mixed :AND/:OR sequence not allowed (use parens for grouping)");
            }
          }
          if (size == 0) {
            throw icsSyntax("Empty condition clause");
          }
          break;

        case ICSType.itStmt: // itStmt - matches both :RETURN and internal
          switch (qnum) {
            case Q.CSRETURN:
              target = new Code.XCSRETURN();
              // Only :RETURN is accepted; falsenull makes a missing false leg an XCSFALSE instead
              // of an XCSNULL.
              this.icsTail.Tail!.falsenull = true;
              break;
            default:
              throw icsSysErr("[12] Unrecognized icsEmit/itStmt qnum");
          }
          emit = true;
          this.icsTail.Tail!.nStmt++;
          this.icsTail.Tail.xcTrue = this.icsTail.code;
          break;
        default:
          throw icsSysErr("[12.1] icsEmit called with unrecognized ICSType");
      }
      // fixup is the offset of the target code emitted next; for emitting kinds, the tail's mark
      // then moves past it so the next clause's size starts from zero.
      this.ics.fixup = this.CodeOffset();
      if(target != null) { this.Emit(target); }
      if (emit) { this.icsTail.code = this.CodeOffset(); }
      return 0;
    }


    /// <summary>
    /// Expects ics to be an itHead, pops the nodes below it newest first and sets every jump leg
    /// until the matching itTail is reached; a nested head recurses.
    /// </summary>
    private void icsPatch()
    {
      if (this.ics == null) return;
      if (this.ics.type != ICSType.itHead) {
        throw icsSysErr("[13] icsPatch call with type != itHead");
      }
      // The current tail is saved and restored on return, while the walk uses the head's own tail.
      var icsTail = this.icsTail;
  this.icsTail = this.ics.Head!.pTail;

      if (this.icsTail == null || this.icsTail.Index >= this.ics.Index || this.icsTail.type != ICSType.itTail) {
  throw icsSysErr("[14] icsTail appears to be incorrect");
      }

  // lafvek is read from the code one offset above the head's XCSHEAD; when it holds, clause
  // patterns that cannot yield a result are rejected and eos markers become XNOP.
  bool lafvek = Code.query_lafvek(this.CodeAt(this.ics.fixup + 1));

      if(lafvek) {
  // After qlafvek(), etc, it's an error if certain patterns of nodes exist
        if (this.icsTail.Tail!.nChoose == 0){
          if (this.icsTail.Tail.nCase > 0 || this.icsTail.Tail.nElse > 0) {
            if (this.icsTail.Tail.nCase == 0) {
              throw icsSyntax("Missing :THEN clause required in result-returning context");
            }
            if (this.icsTail.Tail.nElse == 0) {
              throw icsSyntax("Missing :ELSE clause required in result-returning context");
            }
          }
    if (this.icsTail.Tail.nStmt > 0 /* jcs*/ && !this.icsTail.Tail.falsenull) {
            throw icsSyntax("Conditional statement cannot be used in result-returning context because it cannot have an :ELSE clause");
          }
        }
      }

      int itHead = this.ics.fixup;
      if (!(X.XCSHEAD == this.CodeAt(itHead).X)) {
  throw icsSysErr("[15] itHead expected XCSHEAD");
      }

      // With conditions present, itTest and c hold the true and false targets, and both must
      // already be set.
      int itTest = 0;
      int c = 0;
      if (this.icsTail.Tail!.nCond > 0) { itTest = this.icsTail.Tail.xcTrue; c = this.icsTail.Tail.xcFalse;
      if (itTest == 0 || c == 0) {
               throw icsSysErr("[16] xcTrue or xcFalse targets are undefined");
            }
      }
      // a and a0 hold the jump leg left pending by the previously visited condition: its fixup
      // offset and its leg index.
      int a = 0; int a0 = 0;

      bool andSymbol = this.icsTail.Tail.and;
      int l = 0;
      int j = 0;
      // tc, td, vc, ts, tp and l count choose, then, case, else, stmt and cond nodes during the
      // walk, and they must equal the tail's counters when the tail is reached.
      int xcElse = 0; int tc = 0; int td = 0; int tp = 0; int ts = 0; int vc = 0;
      while (this.icsPop())
      {
        if (lafvek && this.ics!.eos > 0) {
    this.icsReplaceCode(this.ics.eos, new Code.XNOP());
        }
        switch (this.ics!.type)
        {
          case ICSType.itHead:
            this.icsPatch();
            break;
          case ICSType.itTail:
            if (this.ics != this.icsTail) { throw icsSysErr("[17] wrong tail"); }
            // The tail's own XCSJUMP is pointed at the tail's current code mark.
            if (this.icsTail.fixup <= 0 || X.XCSJUMP != this.CodeAt(this.icsTail.fixup).X) {
        throw icsSysErr("[18] itTail expected XCSJUMP");
            }
            this.icsSetJumpTarget(this.icsTail.fixup, this.icsTail.code);
            if (tc != this.icsTail.Tail.nChoose || td != this.icsTail.Tail.nThen || this.icsTail.Tail.nCase != vc || ts != this.icsTail.Tail.nElse || tp != this.icsTail.Tail.nStmt || l != this.icsTail.Tail.nCond) {
        throw icsSysErr("[19] Unexpected node counts detected when patching itTail");
            }
            this.icsTail = icsTail;
            // If only this tail remains on the stack, all ICS state is cleared.
            if (icsStack!.Count == 1) { this.icsInit(); }
            return;
          case ICSType.itCond:
            l++;
            if (!Object.Equals(this.ics.Cond!.and, andSymbol)) { throw icsSyntax("Mixed :AND/:OR sequence not allowed (use parens for grouping)"); }
            // A leg left pending by the previously visited condition is pointed at this
            // condition's clause start.
            if (a > 0) {
              this.icsSetJumpTarget(a, this.ics.code, a0);
              a = 0;
            }
            // The first-emitted condition sends leg 1 to the true target and leg 0 to the false
            // target. Each other condition sends one leg straight to its target (false for :AND,
            // true for :OR) and leaves the other pending.
            if (this.ics.Cond!.last) {
              this.icsSetJumpTarget(this.ics.fixup, itTest, 1);
              this.icsSetJumpTarget(this.ics.fixup, c, 0);
            }
            else {
              if (andSymbol) {
                a = this.ics.fixup == default ? default : this.ics.fixup; a0 = 1;
                this.icsSetJumpTarget(a, c, a0-1);
              }
              else {
                a = this.ics.fixup == default ? default : this.ics.fixup; a0 = 0;
                this.icsSetJumpTarget(a, itTest, a0+1);
              }
            }
            break;
          case ICSType.itThen:
            td++;
            if (this.icsTail.Tail.xcFalse == 0) throw icsSysErr("[21] itThen encountered xcFalse==0");
            if (this.icsTail.Tail.xcTrue == 0) throw icsSysErr("[21] itThen encountered xcTrue==0");
            this.icsSetJumpTarget(this.ics.fixup, this.icsTail.Tail.xcFalse, 0);
            this.icsSetJumpTarget(this.ics.fixup, this.icsTail.Tail.xcTrue, 1);
            break;
          case ICSType.itChoose:
            tc++;
            if (this.icsTail.Tail.xcElse == 0) throw icsSysErr("[21] itChoose encountered xcElse==0");
            this.icsSetJumpTarget(this.ics.fixup, this.icsTail.Tail.xcElse, 0);
            // Leg 0 of the choose goes to the else target; cases visited later fill legs 1, 2 and
            // so on through xcElse and j.
            xcElse = this.ics.fixup; j = 1;
            if (this.icsTail.Tail.nCase == 0) throw icsSysErr("[22] itChoose encountered nCase==0");
            break;
          case ICSType.itCase:
            vc++;
            // Each case's closing jump goes to the head's XCSHEAD.
            this.icsSetJumpTarget(this.ics.fixup, itHead);
            if (a > 0 && this.icsTail.Tail.and) {
              this.icsSetJumpTarget(a, this.ics.code, a0);
              a = 0;
            } else if (xcElse > 0) {
              this.icsSetJumpTarget(xcElse, this.ics.code, j);
              j++;
            }else if (this.icsTail.Tail.xcTrue != this.ics.code) {
              throw icsSysErr("[23] itCase found fixCase==0 but is not pointed to by icsTail.Tail.xcTrue");
            }
            break;
          case ICSType.itElse:
            ts++;
            this.icsSetJumpTarget(this.ics.fixup, itHead);
            if (a > 0 && !this.icsTail.Tail.and ) {
              this.icsSetJumpTarget(a, this.ics.code, a0);
              a = 0;
            }
            else if (this.icsTail.Tail.xcFalse != this.ics.code){
              throw icsSysErr("[24] itElse not pointed to by icsTail.Tail.xcFalse");
            }
            break;
          case ICSType.itStmt:
            tp++;
            if (this.icsTail.Tail.xcTrue != this.ics.code) {
              throw icsSysErr("[25] itStmt not pointed to by icsTail.Tail.xcTrue");
            }
            break;
          default:
            throw icsSysErr("[26] icsPatch called for unrecognized node type");
        }
      }
      throw icsSysErr("[27] icsPatch exited loop without finding itTail");
    }

    // only to be called from icsPatch with "safe" indexes!!!
    private void icsReplaceCode(int at, Code code)
    {
      // Converts the offset to a list index and swaps the code in place; e.g. offset 1 with 10
      // codes gives index 9.
      at = this.codes!.Count - at;
      this.codes.RemoveAt(at);
      this.codes.Insert(at, code);
    }

    // icsSetJumpTo overload: assume 0 target index
    private void icsSetJumpTarget(int fixupOffset, int targetOffset)
    {
      this.CodeAt(fixupOffset).SetJumpTarget(this.CodeAt(targetOffset), targetOffset);
    }

    // icsSetJumpTo overload: OR target index specified
    private void icsSetJumpTarget(int fixupOffset, int targetOffset, int index)
    {
      this.CodeAt(fixupOffset).SetJumpTarget(this.CodeAt(targetOffset), targetOffset, index);
    }

    private void Idiom_CompressIotaRho()
    {
      // Matches a fixed pattern among the four front entries (XAPD at index 0, XFV at 1, and XAPM
      // at 2 and 3 with specific pfn characters) and replaces the entry at index 3 with XAPM_cir;
      // more than four codes must exist.
      if (codes.Count > 4
       && codes[2] is Code.XAPM apm1 && apm1.pfn == (char)9075
       && codes[3] is Code.XAPM apm2 && apm2.pfn == (char)9076
       && codes[1] is Code.XFV
       && codes[0] is Code.XAPD xapd && xapd.pfn == (char)47
      )
      {
        codes[3] = new Code.XAPM_cir();
      }
    }

    internal string[] IR
    {
      get{
        List<string> _list = [];
        int _cn = 1;
        // Lists codes from the last index to the first, so label [k] matches offset k as read by
        // CodeAt.
        for(int i = codes.Count - 1; i >=0 ; i--)
        {
          var code = codes[i];
          _list.Add($"[{_cn++}] {code}");
        }
        return [.. _list];
      }
    }

    internal Wae(Apl apl)
    {
      this.apl = apl;
      semantics = Init_semantics();
      ptw = apl.ptw;
      nameStack = new();
      codes = [];
      xssInv = new();
    }

    // ---------------------------------------------------------------------------------

    internal static void DevComp_PN_Filter(DevItemAttribute item, int value)
    {
      // Builds the display label from the enum name and prodStrings; PJ0100 is marked to be
      // skipped.
      item.DisplayName = $"PN.**{(PN)value}** &nbsp; `{prodStrings[value]}`";
      var pn = (PN)value;
      switch (pn)
      {
        case PN.PJ0100:
          item.Skip = DevSkip.This;
          break;
      }
    }

    internal Code WalkTree(Node tree, bool is_last_statement)
    {
      // Resets codes, xssInv and nameStack for each statement; ICS state is not reset here.
      si = apl.Si;
      is_last_statement_ = is_last_statement;
      sie_type_ = si.Type;
      codes.Clear();
      xssInv.Clear();
      nameStack.Clear();

      Walk(IA.NONE, tree);
      // XHALT ends the last statement unless si's type is FNEX or FNCWSUSP.
      if (is_last_statement && sie_type_ != SiType.FNEX && sie_type_ != SiType.FNCWSUSP)
      {
        Emit(new Code.XHALT());
      }
      // A structure still open after the walk is closed here; icsPatch throws unless ics is an
      // itHead.
      if(ics != null )
      {
        icsPatch();
      }
      return GetCode();
    }
  }
}

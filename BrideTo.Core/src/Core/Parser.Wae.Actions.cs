namespace BrideTo.Core;

// The semantic actions of the grammar's rules (Init_semantics, index = PN; the rules are in
// Parser.Grammar.txt) and the walk-and-emit primitives they rest on. A node's items x1..xn are in
// source order. Values go on the stack right to left: the right argument is evaluated first, so
// the left argument (or the leftmost item of a strand) ends on top.
internal partial class Parser
{
    internal partial class Wae
    {
        /// <summary>Walks a subtree: runs the semantic action of its rule; returns the action's count.</summary>
        private int Walk(IA b, Node a)
        {
            Node parent = walking;
            walking = a;
            int n = semantics[(int)a.pn](b, a);
            walking = parent;
            return n;
        }

        /// <summary>Appends a code to the statement's code list (codes[0] is the last one emitted); the caret of a run-time error is looked for.</summary>
        private void Emit(Code code)
        {
            codes.Insert(0, code);
            if (errorCodes != null)
                MarkCaret(code);
        }

        /// <summary>Links the emitted codes into the chain that runs the statement; returns its first code.</summary>
        private Code GetCode()
        {
            Code next = null;
            foreach (Code code in codes)
            {
                code.NextCode = next;
                next = code;
            }
            return next == null ? null : OptimizeJumpTargets(next);
        }

        /// <summary>Lets the jumps of a code chain go straight to the codes their targets lead to.</summary>
        internal static Code OptimizeJumpTargets(Code code)
        {
            for (Code c = code; c != null; c = c.NextCode)
            {
                Code target = c.JumpTarget?.UnLeader, t = target;
                while (t is Code.XJumpTarget && t.NextCode != null)
                    t = t.NextCode;
                if (t != target)
                    c.JumpTarget = t;
            }
            return code;
        }

        /// <summary>
        /// Stacks the inverse of a selective-assignment location code (emitted, innermost first,
        /// once the target is walked); the generic inverse moves the new value down n levels.
        /// </summary>
        private void EmitXssInv(Code code) => xssInv.Push(code);
        private void EmitXssInvPop(int n) => xssInv.Push(new Code.XSSINV(n));

        /// <summary>
        /// Checks a name (or dotted name) before code that uses it is emitted.
        /// A name the tokenizer left without a symbol (or a dotted name with a missing part) is a
        /// syntax error.
        /// </summary>
        private void Check(Sym sym)
        {
            if (sym == null) throw new SyntaxError("");
        }

        private void Check(SymDef[] syms)
        {
            if (syms == null || syms.Length == 0 || Array.IndexOf(syms, null) >= 0) throw new SyntaxError("");
        }

        /// <summary>Entry 0 and the start rule have no action.</summary>
        private int waeoops(IA b, Node a) => throw new SystemError($"Parser.Wae: no semantic action for rule {a.pn}");

        /// <summary>The elideable rules never make a node of their own.</summary>
        private int waenone(IA b, Node a) => throw new SystemError($"Parser.Wae: elided rule {a.pn} reached");

        /// <summary>S → E: the value is shown unless the statement is an assignment.</summary>
        private int waej0200(IA b, Node a)
        {
            Walk(IA.NONE, a.x1);
            bool quiet = a.x1.pn is PN.PJ1000 or PN.PJ1100 or PN.PJ1200;
            if (is_last_statement_ && sie_type_ == SiType.FNEX)
                Emit(quiet ? new Code.XEOSEN() : new Code.XEOSED());
            else if (sie_type_ == SiType.FNELX)
                Emit(quiet ? new Code.XEOSXN() : new Code.XEOSXD());
            else
                Emit(quiet ? new Code.XEOSN() : new Code.XEOSD());
            ptw.vvp -= 1;
            return 0;
        }

        /// <summary>N → VID: one assignment target.</summary>
        private int waej0500(IA b, Node a)
        {
            waejVIDleft(a.x1);
            return 1;
        }

        /// <summary>N → ( NL ): a strand of assignment targets.</summary>
        private int waej0600(IA b, Node a) => Walk(b, a.x2);

        /// <summary>NL → VID and NL → VID NL: the targets are stacked right to left (the first name pops first).</summary>
        private int waej0700(IA b, Node a)
        {
            waejVIDleft(a.x1);
            return 1;
        }

        private int waej0800(IA b, Node a)
        {
            int n = Walk(b, a.x2);
            waejVIDleft(a.x1);
            return n + 1;
        }

        /// <summary>
        /// E → ( E ) ← E: selective assignment. The value goes first; the target is walked for its
        /// location (LOCAT): its name's value, and each function on it leaves its arguments and
        /// pushes its selection. The value is made to conform to the selection, and the inverses
        /// (innermost first) put it back through the functions into the name. The value stays.
        /// </summary>
        private int waej1100(IA b, Node a)
        {
            if (IsIA(b, IA.LOCAT))
                throw Syntax(a);
            Walk(IA.NONE, a.x5);
            int vvp = ptw.vvp;
            xssInv.Clear();
            eil = 0;
            wholeSubset_ = 's';
            Walk(IA.LOCAT, a.x2);
            if (xssInv.Count < 2 || xssInv.Last() is not Code.XSSGETS)
                throw Syntax(a.x2);
            Emit(wholeSubset_ == 'w' ? new Code.XSSCONFW(ptw.vvp - vvp, eil) : new Code.XSSCONFS(ptw.vvp - vvp, eil));
            while (xssInv.Count > 0)
                Emit(xssInv.Pop());
            ptw.vvp = vvp;
            return 0;
        }

        /// <summary>E → F E: monadic call (in a selective-assignment target, F selects from E).</summary>
        private int waej1400(IA b, Node a)
        {
            Walk(b & IA.LOCAT, a.x2);
            Walk(IA.MONADIC | (b & IA.LOCAT), a.x1);
            return 0;
        }

        /// <summary>E → A F E: dyadic call; the left argument ends on top of the right one.</summary>
        private int waej1600(IA b, Node a)
        {
            Walk(b & IA.LOCAT, a.x3);
            Walk(IA.NONE, a.x1);
            Walk(IA.DYADIC | (b & IA.LOCAT), a.x2);
            return 0;
        }

        /// <summary>E → T E and A → T A: a strand, joined into one nested value.</summary>
        private int waej1700(IA b, Node a)
        {
            var items = new List<Node>();
            for (Node n = a; ; n = n.x2)
            {
                items.Add(n.x1);
                if (n.x2.pn != a.pn) { items.Add(n.x2.pn == PN.PJ1800 ? n.x2.x1 : n.x2); break; }
            }
            Node tail = items[^1];
            if (tail.pn is PN.PJ3900 or PN.PJ4000)
            {
                // The items before a function with an axis are its left argument: 1 ⌽[1] 2 2⍴⍳4 is 1 ⌽[1] (2 2⍴⍳4).
                if (tail.pn == PN.PJ3900)
                {
                    Walk(IA.NONE, tail.x5);
                    Walk(IA.NONE, tail.x3);
                    Walk(IA.DYADIC, tail.x4);
                }
                else
                {
                    Walk(IA.NONE, tail.x4);
                    Walk(IA.MONADIC, tail.x3);
                }
                items.RemoveAt(items.Count - 1);
                if (items.Count == 1)
                    Walk(IA.NONE, items[0]);
                else
                    Strand(items);
                if (Walk(IA.NONE, tail.x2) != 1)
                    throw Syntax(tail.x2);
                return Walk(IA.DYADIC | IA.AXIS, tail.x1);
            }
            Strand(items);
            return 0;
        }

        /// <summary>Pushes the items of a strand, rightmost first, and joins them.</summary>
        private void Strand(List<Node> items)
        {
            var mask = new bool[items.Count];
            for (int i = items.Count - 1; i >= 0; --i)
            {
                Walk(IA.NONE, items[i]);
                mask[i] = items[i].pn == PN.PJ2000;
            }
            Emit(new Code.XJNS(mask));
            ptw.vvp -= items.Count - 1;
        }

        /// <summary>A → T: a left argument of one item.</summary>
        private int waej1800(IA b, Node a) => Walk(b, a.x1);

        private int waej1900(IA b, Node a) => waej1700(b, a);

        /// <summary>T → V2CON: a constant.</summary>
        private int waej2000(IA b, Node a)
        {
            Emit(new Code.XFC(a.x1.token.Aval));
            ++ptw.vvp;
            return 0;
        }

        /// <summary>T → VID: a variable, a niladic function or a ⎕ name (the target of a selective assignment).</summary>
        private int waej2100(IA b, Node a)
        {
            if (IsIA(b, IA.LOCAT))
                waejVIDlocat(a.x1);
            else
                waejVIDright(a.x1);
            return 0;
        }

        /// <summary>T → ( E ).</summary>
        private int waej2300(IA b, Node a) => Walk(b, a.x2);

        /// <summary>T → T X: indexing; the index items go below the indexed value (in a selective-assignment target, above it).</summary>
        private int waej2400(IA b, Node a)
        {
            if (IsIA(b, IA.LOCAT))
            {
                Walk(IA.LOCAT, a.x1);
                int n = Walk(IA.NONE, a.x2);
                wholeSubset_ = 's';
                Emit(new Code.XSSSUBTLOC(n, 1, ref eil));    // one value indexed, as XSUBS(1, n)
                ++ptw.vvp;
                EmitXssInv(new Code.XSSSUBTINV(n, 1));
                return 0;
            }
            int rank = Walk(IA.NONE, a.x2);
            Walk(IA.NONE, a.x1);
            Emit(new Code.XSUBS(1, rank));
            ptw.vvp -= rank;
            return 0;
        }

        /// <summary>X → [ L ]: returns the number of items.</summary>
        private int waej2500(IA b, Node a) => Walk(b, a.x2);

        /// <summary>The scalar function of a primitive base function (B → V2FN), if it is one.</summary>
        private static bool ScalarFn(Node f, out Prim.DSF sfn)
        {
            sfn = Prim.DSF.undefined;
            return f.pn == PN.PJ3400 && f.x1.SIT == SIT.CC && Prim.LookupDS(f.x1.token.CC, out sfn);
        }

        /// <summary>
        /// F → F V2MOPR: reduce and scan (of a primitive scalar function, or generic); each and commute of any
        /// function (commute, dyadic: the arguments swap; monadic: the argument is used on both sides).
        /// </summary>
        private int waej2600(IA b, Node a)
        {
            char op = a.x2.token.CC;
            if (IsIA(b, IA.LOCAT))
                throw Nonce(a);
            if (op == '⍨')
            {
                if (IsIA(b, IA.AXIS))
                    throw Nonce(a);
                if (IsIA(b, IA.DYADIC))
                    Emit(new Code.XCOMMUTE());
                else
                {
                    Emit(new Code.XCOMMUTEM());
                    ++ptw.vvp;
                }
                return Walk(IA.DYADIC, a.x1);
            }
            if (op == '¨')
                return Each(b, a.x1);
            bool axis = IsIA(b, IA.AXIS);
            if (IsIA(b, IA.DYADIC))
                return op is '/' or '⌿' ? NwiseReduce(op == '⌿', axis, a) : throw Nonce(a);
            if (!ScalarFn(a.x1, out Prim.DSF sfn))
                return ReduceScanGeneric(op, axis, a);
            X x = op switch
            {
                '/' => axis ? X.XREDPA : X.XREDPFN,
                '⌿' => axis ? X.XREDPA : X.XREDPF,
                '\\' => axis ? X.XSCNPA : X.XSCNPFN,
                '⍀' => axis ? X.XSCNPA : X.XSCNPF,
                _ => throw Nonce(a),
            };
            var args = new CodeArgs { sfn = sfn };
            Emit(GenCode(x, ref args));
            if (axis) --ptw.vvp;
            return 0;
        }

        /// <summary>
        /// Reduce and scan of any other function: the init code (last axis, first axis, given
        /// axis) sets up the loop; the loop code pushes the next item on top of the accumulator
        /// and falls into f, whose end code goes back to it; when done it jumps past the end code.
        /// </summary>
        private int ReduceScanGeneric(char op, bool axis, Node a)
        {
            bool scan = op is '\\' or '⍀';
            X init = op switch
            {
                '/' or '\\' => axis ? X.XREDGIA : X.XREDGIL,
                '⌿' or '⍀' => axis ? X.XREDGIA : X.XREDGIF,
                _ => throw Nonce(a),
            };
            if (scan) init = init == X.XREDGIA ? X.XSCNGIA : init == X.XREDGIL ? X.XSCNGIL : X.XSCNGIF;
            var args = new CodeArgs();
            Emit(GenCode(init, ref args));
            if (axis) --ptw.vvp;
            Code loop = GenCode(scan ? X.XSCNGL : X.XREDGL, ref args);
            Emit(loop);
            Walk(IA.DYADIC, a.x1);
            Code end = GenCode(scan ? X.XSCNGE : X.XREDGE, ref args);
            end.JumpTarget = loop;
            Emit(end);
            var past = new Code.XJumpTarget();
            Emit(past);
            loop.JumpTarget = past;
            return 0;
        }

        /// <summary>
        /// n f/ x: n-wise reduce, of a primitive scalar function by XDREDP, of any other by the
        /// generalised loop (XNWREDGL puts the window's next item on top of the accumulator and falls
        /// into f, whose end code goes back to it; when done it jumps past the end code).
        /// </summary>
        private int NwiseReduce(bool first, bool axis, Node a)
        {
            if (ScalarFn(a.x1, out Prim.DSF sfn))
                Emit(axis ? new Code.XDREDPA(sfn) : first ? new Code.XDREDPF(sfn) : new Code.XDREDP(sfn));
            else
            {
                Emit(axis ? new Code.XNWREDGIA() : first ? new Code.XNWREDGIF() : new Code.XNWREDGIL());
                var loop = new Code.XNWREDGL();
                Emit(loop);
                Walk(IA.DYADIC, a.x1);
                Emit(new Code.XREDGE { JumpTarget = loop });
                var past = new Code.XJumpTarget();
                Emit(past);
                loop.JumpTarget = past;
            }
            --ptw.vvp;
            if (axis) --ptw.vvp;
            return 0;
        }

        /// <summary>
        /// f¨: XEACHI makes room for the item and the loop state; the loop code (XMEACHL, XDEACHL)
        /// puts the next item(s) on top and falls into f, whose XEACHE goes back to it; when the
        /// items are done it leaves the result in place of the arguments and jumps past XEACHE.
        /// The outer product's loop (XOPGL) runs on the same frame.
        /// </summary>
        private int Each(IA b, Node f, JumpBase outer = null)
        {
            IA valence = b & (IA.DYADIC | IA.MONADIC | IA.LOCAT | IA.AXIS);
            if (valence != IA.MONADIC && valence != IA.DYADIC)
                throw Nonce(f);
            Emit(new Code.XEACHI());
            JumpBase loop = outer ?? (valence == IA.DYADIC ? new Code.XDEACHL(FF.ITSELF) : new Code.XMEACHL(FF.ITSELF));
            Emit(loop);
            Walk(valence, f);
            var end = new Code.XEACHE { JumpTarget = loop };
            Emit(end);
            var past = new Code.XJumpTarget();
            Emit(past);
            loop.JumpTarget = past;
            if (valence == IA.DYADIC) --ptw.vvp;
            return 0;
        }

        /// <summary>
        /// F → T V2MOPR, called monadically: replicate and expand (the array operand is the left argument);
        /// with an axis the left argument goes below the axis, as XAPDA takes them.
        /// </summary>
        private int waej2700(IA b, Node a)
        {
            char op = a.x2.token.CC;
            if ((b & (IA.DYADIC | IA.MONADIC)) != IA.MONADIC || (b & (IA.LOCAT | IA.AXIS)) == (IA.LOCAT | IA.AXIS)
                || op is not ('/' or '⌿' or '\\' or '⍀'))
                throw Nonce(a);
            Walk(IA.NONE, a.x1);
            if (IsIA(b, IA.LOCAT))
            {
                // In a selective-assignment target: the selection of a dyadic call (waej3400).
                wholeSubset_ = 's';
                Emit(new Code.XSSAPDLOC(op, ref eil));
                ++ptw.vvp;
                EmitXssInvPop(2);
                return 0;
            }
            if (IsIA(b, IA.AXIS))
            {
                Emit(new Code.XCOMMUTE());
                Emit(new Code.XAPDA(op));
                ptw.vvp -= 2;
                return 0;
            }
            Emit(new Code.XAPD(op));
            --ptw.vvp;
            return 0;
        }

        /// <summary>
        /// F → F V2DOPR G: the inner product; of two primitive scalar functions by XPFNDOTPFN, else by
        /// the generalised loop (XIPGL puts the next row of the left and column of the right on top,
        /// and f/ x g y of them runs before XIPGE stores it and goes back to the loop).
        /// </summary>
        private int waej2800(IA b, Node a)
        {
            if ((b & (IA.DYADIC | IA.MONADIC | IA.LOCAT | IA.AXIS)) != IA.DYADIC || a.x2.token.CC != '.')
                throw Nonce(a);
            if (ScalarFn(a.x1, out Prim.DSF left) && ScalarFn(a.x3, out Prim.DSF right))
            {
                Emit(new Code.XPFNDOTPFN(left, right));
                --ptw.vvp;
                return 0;
            }
            int vvp = ptw.vvp;
            Emit(new Code.XIPGI());
            var loop = new Code.XIPGL();
            Emit(loop);
            Walk(IA.DYADIC, a.x3);
            if (ScalarFn(a.x1, out left))
            {
                var args = new CodeArgs { sfn = left };
                Emit(GenCode(X.XREDPFN, ref args));
            }
            else
                ReduceScanGeneric('/', false, a);
            Emit(new Code.XIPGE { JumpTarget = loop });
            var past = new Code.XJumpTarget();
            Emit(past);
            loop.JumpTarget = past;
            ptw.vvp = vvp - 1;
            return 0;
        }

        /// <summary>F → ∘ . G: the outer product; of a primitive scalar function by XJDPFN, else by the loop XOPGL.</summary>
        private int waej2900(IA b, Node a)
        {
            if (a.x2.token.CC != '.')
                throw Syntax(a.x2);
            if ((b & (IA.DYADIC | IA.MONADIC | IA.LOCAT | IA.AXIS)) != IA.DYADIC)
                throw Nonce(a);
            if (!ScalarFn(a.x3, out Prim.DSF sfn))
                return Each(b, a.x3, new Code.XOPGL(FF.ITSELF));
            Emit(new Code.XJDPFN(sfn));
            --ptw.vvp;
            return 0;
        }

        /// <summary>
        /// F → F ∘ G: with a function g, f∘g y is f g y and x f∘g y is x f g y (g runs on the right
        /// argument, brought to the top and back by XCOMMUTE); with an array, f∘A y is y f A.
        /// </summary>
        private int waej3000(IA b, Node a)
        {
            IA valence = b & (IA.DYADIC | IA.MONADIC | IA.LOCAT | IA.AXIS);
            if (a.x3.pn != PN.PJ3400)
            {
                if (valence != IA.MONADIC)
                    throw Nonce(a);
                Walk(IA.NONE, a.x3);
                Emit(new Code.XCOMMUTE());
                return Walk(IA.DYADIC, a.x1);
            }
            if (valence == IA.MONADIC)
            {
                Walk(IA.MONADIC, a.x3);
                return Walk(IA.MONADIC, a.x1);
            }
            if (valence != IA.DYADIC)
                throw Nonce(a);
            Emit(new Code.XCOMMUTE());
            Walk(IA.MONADIC, a.x3);
            Emit(new Code.XCOMMUTE());
            return Walk(IA.DYADIC, a.x1);
        }

        /// <summary>F → F X: a function with an axis; the axis goes on top of the arguments.</summary>
        private int waej3100(IA b, Node a)
        {
            if (Walk(IA.NONE, a.x2) != 1)
                throw Syntax(a.x2);
            return Walk(b | IA.AXIS, a.x1);
        }

        /// <summary>F → ( F ).</summary>
        private int waej3200(IA b, Node a) => Walk(b, a.x2);

        /// <summary>L → I and L → I ; L: the index items, rightmost first; returns their number.</summary>
        private int waej3300(IA b, Node a) => Walk(b, a.x1);

        private int waej3500(IA b, Node a)
        {
            int n = Walk(b, a.x3);
            return n + Walk(b, a.x1);
        }

        /// <summary>I → E and I → (empty, an elided axis): one index item.</summary>
        private int waej3600(IA b, Node a)
        {
            Walk(IA.NONE, a.x1);
            return 1;
        }

        private int waej3700(IA b, Node a)
        {
            Emit(new Code.XCSNULL());   // null: the whole axis
            ++ptw.vvp;
            return 1;
        }

        /// <summary>F → T ∘ G: A∘g y is A g y.</summary>
        private int waej3750(IA b, Node a)
        {
            if ((b & (IA.DYADIC | IA.MONADIC | IA.LOCAT | IA.AXIS)) != IA.MONADIC || a.x3.pn != PN.PJ3400)
                throw Nonce(a);
            Walk(IA.NONE, a.x1);
            return Walk(IA.DYADIC, a.x3);
        }

        /// <summary>F → T V2DOPR G: no dyadic operator takes an array left operand here.</summary>
        private int waej3800(IA b, Node a) => throw Nonce(a);

        /// <summary>E → F X A F E: a function with an axis applied to a dyadic call.</summary>
        private int waej3900(IA b, Node a)
        {
            Walk(IA.NONE, a.x5);
            Walk(IA.NONE, a.x3);
            Walk(IA.DYADIC, a.x4);
            return AxisCall(a);
        }

        /// <summary>E → F X F E: a function with an axis applied to a monadic call.</summary>
        private int waej4000(IA b, Node a)
        {
            Walk(IA.NONE, a.x4);
            Walk(IA.MONADIC, a.x3);
            return AxisCall(a);
        }

        /// <summary>Calls x1 with the axis x2 on the value on top.</summary>
        private int AxisCall(Node a)
        {
            if (Walk(IA.NONE, a.x2) != 1)
                throw Syntax(a.x2);
            return Walk(IA.MONADIC | IA.AXIS, a.x1);
        }

        /// <summary>The reserved rules (R → VIDM) cannot be reached: the tokenizer makes no VIDM.</summary>
        private int waej4100(IA b, Node a) => throw Syntax(a);
        private int waej4300(IA b, Node a) => throw Syntax(a);
        private int waej4400(IA b, Node a) => throw Syntax(a);
        private int waej4500(IA b, Node a) => throw Syntax(a);
        private int waej4600(IA b, Node a) => throw Syntax(a);
        private int waej4700(IA b, Node a) => throw Syntax(a);
        private int waej4800(IA b, Node a) => throw Syntax(a);
        private int waej4900(IA b, Node a) => throw Syntax(a);
        private int waej5000(IA b, Node a) => throw Syntax(a);
        private int waej5100(IA b, Node a) => throw Syntax(a);
        private int waej5200(IA b, Node a) => throw Syntax(a);
    }
}

/*
 * Turns one source text into a stack of parser tokens, and can also build a list of coloring nodes
 * for it. Tokenize reads the text one character at a time and uses the toktab flags to pick a
 * Lexi* or Scan* helper. It rewrites colon clause keywords into extra parenthesised function
 * tokens through icsInsertToken. SynTokenize seeds the node list, runs Tokenize in coloring mode,
 * turns an escaping AplError into an error node and checks bracket balance. SynAdd, SynError and
 * SynBalance share ssp, token, stmt, SynEOS and SynStart with the scanner, so they are only
 * meaningful during a pass under the SyncApl lock.
 */
using BrideTo.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrideTo.Core
{
    internal partial class Parser
    {
        /// <summary>
        /// Has two modes. With synNodes, most errors become marked nodes, and a diamond, newline,
        /// comment or command ends the current statement so the next one starts with a fresh token
        /// stack. Without synNodes, the first SynError throws a SyntaxError, and a comment or NUL
        /// character ends the whole pass.
        /// </summary>
        internal void Tokenize(Chars src, SynNodes synNodes = null)
        {
            // The scanner state lives in shared fields, so the whole pass is held under SyncApl.
            // SynTokenize already holds this lock and takes it again here, which C# lock allows.
            lock (SyncApl)
            {
                // A 0 character read from stmt is treated as end of text by the comment/NUL branch
                // below. The scanners rely on it to stop.
                stmt = new Chars(src, 0);
                // SynTok selects coloring mode. Clearing SynNodes otherwise makes SynAdd do
                // nothing and makes SynError throw instead of recording.
                this.SynTok = synNodes != null;
                if (SynTok)
                {
                    this.SynNodes = synNodes;
                }
                else
                {
                    this.SynNodes = null;
                }

                ssp = 0;

                int comp;
                char c;
                string a;
                int i;
                KW wd, colonKW, leadKW;
                bool getcmd;
                int parendepth;
                bool DidColonCase;
                Token t;
                LinkedListNode<Token> n;
                bool done = false;
                // The outer loop makes one pass per statement. An inner break without done
                // (diamond, newline, comment in coloring mode, or a command) starts the next
                // statement at ssp. Only done leaves the loop.
                for (; ; )
                {
                    if (SynTok)
                    {
                        // SynStart marks where this statement's nodes begin, so SynBalance checks
                        // brackets only within it. SynEOS caps node ends, and EndOfStmt computes
                        // it from the current ssp.
                        SynStart = this.SynNodes.Count;
                        SynEOS = this.EndOfStmt;
                    }
                    token_stack = new StackQueue<Token>();
                    // This sentinel means a stack Count of 1 shows that nothing has been scanned
                    // yet in the statement. The colon, closing bracket and '←' branches use that
                    // test to detect statement start.
                    token_stack.Push(new Token(0, TC.VEOS, SIT.OTHER));
                    // wd holds a pending :FOR or :FOREACH that still waits for :IN. getcmd becomes
                    // true once a colon can no longer be a label. parendepth counts groups opened
                    // by the clause rewrite. DidColonCase forces those groups closed at end of
                    // line.
                    wd = KW.Undefined;
                    getcmd = false;
                    parendepth = 0;
                    DidColonCase = false;
                    colonKW = KW.Undefined;
                    leadKW = KW.Undefined;
                    fixup_tok_class = false;
                    // The token under construction is pushed only after a helper sets its sit to
                    // something other than OTHER.
                    token = new Token(0, 0, SIT.OTHER);

                    try
                    {
                        for (; ; )
                        {
                            // Checked at every character, so a cancelled coloring pass stops
                            // quickly. The catch below records the position and rethrows.
                            if (IsColoringCancelled) throw new OperationCanceledException();

                            // A filled token is pushed and a new one is started at ssp. An unused
                            // token (after whitespace, a removed label or a folded arrow) is only
                            // reset, so empty tokens never reach the stack.
                            if (token.sit != SIT.OTHER)
                            {
                                token_stack.Push(token);
                                token = new Token(ssp, 0, SIT.OTHER);
                            }
                            else token.Reset(ssp);

                            char cc = stmt[ssp];
                            // toktab holds class flags for each character. Its low five bits also
                            // give the token class of a primitive character (see the PFNM branch).
                            VV vv = toktab[cc];

                            if ((vv & VV.SPEC) != 0)
                            {
                                if (IsWhite(cc))
                                    ssp++;
                                else if (cc == '⎕')
                                    LexiQname();
                                else if (cc == '\'' || cc == '"')
                                    LexiChars();
                                else if (cc == '«')
                                    LexiString();
                                else if (cc == '»')
                                    SynError(SynType.String, ssp + 1, "Unexpected '»'");
                                else if (cc == '&')
                                {
                                    int state = 0;
                                    // Per its error text, ScanAmp fails unless the ampersand is
                                    // the last non-comment character. On failure the ampersand is
                                    // marked and ssp steps past it, so scanning continues.
                                    if (!ScanAmp(stmt, ref ssp, ref state, this))
                                    {
                                        SynError(SynType.Prim, token.carpos + 1, "& is not last non-comment character on line");
                                        ssp++;
                                    }
                                }
                                else if (cc == '⍞')
                                {
                                    // '⍞' becomes a quad-name identifier token that carries
                                    // qdefQUADP, and is colored as a primitive.
                                    token.data = Q.QUADP;
                                    token.sit = SIT.QNUM;
                                    token.data = qdefQUADP;
                                    token.tc = TC.VID;
                                    ssp++;
                                    SynAdd(SynType.Prim);
                                }
                                else if (cc == ':')
                                {
                                    // keywordStart is the position just after the colon. The label
                                    // case rewinds ssp to it, and the keyword node starts one
                                    // character before it.
                                    ssp++;
                                    int keywordStart = ssp;

                                    // A colon is a statement keyword only when it comes first in
                                    // the statement, with getcmd still false and colonKW not yet
                                    // the bare ':' keyword. Later colons go to the :IN branch or
                                    // the clause branch.
                                    if (token_stack.Count == 1 && getcmd == false && colonKW != KW.COLON)
                                    {
                                        bool valid = true;
                                        a = ScanID(stmt, ref ssp);
                                        // An empty name after the colon gives KW.COLON, a bare ':'
                                        // keyword.
                                        if (a.Length == 0)
                                        {
                                            colonKW = KW.COLON;
                                        }
                                        else
                                        {
                                            colonKW = LookupKW(a, KW.Undefined);
                                            if (colonKW == KW.Undefined)
                                            {
                                                // In coloring mode the unknown keyword is marked and
                                                // no keyword token is pushed. Without coloring,
                                                // SynError throws here.
                                                SynError(SynType.Key, ssp, "Unrecognized keyword :" + a.ToUpper());
                                                valid = false;
                                            }
                                        }

                                        if (valid)
                                        {
                                            token.tc = TC.VGOTO;
                                            token.sit = SIT.KW;
                                            token.data = colonKW;
                                            SynAdd(SynType.Key);
                                        }

                                        // Every keyword except :FOR sets getcmd, so later colons
                                        // in the statement skip the label test. leadKW keeps the
                                        // first keyword for the :RES check.
                                        getcmd = KW.FOR != colonKW;
                                        leadKW = colonKW;

                                        // Both loop forms remember their keyword in wd, so the
                                        // next colon keyword must be :IN.
                                        if (KW.FOR == colonKW || KW.FOREACH == colonKW)
                                        {
                                            wd = colonKW;
                                        }
                                        else if (KW.TRY == colonKW || KW.TRYALL == colonKW)
                                        {
                                            // For :TRY and :TRYALL, a '*' followed only by blanks
                                            // and then end of text or a comment is given an empty
                                            // character vector constant token as its argument.
                                            comp = ssp;
                                            while (IsWhite(stmt[comp])) ++comp;

                                            // TRY* catch stament
                                            if ('*' == stmt[comp])
                                            {
                                                // etp keeps the position of the '*', so it can be
                                                // colored as a primitive and the blanks after it as
                                                // white space.
                                                int etp = comp++;
                                                while (IsWhite(stmt[comp])) ++comp;
                                                c = stmt[comp];
                                                if (c == 0 || c == '⍝')
                                                {
                                                    // equivalent of '' (no vector) for next test
                                                    token_stack.Push(token);
                                                    token = new Token(ssp, 0, SIT.OTHER);
                                                    token.data = Aval.Const(MC.MC0RHOC);
                                                    token.tc = TC.V2CON;
                                                    token.sit = SIT.CHARS;

                                                    // ssp skips the blanks. In coloring mode with no
                                                    // comment following, the statement is balanced and
                                                    // ends here.
                                                    ssp = comp;
                                                    if (SynTok)
                                                    {
                                                        SynAdd(SynType.Prim, etp, etp + 1);
                                                        if (comp > etp + 1)
                                                            SynAdd(SynType.White, etp + 1, comp);
                                                        if ('⍝' != c)
                                                        {
                                                            SynBalance();
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (KW.TEST == colonKW || KW.LOC == colonKW)
                                        {
                                        }
                                        else if (KW.ENDDEF == colonKW || KW.END == colonKW)
                                        {
                                            // A leading :ENDDEF or :END ends the local-name
                                            // coloring that LexiName begins at ':DEF'.
                                            if (locfninit)
                                            {
                                                locfninit = false;
                                            }
                                        }
                                    }
                                    else if (wd != 0)
                                    {
                                        // While wd is pending, the next colon keyword must be :IN.
                                        // It becomes a VGETS token that carries the loop keyword,
                                        // and wd is cleared. For ':FOR i :IN ⍳3' the stack gets
                                        // VGOTO(FOR), i, VGETS(FOR), and then the ⍳3 tokens.
                                        colonKW = LookupKW(ScanID(stmt, ref ssp), KW.Undefined);

                                        if (KW.IN != colonKW)
                                        {
                                            SynError(SynType.Key, ssp, "Expecting :IN keyword");
                                        }
                                        else
                                        {
                                            token.tc = TC.VGETS;
                                            token.sit = SIT.KW;
                                            token.data = wd;
                                            wd = KW.Undefined;
                                            getcmd = true;
                                            SynAdd(SynType.Key);
                                        }
                                    }
                                    else
                                    {
                                        // try to decide if syntax is structural or a label
                                        if (getcmd == false)
                                        {
                                            // The first non-keyword colon decides once between a
                                            // label and a clause. It is a label only when the
                                            // stack holds exactly the sentinel plus one non-quad
                                            // identifier, as in 'L1: x←1'.
                                            getcmd = true;
                                            t = token_stack.Peek();      // look at token to left of colon

                                            // it's a label
                                            if (2 == token_stack.Count
                                                && TC.VID == t.tc
                                                && SIT.QNUM != t.sit)
                                            {
                                                // SynPatchLabel retypes the name's node as Label.
                                                // Earlier nodes with the same text that were colored
                                                // as unassigned local variables are then recolored
                                                // Label, and the colon gets its own Label node.
                                                if (SynPatchLabel())
                                                {
                                                    if (synNodes != null)
                                                    {
                                                        foreach (SynNode nd in synNodes)
                                                        {
                                                            if (nd.Text == t.Sym.Name && nd.Type == SynType.LocVar)
                                                                nd.Type = SynType.Label;
                                                        }
                                                    }
                                                    SynAdd(SynType.Label, keywordStart - 1, keywordStart);
                                                }
                                                else
                                                {
                                                    SynError(SynType.Label, keywordStart);
                                                }

                                                // The label token is popped and the colon token is
                                                // dropped, so labels never reach the token stack.
                                                // Scanning resumes right after the colon.
                                                token.sit = SIT.OTHER;
                                                token_stack.Pop();
                                                ssp = keywordStart;
                                                continue;
                                            }
                                        }

                                        if (getcmd)
                                        {
                                            // Any other colon must start a clause keyword. These
                                            // are not pushed as tokens; instead they rewrite the
                                            // token queue into nested calls of the CS* functions.
                                            colonKW = LookupKW(ScanID(stmt, ref ssp), KW.Undefined);
                                            if (colonKW == KW.AND || colonKW == KW.OR || colonKW == KW.CHOOSE || colonKW == KW.THEN
                                                || colonKW == KW.ELSE || colonKW == KW.COLON || colonKW == KW.RES)
                                            {
                                                SynAdd(SynType.Key, keywordStart - 1, ssp);

                                                bool choosetf = false;  // TF-Flag for :CHOOSE to branch on T/F and not on E

                                                // icsFindToken reports in i whether an earlier
                                                // clause marker exists. If i > 0, its value is
                                                // checked against colonKW. Otherwise this clause
                                                // opens a new group at n, and i < 0 also sets
                                                // DidColonCase.
                                                n = icsFindToken(out i, 0);

                                                if (i > 0)
                                                {
                                                    // Accepted i values: :AND only 281, :OR only 283
                                                    // (each names the other when mixed), :CHOOSE, :THEN
                                                    // and :RES 281 or 283, bare ':' 286, :ELSE 281, 283,
                                                    // 286 or 287. Any other value throws a SyntaxError
                                                    // even in coloring mode, and SynTokenize turns that
                                                    // into an error node.
                                                    switch (colonKW)
                                                    {
                                                        case KW.AND:
                                                            if (281 != i)
                                                            {
                                                                if (283 == i)
                                                                    throw new SyntaxError("Parens required to mix " + ":AND with :OR clauses");

                                                                throw new SyntaxError("");
                                                            }
                                                            break;

                                                        case KW.OR:
                                                            if (283 != i)
                                                            {
                                                                if (281 == i)
                                                                    throw new SyntaxError("Parens required to mix " + ":AND with :OR clauses");

                                                                throw new SyntaxError("");
                                                            }
                                                            break;

                                                        case KW.CHOOSE:
                                                            if (281 != i && 283 != i)
                                                                throw new SyntaxError("");
                                                            // choosetf is set only when :CHOOSE follows an
                                                            // earlier clause. It adds CSCHOOSETF in front of
                                                            // CSCASE below.
                                                            choosetf = true;
                                                            break;

                                                        case KW.THEN:
                                                            if (281 != i && 283 != i)
                                                                throw new SyntaxError("");
                                                            break;

                                                        case KW.COLON:
                                                            if (286 != i)
                                                            {
                                                                if (287 == i)
                                                                    throw new SyntaxError("Multiple cases not allowed with " + ":THEN, use :CHOOSE instead");

                                                                // In coloring mode an unmatched ':' marks the last
                                                                // node, stretches it over the following non-blank
                                                                // text up to SynEOS, and continues scanning instead
                                                                // of throwing.
                                                                if (this.SynNodes == null)
                                                                    throw new SyntaxError("");
                                                                while (ssp < SynEOS && stmt[ssp] != ' ')
                                                                    ssp++;

                                                                SynLast.SetError("Syntax Error");
                                                                SynLast.Length = ssp - SynLast.Position;

                                                                continue;
                                                            }
                                                            break;

                                                        case KW.ELSE:
                                                            if (286 != i && 287 != i && 281 != i && 283 != i)
                                                            {
                                                                throw new SyntaxError("");
                                                            }
                                                            break;

                                                        case KW.RES:
                                                            // leadKW holds the keyword that started this
                                                            // statement.
                                                            if (KW.RETURNIF != leadKW)
                                                                throw new SyntaxError("The :RES keyword can only appear in a :RETURNIF statement");
                                                            // Per its message, :RES is rejected when more than
                                                            // one rewrite group is open.
                                                            if (parendepth > 1)
                                                                throw new SyntaxError("The :RES keyword cannot be nested inside parens or brackets");
                                                            if (281 != i && 283 != i)
                                                            {
                                                                if (286 == i)
                                                                    throw new SyntaxError("The :RES keyword may not follow :THEN");

                                                                if (288 == i)
                                                                    throw new SyntaxError("The :RES keyword may not follow :ELSE");

                                                                throw new SyntaxError("");
                                                            }
                                                            break;

                                                        default:
                                                            throw new SyntaxError("");
                                                    }   // end switch(colonKW)
                                                }
                                                else
                                                {
                                                    // First clause of a group: the group count goes up,
                                                    // and icsInsertToken adds '(', CSHEAD, '(', '(', the
                                                    // clause function and '(' through n, ahead of the
                                                    // tokens already scanned.
                                                    ++parendepth;

                                                    if (i < 0)
                                                    {
                                                        if (KW.IF == colonKW)
                                                        {
                                                            if (KW.AND != colonKW && KW.OR != colonKW)
                                                            {
                                                                if (KW.THEN == colonKW)
                                                                    throw new SyntaxError("Parens required around " +
                                                                                          ":THEN clause on :IF statement");

                                                                if (KW.ELSE == colonKW)
                                                                    throw new SyntaxError("Parens required around " +
                                                                                          ":ELSE clause on :IF statement");

                                                                throw new SyntaxError("");
                                                            }
                                                        }

                                                        // DidColonCase makes a comment or end of text close
                                                        // the open groups through icsClose.
                                                        DidColonCase = true;
                                                    }

                                                    icsInsertToken(ref n, '(');

                                                    icsInsertToken(ref n, Q.CSHEAD, TC.V2FN);
                                                    icsInsertToken(ref n, '(');
                                                    icsInsertToken(ref n, '(');

                                                    switch (colonKW)
                                                    {
                                                        case KW.AND:
                                                            icsInsertToken(ref n, Q.CSAND, TC.V2FN);
                                                            break;

                                                        case KW.OR:
                                                            icsInsertToken(ref n, Q.CSOR, TC.V2FN);
                                                            break;

                                                        case KW.CHOOSE:
                                                            icsInsertToken(ref n, Q.CSCHOOSE, TC.V2FN);
                                                            break;

                                                        case KW.THEN:
                                                        case KW.ELSE:
                                                            icsInsertToken(ref n, Q.CSTHEN, TC.V2FN);
                                                            break;

                                                        case KW.RES:
                                                            icsInsertToken(ref n, Q.CSAND, TC.V2FN);
                                                            break;

                                                        default:
                                                            // A bare ':' cannot open a group. It is marked and
                                                            // skipped in coloring mode, and throws otherwise.
                                                            if (colonKW == KW.COLON)
                                                            {
                                                                if (this.SynNodes != null)
                                                                {
                                                                    SynLast.SetError("Syntax Error");
                                                                    SynLast.Length = ssp - SynLast.Position;
                                                                    continue;
                                                                }
                                                                else
                                                                    throw new SyntaxError("");
                                                            }
                                                            else
                                                                throw new SyntaxError("");
                                                    }   // end switch(colonKW)

                                                    icsInsertToken(ref n, '(');
                                                }

                                                // put the extra closing parens into the token queue
                                                n = token_stack.Last;
                                                // At the end of the stack, two ')' close the
                                                // clause's left part. Then '(', the continuation
                                                // function and '(' open the right part; for ':THEN'
                                                // the tail is ') ) ( CSCASETHEN ('. The matching
                                                // closers come later from icsClose.
                                                icsInsertToken(ref n, ')');
                                                icsInsertToken(ref n, ')');

                                                // put the next function after the closing parens in the queue
                                                icsInsertToken(ref n, '(');

                                                switch (colonKW)
                                                {
                                                    case KW.AND:
                                                        icsInsertToken(ref n, Q.CSAND, TC.V2FN);
                                                        break;

                                                    case KW.OR:
                                                        icsInsertToken(ref n, Q.CSOR, TC.V2FN);
                                                        break;

                                                    case KW.CHOOSE:
                                                        // A first :CHOOSE continues with CSCASE alone. One
                                                        // that follows an earlier clause gets CSCHOOSETF in
                                                        // front.
                                                        if (choosetf)
                                                            icsInsertToken(ref n, Q.CSCHOOSETF, TC.V2FN);

                                                        icsInsertToken(ref n, Q.CSCASE, TC.V2FN);
                                                        break;

                                                    case KW.THEN:
                                                        icsInsertToken(ref n, Q.CSCASETHEN, TC.V2FN);
                                                        break;

                                                    case KW.COLON:
                                                        icsInsertToken(ref n, Q.CSCASE, TC.V2FN);
                                                        break;

                                                    case KW.ELSE:
                                                        icsInsertToken(ref n, Q.CSELSE, TC.V2FN);
                                                        break;

                                                    // :RES opens its group with CSAND in the head and
                                                    // continues with CSRETURN.
                                                    case KW.RES:
                                                        icsInsertToken(ref n, Q.CSRETURN, TC.V2FN);
                                                        break;

                                                    default:
                                                        throw new SyntaxError("");
                                                }   // end switch(colonKW)

                                                icsInsertToken(ref n, '(');
                                            }
                                            else
                                                SynError(SynType.Key, ssp);
                                        }
                                    }
                                }
                                else if (cc == '⍝' || cc == 0)
                                {
                                    // At a comment or end of text, any groups still open from the
                                    // first-clause rewrite are closed before the statement ends.
                                    if (DidColonCase)
                                        icsClose(ref parendepth); // force close parens for CSHEAD fn
                                    // In coloring mode a comment runs to SynEOS and ends only this
                                    // statement. Otherwise, and at NUL in either mode, done ends
                                    // the pass.
                                    if (SynTok && cc == '⍝')
                                    {
                                        SynAdd(SynType.Comment, token.carpos, SynEOS);
                                        SynBalance();
                                        break;
                                    }
                                    done = true;
                                    break;
                                }
                                else if (cc == '⍬')
                                {
                                    // '⍬' becomes an empty numeric constant token.
                                    token.data = Aval.Const(MC.MC0RHO0);
                                    token.sit = SIT.NUMS;
                                    token.tc = TC.V2CON;
                                    ssp++;
                                    SynAdd(SynType.Prim);
                                }
                                else if (cc == '⟃')
                                {
                                    // '⟃' opens a remark that LexiRemark consumes. A '⟄' found
                                    // here has no opener and is marked.
                                    LexiRemark();
                                }
                                else if (cc == '⟄')
                                {
                                    SynError(SynType.Error, ssp + 1, "Unexpected closing remark '⟄'");
                                }
                                else
                                    SynError(SynType.Error, ssp + 1, "Parser.Tokenize unrecognized VV.SPEC character");
                            } // (vv & VV.SPEC) != 0
                            else if ((vv & VV.LET) != 0)
                            {
                                // A letter starts a name. LexiName also chooses its coloring.
                                LexiName();
                            }
                            else if ((vv & VV.DIG) != 0 || cc == '¯' || cc == '.')
                            {
                                // A digit, high minus or leading dot starts a number.
                                LexiNum();
                            }
                            else if ((vv & VV.PFNM) != 0)
                            {
                                // After an opening bracket or ';', a colon in this statement is
                                // treated as a clause keyword, never a label.
                                if (cc == '(' || cc == '[' || cc == ';')
                                {
                                    getcmd = true;
                                }

                                bool closing = cc == ')' || cc == ']';
                                // While rewrite groups are open, ')', ']' and ';' close them
                                // through icsClose. The character is then tokenized as usual.
                                if ((closing || cc == ';') && parendepth > 0)
                                {
                                    icsClose(ref parendepth);
                                }
                                else if (closing && 1 == token_stack.Count)
                                {
                                    // A ')' or ']' first in a statement starts a command. The rest
                                    // of the line up to CR, LF or NUL becomes one Cmd node in
                                    // coloring mode, or an error otherwise, and the statement ends
                                    // there.
                                    int dst = ssp;
                                    int line = ssp;
                                    do
                                    {
                                        // The pre-increment skips the bracket itself, so dst to
                                        // line covers the whole command, and SynEOS moves to the
                                        // line end.
                                        cc = stmt[++line];

                                        if ('\r' == cc || '\n' == cc)
                                            break;
                                    } while (0 != cc);

                                    ssp = line;
                                    if (SynTok)
                                    {
                                        SynEOS = line;
                                        SynAdd(SynType.Cmd, dst, line);
                                    }
                                    else
                                    {
                                        SynError(SynType.Cmd, line, "Command not allowed in this context");
                                    }
                                    break;
                                }

                                // A primitive right after a name colored LocFn demotes that name
                                // to LocVar.
                                if (synNodes != null)
                                {
                                    SynNode last = synNodes.Last();
                                    if (last.Type == SynType.LocFn)
                                        last.Type = SynType.LocVar;
                                }
                                // The node runs from the token start to just past this character.
                                // SynAdd splits off any leading-gap white space.
                                SynAdd(SynType.Prim, token.carpos, ssp + 1);

                                // The token class comes from the low five bits of the character's
                                // toktab entry, and the character itself is the data.
                                token.tc = (TC)((int)vv & 31);
                                token.data = cc;
                                token.sit = SIT.CC;

                                // '←' first in a statement becomes the branch keyword token
                                // instead of a primitive.
                                if (cc == '←')
                                {
                                    if (1 == token_stack.Count)
                                    {
                                        token.tc = TC.VGOTO;
                                        token.sit = SIT.KW;
                                        token.data = KW.LEFTARROW;
                                    }
                                    else if (token_stack.Count >= 3)
                                    {
                                        // For a stack holding sentinel, x, + in 'x+←1': if the
                                        // token before '←' is a primitive dyadic function and the
                                        // one before that is a name symbol or ']', the function is
                                        // retagged VGETS. The arrow's sit stays OTHER, so it is
                                        // never pushed.
                                        t = token_stack.Peek();
                                        if (t.tc == TC.V2FN && t.sit == SIT.CC)
                                        {
                                            Token arg = token_stack.ElementAt(token_stack.Count - 2);

                                            if (arg.tc == TC.VID && arg.sit == SIT.SYM
                                                || arg.tc == TC.VRBR && arg.sit == SIT.CC)
                                            {
                                                token.sit = SIT.OTHER;
                                                t.tc = TC.VGETS;
                                            }
                                        }
                                    }
                                }

                                ssp++;
                            }
                            else
                            {
                                // The remaining characters are statement breaks. In coloring mode
                                // a diamond takes one character and a newline one or two; CR LF at
                                // 10 gives a NewLine node 10–12. The statement is balanced, the
                                // break node may pass SynEOS, and the next statement starts.
                                // Anything else is marked.
                                if (SynTok)
                                {
                                    int mark = ssp;
                                    int charpos = ssp;
                                    SynType synbreak = SynType.Error;
                                    switch (cc)
                                    {
                                        case '⋄':
                                            synbreak = SynType.Diamond;
                                            charpos++;
                                            break;

                                        case '\r':
                                        case '\n':
                                            synbreak = SynType.NewLine;
                                            charpos++;
                                            if ('\r' == cc && '\n' == stmt[ssp + 1])
                                                charpos++;
                                            break;
                                    }

                                    if (charpos > mark)
                                    {
                                        SynBalance();
                                        SynAdd(synbreak, mark, charpos, true/*OK past EOS i.e. \r\n*/);
                                        ssp = charpos;
                                        break;
                                    }
                                }

                                SynError(SynType.Error, ssp + 1);
                            }
                        }
                    }   // end try
                    catch
                    {
                        // The failure position is stored in both ptw.cardisp entries only if none
                        // is set yet. The exception is then rethrown unchanged.
                        if (ptw.cardisp[0] < 0)
                            ptw.cardisp[0] = ptw.cardisp[1] = ssp;

                        throw;
                    }

                    if (done)
                        break;
                }   // end loop forever

                // If a helper raised fixup_tok_class, tokens still tagged VEOS with a character
                // payload get their class recomputed from toktab. The walk stops before the first
                // node, which is the sentinel.
                if (fixup_tok_class || colonKW != 0)
                {
                    if (fixup_tok_class)
                        for (n = token_stack.Last; n.Previous != null; n = n.Previous)
                        {
                            t = n.Value;
                            if (t.sit == SIT.CC && t.tc == TC.VEOS)
                            {
                                t.tc = (TC)((int)toktab[t.CC] & 31);
                            }
                        }
                }
            }
        }


        /// <summary>
        /// This is the coloring entry point. locfninit is reset only for an empty or missing list,
        /// so a list that already has nodes keeps any open ':DEF' context.
        /// </summary>
        internal void SynTokenize(Chars source, SynNodes nodes)
        {
            if (nodes == null || nodes.Count == 0)
                this.locfninit = false;

            lock (this.SyncApl)
            {
                this.ssp = 0;
                this.token = null;
                this.stmt = source;
                SynNode first = null;
                // SynEOS starts at the text length, so the seed node and an error before the first
                // statement boundary are clamped to the text.
                this.SynEOS = this.stmt.Length; // until proven otherwise
                try
                {
                    // The empty White seed ensures that SynAdd, SynLast and SynPatchLabel always
                    // have a last node to read. It is removed at the end if nothing extended it.
                    first = new SynNode(SynType.White, this.stmt, this.ssp, this.ssp);
                    nodes.Add(first);
                    Tokenize(source, nodes);
                }
                catch (AplError error)
                {
                    // An escaping AplError becomes one Error node from the failing token's start
                    // (or 0) to SynEOS. A SyntaxError supplies its More text and other errors
                    // their ToString. OperationCanceledException is not an AplError and
                    // propagates.
                    int pos = this.token != null ? this.token.carpos : 0;
                    SynAdd(SynType.Error, pos, this.SynEOS);
                    string msg;
                    if (error is SyntaxError)
                        msg = error.More;
                    else
                        msg = error.ToString();
                    this.SynLast.SetError(msg);
                }

                // Balances once more, so brackets left open by the last or failed statement get
                // marked.
                SynBalance();

                if (first != null && first.Type == SynType.White && first.Length == 0)
                {
                    nodes.Remove(first);
                }
            }
        }

        /// <summary>
        /// Fills the gap up to SynEOS, then checks bracket nesting of this statement's nodes from
        /// SynStart with a stack. A wrong closer is marked but not popped, so in '( ]' the ']' gets
        /// 'Expected…' and the '(' later gets 'Did not find closing' plus a zero-length Error node
        /// at SynEOS. ssp ends at SynEOS, where the next statement starts.
        /// </summary>
        internal void SynBalance()
        {
            this.ssp = this.SynEOS;
            SynAdd(SynType.White, this.ssp, ssp);

            int count = this.SynNodes.Count;
            Stack<SynPair> pairs = new Stack<SynPair>();
            // This node-less sentinel makes a closer with nothing open get 'Unexpected'. It is
            // popped silently at the end.
            pairs.Push(new SynPair(null, ' '));
            bool begin = false;
            char c = ' ';
            for (int i = SynStart; i < count; i++)
            {
                SynNode node = this.SynNodes[i];
                if (SynIsPair(node, ref c, ref begin))
                {
                    if (begin)
                    {
                        pairs.Push(new SynPair(node, c));
                    }
                    else
                    {
                        SynPair p = pairs.Peek();
                        switch (c)
                        {
                            case ')':
                                if (p.Char == '(')
                                {
                                    pairs.Pop();
                                    continue;
                                }
                                break;
                            case ']':
                                if (p.Char == '[')
                                {
                                    pairs.Pop();
                                    continue;
                                }
                                break;
                            case '}':
                                if (p.Char == '{')
                                {
                                    pairs.Pop();
                                    continue;
                                }
                                break;
                            default:
                                throw new SystemError($"Unexpected SynIsPair ending character '{c}'");
                        }
                        if (p.Node != null)
                        {
                            node.SetError($"Expected '{p.Expected}' but found '{c}'");
                        }
                        else
                        {
                            node.SetError($"Unexpected '{c}'");
                        }
                    }
                }
            }

            // Unclosed openers are reported in order from innermost to outermost. The sentinel has
            // no node and adds nothing.
            while (pairs.Count > 0)
            {
                SynPair p = pairs.Pop();
                if (p.Node != null)
                {
                    p.Node.SetError($"Did not find closing '{p.Expected}'");
                    this.SynNodes.Add(new SynNode(SynType.Error, this.stmt, this.SynEOS, this.SynEOS, "Expected '" + p.Expected + "'"));
                }
            }
        }

        // Is node a '()', '[]' or '{}' character?
        internal bool SynIsPair(SynNode node, ref char c, ref bool begin)
        {
            // Only non-empty Prim nodes count, so bracket characters inside nodes of other types
            // are ignored.
            if (node.Type == SynType.Prim && node.Length > 0)
            {
                c = node.Text[0];
                switch (c)
                {
                    case '(':
                    case '[':
                    case '{':
                        begin = true;
                        return true;
                    case ')':
                    case ']':
                    case '}':
                        begin = false;
                        return true;
                    default:
                        return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Without a node list every error throws a SyntaxError, which ends the pass. With a list,
        /// the message gets a 'SYNTAX ERROR' prefix and ssp moves to end. Callers pass an end past
        /// the bad character, so scanning always makes progress.
        /// </summary>
        private void SynError(SynType type, int end, string msg = null, int syncount = -1)
        {
            if (this.SynNodes == null)
            {
                if (msg != null)
                    throw new SyntaxError(msg);
                else
                    throw new SyntaxError("");
            }

            if (string.IsNullOrEmpty(msg))
                msg = "SYNTAX ERROR";
            else
                msg = "SYNTAX ERROR: " + msg;

            // String case: nodes from syncount onward get the message, except newlines and
            // comments. White nodes are never marked, and those after the first have any error
            // cleared.
            if (type == SynType.String && syncount > 0 && this.SynNodes.Count > syncount)
            {
                for (int i = syncount; i < this.SynNodes.Count; i++)
                {
                    SynNode skipped = this.SynNodes[i];
                    switch (skipped.Type)
                    {
                        case SynType.NewLine:
                        case SynType.Comment:
                            continue;
                        case SynType.White:
                            if (i != syncount)
                            {
                                skipped.SetError(null);
                            }
                            break;
                        default:
                            skipped.SetError(msg);
                            break;
                    }
                }
                this.ssp = end;
            }
            else
            {
                int start = this.token.carpos;
                // A zero-width error is widened to one character; start 5 and end 5 give the node
                // 5–6.
                if (end == start) end++;

                SynAdd(type, start, end);
                this.ssp = end;

                this.SynLast.SetError(msg);
            }
        }

        private SynNode SynLast { get { return this.SynNodes[this.SynNodes.Count - 1]; } }

        /// <summary>
        /// Keeps the node list contiguous and ordered. Positions are clamped to SynEOS (end may
        /// pass it with allowPastEOS), start is kept at or below end, and any gap after the last
        /// node is merged into or filled with White.
        /// </summary>
        private void SynAdd(SynType type, int start, int end, bool allowPastEOS = false)
        {
            if (this.SynNodes != null)
            {
                if (start > this.SynEOS)
                    start = this.SynEOS;

                if (end > this.SynEOS && !allowPastEOS)
                    end = this.SynEOS;

                if (start > end)
                    start = end;

                SynNode last = this.SynNodes[this.SynNodes.Count - 1];

                if (start > last.End)
                {
                    if (last.Type == SynType.White)
                    {
                        last.SetEnd(this.stmt, start);
                    }
                    else
                    {
                        this.SynNodes.Add(new SynNode(SynType.White, this.stmt, last.End, start));
                    }
                }

                int length = end - start;
                // Zero-length nodes are dropped, except Error and a Comment that directly follows
                // a NewLine. A new White node merges into a White last node.
                if (length > 0 || type == SynType.Error ||
                    type == SynType.Comment && last.Type == SynType.NewLine)
                {
                    if (type == SynType.White && last.Type == SynType.White)
                    {
                        last.SetEnd(this.stmt, end);
                    }
                    else
                    {
                        if (type == SynType.White || type == SynType.Comment)
                        {
                            this.SynNodes.Add(new SynNode(type, this.stmt, start, end));
                        }
                        else
                        {
                            // Trailing blanks and tabs are split off into their own White node,
                            // while Char and String nodes keep them. A Prim 3–6 over 'x  ' becomes
                            // Prim 3–4 plus White 4–6.
                            int epos = end;
                            if (SynType.Char != type && SynType.String != type && SynType.Comment != type)
                            {
                                while (epos > 0 && (stmt[epos - 1] == ' ' || stmt[epos - 1] == '\t'))
                                    epos--; // back up past white space
                            }
                            this.SynNodes.Add(new SynNode(type, this.stmt, start, epos));
                            if (epos < end)
                                this.SynNodes.Add(new SynNode(SynType.White, this.stmt, epos, end));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds the current token's span, from where the token started to the scan position.
        /// </summary>
        private void SynAdd(SynType type) { SynAdd(type, this.token.carpos, this.ssp); }

        /// <summary>
        /// Retypes the last name node as Label, looking past at most one trailing White node. It
        /// fails if that node is not Fn, Var or LocVar, or is at index 0. Without a node list it
        /// reports success.
        /// </summary>
        private bool SynPatchLabel()
        {
            if (this.SynNodes != null)
            {
                int start = this.SynNodes.Count - 1;
                if (start > 0 && this.SynNodes[start].Type == SynType.White)
                    --start;
                if (start > 0 && SynIsName(this.SynNodes[start].Type))
                {
                    this.SynNodes[start].Type = SynType.Label;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        private bool SynIsName(SynType type) { return type == SynType.Fn || type == SynType.Var || type == SynType.LocVar; }

        /// <summary>
        /// Scans from ssp with ScanEOS and returns the position where it stops. Tokenize uses it as
        /// SynEOS for each statement.
        /// </summary>
        public int EndOfStmt
        {
            get
            {
                int dot;
                int comments;
                int crlf = this.ssp;
                ScanEOS(this.stmt, ref crlf, out comments, out dot, true, false, false);
                return crlf;
            }
        }

        /// <summary>
        /// IsDig, IsLet and IsSpec test toktab flags. The IsID family tests fixed sets: ASCII
        /// letters, digits, '∆', '⍙' and '_'. IsID0 leaves out digits and IsQID adds '⎕'.
        /// </summary>
        static public bool IsDig(char c) { return 0 != (toktab[(int)c] & VV.DIG); }
        static public bool IsLet(char c) { return 0 != (toktab[(int)c] & VV.LET); }
        static public bool IsLetQ(char c) { return 0 != (toktab[(int)c] & VV.LET) || c == '⎕'; }
        static public bool IsID(char c)
        {
            return ('A' <= c && c <= 'Z') || ('a' <= c && c <= 'z') || ('0' <= c && c <= '9') || '∆' == c || '⍙' == c || '_' == c;
        }
        static public bool IsID0(char c)
        {
            return ('A' <= c && c <= 'Z') || ('a' <= c && c <= 'z') || '∆' == c || '⍙' == c || '_' == c;
        }
        static public bool IsQID(char c)
        {
            return ('A' <= c && c <= 'Z') || ('a' <= c && c <= 'z') || ('0' <= c && c <= '9') || '∆' == c || '⍙' == c || '_' == c || '⎕' == c;
        }
        /// <summary>
        /// IsEOL accepts CR and NUL but not LF.
        /// </summary>
        static internal bool IsEOL(char c) { return '\r' == c || 0 == c; }
        static public bool IsSpec(char c) { return 0 != (toktab[(int)c] & VV.SPEC); }
        static public bool IsWhite(char c) { return ' ' == c || '\t' == c; }

        /// <summary>
        /// Scans an identifier, looks it up in apl.SymTab and makes a SYM token. Variables and
        /// niladic names stay VID; monadic, dyadic, ambivalent and method names become V2FN. In
        /// coloring mode, an unassigned variable gets LocFn, LocVar or Label from its ':DEF' and
        /// label context.
        /// </summary>
        internal void LexiName()
        {
            // struct to encapsulate lexi_var data and state
            var b = new LexiNameState();
            b.parser = this;

            // get next var, nfns, nilad, fn, afn, dfn name:
            var name = ScanID(stmt, ref ssp);

            var sym = apl.SymTab[name];
            b.kind = sym.Kind;
            token.data = sym;
            token.sit = SIT.SYM;
            token.tc = TC.VID;
            // FixupCompoundName can change b.kind, so the switch below uses b.kind and not sym.Kind.
            FixupCompoundName(ref b);

            SynType type;

            switch (b.kind)
            {
                case SymKind.Var:
                    token.tc = TC.VID;
                    type = SynType.Var;
                    break;
                case SymKind.Nilad:
                    token.tc = TC.VID;
                    type = SynType.Fn;
                    break;
                case SymKind.Monad:
                case SymKind.Dyad:
                case SymKind.Ambi:
                case SymKind.Method:
                    token.tc = TC.V2FN;
                    type = SynType.Fn;
                    break;
                // Any other kind is marked, and the method returns with the token already tagged
                // SYM/VID, so it is still pushed.
                default:
                    SynError(SynType.Error, this.ssp, "Unexpected SymKind." + b.kind);
                    return;
            }

            if (this.SynNodes != null)
            {
                var last = this.SynNodes.Last();
                // Only names without a value get context coloring. Names with a value are colored
                // Var or Fn directly.
                if (type == SynType.Var && !sym.HasValue)
                {
                    // The name right after a ':DEF' key node is colored LocFn. locfninit then
                    // stays set until a leading :END or :ENDDEF.
                    if (last.Type == SynType.Key && string.Compare(last.Text, ":DEF", StringComparison.OrdinalIgnoreCase) == 0) // ':DEF name' name is function name in LHS
                    {
                        this.SynAdd(SynType.LocFn);
                        locfninit = true;
                    }
                    else if (locfninit && last.Type == SynType.Prim && last.Text[0] == '←') // if name ← also in LHS
                    {
                        // Inside that section, a name right after a '←' primitive is also colored
                        // LocFn.
                        this.SynAdd(SynType.LocFn);
                    }
                    else if (locfninit && this.SynNodes.Count >= 3
                        && last.Type != SynType.LocFn
                        && (last.Type == SynType.Var || last.Type == SynType.LocVar)) // continue :DEF section with space spearated local vars
                    {
                        // For a name right after a Var or LocVar node, the nearest earlier LocFn
                        // becomes LocVar, the previous name becomes LocFn, and this one becomes
                        // LocVar. ':DEF f a b' ends with f LocVar, a LocFn and b LocVar.
                        int i = this.SynNodes.Count - 2;
                        while (i >= 0)
                        {
                            if (this.SynNodes[i].Type == SynType.LocFn)
                            {
                                this.SynNodes[i].Type = SynType.LocVar;
                                break;
                            }
                            i--;
                        }
                        last.Type = SynType.LocFn;
                        this.SynAdd(SynType.LocVar);
                    }
                    else
                    {
                        // Otherwise the name is colored Label if any node with the same text is
                        // already a Label, and LocVar if not.
                        bool isLabel = false;
                        foreach (var nd in this.SynNodes)
                        {
                            if (nd.Text == name && nd.Type == SynType.Label)
                            {
                                isLabel = true;
                                break;
                            }
                        }
                        this.SynAdd(isLabel ? SynType.Label : SynType.LocVar);
                    }
                }
                else
                {
                    this.SynAdd(type);
                }
            }
        }
    }
}

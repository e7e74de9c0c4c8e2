/*
 * Turns source text into colored syntax nodes and region outlines. Callers can do this directly
 * through Parse, ParseRegions and ParseLines, or on a background thread that BeginColoring wakes
 * and EndColoring stops. Header parsing and the background pass both fill the shared Locals map
 * and Name, which then retype variable, function and label nodes as locals or as the function
 * itself. ParseRegions caches its last result by text, and the background pass keeps the CodeBlock
 * it built so GetSynNodes can tokenize only the statements of a requested line range. NavKeyword
 * and NavSynPair answer cursor navigation between matching control keywords, quotes, parentheses
 * and brackets.
 */
using XStmt = BrideTo.Core.Code.XStmt;
using BrideTo.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;

/// <summary>
/// Context for syntax coloring
/// </summary>
namespace BrideTo.Core
{
    public class SynContext : ISynContext
    {
        #region Constructor
        /// <summary>
        /// SynParser and SynConStruct carry the cancel flags that BeginColoring and EndColoring
        /// set. SynParser2, which gets its own SyncApl object, is used only by the private
        /// NavSynPair for pair matching.
        /// </summary>
        internal SynContext(Apl apl, bool isSession)
        {
            Apl = apl;
            IsSession = isSession;
            SynParser = new Parser(apl);
            SynParser2 = new Parser(apl) {SyncApl = new object()};
            SynConStruct = new ConStruct(apl);
        }
        #endregion Constructor
        #region ISynContext

        /// <summary>
        /// firstErrorOffset comes from ParseRegions and is -1 when no region or definition error is
        /// found. hasHeader is passed on as ParseRegions' isFunc flag.
        /// </summary>
        public SynNodes ParseSynNodesAndRegions(string code, out SynRegion[] synRegions, out int firstErrorOffset, bool hasHeader = false, int prefixLength = 0, SynType prefixType = SynType.NoType)
        {
            firstErrorOffset = 0;
            SynNodes sn = Parse(code, hasHeader, prefixLength, prefixType);
            synRegions = ParseRegions(code, out firstErrorOffset, hasHeader);
            return sn;
        }

        public SynNodes Parse(string code, bool hasHeader = false, int prefixLength = 0, SynType prefixType = SynType.NoType)
        {
            return Parse(new Chars(code), hasHeader, prefixLength, prefixType);
        }

        /// <summary>
        /// Tokenizes the text with SynParser, marks nodes at or after a header definition error,
        /// and retypes names found in Locals. When prefixLength is positive, it then recolors the
        /// first prefixLength characters as prefixType. When hasHeader is false, Locals and Name
        /// keep whatever the last header parse or coloring pass left in them.
        /// </summary>
        public SynNodes Parse(Chars code, bool hasHeader = false, int prefixLength = 0, SynType prefixType = SynType.NoType)
        {
            SynNodes sn = new SynNodes();
            int defErrorOffset = -1;

            if (hasHeader)
            {
                CodeBlock func = new CodeBlock(Apl);

                // Locals is rebuilt from this header only. The function name maps to the block's
                // kind, and every other listed local maps to SymKind.Var.
                Locals.Clear();
                int offset = 0;
                try
                {
                    // ParseFuncHeader advances offset as it reads, so after a DefnError offset
                    // marks where the header broke. Other AplError types are swallowed and leave
                    // defErrorOffset at -1.
                    func.ParseFuncHeader(code, ref offset, out _);
                }
                catch (AplError error)
                {
                    if (error is DefnError) {
                        defErrorOffset = offset;
                    }
                }
                if (func.BlockName != null)
                {
                    Name = func.BlockName.Name;
                    Locals[Name] = func.Kind;
                }
                else
                {
                    // An empty Name means no node text can match it in the retyping step below.
                    Name = string.Empty;
                }
                if (func.LocalsList != null)
                {
                    foreach (Sym local in func.LocalsList)
                    {
                        if (IsColoringCancelled) throw new OperationCanceledException();
                        // A local that repeats the function's own name keeps the kind of the block
                        // name instead of becoming a plain variable.
                        if (local.Name == Name)
                        {
                            if (func.BlockName != null)
                            {
                                Locals[Name] = func.BlockName.Kind;
                            }
                        }
                        else
                        {
                            Locals[local.Name] = SymKind.Var;
                        }
                    }
                }
            }

            SynParser.SynTokenize(code, sn);
            // Only the first statement is checked: the loop stops at the first Diamond node, and
            // comments are left alone.
            if (defErrorOffset > -1)
            {
                foreach (SynNode sm in sn)
                {
                    if (IsColoringCancelled) throw new OperationCanceledException();
                    if (sm.Type == SynType.Diamond) break;
                    if (sm.Type == SynType.Comment) continue;
                    // The test holds when the error offset lies inside the node, ends included, or
                    // before it. For example, with an error at 6, a node at 4 of length 3 (4..7)
                    // and every later node are marked, while a node at 0 of length 3 is not.
                    if (!(defErrorOffset < sm.Position || defErrorOffset > sm.Position + sm.Length) || defErrorOffset < sm.Position)
                    {
                        // A node that already has an error keeps it, so SetError runs only once
                        // per node.
                        if (!sm.HasError)
                        {
                            sm.SetError(null);
                        }
                    }
                }
            }
            // Retypes plain names by the Locals map. Names the tokenizer left untyped are looked
            // up in upper case, and are found only if Locals holds them in that case.
            if (Locals != null)
            {
                foreach (SynNode sm in sn)
                {
                    if (IsColoringCancelled) throw new OperationCanceledException();
                    string text;
                    switch (sm.Type)
                    {
                        case SynType.NoType:
                        case SynType.Var:
                        case SynType.Fn:
                        case SynType.Label:
                            text = sm.Text;
                            if (sm.Type == SynType.NoType)
                            {
                                text = text.ToUpperInvariant();
                            }
                            if (Locals.TryGetValue(text, out SymKind kind))
                            {
                                switch (sm.Type)
                                {
                                    // An untyped name that is in Locals becomes Undef rather than
                                    // a local.
                                    case SynType.NoType:
                                        sm.Type = SynType.Undef;
                                        break;
                                    case SynType.Var:
                                    case SynType.Fn:
                                    case SynType.Label:
                                        // The function's own name is shown as Fn even when it is
                                        // also listed among the locals. Other matches become
                                        // LocVar or LocFn depending on the recorded kind.
                                        if (text == Name)
                                        {
                                            sm.Type = SynType.Fn;
                                        }
                                        else if (kind == SymKind.Var)
                                        {
                                            sm.Type = SynType.LocVar;
                                        }
                                        else
                                        {
                                            sm.Type = SynType.LocFn;
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                }
            }
            if (prefixLength > 0)
            {
                // Recolor returns a new node collection, so sn is reassigned. The offset is
                // counted from the first node.
                sn = sn.Recolor(prefixType, 0, prefixLength, offsetRelativeToFirstNode: true);
            }
            return sn;
        }

        /// <summary>
        /// Last result of ParseRegions, paired with RegionCode and RegionsFirstErrorOffset for the
        /// text-equality cache.
        /// </summary>
        private SynRegion[] RegionsOut;
        private int RegionsFirstErrorOffset = -1;

        /// <summary>
        /// parse regions of functions text. Including adjacent ⍝[ ... ⍝] comments.
        /// </summary>
        /// <param name="code">
        /// text string to parse (need not be valid).
        /// </param>
        /// <param name="firstErrorOffset">
        /// returns offset of text of first unclosed function/region or defn error.
        /// or -1 if no error was found.
        /// </param>
        /// <param name="isFunc">
        /// Set if text is from code block view tab. Unset if from session view.
        /// </param>
        /// <returns>
        /// SynRegions[] regions
        /// </returns>
        public SynRegion[] ParseRegions(string code, out int firstErrorOffset, bool isFunc)
        {
            // -1 is the no-error result. It is replaced only by a parse failure or by the first
            // region carrying an error.
            firstErrorOffset = -1;
            // Returns the cached array for text it has already seen, with the error offset found
            // for that text.
            if (RegionCode?.Equals(code) ?? false)
            {
                firstErrorOffset = RegionsFirstErrorOffset;
                return RegionsOut;
            }
            // ColoringBlock is replaced below, so the cache holds no text until this parse ends.
            RegionCode = null;
            Chars chars = new Chars(code);

            // DefineFuncCore fills the shared RegionsArg list and returns the CodeBlock that the
            // coloring pass and GetSynNodes read afterwards.
            ColoringBlock = SynConStruct.DefineFuncCore(chars, out int offset, out int length, out string startTag, 0, null, RegionsArg, isFunc, false);
            // With no block, the whole text counts as an error at offset 0. RegionCode stays null,
            // so the next call with the same text parses again.
            if (ColoringBlock == null)
            {
                firstErrorOffset = 0;
                return new SynRegion[0];
            }

            // After sorting, the first region with an error gives the reported offset, and later
            // errors are ignored.
            RegionsArg.Sort();
            foreach (SynRegion region in RegionsArg)
            {
                if (IsColoringCancelled) throw new OperationCanceledException();

                if (region.Error != null)
                {
                    firstErrorOffset = region.StartOffset;
                    Debug.WriteLine($"ParseRegion firstErrorOffset={firstErrorOffset} {region.Error}");
                    break;
                }
            }

            bool same = RegionsOut != null;
            if (same)
            {
                same = RegionsOut.Length == RegionsArg.Count;
                if (same)
                {
                    int k = 0;
                    foreach (SynRegion region in RegionsArg)
                    {
                        if (IsColoringCancelled) throw new OperationCanceledException();
                        same = region.IsSame(RegionsOut[k]);

                        if (same)
                        {
                            k++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            // The cache is filled only on this successful path, after the error scan has finished.
            RegionCode = code;
            RegionsFirstErrorOffset = firstErrorOffset;
            // ToArray copies the list, so the next parse can refill RegionsArg without changing
            // the array already handed out.
            return RegionsOut = RegionsArg.ToArray();
        }

        /// <summary>
        /// Header handling is the same as in Parse. The tokens are then grouped by SynLines.
        /// </summary>
        public SynLines ParseLines(string code, bool hasHeader = false)
        {
            return new SynLines(Parse(code, hasHeader));
        }

        /// <summary>
        /// If coloring is already running for other text, this stores the new text and requests a
        /// cancel. ColoringProc clears the cancel and picks up ColoringText on its next
        /// pass. Text equal to the pending text is ignored.
        /// </summary>
        public void BeginColoring(string text)
        {
            lock (ColoringLock)
            {
                // Equality is checked against ColoringText, the most recently requested text, so
                // repeated calls with unchanged text cost nothing.
                if (ColoringText == text) return;

                // While a pass is running, only the text and the cancel flags change. ColoringProc
                // notices the cancel, drops its result and, because ColoringRunEvent stays set,
                // starts over with the new ColoringText.
                if (IsColoringRunning)
                {
                    ColoringText = text;
                    // A cancel is already pending, so the new text simply replaces the pending
                    // one.
                    if (IsColoringCancelled) {
                        return;
                    }
                    IsColoringCancelled = true;
                    SynParser.IsColoringCancelled = true;
                    SynConStruct.IsColoringCancelled = true;
                    return;
                }

                ColoringText = text;
                // The background thread is created once, on the first request. Later requests only
                // signal it.
                if (ColoringThread == null)
                {
                    ColoringThread = new Thread(ColoringProc) {
                        IsBackground = true
                    };
                    ColoringThread.Start();
                }

                IsColoringRunning = true;
                IsColoringDone = false;
                IsColoringCancelled = false;
                SynParser.IsColoringCancelled = false;
                SynConStruct.IsColoringCancelled = false;
                // The done event is reset before the run event is set, so a waiter cannot see the
                // previous pass's completion for the new text.
                ColoringDoneEvent.Reset();
                ColoringRunEvent.Set();
            }
        }

        /// <summary>
        /// Loop of the background coloring thread. It waits for ColoringRunEvent, snapshots
        /// ColoringText under the lock, runs ParseRegions and rebuilds Locals from the resulting
        /// block. It publishes the result only if no cancel or new text arrived in the meantime.
        /// </summary>
        private void ColoringProc()
        {
            // be aggressive about normal coloring.
            // back off only when we are not needed.
            int sleep = 0;
            while (CanColoringRun)
            {
                // With sleep at 0 the wait only polls. After one empty poll, the timeout rises to
                // 1000 ms so the thread rechecks CanColoringRun about once a second while idle.
                if (ColoringRunEvent.Wait(sleep))
                {
                    // EndColoring sets the run event, so this second check stops a pass from
                    // starting after shutdown.
                    if (CanColoringRun)
                    {
                        // set sleep back down to minimal
                        sleep = 0;
                        try
                        {
                            string text = null;
                            // The flags are cleared and the text is read under the same lock that
                            // BeginColoring uses, so a request arriving after this point cancels
                            // this pass.
                            lock (ColoringLock)
                            {
                                IsColoringDone = false;
                                IsColoringCancelled = false;
                                SynParser.IsColoringCancelled = false;
                                SynConStruct.IsColoringCancelled = false;
                                ColoringDoneEvent.Reset();
                                text = ColoringText;
                            }

                            if (IsColoringCancelled) throw new OperationCanceledException();
                            // This call replaces ColoringBlock, and the Locals rebuild below reads
                            // the new block.
                            ColoringRegions = ParseRegions(text, out ColoringFirstErrorOffset, true);
                            // Builds Locals and Name from the parsed block with the same rules
                            // Parse applies to a header, so GetSynNodes can retype names.
                            if (ColoringBlock != null)
                            {
                                Locals.Clear();
                                if (ColoringBlock.BlockName != null)
                                {
                                    Name = ColoringBlock.BlockName.Name;
                                    Locals[Name] = ColoringBlock.Kind;
                                }
                                else
                                {
                                    Name = string.Empty;
                                }
                                if (ColoringBlock.Locals != null)
                                {
                                    foreach (Sym local in ColoringBlock.Locals)
                                    {
                                        if (IsColoringCancelled) throw new OperationCanceledException();
                                        if (local.Name == Name)
                                        {
                                            if (ColoringBlock.BlockName != null)
                                            {
                                                Locals[Name] = ColoringBlock.BlockName.Kind;
                                            }
                                        }
                                        else
                                        {
                                            Locals[local.Name] = SymKind.Var;
                                        }
                                    }
                                }
                            }

                            lock (ColoringLock)
                            {
                                // A cancel or a changed ColoringText throws here, and the catch
                                // below swallows it. IsColoringRunning and the run event stay set,
                                // so the loop runs again for the newest text.
                                if (IsColoringCancelled) throw new OperationCanceledException();
                                if (ColoringText != text) throw new OperationCanceledException();
                                IsColoringDone = true;
                                ColoringDoneEvent.Set();
                                // Resetting the run event here sends the thread back to waiting
                                // until BeginColoring signals new text.
                                IsColoringRunning = false;
                                ColoringRunEvent.Reset();
                            }
                            // The event is raised outside the lock, so a handler can call
                            // GetColoring or GetSynNodes without blocking on ColoringLock.
                            OnColoringDone?.Invoke();
                        }
                        catch (OperationCanceledException)
                        {
                        }
                    }
                }
                else if (sleep == 0)
                {
                    // back off and slow down the coloring thread
                    sleep = 1000;
                }
            }
        }

        public void EndColoring()
        {
            lock (ColoringLock)
            {
                // Clearing CanColoringRun ends the ColoringProc loop. Setting both events wakes
                // the thread and anyone waiting on the done event, while IsColoringDone stays
                // false so no result is read.
                CanColoringRun = false;
                IsColoringCancelled = true;
                SynParser.IsColoringCancelled = true;
                SynConStruct.IsColoringCancelled = true;
                IsColoringDone = false;
                ColoringRunEvent.Set();
                ColoringDoneEvent.Set();
            }
        }

        private readonly char[] synMatchedPair = new char[] { '{', '}' };
        private readonly char[] synPair = new char[] { '(', ')' };
        /// <summary>
        /// Guards ColoringText, the coloring flags, the events and the published results shared
        /// between callers and the coloring thread.
        /// </summary>
        private object ColoringLock = new object();
        private Thread ColoringThread = null;
        /// <summary>
        /// Most recently requested text. The thread colors it, and BeginColoring compares against
        /// it to skip repeats.
        /// </summary>
        private string ColoringText = null;
        private SynLines ColoringLines = null;
        /// <summary>
        /// Region array and first error offset of the last finished pass. They are readable only
        /// while IsColoringDone is true.
        /// </summary>
        private SynRegion[] ColoringRegions = null;
        private int ColoringFirstErrorOffset = 0;
        /// <summary>
        /// Set while a pass is wanted and reset by the thread once a pass finishes without
        /// interruption.
        /// </summary>
        private ManualResetEventSlim ColoringRunEvent = new ManualResetEventSlim(false);
        /// <summary>
        /// Set when a pass has finished and published its result, and also by EndColoring.
        /// </summary>
        private ManualResetEventSlim ColoringDoneEvent = new ManualResetEventSlim(false);
        private volatile bool CanColoringRun = true;
        private volatile bool IsColoringRunning = false;
        /// <summary>
        /// Mirrored into SynParser and SynConStruct so their loops can stop with
        /// OperationCanceledException.
        /// </summary>
        private volatile bool IsColoringCancelled = false;
        private volatile bool IsColoringDone = false;
        /// <summary>
        /// Block built by the last ParseRegions call. GetSynNodes reads its statements and source.
        /// </summary>
        private CodeBlock ColoringBlock = null;
        public event OnColoringDoneHandler OnColoringDone;

        /// <summary>
        /// Returns true with the regions and error offset of the last finished pass. While a pass
        /// is pending or was cancelled, it returns false and leaves the ref arguments as they were.
        /// </summary>
        public bool GetColoring(ref SynLines lines, ref SynRegion[] regions, ref int firstErrorOffset)
        {
            lock (ColoringLock)
            {
                if (IsColoringDone)
                {
                    regions = ColoringRegions;
                    firstErrorOffset = ColoringFirstErrorOffset;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null until a coloring pass has finished.
        /// </summary>
        public SynRegion[] GetRegions()
        {
            lock (ColoringLock)
            {
                if (IsColoringDone)
                {
                    return ColoringRegions;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns tokens for the lines startLine through endLine of the last colored block. It
        /// tokenizes only the source from the statement covering startLine up to the first
        /// statement beyond endLine, then trims whole lines at Diamond nodes. It returns null for a
        /// bad range, while no pass is done, or when no statement starts at or before startLine.
        /// </summary>
        public SynNodes GetSynNodes(int startLine, int endLine)
        {
            Debug.WriteLine($"GetSynNodes {startLine} {endLine}");
            if (startLine < 0) return null;
            if (endLine < startLine) return null;
            lock (ColoringLock)
            {
                if (IsColoringDone)
                {
                    if (ColoringBlock == null) return null;

                    XStmt[] stmts = ColoringBlock.Stmts;
                    Chars src = ColoringBlock.Src;
                    XStmt stmt = null;

                    // Finds the last numbered statement that starts at or before startLine. An
                    // exact match stops the search, and a statement on a later line ends it.
                    int k = 0;
                    for (; k < stmts.Length; k++)
                    {
                        XStmt stmt1 = stmts[k];

                        // Statements with a negative LineNo are skipped in both searches, so only
                        // non-negative line numbers anchor the range.
                        if (stmt1.LineNo < 0) continue;
                        if (stmt1.LineNo > startLine) break;
                        stmt = stmt1;
                        if (stmt1.LineNo == startLine) break;
                    }
                    if (stmt == null) return null;

                    int srcStart = stmt.SrcOffset;
                    XStmt stmt2 = null;
                    // Continues from the start statement to the first statement whose line lies
                    // after endLine. Its offset ends the source slice.
                    for (; k < stmts.Length; k++)
                    {
                        XStmt stmt1 = stmts[k];

                        if (stmt1.LineNo < 0) continue;
                        if (stmt1.LineNo > endLine)
                        {
                            stmt2 = stmt1;
                            break;
                        }
                    }
                    int srcEnd;
                    int lineCount;
                    if (stmt2 != null)
                    {
                        srcEnd = stmt2.SrcOffset;
                        lineCount = stmt2.LineNo + 1;
                    }
                    else
                    {
                        // Without a statement after endLine, the slice runs to the end of the
                        // block's source.
                        srcEnd = ColoringBlock.Src.Length;
                        XStmt lastStmt = stmts[stmts.Length - 1];
                        lineCount = lastStmt.LineNo;
                        if (lineCount < 0)
                        {
                            lineCount = -lineCount;
                        }
                        lineCount++;
                    }

                    src = src.SubChars(srcStart, srcEnd - srcStart);
                    SynNodes sn = new SynNodes();
                    SynParser.SynTokenize(src, sn);

                    // A header error is shown only when the slice starts at offset 0. Everything
                    // from HeaderErrorOffset to the end of the first statement found by ScanEOS is
                    // recolored as Error and flagged.
                    if (srcStart == 0 && ColoringBlock.HeaderErrorOffset >= 0)
                    {
                        int offset = 0;
                        if (Parser.ScanEOS(src, ref offset, out _, out _, false, false, false))
                        {
                            sn = sn.Recolor(SynType.Error, ColoringBlock.HeaderErrorOffset, offset - ColoringBlock.HeaderErrorOffset, offsetRelativeToFirstNode: true);
                            foreach (SynNode sm in sn)
                            {
                                if (sm.Type == SynType.Error)
                                {
                                    sm.Flags |= SynFlags.Error;
                                }
                            }
                        }
                    }

                    // skip lines until startLine found
                    if (startLine > stmt.LineNo)
                    {
                        int l = startLine - stmt.LineNo;
                        int n = sn.Count;
                        int j = 0;
                        for (; j < n; j++)
                        {
                            if (sn[j].Type == SynType.Diamond)
                            {
                                if (--l == 0)
                                {
                                    j++;
                                    break;
                                }
                            }
                        }
                        sn.RemoveRange(0, j);
                    }

                    // truncate lines after endLine
                    int m = endLine - startLine + 1;
                    // Keeps m lines by cutting after the m-th Diamond. For example, startLine 5
                    // and endLine 6 give m = 2, so nodes after the second Diamond are dropped.
                    // With fewer Diamonds nothing is removed.
                    int c = sn.Count;
                    k = 0;
                    for (; k < c; k++)
                    {
                        if (sn[k].Type == SynType.Diamond)
                        {
                            if (--m == 0)
                            {
                                c = c - k - 1;
                                if (c > 0)
                                {
                                    sn.RemoveRange(k + 1, c);
                                }
                                break;
                            }
                        }
                    }

                    // Same retyping rules as in Parse, using the Locals and Name left by the last
                    // coloring pass.
                    if (Locals != null)
                    {
                        foreach (SynNode sm in sn)
                        {
                            string text;
                            switch (sm.Type)
                            {
                                case SynType.NoType:
                                case SynType.Var:
                                case SynType.Fn:
                                case SynType.Label:
                                    text = sm.Text;
                                    if (sm.Type == SynType.NoType)
                                    {
                                        text = text.ToUpperInvariant();
                                    }
                                    if (Locals.TryGetValue(text, out SymKind kind))
                                    {
                                        switch (sm.Type)
                                        {
                                            case SynType.NoType:
                                                sm.Type = SynType.Undef;
                                                break;
                                            case SynType.Var:
                                            case SynType.Fn:
                                            case SynType.Label:
                                                if (text == Name)
                                                {
                                                    sm.Type = SynType.Fn;
                                                }
                                                else if (kind == SymKind.Var)
                                                {
                                                    sm.Type = SynType.LocVar;
                                                }
                                                else
                                                {
                                                    sm.Type = SynType.LocFn;
                                                }
                                                break;
                                        }
                                    }
                                    break;
                            }
                        }
                    }

                    Debug.WriteLine("GetSynNodes:\n" + sn.Format());
                    return sn;
                }
            }
            return null;
        }

        // returns SynNodes containing single SynNode
        public SynNodes ColorOutput(string output)
        {
            // The whole output string becomes one Output node, with no tokenizing.
            SynNodes nodes = new SynNodes();

            nodes.Nodes.Add(new SynNode(SynType.Output, output));

            return nodes;
        }

        /// <summary>
        /// NavKeyword - find offset of target keyword in current keyword line
        /// if line does not have current keyword, find next or prev keyword line.
        /// </summary>
        /// <param name="op">navigation operation</param>
        /// <param name="text">full text in editor session or function</param>
        /// <param name="position">text cursor position (offset) in text</param>
        /// <returns>text offset or -1 if no keyword found</returns>
        public int NavKeyword(NavKeywordOp op, string text, int position)
        {
            // Finds the target of a keyword jump. It splits the text into lines with ScanEOS and
            // maps position to a row and column. It replays control keywords through a stack of
            // Level entries, giving each keyword a group number and a sequence within its group.
            // Then it picks the keyword the operation asks for, wrapping to the first or last
            // keyword when none lies further on. The result is a line's source offset plus the
            // keyword column, or -1.
            bool goNext = false;
            bool goPrev = false;
            bool goTop = false;
            bool goBottom = false;
            bool goUp = false;
            bool goDown = false;
            int targetRow = -1;
            int targetGroup = -1;
            int targetSeq = 0;

            Chars code = new Chars(text);
            int textLen = code.Length;
            List<Line> lines = new List<Line>();
            int linecount = 0;
            int offset = 0;
            int lineBegin = offset;
            int p;
            string line = "";
            int beginx = 0;
            int xoffset = 0;
            int beginy = 0;
            // Exactly one direction flag is set. Any other operation returns -1 before scanning.
            switch (op)
            {
                case NavKeywordOp.TopCurr:
                    goTop = true;
                    break;
                case NavKeywordOp.BottomCurr:
                    goBottom = true;
                    break;
                case NavKeywordOp.PrevCurr:
                    goPrev = true;
                    break;
                case NavKeywordOp.NextCurr:
                    goNext = true;
                    break;
                case NavKeywordOp.DownNext:
                    goDown = true;
                    break;
                case NavKeywordOp.UpNext:
                    goUp = true;
                    break;
                default:
                    return -1;
            }

            // scan
            List<Keyword> keywords = new List<Keyword>();
            // groupBegin is the source offset stored with each line and added to the keyword
            // column in the result.
            int groupBegin = 0;
            int charOffset = 0;
            Point point = new Point();
            bool foundPoint = false;
            while (beginx < textLen)
            {
                // A negative lineBegin, set when ScanEOS returns false, keeps the previous
                // groupBegin for the next line.
                if (lineBegin >= 0)
                {
                    groupBegin = xoffset;
                }

                beginx = xoffset;
                if (Parser.ScanEOS(code, ref beginx, out xoffset, out p, false, false, false))
                {
                    // beginy is where the previous line ended according to ScanEOS's out offset,
                    // so each line's text runs from there to the end that ScanEOS found.
                    line = code.Substring(beginy, beginx - beginy);
                    beginy = xoffset;
                    Line l = new Line(groupBegin, line);
                    linecount++;
                    lines.Add(l);
                    // Converts position into row and column, counting each line's length plus 2
                    // for its break. For lines "ab" and "cde" and position 5, charOffset becomes 4
                    // after the first line and 7 after the second, so the point is row 1, column 5
                    // + 3 - 7 = 1.
                    if (!foundPoint)
                    {
                        charOffset += line.Length;
                        if (charOffset == position)
                        {
                            point.X = linecount - 1;
                            point.Y = line.Length;
                            foundPoint = true;
                        }
                        else if (charOffset > position)
                        {
                            point.X = linecount - 1;
                            point.Y = (position + line.Length) - charOffset;
                            foundPoint = true;
                        }
                        charOffset += 2;
                    }

                    offset += p;
                    lineBegin = ++offset;
                }
                else
                {
                    offset += p;
                    lineBegin = -offset;
                }
            }

            int lastGroup = 0;
            // An empty last line lets the level loop run once more after the final real line.
            lines.Add(new Line(0, ""));
            // levels[0] is the innermost open level. The root entry has kw 0, so it is never
            // popped as a comment level.
            List<Level> levels = new List<Level> {new Level()};
            int row = 0;
            // row counts lines, not diamond segments, so all segments of one line share a row but
            // have different left columns.
            for (int count = 0; count < lines.Count; ++count, ++row)
            {
                Line l = lines[count];
                string ln = l.Str;
                int lineLen = l.Str.Length;
                bool cued = false;
                bool cont;
                do
                {
                    cont = false;
                    string t = ln;
                    ln = "";

                    // left is the column where the current segment starts. For a line "a⋄b", the
                    // second pass gets t "b" with left 2.
                    int left = lineLen - t.Length;
                    int colEnd = int.MaxValue;
                    int kwCol = 0;

                    // split statement at diamond outside quotes and comments
                    if (t.Contains('⋄'))
                    {
                        // Only the first diamond outside quotes is split off per pass. The rest
                        // goes to ln and is handled by the next do-while pass with cont set.
                        char quote = '\0';
                        for (int i = 0; i < t.Length; i++)
                        {
                            char c = t[i];
                            if (quote != '\0')
                            {
                                if (c == quote)
                                {
                                    quote = '\0';
                                }
                            }
                            else if (c == '©')
                            {
                                // A '©' outside quotes stops the search, so diamonds after it do
                                // not split the line.
                                break;
                            }
                            else if (c == '\'' || c == '"')
                            {
                                quote = c;
                            }
                            else if (c == '⋄')
                            {
                                cued = true;
                                cont = true;
                                ln = t.Substring(i + 1);
                                t = t.Substring(0, i);
                                // colEnd is the column just past the diamond, so a cursor sitting
                                // on the diamond counts as inside this segment.
                                colEnd = left + t.Length + 1;
                                break;
                            }
                        }
                    }

                    ulong endings = 0;
                    ulong end = 0;
                    // kwId is a keyword id above 0 when the segment starts with a region keyword,
                    // -1 for a segment starting with '©', and 0 otherwise.
                    int kwId = GetRegionInfo(t, ref endings, ref end);
                    bool checkEnd = true;
                    if (kwId > 0)
                    {
                        // The keyword column is the column of its ':' within the whole line.
                        int i = t.IndexOf(':');
                        int x = t.Length;
                        int k = i + 1;
                        while (k < x && Parser.IsLet(t[k]))
                        {
                            ++k;
                        }
                        kwCol = left + i;
                    }

                    bool popHead = false;
                    bool endLevel = false;
                    int group = 0;
                    int seq = 0;
                    // Each pass looks at the innermost level. Some branches pop that level and
                    // continue, which rechecks the same keyword against the enclosing level. Every
                    // other path ends with break.
                    for (;;)
                    {
                        Level level = levels[0];
                        popHead = false;
                        endLevel = false;
                        group = 0;
                        seq = 0;
                        // group and seq start as those of the nearest level that has kw >= 0,
                        // which is what a plain line inherits.
                        for (Level level1 = level; level1 != null; level1 = level1.prev)
                        {
                            if (level1.kw >= 0)
                            {
                                group = level1.group;
                                seq = level1.GetSeq();
                                break;
                            }
                        }

                        // A '©' segment produced by a diamond split is treated as a plain segment.
                        if (kwId < 0 && cued)
                        {
                            kwId = 0;
                        }

                        // A comment level is closed by the first segment that is not itself a '©'
                        // segment.
                        if (level.kw < 0 && kwId >= 0)
                        {
                            levels.RemoveAt(0);
                            continue;
                        }

                        // A keyword with the COND bit is recorded under no new level. Clearing
                        // kwId makes it act like a plain segment.
                        bool subTail = kwId > 0 && (end & gri_COND) != 0;
                        if (subTail)
                        {
                            kwId = 0;
                        }

                        // Once a tail has set tailcond, only a COND segment keeps that head open.
                        // Anything else pops it and is checked again.
                        if (level.tailcond)
                        {
                            if (!subTail)
                            {
                                levels.RemoveAt(0);
                                continue;
                            }
                            break; // no group change
                        }

                        if (kwId > 0)
                        {
                            // A keyword whose end bits go beyond the four flags closes or
                            // continues an open level. checkEnd stays true until one middle
                            // keyword has been matched.
                            if (checkEnd && (end & ~gri_Mask) != 0)
                            {
                                // A closing keyword that does not match the innermost level's
                                // endings is not treated as a keyword.
                                if ((level.endings & end) == 0)
                                {
                                    kwId = 0;
                                    break;
                                }

                                group = level.group;
                                // A matching closer gets the next sequence after the head's count.
                                // For a head, one middle keyword and a tail, the seq values are 0,
                                // 1 and 2.
                                seq = level.GetSeq() + 1;
                                endLevel = true;
                                // A tail closes the group. If the innermost level is not the head,
                                // it is popped and the tail is checked again against the head. At
                                // the head, the head is either popped after recording, or it waits
                                // for COND segments when TAILCOND is set.
                                if ((end & gri_TAIL) != 0)
                                {
                                    if (level.head)
                                    {
                                        if ((end & gri_TAILCOND) != 0)
                                        {
                                            level.tailcond = true;
                                        }
                                        else
                                        {
                                            popHead = true;
                                        }
                                    }
                                    else
                                    {
                                        levels.RemoveAt(0);
                                        continue;
                                    }
                                    break;
                                }

                                // subTailCond
                                if (level.head)
                                {
                                    // A middle keyword leaves the head in place, pops any earlier
                                    // middle level, and loops again with checkEnd false so the
                                    // endings branch below can push its own level.
                                    if (level.noSub)
                                    {
                                        level.noSub = false;
                                    }
                                }
                                else
                                {
                                    levels.RemoveAt(0);
                                }
                                checkEnd = false;
                                continue;
                            }

                            // Only keywords that expect endings open a level. A HEAD keyword
                            // starts a new group with seq 0, while any other keyword joins the
                            // enclosing group and bumps the head's sequence through IncSeq.
                            if (endings != 0)
                            {
                                Level newLevel = new Level(level, kwId, endings);
                                if ((end & gri_HEAD) != 0)
                                {
                                    newLevel.head = true;
                                    newLevel.group = ++lastGroup;
                                    group = newLevel.group;
                                    seq = 0;
                                }
                                else
                                {
                                    newLevel.group = level.group;
                                    group = newLevel.group;
                                    seq = level.IncSeq();
                                    if (level.noSub)
                                    {
                                        level.noSub = false;
                                    }
                                }
                                endLevel = true;
                                levels.Insert(0, newLevel);
                            }
                        }
                        else if (kwId < 0)
                        {
                            // A '©' segment inside a keyword level opens a comment level with a
                            // negative kw, which the next non-comment segment pops.
                            if (level.kw >= 0)
                            {
                                Level l1 = new Level(level, kwId);
                                levels.Insert(0, l1);
                            }
                        }

                        break;
                    }

                    // Only keywords matched or opened in this pass are recorded as navigation
                    // targets.
                    if (endLevel)
                    {
                        keywords.Add(new Keyword(group, seq, row, kwCol));
                    }

                    if (goUp)
                    {
                        // UpNext takes the first segment holding the cursor, and DownNext takes
                        // the last, as the row to search from.
                        if (targetRow < 0 && InRange(row, left, colEnd, point))
                        {
                            targetRow = row;
                        }
                    }
                    else if (goDown)
                    {
                        if (InRange(row, left, colEnd, point))
                        {
                            targetRow = row;
                        }
                    }
                    else if (goPrev || goTop)
                    {
                        // For PrevCurr and TopCurr, the first segment holding the cursor fixes the
                        // group. PrevCurr aims one sequence back when the cursor is on a keyword,
                        // and otherwise at the keyword that heads the current section. TopCurr
                        // aims at seq 0.
                        if (targetGroup < 0 && InRange(row, left, colEnd, point))
                        {
                            targetGroup = group;
                            if (goPrev)
                            {
                                if (kwId > 0)
                                {
                                    targetSeq = seq - 1;
                                }
                                else
                                {
                                    targetSeq = seq;
                                }
                            }
                            else if (goTop)
                            {
                                targetSeq = 0;
                            }
                        }
                    }
                    else if (goBottom || goNext || goDown)
                    {
                        // For BottomCurr and NextCurr, the last segment holding the cursor wins.
                        // BottomCurr uses -1, which no keyword has, so it falls back to the
                        // group's last keyword.
                        if (InRange(row, left, colEnd, point))
                        {
                            targetGroup = group;
                            if (goBottom)
                            {
                                targetSeq = -1;
                            }
                            else if (goNext)
                            {
                                targetSeq = seq + 1;
                            }
                        }
                    }

                    // A tail that closed its head pops the head only after the tail has been
                    // recorded with the head's group.
                    if (popHead)
                    {
                        levels.RemoveAt(0);
                    }
                } while (cont);
            }

            // No target means the cursor point was never matched by any segment, so -1 is
            // returned.
            if (targetGroup >= 0 || targetRow >= 0)
            {
                int none = keywords.Count;
                int found = none;
                int first = none;
                int last = none;
                for (int idx = 0; idx < keywords.Count; idx++)
                {
                    // Row targets consider only group heads (seq 0). UpNext takes the last head
                    // above the row, and DownNext takes the first head below it.
                    if (targetRow >= 0)
                    {
                        if (keywords[idx].seq == 0)
                        {
                            last = idx;
                            if (first == none)
                            {
                                first = idx;
                            }
                            if (goUp)
                            {
                                if (keywords[idx].row < targetRow)
                                {
                                    found = idx;
                                }
                                else if (found != none)
                                {
                                    break;
                                }
                            }
                            else if (goDown)
                            {
                                if (keywords[idx].row > targetRow)
                                {
                                    found = idx;
                                    break;
                                }
                            }
                        }
                    }
                    else if (keywords[idx].group == targetGroup)
                    {
                        // Group targets look for an exact sequence. first and last track the
                        // group's keywords before a match, for wrapping.
                        if (keywords[idx].seq == targetSeq)
                        {
                            found = idx;
                            break;
                        }
                        last = idx;
                        if (first == none)
                        {
                            first = idx;
                        }
                    }
                }

                // Without a hit the search wraps. For a head, middle and tail at seq 0, 1 and 2,
                // PrevCurr on the head asks for seq -1 and lands on the tail, and NextCurr on the
                // tail asks for seq 3 and lands on the head.
                if (found == none)
                {
                    if (goPrev || goBottom || goUp)
                    {
                        found = last;
                    }
                    else if (goNext || goDown)
                    {
                        found = first;
                    }
                }

                if (found != none)
                {
                    // The line's source offset plus the keyword column gives the text offset of
                    // the keyword's ':'.
                    return lines[keywords[found].row].SrcOffset + keywords[found].col;
                }
                return -1;
            }

            return -1;
        }

        /// <summary>
        /// A recorded keyword: its group, its sequence within the group, its row and the column of
        /// its ':' within that line.
        /// </summary>
        private struct Keyword
        {
            internal int group;
            internal int seq;
            internal int row;
            internal int col;

            internal Keyword(int g, int q, int r, int c)
            {
                group = g;
                seq = q;
                row = r;
                col = c;
            }
        }

        /// <summary>
        /// One scanned line: the source offset used for results and the line text used for
        /// splitting and column math.
        /// </summary>
        private class Line
        {
            internal int SrcOffset;
            internal string Str;

            internal Line(int soff, string line)
            {
                SrcOffset = soff;
                Str = line;
            }
        }

        /// <summary>
        /// One entry of the keyword nesting stack. prev links to the enclosing level, and the head
        /// entry of a group holds that group's sequence counter.
        /// </summary>
        private class Level
        {
            internal Level prev = null;
            /// <summary>
            /// End bits of the keywords that may continue or close this level.
            /// </summary>
            internal ulong endings = 0;
            internal int group = 0;
            internal int seq = 0;
            /// <summary>
            /// Keyword id that opened the level. It is negative for a comment level and 0 for the
            /// root.
            /// </summary>
            internal int kw = 0;
            internal bool noSub = true;
            internal bool head = false;
            /// <summary>
            /// Set when a TAILCOND tail is matched, so that later COND segments stay attached to
            /// this head.
            /// </summary>
            internal bool tailcond = false;

            internal Level(Level p = null, int k = 0, ulong e = 0)
            {
                prev = p;
                endings = e;
                group = 0;
                seq = 0;
                kw = k;
                noSub = true;
                head = false;
                tailcond = false;
            }

            /// <summary>
            /// Walks out to the nearest head and returns its counter, or 0 when no head encloses
            /// this level.
            /// </summary>
            internal int GetSeq()
            {
                for (Level level = this; level != null; level = level.prev)
                {
                    if (level.head)
                    {
                        return level.seq;
                    }
                }
                return 0;
            }

            /// <summary>
            /// Increments the nearest head's counter and returns the new value, so every middle
            /// keyword of a group gets the next sequence number.
            /// </summary>
            internal int IncSeq()
            {
                for (Level level = this; level != null; level = level.prev)
                {
                    if (level.head)
                    {
                        return ++level.seq;
                    }
                }
                return 0;
            }
        }

        public int NavSynPair(string text, int position)
        {
            return -1;
        }

        /// <summary>
        /// Looks to the right of position first and, only if nothing matches, to the left. Both
        /// positions stay -1 and both lengths 0 when neither finds a pair.
        /// </summary>
        public bool NavSynPair(bool isFunc, string text, int position, out int startPos, out int startLen, out int endPos, out int endLen)
        {
            endPos = startPos = -1;
            endLen = startLen = 0;
            if (!NavSynPair(isFunc, text, position, ref startPos, ref startLen, ref endPos, ref endLen, false))
            {
                if (NavSynPair(isFunc, text, position, ref startPos, ref startLen, ref endPos, ref endLen, true))
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        private bool NavSynPair(bool isFunc, string text, int position, ref int startPos, ref int startLen, ref int endPos, ref int endLen, bool lookLeft)
        {
            int textLen = text.Length;

            try
            {
                SynNodes sn = new SynNodes();
                // Tokenizing fresh on each call means the match reflects the passed text, not the
                // last coloring pass.
                SynParser2.SynTokenize(new Chars(text), sn);

                // The checks run in order: quotes, string quotes, parentheses, brackets. The first
                // one that matches supplies the positions.
                if (SynQuotes.MatchQuotes(sn, position, ref startPos, ref startLen, ref endPos, ref endLen, lookLeft))
                {
                    return true;
                }

                if (SynQuotes.MatchStringQuotes(sn, position, ref startPos, ref startLen, ref endPos, ref endLen, lookLeft))
                {
                    return true;
                }

                if (SynParens.MatchParens(sn, position, ref startPos, ref startLen, ref endPos, ref endLen, lookLeft))
                {
                    return true;
                }

                if (SynParens.MatchBrackets(sn, position, ref startPos, ref startLen, ref endPos, ref endLen, lookLeft))
                {
                    return true;
                }

                return false;
            }
            finally
            {
            }
        }
        #endregion ISynContext

        #region Properties
        /// <summary>
        /// Function name from the last header parse or coloring pass, and empty when the block has
        /// no name.
        /// </summary>
        public string Name { get; private set; }

        private Apl Apl
        {
            get;
        }

        private bool IsSession
        {
            get;
        }

        #endregion Properties

        #region Implementation

        private ConStruct SynConStruct;
        private Parser SynParser;
        private Parser SynParser2;
        /// <summary>
        /// Shared name-to-kind map for local retyping. Parse, ColoringProc and GetSynNodes all read
        /// it, and Parse and ColoringProc rebuild it.
        /// </summary>
        private Dictionary<string, SymKind> Locals = new Dictionary<string, SymKind>();
        /// <summary>
        /// Text of the last successful ParseRegions. It is null while a parse is in progress or
        /// after a failed one.
        /// </summary>
        private string RegionCode = string.Empty;
        /// <summary>
        /// Reused list that DefineFuncCore fills. ParseRegions sorts it and copies it into
        /// RegionsOut.
        /// </summary>
        private List<SynRegion> RegionsArg = new List<SynRegion>();

        /// <summary>
        /// Classifies one segment by its first non-blank character. A ':' followed by a known
        /// keyword with region bits returns the keyword id and fills endings and end. A '©' returns
        /// -1, and anything else, including a blank segment, returns 0.
        /// </summary>
        private int GetRegionInfo(string line, ref ulong endings, ref ulong end)
        {
            int chars = line.Length;
            if (chars == 0) return 0;

            int index = 0;
            char c = line[index];
            while (c==' ' || c=='\t')
            {
                if (++index < chars)
                {
                    c = line[index];
                }
                else
                {
                    return 0;
                }
            }

            // is region
            if (c == ':')
            {
                // The keyword name runs from after the ':' to the next space or the end of the
                // segment.
                int nameEnd = line.IndexOf(' ', index + 1);
                if (nameEnd == -1)
                {
                    nameEnd = chars;
                }
                string kwName = line.Substring(index + 1, nameEnd - index - 1);
                KW id = Parser.LookupKW(kwName, KW.Undefined);
                if (id != KW.UNKNOWN)
                {
                    endings = Parser.kwtab[(int)id].regionEndings;
                    end = Parser.kwtab[(int)id].regionEnd;
                    // A known keyword with no region bits is treated as a plain segment.
                    if (endings != 0 || end != 0)
                    {
                        return (int)id;
                    }
                }
            }
            else if (c == '©')
            {
                return -1; // keep looking for control words
            }
            return 0;
        }

        /// <summary>
        /// True only when line equals the cursor row and the cursor column lies between colStart
        /// and colEnd, both ends included. For a segment from column 0 with colEnd 5, columns 0
        /// through 5 match.
        /// </summary>
        private static bool InRange(int line, int colStart, int colEnd, Point pt)
        {
            if (line < pt.X || line > pt.X) return false; else
            {
                if (line == pt.X)
                {
                    if (colEnd < pt.Y) return false;
                    if (line == pt.X && colStart > pt.Y) return false;
                }
                else
                {
                    if (line == pt.X && colStart > pt.Y) return false;
                }
                return true;
            }
        }

        // grinfo bits
        private const ulong gri_HEAD = 0x01UL << 63;
        /// <summary>
        /// The top four bits of a keyword's region end value are flags: HEAD starts a group, TAIL
        /// closes it, TAILCOND keeps the head open for COND segments, and COND marks such a
        /// segment. The bits below them are matched against a level's endings.
        /// </summary>
        private const ulong gri_TAIL = 0x01UL << 62;
        private const ulong gri_TAILCOND = 0x01UL << 61;
        private const ulong gri_COND = 0x01UL << 60;
        private const ulong gri_Mask = gri_HEAD | gri_TAIL | gri_TAILCOND | gri_COND;
        #endregion
    }

    /// <summary>
    /// A column with an opening character and the character that closes it.
    /// </summary>
    internal struct Pair
    {
        internal int Col;
        internal char Char;
        internal char EndChar;

        internal Pair(int col, char ch, char ec)
        {
            Col = col;
            Char = ch;
            EndChar = ec;
        }
    }
    /// <summary>
    /// One line of text with its syntax nodes, linked to its neighbours through Prev and Next.
    /// </summary>
    public class SynLine
    {
        public string Text;
        public SynNode[] Nodes;

        internal SynLine Prev;
        internal SynLine Next;

        public SynLine()
        {
        }
    }
}

/*
 * Builds the text shown for the state indicator by walking the chain from Apl.Si through PrevSi
 * until the FNEOS sentinel. Build filters entries by the SiMode flags and pushes each one through
 * Out, which applies skip and limit paging. It then lines up any tab-separated code or names
 * column, and can wrap names to TipWidth. GetSiLevel walks the same chain, counting depth, and
 * returns one entry with its debug flags, statement index and indent; GetSiDepth reuses it with an
 * unreachable level. Both Build and GetSiLevel share the Line buffer, and Ext and ExtIndex stay
 * set across Build calls until Reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core {
	internal  class SiBuilder {
		/// <summary>
		/// Shared buffer for the entry being assembled: Append writes to it, Out moves it into
		/// Lines, and GetSiLevel returns its text.
		/// </summary>
		public StringBuilder Line {get;} = new StringBuilder();

		Apl Apl {get;}
		bool ShowNames {get; set;}
		bool ShowImm {get; set;}
		bool ShowCode {get; set;}
		bool ShowLocals {get; set;}
		bool ShowShadows {get; set;}
		bool ShowGlobals {get; set;}
		/// <summary>
		/// Zero means unlimited; once Count reaches it, Out adds "..." and clears Run, which ends
		/// the Build loop.
		/// </summary>
		int Limit {get; set;}
		/// <summary>
		/// Nonempty entries still to drop before any are kept; Out decrements it.
		/// </summary>
		int Skip {get; set;}
		int TipWidth {get; set;}
		bool Run {get; set;}
		List<string> Lines {get;} = new List<string>();
		int Count {get; set;}
		bool SysCmd {get; set;}

        /// <summary>
        /// Fetched lazily by NextExt, with ExtIndex as the next element to hand out; both persist
        /// until Reset.
        /// </summary>
        Aval? Ext {get; set;}
        int ExtIndex {get; set;}

        internal SiBuilder(Apl apl) {
			Apl = apl;
		}

		/// <summary>
		/// Makes the next NextExt call refetch the external stack and start again at element 0.
		/// </summary>
		internal void Reset() {
			Ext = null;
			ExtIndex = 0;
		}

		/// <summary>
		/// ShowCode turns ShowNames off because the code and the names both use the single
		/// tab-separated column.
		/// </summary>
		internal string[] Build(SiMode mode, int skip = 0, int limit = 0, int tipWidth = 1024, bool sysCmd = false) {
			ShowNames = mode.HasFlag(SiMode.ShowNames);
			ShowImm = mode.HasFlag(SiMode.ShowImm);
			ShowCode = mode.HasFlag(SiMode.ShowCode);
			ShowLocals = mode.HasFlag(SiMode.ShowLocals);
			ShowShadows = mode.HasFlag(SiMode.ShowShadows);
			ShowGlobals = mode.HasFlag(SiMode.ShowGlobals);
			if(ShowCode) {
				ShowNames = false;
			}
			Skip = skip;
			Limit = limit;
			TipWidth = tipWidth;
			SysCmd = sysCmd;

			Line.Clear();
			Lines.Clear();
			Count = 0;
			Run = true;
			bool isPaused = false;
			// FNES entries produce nothing and are not counted.
			for(Si si = Apl.Si; Run && si.Type != SiType.FNEOS; si = si.PrevSi) {
				if(si.Type == SiType.FNES) {
					continue;
				}
				bool atWout = si.Type == SiType.FNWOUT;
				// A paused callout is not printed itself; isPaused carries it to the next entry,
				// which gets the pause suffix.
				bool atPause = atWout && si.Flags.HasFlag(SiFlags.SFSUSP) && si.EventStop == EsType.esPause;
				bool pausePrev = isPaused;
				if(atPause) {
					// a pause adds {pause} to the next entry
					isPaused = true;
					continue;
				}
				isPaused = false;
				// Immediate, primitive, test and callout entries are hidden unless ShowImm is set,
				// but callback entries are always shown.
				if(ShowImm || !(si.Type==SiType.FNIMM || si.Type == SiType.FNCWPRIM || si.Type==SiType.FNTEST || atWout) || si.Flags.HasFlag(SiFlags.SFCALLBK)) {
					// A watch reason goes out as its own line ahead of the entry, so it counts
					// against Skip and Limit.
					if(si.Flags.HasFlag( SiFlags.SFWOUT)) {
						Append(Quad.Apl32CalloutReason(si));
						Out();
					}
					if(si.DisplayAs is string s) {
						Append(s);
					} else if((ShowImm || si.Type != SiType.FNIMM) && !atWout) {
						if(si.Type != SiType.FNIMM) {
							Format(si);
						} else {
							if(si.Flags.HasFlag(SiFlags.SFCALLBK)) {
								Append(NextExt());
							} else if(ShowImm) {
								Append("[Imm]");
							}
						}
					} else {
						Append(NextExt());
					}
					if(pausePrev) {
						Append(" * {pause}");
					} else if(si.Flags.HasFlag(SiFlags.SFSUSP)) {
						switch(si.EventStop) {
							case EsType.esPreCatch:
								Append(" * {before :CATCH handling}");
								break;

							case EsType.esPreTryAll:
								Append(" * {before :TRYALL handling}");
								break;

							case EsType.esPreELX:
								Append(" * {before ⎕ELX handling}");
								break;

							case EsType.esPreError:
								Append(" * {before ⎕ERROR exit}");
								break;

							case EsType.esPreBranch:
								Append(" * {before branching}");
								break;

							case EsType.esTestFail:
								Append(" * {test failure}");
								break;

							case EsType.esTestSusp:
								Append(" * {test suspend}");
								break;

							case EsType.esPause:
								Append(" * {pause}");
								break;

							default:
								Append(" *");
								break;
						}
					}
					if(ShowCode && !atWout) {
						FormatCode(si);
					}
					if(ShowNames) {
						FormatLocals(si);
					}
					Out();
				}
			}
			// if any entries have tabs, the mixin '⎕NAMES' or '⎕CODE', find the rightmost tab
			// to use as a place to insert blanks when adding ⎕NAMES or ⎕CODE to other entries
			int justLeft = 0;
			// Post-processing: align every tab column to one position and split or wrap the text
			// after it.
			var lines = Lines.ToArray();
			foreach(string line in lines) {
				// justLeft is the largest tab position; a tab at position 0 leaves it 0, and the
				// lines are then returned as built.
				justLeft = Math.Max(justLeft, line.IndexOf('\t'));
			}
			if(justLeft > 0) {
				Lines.Clear();

				// Example: with tabs at 5 and 8, justLeft becomes 10 and the text before each tab
				// is padded to 10 characters.
				justLeft += 2;	// blank to left of ⎕NAMES or ⎕CODE and bullet column
				foreach(string line in lines) {
					int tot = line.IndexOf('\t');
					if(tot < 0) {
						Lines.Add(line);
					} else {
						var sb = new StringBuilder();
						sb.Append(line.Substring(0, tot).PadRight(justLeft));
						string b = line.Substring(tot+1);
						// Wrapping is applied only to names in system command mode with a finite
						// TipWidth.
						if(ShowNames && SysCmd && TipWidth < int.MaxValue) {
							string sp = new string(' ', justLeft);
							int left = TipWidth - justLeft;
							// With no room to the right of the column, each name gets its own
							// line, indented to justLeft.
							if(left < 1) {
								foreach(string x in b.Split(' ')) {
									if(x.Length > 0) {
										sb.Append(x);
										Lines.Add(sb.ToString());
										sb.Clear();
										sb.Append(sp);
									}
								}
							} else {
								while(b.Length > 0) {
									if(sb.Length + b.Length <= TipWidth) {
										sb.Append(b);
										Lines.Add(sb.ToString());
										break;
									}
									// Greedy break at the last space within the left characters;
									// FormatLocals joins names with two spaces, and both are
									// dropped. With the pair at 18 and 19, tot is 19, the line
									// takes 18 characters and b restarts at 20.
									tot = b.LastIndexOf(' ', left-1);
									if(tot < 0) {
										// No space fits, so the break falls at the first space,
										// and that line runs past TipWidth.
										tot = b.IndexOf(' ');
										if(tot < 0) {
											sb.Append(b);
											Lines.Add(sb.ToString());
											break;
										}
										sb.Append(b.Substring(0, tot));
										b = b.Substring(tot+2);
										Lines.Add(sb.ToString());
										sb.Clear();
										sb.Append(sp);
									} else {
										// With the pair at 19 and 20, tot moves to 20, so the line
										// takes 19 characters and b restarts at 21.
										if(b[tot+1]==' ') { 
											++tot;
										}
										sb.Append(b.Substring(0, tot-1));
										b = b.Substring(tot+1);
										Lines.Add(sb.ToString());
										sb.Clear();
										sb.Append(sp);
									}
								}
							}
						} else {
							// FormatCode joins extra source lines with carriage returns; each goes
							// on its own line, indented to the column.
							tot = b.IndexOf('\r');
							if(tot < 0) {
								sb.Append(b.Replace('\t', ' '));
								Lines.Add(sb.ToString());
							} else {
								string sp = new string(' ', justLeft);
								foreach(string x in b.Split('\r')) {
									sb.Append(x.Replace('\t', ' ').Trim());
									Lines.Add(sb.ToString());
									sb.Clear();
									sb.Append(sp);
								}
							}
						}
					}
				}
				lines = Lines.ToArray();
			}

			return lines;
		}

		/// <summary>
		/// level counts entries from the top; a watch entry counts as two, matching its reason line
		/// plus the entry in Build. depthOut is the depth reached.
		/// </summary>
		internal SiLevel? GetSiLevel(int level, out int depthOut) {
			int depth = 0;
			bool isPaused = false;
            // Unlike Build, this walk also skips primitive entries.
            for(Si si = Apl.Si; si.Type != SiType.FNEOS; si = si.PrevSi) {
				switch(si.Type) {
					case SiType.FNCWPRIM: 
					case SiType.FNES:
						continue;
				}
                SiFlags sif = si.Flags;
				bool atWatch = sif.HasFlag(SiFlags.SFWOUT);
				bool atCallout = atWatch || si.Type == SiType.FNWOUT;
				bool atSusp = sif.HasFlag(SiFlags.SFSUSP);
				// A pause is not counted; it only marks the next entry.
				bool atPause = atCallout && atSusp && si.EventStop == EsType.esPause;
				bool pausePrev = isPaused;
				isPaused = false;
				if(atPause) {
					isPaused = true;
					continue;
				}
				if(depth < level) {
					depth += 1 + (atWatch ? 1 : 0);
					continue;
				}

				Line.Clear();
				bool atImm = si.Type == SiType.FNIMM;

				DebugFlags dbgFlags = DebugFlags.Debug_None;

				if(sif.HasFlag(SiFlags.SFDAM)) {
					dbgFlags |= DebugFlags.Debug_SIDamage;
				}

				bool atTOS  = si == Apl.Si;
				// The top entry uses the current code and lower entries use their pending code,
				// each falling back to NextCode.
				Code? code = atTOS ? Apl.CurrCode ?? Apl.NextCode : si.PendCurrCode ?? Apl.NextCode;
				CodeBlock blk = si.Block;
				int stmtIdx = -1;
				int lineNo = -1;
				int lineCnt = -1;
				int indent = 0;

				if(code != null) {
					stmtIdx = code.StmtIndex;
					Code.XStmt[] stmts = blk.Stmts;
					Code.XStmt currStmt = stmts[stmtIdx];
					int startOffset = indent = currStmt.SrcOffset;
					lineNo = currStmt.LineNo;
					// A negative LineNo marks a later statement on a line shared with others.
					// Example: LineNos 3, -3, -3 at index 2 count back to index 0, giving lineCnt
					// 3, lineNo 3 and the label [3.3].
					if(lineNo < 0) {
						lineCnt = 1;
						int ix = stmtIdx;
						for(; stmts[ix].LineNo == lineNo; --ix) {
							++lineCnt;
						}
						lineNo = -lineNo;
						startOffset = stmts[ix].SrcOffset;
					} else {
						int nsx = stmtIdx + 1;
						if(stmts.Length > nsx) {
							Code.XStmt nextStmt = stmts[nsx];
							// The first statement of a shared line gets lineCnt 1, which labels it
							// [n.1].
							if(nextStmt.LineNo == -lineNo) {
								lineCnt = 1;
							}
						}
					}
					// indent becomes the statement's offset from the start of its source line.
					indent -= startOffset;
					// Statement 0 marks exit. A suspended or top entry is Susp when it sits at the
					// statement's starting code and Run when it is past it; any other entry is
					// Pend.
					if(stmtIdx == 0) {
						dbgFlags |= DebugFlags.Debug_Exit;
					} else if(atSusp || atTOS) {
						if(code == currStmt.GetExecCode()) {
							dbgFlags |= DebugFlags.Debug_Susp;
						} else {
							dbgFlags |= DebugFlags.Debug_Run;
						}
					} else {
						dbgFlags |= DebugFlags.Debug_Pend;
					}
				} else {
					if(atSusp) {
						dbgFlags |= DebugFlags.Debug_Susp;
					} else {
						dbgFlags |= DebugFlags.Debug_SIDamage;
					}
				}

				if(atCallout) {
					// callout, or the reason of a watch
					if(atWatch) {
						Append(Quad.Apl32CalloutReason(si));
					} else {
						Append(si.DisplayAs ?? "<[???]");
					}
				} else {
					if(!atImm) {
						// not immediate
						switch(si.Type) {
							case SiType.FNDEF:
							case SiType.FNCWPRIM:
								Append(blk.Name ?? "?");
								break;
	
							case SiType.FNQUAD:
								Append("⎕");
								break;
	
							case SiType.FNEX:
								Append("⍎");
								break;
	
							case SiType.FNELX:
								Append("⍎⎕ELX");
								break;
	
							case SiType.FNALX:
								Append("⍎⎕ALX");
								break;
	
							case SiType.FNUCMD:
								Append("]");
								break;
	
							case SiType.FNTEST:
								Append("⎕TEST");
								break;

							case SiType.FNCWSUSP:
								Append("⎕WATCHPOINT");
								break;

							default:
								Append("?");
    							break;
						}
					} else {
						if(si.DisplayAs is string s) {
							Append(s);
						} else if(sif.HasFlag(SiFlags.SFCALLBK)) {
							Append("???");
						} else {
							Append("[Immediate Execution]");
						}
					}

					if(lineNo >= 0) {
						if(lineCnt > 0) {
							Append($"[{lineNo}.{lineCnt}]");
						} else if(!atImm || blk.TailLine>1) {
							Append($"[{lineNo}]");
						}
					} else {
						Append("[-1]");
					}
					if(sif.HasFlag(SiFlags.SFTEST)) {
						Append(" {Test}");
					}

					if(pausePrev) {
						Append(" * {pause}");
					} else if(sif.HasFlag(SiFlags.SFSUSP)) {
						switch(si.EventStop) {
							case EsType.esPreCatch:
								Append(" * {before :CATCH handling}");
								break;

							case EsType.esPreTryAll:
								Append(" * {before :TRYALL handling}");
								break;

							case EsType.esPreELX:
								Append(" * {before ⎕ELX handling}");
								break;

							case EsType.esPreError:
								Append(" * {before ⎕ERROR exit}");
								break;

							case EsType.esPreBranch:
								Append(" * {before branching}");
								break;

							case EsType.esTestFail:
								Append(" * {test failure}");
								break;

							case EsType.esTestSusp:
								Append(" * {test suspend}");
								break;

							case EsType.esPause:
								Append(" * {pause}");
								break;

							default:
								Append(" *");
								break;
						}
    				}
				}
				depthOut = depth;
				return new SiLevel(si, Line.ToString(), dbgFlags, stmtIdx, indent);
			}
			// index is outside of ⎕SI 
			depthOut = depth;
			return null;
		}

		/// <summary>The entry at the given depth, or null past the bottom.</summary>
		internal SiLevel? GetSiLevel(int level) => GetSiLevel(level, out _);

		/// <summary>The number of levels GetSiLevel can reach: the depth it gets to past the bottom.</summary>
		internal int GetSiDepth() {
			GetSiLevel(int.MaxValue, out int depth);
			return depth;
		}

		void Append(string s) {
			Line.Append(s);
		}

		/// <summary>
		/// Empty text is dropped without using up Skip or Limit.
		/// </summary>
		void Out() {
			if(Line.Length > 0) {
				if(Skip > 0) {
					--Skip;
				} else if(Limit == 0 || Count < Limit) {
					++Count;
					Lines.Add(Line.ToString());
				} else {
					Run = false;
					Lines.Add("...");
				}
				Line.Clear();
			}
		}

		void Format(Si si) {
			if(si is null) {
				return;
			}

			CodeBlock blk = si.Block;

			if(si.Flags.HasFlag(SiFlags.SFUNLOCAL)) {
				Append("↓ ");
			}

			switch(si.Type) {
				case SiType.FNDEF:
				case SiType.FNCWPRIM:
					// Damaged entries show the line number with a high minus.
					if(si.Flags.HasFlag(SiFlags.SFDAM)) {
						Append($"{FnName(si)}[¯{FnLine(si)}]");
						if(si.Flags.HasFlag(SiFlags.SFTEST)) {
							Append(" {Test}");
						}
					} else {
						Append($"{FnName(si)}[{FnLine(si)}]");
						if(si.Flags.HasFlag(SiFlags.SFTEST)) {
							Append(" {Test}");
						}
					}
					break;

				case SiType.FNIMM:
					break;
					
				case SiType.FNQUAD:
					Append("⎕");
					break;

				case SiType.FNEX:
					Append("⍎");
					break;

				case SiType.FNELX:
					Append("⍎⎕ELX");
					break;

				case SiType.FNALX:
					Append("⍎⎕ALX");
					break;

				case SiType.FNUCMD:
					Append("]");
					break;

				case SiType.FNTEST:
					Append("⎕TEST");
					break;

				case SiType.FNCWSUSP:
					Append($"⎕WATCHPOINT[{FnLine(si)}]");
					break;
				}
		}

		string FnName(Si si) {
			string nm = si.Block.Name;
			// An empty block name is shown as "{}".
			if(nm.Length<=0) {
				return "{}";
			}
			return nm;
		}

		/// <summary>
		/// Gives the positive line number, so continuation statements report their source line;
		/// with no code it gives -1.
		/// </summary>
		int FnLine(Si si) {
			Code? code;
			if(si == Apl.Si) {
				code = Apl.CurrCode;
			} else {
				code = si.PendCurrCode;
			}
			if(code == null) {
				return -1;
			}
			int line = si.Block.Stmts[code.StmtIndex].LineNo;
			if(line >= 0) {
				return line;
			}
			return -line;
		}

		void FormatCode(Si si) {
			// The tab marks the column Build aligns; a locked block shows only ⍫.
			Append("\t");
			if(si.Block.IsLocked) {
				Append("⍫");
			} else {
				CodeBlock cb = si.Block;
				int stmtIdx = si.CurrCode.StmtIndex;
				Code.XStmt[] stmts = cb.Stmts;
				Code.XStmt xstmt = stmts[stmtIdx];
				string[]? lines;
				// Extra source lines are joined with carriage returns, which Build splits again.
				string line = xstmt.GetSource(out lines).Trim();
				if(lines!=null) {
					foreach(string ln in lines) {
						line = line + '\r' + ln.Trim();
					}
				}
				int lineNo = xstmt.LineNo;
				// Example: LineNos 4, -4, -4 at index 2 count two continuations plus this
				// statement, so the prefix is "⋄⋄ ".
				if(lineNo < 0) {
					// bottom line of multiple statement line, prefix continuation lines with
					// diamonds
					int lineCount = 1;
					for(int ix = stmtIdx-1; ix>=0 && stmts[ix].LineNo==lineNo; --ix) {
						++lineCount;
					}
					Append("".PadRight(lineCount, '⋄'));
					Append(" ");
				}
				Append(line);
				int rightCount = 0;
				// Counts the following negative-LineNo statements, up to the first nonnegative
				// one, as trailing diamonds.
				for(int ix = stmtIdx+1; ix<stmts.Length && stmts[ix].LineNo<0; ++ix) {
					++rightCount;
				}
				if(rightCount > 0) {
					Append(" ");
					Append("".PadRight(rightCount, '⋄'));
				}
			}
		}

		void FormatLocals(Si si) {
			SymDef[]? defs = si.Locs;
			if(defs == null || defs.Length == 0) {
				return;
			}
			// Names are sorted ordinally and joined by two spaces, and Build's wrapping depends on
			// that separator.
			var names = defs.Select(c => c.Owner.Name).ToList();
			names.Sort(StringComparer.Ordinal);
			Append("\t" + string.Join("  ", names));
		}

        string NextExt() {
            // The stack is fetched only while A32 is running; with no stack, or once it is used
            // up, "???" is returned.
            if(Ext == null && Apl.IsA32Running) {
                    Ext = Apl.A32.GetApxStack();
            }
            if(Ext != null && ExtIndex < Ext.Nelm) {
                return Ext.Pick(ExtIndex++).GetString();
            } else {
                return "???";
            }
        }
    }
}

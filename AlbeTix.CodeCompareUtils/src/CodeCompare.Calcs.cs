using System;
using System.Collections.Generic;
using System.Linq;

namespace AlbeTix.CodeCompareUtils {
	/// <summary>
	/// Holds no state of its own: every method works on the PriorCurChanges list passed in, which
	/// the caller owns and which these methods change in place by inserting, retyping and
	/// renumbering entries.
	/// </summary>
	public static class CodeCompare {
		/// <summary>
		/// Gives every entry that still has a modified-side line a dense 0-based number in list
		/// order, skipping entries at -1. Example: ModifiedLineNumber values 0, -1, 0, 7 become 0,
		/// -1, 1, 2. List order, not the stored number, therefore decides where a line sits, and
		/// callers rely on this pass to give new or revived entries their real position.
		/// </summary>
		private static void UpdateModifiedLineNumbers(List<ICSharpCode.AvalonEdit.AplCodeCompare> PriorCurChanges) {
			int j = 0;
			for (int i = 0; i < PriorCurChanges.Count; i++) {
				if (PriorCurChanges[i].ModifiedLineNumber != -1) {
					PriorCurChanges[i].ModifiedLineNumber = j;
					j++;
				}
			}
		}

		/// <summary>
		/// Applies one change type to the entry at pccIndex, or for Inserted creates a new entry
		/// there, and resets TxtDiffs on the entry it touches. newModifiedLineNumber is read only
		/// by the Changed case. pccIndex must be a valid index, or may equal Count for Inserted.
		/// </summary>
		private static void UpdatePriorCurChangesAplAEDocLineChangeType(List<ICSharpCode.AvalonEdit.AplCodeCompare> PriorCurChanges, int pccIndex, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType AEDocLineChangeType, int newModifiedLineNumber = -1) {
			switch (AEDocLineChangeType) {
				case ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Deleted:
					PriorCurChanges[pccIndex].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Deleted;
					// A deleted line has no modified-side position, so its number becomes -1 and
					// the renumbering below closes the gap for the lines after it.
					PriorCurChanges[pccIndex].ModifiedLineNumber = -1;
					PriorCurChanges[pccIndex].TxtDiffs = new();
					UpdateModifiedLineNumbers(PriorCurChanges);
					break;

				case ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted:
					newModifiedLineNumber = 0;
					PriorCurChanges.Insert(pccIndex, new ICSharpCode.AvalonEdit.AplCodeCompare {
						OriginalLineNumber = -1,
						AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted,
						ModifiedLineNumber = newModifiedLineNumber
					});
					UpdateModifiedLineNumbers(PriorCurChanges);
					break;

				case ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed:
					// With -1 this block is skipped, so the call only renumbers the list and
					// clears TxtDiffs, leaving the entry's type unchanged; several callers use it
					// that way.
					if (newModifiedLineNumber > -1) {
						// Since Deleted is never Inserted, this passes for every entry not already
						// marked Inserted, and those Inserted entries keep their type. A revived
						// entry becomes Changed when it still has an original line, otherwise
						// Inserted.
						if (PriorCurChanges[pccIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Deleted && PriorCurChanges[pccIndex].OriginalLineNumber != -1 || PriorCurChanges[pccIndex].AplAEDocLineChange != ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted) {
							PriorCurChanges[pccIndex].ModifiedLineNumber = newModifiedLineNumber;
							PriorCurChanges[pccIndex].AplAEDocLineChange = PriorCurChanges[pccIndex].OriginalLineNumber > -1 ? ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed : ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted;
						}
					}
					UpdateModifiedLineNumbers(PriorCurChanges);
					PriorCurChanges[pccIndex].TxtDiffs = new();
					break;

				case ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.None:
					// Setting None does not move the line, so no renumbering is done here.
					PriorCurChanges[pccIndex].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.None;
					PriorCurChanges[pccIndex].TxtDiffs = new();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Handles a removal that starts at the very beginning of the line at pccIndex and spans
		/// numlineremoved line breaks. The nearest entry above that is not Deleted becomes Changed
		/// unless it is Inserted. Then numlineremoved entries from pccIndex on, skipping those
		/// already Deleted, are marked Deleted, and the next entry after them is marked Changed.
		/// Example: visible entries 2, 3, 4 with a removal of 2 breaks starting at 2 delete 2 and 3
		/// and mark 4 Changed.
		/// </summary>
		private static void UpdatePriorCurChanges_DeleteFromBeginningOfLine(List<ICSharpCode.AvalonEdit.AplCodeCompare> PriorCurChanges, int numlineremoved, int pccIndex) {
			if (pccIndex > 0) {
				// GetRange copies only the entries before pccIndex from index 0, so the index
				// found there is also valid in the full list.
				int i = PriorCurChanges.GetRange(0, pccIndex).FindLastIndex(x => x.AplAEDocLineChange != ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Deleted);
				if (i != -1 && PriorCurChanges[i].AplAEDocLineChange != ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted) {
					PriorCurChanges[i].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed;
					PriorCurChanges[i].TxtDiffs = new();
				}
			}
			int next_index = pccIndex;
			// Each pass deletes one entry and moves to the next entry not yet Deleted; once the
			// list runs out, next_index stays -1 and the remaining passes do nothing.
			for (int j = 0; j < numlineremoved; j++) {
				if (next_index != -1) {
					UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, next_index, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Deleted, -1);
					next_index++;
					if (next_index < PriorCurChanges.Count) {
						next_index = PriorCurChanges.FindIndex(next_index, x => x.AplAEDocLineChange != ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Deleted);
					} else {
						next_index = -1;
					}
				}
			}
			// Only None or Changed entries are marked Changed here, so an Inserted line keeps its
			// type.
			if (next_index != -1 && next_index < PriorCurChanges.Count) {
				if (PriorCurChanges[next_index].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.None || PriorCurChanges[next_index].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed) {
					PriorCurChanges[next_index].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed;
					PriorCurChanges[next_index].TxtDiffs = new();
				}
			}

		}

		private static void UpdatePriorCurChanges_DeleteFromMiddleOrEndOfLine(List<ICSharpCode.AvalonEdit.AplCodeCompare> PriorCurChanges, int numlineremoved, int pccIndex) {
			if (PriorCurChanges[pccIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.None || PriorCurChanges[pccIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed) {
				PriorCurChanges[pccIndex].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed;
				PriorCurChanges[pccIndex].TxtDiffs = new();
			}
			int next_index = pccIndex + 1;
			if (next_index < PriorCurChanges.Count) {
				// FindIndex returns -1 when every later entry is already Deleted, and the loop
				// then leaves the list alone.
				next_index = PriorCurChanges.FindIndex(next_index, x => x.AplAEDocLineChange != ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Deleted);
				for (int i = 0; i < numlineremoved; i++) {
					if (next_index != -1) {
						UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, next_index, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Deleted, -1);
						if (next_index < PriorCurChanges.Count) {
							// The search may start at next_index itself because that entry was
							// just marked Deleted and the predicate skips it.
							next_index = PriorCurChanges.FindIndex(next_index, x => x.AplAEDocLineChange != ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Deleted);
						} else {
							next_index = -1;
						}
					}
				}
				if (next_index != -1 && next_index < PriorCurChanges.Count) {
					if (PriorCurChanges[next_index].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.None || PriorCurChanges[next_index].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed) {
						PriorCurChanges[next_index].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed;
						PriorCurChanges[next_index].TxtDiffs = new();
					}
				}
			}
		}

		/// <summary>
		/// Updates the list for the removed part of a document change. A removal within one line
		/// marks that line Changed. One starting at a line start goes to
		/// UpdatePriorCurChanges_DeleteFromBeginningOfLine unless only one line would remain. Any
		/// other removal goes to UpdatePriorCurChanges_DeleteFromMiddleOrEndOfLine. Returns without
		/// change when the document has no lines or the list is empty.
		/// </summary>
		public static void DocumentChanging_UpdatePriorCurChanges(ICSharpCode.AvalonEdit.Editing.TextArea textArea, ICSharpCode.AvalonEdit.Document.DocumentChangeEventArgs docChange, List<ICSharpCode.AvalonEdit.AplCodeCompare> PriorCurChanges, int numlinesremoved) {
			if (textArea == null || textArea.Document.Lines.Count == 0) { return; }
			if (PriorCurChanges == null || PriorCurChanges.Count == 0) { return; }

			ICSharpCode.AvalonEdit.Document.DocumentLine? ChangeLine = textArea.Document.GetLineByOffset(docChange.Offset);
			ICSharpCode.AvalonEdit.Document.DocumentLine? changelinestart = textArea.Document.GetLineByOffset(docChange.Offset);
			// Offset + RemovalLength lands on the line where the removed span ends only while that
			// span is still in the document, so this must run before the text is removed.
			ICSharpCode.AvalonEdit.Document.DocumentLine? EndDelline = textArea.Document.GetLineByOffset(docChange.Offset + docChange.RemovalLength);
			int startDelLineNumber = ChangeLine.LineNumber;
			// AvalonEdit line numbers start at 1 while ModifiedLineNumber starts at 0, hence the
			// -1. An entry for this line must exist, as the index is used directly below.
			int pccIndex = PriorCurChanges.FindIndex(x => x.ModifiedLineNumber == startDelLineNumber - 1);
			bool atbegOfLinebeg = changelinestart.Offset == docChange.Offset;
			int numlinedel = EndDelline.LineNumber - changelinestart.LineNumber;
			if (numlinedel == 0) {
				if (PriorCurChanges[pccIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.None || PriorCurChanges[pccIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed) {
					UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, pccIndex, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed, 0);
				}
				return;
			} else if (atbegOfLinebeg) {
				if (1 == textArea.Document.LineCount - numlinedel) {
					// This means we deleted all the lines
					for (int i = 0; i < PriorCurChanges.Count; i++) {
						if (PriorCurChanges[i].ModifiedLineNumber == 0) {
							PriorCurChanges[i].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed;
							PriorCurChanges[i].TxtDiffs = new();
							continue;
						}
						PriorCurChanges[i].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Deleted;
						PriorCurChanges[i].TxtDiffs = new();
						PriorCurChanges[i].ModifiedLineNumber = -1;
					}
					return;
				}
				UpdatePriorCurChanges_DeleteFromBeginningOfLine(PriorCurChanges, numlinedel, pccIndex);
				return;
			} else {
				UpdatePriorCurChanges_DeleteFromMiddleOrEndOfLine(PriorCurChanges, numlinedel, pccIndex);
				return;
			}
		}

		/// <summary>
		/// Reuses the numdellines entries just before pccCurLineIndex for inserted lines, passing
		/// numinserted of them, from the first on, through the Changed case with rising numbers
		/// that the renumbering then corrects. Example: pccCurLineIndex 5, numdellines 2,
		/// numinserted 2 and start number 4 update entries 3 and 4 with 4 and 5. An entry already
		/// Inserted is left as it is.
		/// </summary>
		private static void InsertLinesBeforePCCCurLineIndex(int pccCurLineIndex, List<ICSharpCode.AvalonEdit.AplCodeCompare> PriorCurChanges, int numinserted, int numdellines, int newModifiedLineNumber) {
			for (int i = 0; i < numinserted; i++) {
				UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, i + pccCurLineIndex - numdellines, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed, newModifiedLineNumber);
				newModifiedLineNumber++;
			}
		}
		/// <summary>
		/// Places numlineinserted new lines into a run of numdellines reusable entries just before
		/// pccCurLineIndex. When there are fewer reusable entries, all are filled and the rest
		/// become new Inserted entries at pccCurLineIndex. Example: 3 lines into 1 reusable entry
		/// fill that entry and create 2 new ones.
		/// </summary>
		private static void InsertIntoDeletedLines(int pccCurLineIndex, List<ICSharpCode.AvalonEdit.AplCodeCompare> PriorCurChanges, int numlineinserted, int numdellines, int newModifiedLineNumber) {
			if (numdellines < numlineinserted) {
				InsertLinesBeforePCCCurLineIndex(pccCurLineIndex, PriorCurChanges, numdellines, numdellines, newModifiedLineNumber);
				for (int i = 0; i < numlineinserted - numdellines; i++) {
					// Each new entry goes in at the same index, pushing the earlier new ones and
					// the old entry down. It reads the entry at pccCurLineIndex - 1, so
					// pccCurLineIndex must be at least 1.
					PriorCurChanges.Insert(pccCurLineIndex, new ICSharpCode.AvalonEdit.AplCodeCompare {
						OriginalLineNumber = -1,
						AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted,
						ModifiedLineNumber = PriorCurChanges[pccCurLineIndex - 1].ModifiedLineNumber + 1
					});
					UpdateModifiedLineNumbers(PriorCurChanges);
				}
			} else {
				InsertLinesBeforePCCCurLineIndex(pccCurLineIndex, PriorCurChanges, numlineinserted, numdellines, newModifiedLineNumber);
			}
		}

		public static void UpdatePriorCurChangesInsertsUseDelLines(ICSharpCode.AvalonEdit.Editing.TextArea textarea, ICSharpCode.AvalonEdit.Document.DocumentChangeEventArgs docchange, List<ICSharpCode.AvalonEdit.AplCodeCompare> PriorCurChanges, int numlineremoved, int inslinenumber, int doclinediff, bool changebeginline, bool changeendline, bool changebegindoc, bool changeenddoc) {
			if (textarea == null || textarea.Document.Lines.Count == 0) { return; }

			if (docchange == null || PriorCurChanges == null || PriorCurChanges.Count == 0 || docchange.InsertionLength == 0) { return; }

			ICSharpCode.AvalonEdit.Document.DocumentLine InsOffsetDL = textarea.Document.GetLineByOffset(docchange.Offset);
			ICSharpCode.AvalonEdit.Document.DocumentLine NewModEndOffsetDL = textarea.Document.GetLineByOffset(docchange.Offset + docchange.InsertionLength);
			int numlineinserted = 0;
			int numcurlines = NewModEndOffsetDL.LineNumber - InsOffsetDL.LineNumber;
			bool EndOfLinebegin = ICSharpCode.AvalonEdit.Document.TextUtilities.IsNewLine(docchange.InsertedText.Text.Substring(docchange.InsertionLength - 1, 1));
			if (docchange.InsertionLength > 1) {
				EndOfLinebegin = EndOfLinebegin || ICSharpCode.AvalonEdit.Document.TextUtilities.IsNewLine(docchange.InsertedText.Text.Substring(docchange.InsertionLength - 2, 2));
			}
			bool BeginofLinebeg = ICSharpCode.AvalonEdit.Document.TextUtilities.IsNewLine(docchange.InsertedText.Text.Substring(0, 1));
			if (docchange.InsertionLength > 1) {
				BeginofLinebeg = BeginofLinebeg || ICSharpCode.AvalonEdit.Document.TextUtilities.IsNewLine(docchange.InsertedText.Text.Substring(0, 2));
			}
			// Math.Max turns an unmatched line (-1) into index 0, so it is treated as the first
			// entry.
			int pccCurrIndex = Math.Max(0, PriorCurChanges.FindIndex(m => m.ModifiedLineNumber == InsOffsetDL.LineNumber - 1));
			int pccCurLineNum = InsOffsetDL.LineNumber - 1;
			if (InsOffsetDL.LineNumber == 1 && changebeginline) {
				if (pccCurrIndex > 0) {
					if (PriorCurChanges[pccCurrIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.None || PriorCurChanges[pccCurrIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed) {
						PriorCurChanges[pccCurrIndex].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed;
						PriorCurChanges[pccCurrIndex].TxtDiffs = new();
					}
					// Enough new lines to cover every leading entry: all become Changed lines from
					// 0 on, and the surplus become Inserted entries ahead of the old first line.
					// Example: 2 leading entries and 3 breaks reuse entries 0 and 1 and insert one
					// entry at index 2, moving the old first line to index 3 and number 3.
					if (numcurlines >= pccCurrIndex) {
						for (int i = 0; i < pccCurrIndex; i++) {
							PriorCurChanges[i].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed;
							PriorCurChanges[i].TxtDiffs = new();
							PriorCurChanges[i].ModifiedLineNumber = i;
							UpdateModifiedLineNumbers(PriorCurChanges);
						}
						PriorCurChanges[pccCurrIndex].ModifiedLineNumber = pccCurrIndex;

						for (int i = 0; i < numcurlines - pccCurrIndex; i++) {
							PriorCurChanges.Insert(pccCurrIndex + i, new ICSharpCode.AvalonEdit.AplCodeCompare {
								OriginalLineNumber = -1,
								AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted,
								ModifiedLineNumber = pccCurrIndex + i
							});
							UpdateModifiedLineNumbers(PriorCurChanges);
						}
						return;
					} else {
						// Fewer new lines than leading entries: only the numcurlines entries
						// directly before the old first line are reused. Example: pccCurrIndex 3
						// and one break reuse entry 2.
						InsertLinesBeforePCCCurLineIndex(pccCurrIndex, PriorCurChanges, numcurlines, numcurlines, pccCurLineNum);
						return;
					}
				} else if (pccCurrIndex == 0) {
					PriorCurChanges[pccCurrIndex].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed;
					PriorCurChanges[pccCurrIndex].ModifiedLineNumber = 0;
					PriorCurChanges[pccCurrIndex].TxtDiffs = new();
					for (int i = 1; i < numcurlines + 1; i++) {
						if (PriorCurChanges.Count > pccCurrIndex + i) {
							if (PriorCurChanges[pccCurrIndex + i].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Deleted) {
								if (PriorCurChanges[pccCurrIndex + i].OriginalLineNumber == -1) {
									PriorCurChanges[pccCurrIndex + i].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted;
									PriorCurChanges[pccCurrIndex + i].ModifiedLineNumber = 0;
									PriorCurChanges[pccCurrIndex + i].TxtDiffs = new();
									UpdateModifiedLineNumbers(PriorCurChanges);
								} else {
									UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, pccCurrIndex + i, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed, 0);
								}
								continue;
							}
							PriorCurChanges.Insert(pccCurrIndex + i, new ICSharpCode.AvalonEdit.AplCodeCompare {
								OriginalLineNumber = -1,
								AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted,
								ModifiedLineNumber = pccCurrIndex + i
							});
							UpdateModifiedLineNumbers(PriorCurChanges);
							continue;
						}
						PriorCurChanges.Add(new ICSharpCode.AvalonEdit.AplCodeCompare {
							OriginalLineNumber = -1,
							AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted,
							ModifiedLineNumber = 0
						});
						UpdateModifiedLineNumbers(PriorCurChanges);
					}
					return;
				}
			}
			// numlineinserted is the After value from GetNumImaginaryLines for the line above the
			// insertion when changebeginline is set, otherwise for the insertion line itself;
			// below it is used as the count of entries with no modified line that can be reused.
			numlineinserted = GetNumImaginaryLines(PriorCurChanges, false, changebeginline ? InsOffsetDL.LineNumber - 1 : InsOffsetDL.LineNumber).After;
			// No reusable entries: the insertion line keeps its type and is only renumbered and
			// cleared, and each new line becomes an Inserted entry directly after it, every later
			// one landing ahead of the previous one.
			if (numlineinserted == 0) {
				UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, pccCurrIndex, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed, -1);
				for (int i = 0; i < numcurlines - numlineinserted; i++) {
					UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, pccCurrIndex + 1, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted, PriorCurChanges[pccCurrIndex].ModifiedLineNumber + 1);
				}
				return;
			}
			if (changebeginline) {
				// Repeats the same lookup; pccCurLineNum is then the stored number of the
				// insertion line, which the renumbering overwrites on each reused entry.
				numlineinserted = GetNumImaginaryLines(PriorCurChanges, false, InsOffsetDL.LineNumber - 1).After;
				pccCurLineNum = PriorCurChanges[pccCurrIndex].ModifiedLineNumber;
				if (docchange.RemovalLength > 0) {
					// The new-line count is passed as numlineinserted and the reusable count as
					// numdellines, so InsertIntoDeletedLines works on the entries just before
					// pccCurrIndex.
					InsertIntoDeletedLines(pccCurrIndex, PriorCurChanges, numcurlines, numlineinserted, pccCurLineNum);
					return;
				} else {
					// Without removal, the reusable entries directly before the insertion line are
					// filled walking back from pccCurrIndex - 1, and any surplus lines become
					// Inserted entries at pccCurrIndex.
					if (numcurlines >= numlineinserted) {
						for (int i = 0; i < numlineinserted; i++) {
							UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, pccCurrIndex - 1 - i, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed, pccCurLineNum);
						}
						for (int i = 0; i < numcurlines - numlineinserted; i++) {
							UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, pccCurrIndex, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted, PriorCurChanges[pccCurrIndex - 1].ModifiedLineNumber + 1);
						}
						return;
					} else {
						// Fewer new lines than reusable entries: the numcurlines entries directly
						// before pccCurrIndex are reused in list order, and the insertion line
						// itself is only renumbered and cleared.
						for (int i = 0; i < numcurlines; i++) {
							UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, pccCurrIndex - numcurlines + i, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed, pccCurLineNum);
						}
						UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, pccCurrIndex, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed, -1);
						return;
					}
				}
			} else {
				// Insertion not at a line start: the reusable entries are those after the
				// insertion line. The line itself is marked Changed, or Inserted when it has no
				// original line, and pccCurLineNum 0 is overwritten by the renumbering.
				numlineinserted = GetNumImaginaryLines(PriorCurChanges, false, InsOffsetDL.LineNumber).After;
				pccCurLineNum = 0;
				PriorCurChanges[pccCurrIndex].AplAEDocLineChange = PriorCurChanges[pccCurrIndex].OriginalLineNumber > -1 ? ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed : ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted;
				PriorCurChanges[pccCurrIndex].TxtDiffs = new();
				if (docchange.RemovalLength > 0) {
					// With text also removed, the reusable entries after the line are filled from
					// the first on; when there are too few, the remaining lines become Inserted
					// entries after the last filled one.
					if (numlineinserted < numcurlines) {
						for (int i = 0; i < numlineinserted; i++) {
							UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, i + pccCurrIndex + 1, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed, pccCurLineNum);
						}
						for (int i = 0; i < numcurlines - numlineinserted; i++) {
							UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, pccCurrIndex + 1 + numlineinserted, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted, PriorCurChanges[pccCurrIndex + numlineinserted].ModifiedLineNumber + 1);
						}
						return;
					} else {
						for (int i = 0; i < numcurlines; i++) {
							UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, i + pccCurrIndex + 1, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed, pccCurLineNum);
						}
						return;
					}
				} else {
					// Without removal and with at least as many new lines as reusable entries, all
					// of those entries are filled and the surplus become Inserted entries after
					// them.
					if (numcurlines >= numlineinserted) {
						for (int i = 0; i < numlineinserted; i++) {
							UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, i + pccCurrIndex + 1, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed, pccCurLineNum);
						}
						for (int i = 0; i < numcurlines - numlineinserted; i++) {
							UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, pccCurrIndex + 1 + numlineinserted, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted, pccCurLineNum);
						}
						return;
					} else {
						// Fewer new lines than reusable entries: the last numcurlines of them are
						// filled, walking back from pccCurrIndex + numlineinserted. Example:
						// pccCurrIndex 2, numlineinserted 3 and numcurlines 2 fill entries 5 and 4
						// and leave entry 3 with no modified line.
						for (int i = 0; i < numcurlines; i++) {
							PriorCurChanges[pccCurrIndex + numlineinserted - i].AplAEDocLineChange = PriorCurChanges[pccCurrIndex + numlineinserted - i].OriginalLineNumber > -1 ? ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed : ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted;
							PriorCurChanges[pccCurrIndex + numlineinserted - i].ModifiedLineNumber = pccCurLineNum;
							PriorCurChanges[pccCurrIndex + numlineinserted - i].TxtDiffs = new();
						}
						PriorCurChanges[pccCurrIndex].AplAEDocLineChange = PriorCurChanges[pccCurrIndex].OriginalLineNumber > -1 ? ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed : ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted;
						PriorCurChanges[pccCurrIndex].TxtDiffs = new();
						// The entries above were set to 0 directly rather than through the helper,
						// so this one pass gives them their positions.
						UpdateModifiedLineNumbers(PriorCurChanges);
					}
				}
			}
		}
		/// <summary>
		/// Inserts entries for new lines without reusing entries that have no modified line.
		/// numlines is the line-break count of the inserted text, measured in the document after
		/// insertion. New entries start at number 0 and the single renumbering at the end places
		/// them.
		/// </summary>
		public static void UpdatePriorCurChangesInserts(ICSharpCode.AvalonEdit.Editing.TextArea textarea, ICSharpCode.AvalonEdit.Document.DocumentChangeEventArgs docchange, List<ICSharpCode.AvalonEdit.AplCodeCompare> PriorCurChanges, int numlineremoved, int inslinenumber, int doclinediff, bool changebeginline, bool changeendline, bool changebegindoc, bool changeenddoc) {
			if (textarea == null || textarea.Document.Lines.Count == 0) { return; }

			if (docchange == null || PriorCurChanges == null || PriorCurChanges.Count == 0 || docchange.InsertionLength == 0) { return; }

			ICSharpCode.AvalonEdit.Document.DocumentLine InsOffsetDL = textarea.Document.GetLineByOffset(docchange.Offset);
			ICSharpCode.AvalonEdit.Document.DocumentLine NewModEndOffsetDL = textarea.Document.GetLineByOffset(docchange.Offset + docchange.InsertionLength);
			int numlines = NewModEndOffsetDL.LineNumber - InsOffsetDL.LineNumber;
			int pccIndex = Math.Max(0, PriorCurChanges.FindIndex(m => m.ModifiedLineNumber == InsOffsetDL.LineNumber - 1));
			// A one-entry list whose document text now equals exactly the inserted text means the
			// document held nothing else, so the new lines are appended after that entry.
			if (PriorCurChanges.Count == 1 && textarea.Document.Text.Equals(docchange.InsertedText.Text, StringComparison.InvariantCulture)) {
				if (PriorCurChanges[pccIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.None || PriorCurChanges[pccIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed) {
					PriorCurChanges[pccIndex].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed;
					PriorCurChanges[pccIndex].TxtDiffs = new();
				}

				for (int i = 0; i < numlines; i++) {
					PriorCurChanges.Add(new ICSharpCode.AvalonEdit.AplCodeCompare {
						AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted,
						TxtDiffs = new(),
						OriginalLineNumber = -1,
						ModifiedLineNumber = 0,
						OriginalLineTextLength = 1
					});
				}
			} else {
				if (changebeginline) {
					if (PriorCurChanges[pccIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.None || PriorCurChanges[pccIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed) {
						PriorCurChanges[pccIndex].AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed;
						PriorCurChanges[pccIndex].TxtDiffs = new();
					}

					// At a line start the new entries go in ahead of the insertion line's entry,
					// each at pccIndex, so that entry moves down by numlines.
					for (int i = 0; i < numlines; i++) {
						PriorCurChanges.Insert(pccIndex, new ICSharpCode.AvalonEdit.AplCodeCompare {
							AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted,
							TxtDiffs = new(),
							OriginalLineNumber = -1,
							ModifiedLineNumber = 0,
							OriginalLineTextLength = 1
						});
					}
				} else {
					// Inside a line, the line goes through the Changed case, so an Inserted entry
					// stays Inserted, and the new entries follow it or are appended when it is
					// last.
					UpdatePriorCurChangesAplAEDocLineChangeType(PriorCurChanges, pccIndex, ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed, 0);
					for (int i = 0; i < numlines; i++) {
						if (PriorCurChanges.Count > pccIndex + 1) {
							PriorCurChanges.Insert(pccIndex + 1, new ICSharpCode.AvalonEdit.AplCodeCompare {
								AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted,
								TxtDiffs = new(),
								OriginalLineNumber = -1,
								ModifiedLineNumber = 0,
								OriginalLineTextLength = 1
							});
						} else {
							PriorCurChanges.Add(new ICSharpCode.AvalonEdit.AplCodeCompare {
								AplAEDocLineChange = ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted,
								TxtDiffs = new(),
								OriginalLineNumber = -1,
								ModifiedLineNumber = 0,
								OriginalLineTextLength = 1
							});
						}
					}
				}
			}
			UpdateModifiedLineNumbers(PriorCurChanges);
		}

		/// <summary>
		/// Handles the inserted part of a document change after it is applied. A change that also
		/// removed text, and a multi-line insertion made while UndoStack.AcceptChanges is false, as
		/// during an undo or redo, go to UpdatePriorCurChangesInsertsUseDelLines so that entries
		/// with no modified line can be reused. Other multi-line insertions go to
		/// UpdatePriorCurChangesInserts, and an insertion within one line is handled here.
		/// </summary>
		public static void DocumentChanged_UpdatePriorCurChangesInserts(ICSharpCode.AvalonEdit.Editing.TextArea textarea, ICSharpCode.AvalonEdit.Document.DocumentChangeEventArgs docchange, List<ICSharpCode.AvalonEdit.AplCodeCompare> PriorCurChanges, int numlineremoved, int inslinenumber, int doclinediff, bool changebeginline, bool changeendline, bool changebegindoc, bool changeenddoc) {
			if (textarea == null || textarea.Document.Lines.Count == 0) { return; }

			if (docchange == null || PriorCurChanges == null || PriorCurChanges.Count == 0 || docchange.InsertionLength == 0) { return; }

			ICSharpCode.AvalonEdit.Document.DocumentLine InsOffsetDL = textarea.Document.GetLineByOffset(docchange.Offset);
			ICSharpCode.AvalonEdit.Document.DocumentLine NewModEndOffsetDL = textarea.Document.GetLineByOffset(docchange.Offset + docchange.InsertionLength);
			if (docchange.RemovalLength > 0) {
				UpdatePriorCurChangesInsertsUseDelLines(textarea, docchange, PriorCurChanges, numlineremoved, inslinenumber, doclinediff, changebeginline, changeendline, changebegindoc, changeenddoc);
			} else {
				int numlines = NewModEndOffsetDL.LineNumber - InsOffsetDL.LineNumber;
				if (docchange.InsertionLength > 0) {
					bool EndOfLinebegin = ICSharpCode.AvalonEdit.Document.TextUtilities.IsNewLine(docchange.InsertedText.Text.Substring(docchange.InsertionLength - 1, 1));
					if (docchange.InsertionLength > 1) {
						EndOfLinebegin = EndOfLinebegin || ICSharpCode.AvalonEdit.Document.TextUtilities.IsNewLine(docchange.InsertedText.Text.Substring(docchange.InsertionLength - 2, 2));
					}
					bool BeginofLinebeg = ICSharpCode.AvalonEdit.Document.TextUtilities.IsNewLine(docchange.InsertedText.Text.Substring(0, 1));
					if (docchange.InsertionLength > 1) {
						BeginofLinebeg = BeginofLinebeg || ICSharpCode.AvalonEdit.Document.TextUtilities.IsNewLine(docchange.InsertedText.Text.Substring(0, 2));
					}
					int pccIndex = Math.Max(0, PriorCurChanges.FindIndex(m => m.ModifiedLineNumber == inslinenumber));
					int curlinenumber = InsOffsetDL.LineNumber - 1;
					int pccCurrIndex = Math.Max(0, PriorCurChanges.FindIndex(m => m.ModifiedLineNumber == curlinenumber));
					// No line break inserted: the insertion line becomes Changed, or Inserted
					// without an original line. If the entry found is Deleted, it is revived with
					// the insertion's 0-based line number, which the renumbering then settles.
					if (numlines == 0) {
						if (PriorCurChanges[pccCurrIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.None || PriorCurChanges[pccCurrIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed) {
							PriorCurChanges[pccCurrIndex].AplAEDocLineChange = PriorCurChanges[pccCurrIndex].OriginalLineNumber > -1 ? ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed : ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted;
							PriorCurChanges[pccCurrIndex].TxtDiffs = new();
						} else if (PriorCurChanges[pccCurrIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Deleted) {
							PriorCurChanges[pccCurrIndex].AplAEDocLineChange = PriorCurChanges[pccCurrIndex].OriginalLineNumber > -1 ? ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed : ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Inserted;
							PriorCurChanges[pccCurrIndex].TxtDiffs = new();
							PriorCurChanges[pccCurrIndex].ModifiedLineNumber = NewModEndOffsetDL.LineNumber - 1;
							UpdateModifiedLineNumbers(PriorCurChanges);
						}
					} else {
						if (!textarea.Document.UndoStack.AcceptChanges) {
							UpdatePriorCurChangesInsertsUseDelLines(textarea, docchange, PriorCurChanges, numlineremoved, inslinenumber, doclinediff, changebeginline, changeendline, changebegindoc, changeenddoc);
						} else {
							UpdatePriorCurChangesInserts(textarea, docchange, PriorCurChanges, numlineremoved, inslinenumber, doclinediff, changebeginline, changeendline, changebegindoc, changeenddoc);
						}
					}
				}
			}
			// Entries created as Inserted and later Deleted end up with -1 on both sides and align
			// nothing, so they are dropped.
			PriorCurChanges.RemoveAll(rc => rc.OriginalLineNumber == -1 && rc.ModifiedLineNumber == -1);
		}

		/// <summary>
		/// Measures the run of entries with no line on the chosen side (isOriginal picks
		/// OriginalLineNumber, otherwise ModifiedLineNumber) right after the entry for 1-based
		/// docLineNum. After sums their MaxTextLines, each clamped at 0, and stops at the next
		/// entry that has a line on that side. Example: modified numbers 0, -1 (MaxTextLines 1), -1
		/// (MaxTextLines 2), 1 with docLineNum 1 give After 3. With a null or empty list, or no
		/// matching entry, only DocLineNumber is set.
		/// </summary>
		public static Controls.ImaginaryLine.NumberImaginaryLines GetNumImaginaryLines(List<ICSharpCode.AvalonEdit.AplCodeCompare> aplcodecompares, bool isOriginal, int docLineNum) {
			Controls.ImaginaryLine.NumberImaginaryLines curlines = new() { DocLineNumber = docLineNum };
			if (aplcodecompares != null && aplcodecompares.Count() > 0) {
				if (isOriginal) {
					int pccIndex = aplcodecompares.FindIndex(a => a.OriginalLineNumber == docLineNum - 1);
					if (docLineNum == 1 && pccIndex > 0) {
						curlines.Prior = 0;
						for (int i = 0; i < pccIndex; i++) {
							aplcodecompares[i].UpdateMaxTextLines();
							curlines.Prior += aplcodecompares[i].MaxTextLines;
						}
					}
					if (pccIndex != -1) {
						// AfterMaxTextLine is filled only for a Changed line; otherwise it keeps
						// its default.
						if (aplcodecompares[pccIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed) {
							aplcodecompares[pccIndex].UpdateMaxTextLines();
							curlines.AfterMaxTextLine = aplcodecompares[pccIndex].MaxTextLines;
						}
						for (int i = pccIndex + 1; i < aplcodecompares.Count(); i++) {
							if (aplcodecompares[i].OriginalLineNumber != -1) { break; }
							aplcodecompares[i].UpdateMaxTextLines();
							curlines.After += Math.Max(0, aplcodecompares[i].MaxTextLines);
						}
					}
				} else {
					// Same measurement on the modified side, matching the 0-based
					// ModifiedLineNumber.
					int pccIndex = aplcodecompares.FindIndex(a => a.ModifiedLineNumber == docLineNum - 1);
					if (docLineNum == 1 && pccIndex > 0) {
						curlines.Prior = 0;
						for (int i = 0; i < pccIndex; i++) {
							aplcodecompares[i].UpdateMaxTextLines();
							curlines.Prior += aplcodecompares[i].MaxTextLines;
						}
					}
					if (pccIndex != -1) {
						if (aplcodecompares[pccIndex].AplAEDocLineChange == ICSharpCode.AvalonEdit.AplCodeCompare.AplAEDocLineChangeType.Changed) {
							aplcodecompares[pccIndex].UpdateMaxTextLines();
							curlines.AfterMaxTextLine = aplcodecompares[pccIndex].MaxTextLines;
						}
						for (int i = pccIndex + 1; i < aplcodecompares.Count(); i++) {
							if (aplcodecompares[i].ModifiedLineNumber != -1) { break; }
							aplcodecompares[i].UpdateMaxTextLines();
							curlines.After += Math.Max(0, aplcodecompares[i].MaxTextLines);
						}
					}
				}
			}
			return curlines;
		}
	}
}

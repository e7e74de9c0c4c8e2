using System.Linq;

namespace AlbeTix.APL64WpfSession {
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Input;
	using System.Windows.Controls;
	using System.Collections.ObjectModel;
	using ICSharpCode.AvalonEdit;
	using ICSharpCode.AvalonEdit.Document;
	using ICSharpCode.AvalonEdit.Editing;
	using ICSharpCode.AvalonEdit.Rendering;
	using ICSharpCode.AvalonEdit.Highlighting;
	using BrideTo.Core;
	using AlbeTix.SessionConfigOpts;
	using AlbeTix.EnumLib;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;


	/// <summary>
	/// Margin for AplDebugImageMargin
	/// </summary>
	/// <remarks>
	/// https://stackoverflow.com/questions/42466156/wpf-canvas-rendering-inconsistant
	/// https://stackoverflow.com/questions/28217825/wpf-canvas-rendering
	/// </remarks>
	public class AplDebugImageMargin : ICSharpCode.AvalonEdit.Editing.AbstractMargin, INotifyPropertyChanged {

		/// <summary>
		/// The width returned by MeasureOverride is written as 19 directly, so changing these
		/// constants does not resize the margin.
		/// </summary>
		private const int marginx = 19;
		private const int marginy = 15;
		private double renderHeight;
		TextArea textArea;
		protected Typeface typeface;
		protected double emSize;
		private AnchorSegment selectionStart;
		private bool selecting;
		private AplSessionOptions _aplSessionOptions = new AplSessionOptions();
		//
		public AplSessionOptions aplSessionOptions { get => _aplSessionOptions; set { _aplSessionOptions = value; OnPropertyChanged(); } }
		//
		public ObservableCollection<AplStmt> AplStmtColl { get; set; }
		public List<AplStmtESH> APLStmtESH { get; set; }
		public Enums.AplStmtsEditStateOpts AplDebugImageMarginEditState { get; set; }
		//
		public AplDebugImageMargin () {
		}
		//
		/// <summary>
		/// Causes the Hittest to return all objects visual object, so the mouse over event works on e.g. UIElement.
		/// </summary>
		/// <param name="hitTestParameters">the hit test parameters</param>
		/// <returns>the point hit test result</returns>
		protected override HitTestResult HitTestCore (PointHitTestParameters hitTestParameters) {
			// This causes the Hittest to return all objects visual object, so the mouse over event works on e.g.UIElement.
			return new PointHitTestResult(this, hitTestParameters.HitPoint);
		}
		//
		/// <summary>
		/// Measures the size that the debuggerSidebar requires
		/// </summary>
		/// <param name="availableSize">The available size.</param>
		/// <returns>The size the renderer requires.</returns>
		protected override Size MeasureOverride (Size availableSize) {
			// get values from editor
			this.emSize = (double)GetValue(TextBlock.FontSizeProperty);
			// The font is read from inherited TextBlock properties, so the marker height follows
			// the editor font.
			this.typeface = new Typeface((System.Windows.Media.FontFamily)GetValue(TextBlock.FontFamilyProperty), (FontStyle)GetValue(TextBlock.FontStyleProperty), (System.Windows.FontWeight)GetValue(TextBlock.FontWeightProperty), (FontStretch)GetValue(TextBlock.FontStretchProperty));
			// the height is the height of a two-digit text
			this.renderHeight = Math.Ceiling((new FormattedText(new string('9', 2),
			System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, this.typeface, this.emSize, (Brush)GetValue(Control.ForegroundProperty), VisualTreeHelper.GetDpi(this).PixelsPerDip)).Height);
			// The height is 0, so the margin asks for no vertical space of its own and its height
			// is set by the layout around it.
			return new Size(19d, 0); // for whatever reason, the Height needs to be 0, that it displays fine...
		}
		/// <summary>On Editor TextView Changed</summary>
		protected override void OnTextViewChanged (TextView oldTextView, TextView newTextView) {
			// Detach from the old view before attaching to the new one, so a replaced view no
			// longer triggers repaints of this margin.
			if (oldTextView != null) {
				oldTextView.VisualLinesChanged -= TextViewVisualLinesChanged;
			}
			base.OnTextViewChanged(oldTextView, newTextView);
			if (newTextView != null) {
				newTextView.VisualLinesChanged += TextViewVisualLinesChanged;
				this.textArea = newTextView.GetService(typeof(TextArea)) as TextArea;
			} else {
				this.textArea = null;
			}
			InvalidateVisual();
		}
		/// <summary>On Text View Visual Lines Changed</summary>
		void TextViewVisualLinesChanged (object sender, EventArgs e) {
			InvalidateVisual();
		}
		/// <summary>The the segment for the text line</summary>
		SimpleSegment GetTextLineSegment (MouseEventArgs e) {
			Point positionInTextView = e.GetPosition(this.TextView);
			positionInTextView.X = 0;
			// Y is clamped to the visible view before the scroll offset is added, so a drag above
			// or below the editor maps to the first or last visible line.
			positionInTextView.Y = Math.Max(Math.Min(positionInTextView.Y, this.TextView.ActualHeight), 0);
			positionInTextView.Y += this.TextView.VerticalOffset;
			VisualLine visualLine = this.TextView.GetVisualLineFromVisualTop(positionInTextView.Y);
			if (visualLine == null) {
				return SimpleSegment.Invalid;
			}
			System.Windows.Media.TextFormatting.TextLine textLine = visualLine.GetTextLineByVisualYPosition(positionInTextView.Y);
			int relVisualStartColumn = visualLine.GetTextLineVisualStartColumn(textLine);
			int relVisualEndColumn = relVisualStartColumn + textLine.Length;
			int firstOffset = visualLine.FirstDocumentLine.Offset;
			int relStart = visualLine.GetRelativeOffset(relVisualStartColumn) + firstOffset;
			int relEnd = visualLine.GetRelativeOffset(relVisualEndColumn) + firstOffset;
			// At the end of the last document line the line delimiter is included, so a full-line
			// selection also takes in the newline.
			if (relEnd == visualLine.LastDocumentLine.Offset + visualLine.LastDocumentLine.Length) {
				relEnd += visualLine.LastDocumentLine.DelimiterLength;
			}
			return new SimpleSegment(relStart, relEnd - relStart);
		}
		/// <summary>Extend the selection to respect full lines.</summary>
		void ExtendSelection (SimpleSegment currentSeg) {
			// Dragging above the anchor selects from the current line up to the anchor's end;
			// otherwise from the anchor's start down to the current line's end. The caret goes to
			// the moving edge. selectionStart must not be null here.
			if (currentSeg.Offset < this.selectionStart.Offset) {
				this.textArea.Caret.Offset = currentSeg.Offset;
				this.textArea.Selection = Selection.Create(this.textArea, currentSeg.Offset, this.selectionStart.Offset + this.selectionStart.Length);
			} else {
				this.textArea.Caret.Offset = currentSeg.Offset + currentSeg.Length;
				this.textArea.Selection = Selection.Create(this.textArea, this.selectionStart.Offset, currentSeg.Offset + currentSeg.Length);
			}
		}

		/// <summary>
		/// On Mouse left up we release the mouse capture as soon as we already selected something
		/// (Not presently used by AplDebugImageMargin.)
		/// </summary>
		protected override void OnMouseLeftButtonUp (System.Windows.Input.MouseButtonEventArgs e) {
			if (selecting) {
				selecting = false;
				selectionStart = null;
				ReleaseMouseCapture();
				e.Handled = true;
			}
			base.OnMouseLeftButtonUp(e);
		}

		protected override void OnRender (DrawingContext drawingContext) {
			var renderSize = RenderSize;
			TextView textView = this.TextView;
			// Markers are drawn only when the edit state equals its zero value; for any other
			// state the margin stays blank.
			if (AplDebugImageMarginEditState == 0) {
				//
				//	Not setting up To:DocumentText/>, finding highest edit-generation.
				//	Otherwise use the data structures generation values.
				//
				if (aplSessionOptions.ClassicHistoryIsEditable == false) {
					if (AplStmtColl.Count > 0) {

						//
						int highestEditGeneration = AplStmtColl[AplStmtColl.Count - 1].LineNumberInExpandedText + AplStmtColl[AplStmtColl.Count - 1].NumberOfRowsInAplStmt;
						foreach (VisualLine v in textView.VisualLines) {
							// { Begin code for debugger bar
							int lineNumber = Math.Max(0, v.FirstDocumentLine.LineNumber);
							if (highestEditGeneration > lineNumber) {
								// APL lines are really only presenting up to highestEditGeneration number of lines, and the highestEditGeneration -1 is the last line, so the lineNumber cuts off at highestEditGeneneration.
								lineNumber = Math.Min(highestEditGeneration - 1, lineNumber);
							}
							// Lines at or past highestEditGeneration get no marker at all, not
							// even the grey background.
							if (highestEditGeneration > lineNumber) {
								// APL lines are really only presenting up to highestEditGeneration number of lines, and the highestEditGeneration -1 is the last line, so the lineNumber cuts off at highestEditGeneneration.

								double y = v.GetTextLineVisualYPosition(v.TextLines[0], VisualYPosition.TextTop);

								Rect rect = new Rect(0, y - textView.VerticalOffset, 16, (int)this.renderHeight);
								int margin = 2;
								Rect marginRect = new Rect(0, 0.5 + y - textView.VerticalOffset, 16, (int)this.renderHeight);
								Rect stepRect = new Rect(margin, margin + y - textView.VerticalOffset, 16 - 2 * margin, this.renderHeight - 2 * margin);
								// This takes the first statement whose row range ends after this
								// line. The check above ensures one exists, so j is never -1 here.
								int j = AplStmtColl.IndexOf(AplStmtColl.Where(x => x.LineNumberInExpandedText + x.NumberOfRowsInAplStmt > lineNumber).FirstOrDefault());
								DebugFlags debugFlags = AplStmtColl[j].DebugImageFlags;
								// For a multi-row statement, the middle rows show the
								// SingleLogicalStatement image and the last row shows
								// OtherSegmentLogicalStatement; the first row keeps the
								// statement's own flags.
								if (AplStmtColl[j].NumberOfRowsInAplStmt > 1) {
									if (lineNumber > AplStmtColl[j].LineNumberInExpandedText && lineNumber < AplStmtColl[j].LineNumberInExpandedText + AplStmtColl[j].NumberOfRowsInAplStmt - 1) {
										debugFlags = DebugFlags.SingleLogicalStatement;
									} else if (lineNumber == AplStmtColl[j].LineNumberInExpandedText + AplStmtColl[j].NumberOfRowsInAplStmt - 1 && AplStmtColl[j].NumberOfRowsInAplStmt > 1) {
										debugFlags = DebugFlags.OtherSegmentLogicalStatement;
									}
								}
								drawingContext.DrawRectangle(Brushes.LightGray, null, marginRect);
								DrawingBrush drawingBrush = new();
								drawingBrush.Drawing = ConverterImplementations.GetDebugImageDrawingGroup(debugFlags);
								drawingBrush.Stretch = Stretch.UniformToFill;
								drawingContext.DrawRectangle(drawingBrush, null, stepRect);
							}
						}
					}
				} else {
					if (aplSessionOptions.SessHistFmt == AplSessionOptions.SessHistFmts.Classic && aplSessionOptions.ClassicHistorySyntaxColorWhenEditable == true) {
						foreach (VisualLine v in textView.VisualLines) {
							// { Begin code for debugger bar
							int lineNumber = Math.Max(0, v.FirstDocumentLine.LineNumber);
							// Converts the 1-based document line to the 0-based index into
							// APLStmtESH.
							lineNumber = Math.Max(0, lineNumber - 1);
							double y = v.GetTextLineVisualYPosition(v.TextLines[0], VisualYPosition.TextTop);

							Rect rect = new Rect(0, y - textView.VerticalOffset, 16, (int)this.renderHeight);
							int margin = 2;
							Rect marginRect = new Rect(0, 0.5 + y - textView.VerticalOffset, 16, (int)this.renderHeight);
							Rect stepRect = new Rect(margin, margin + y - textView.VerticalOffset, 16 - 2 * margin, this.renderHeight - 2 * margin);

							DebugFlags debugFlags = 0;
							bool eshHandled = false;
							if (APLStmtESH?.Count > 0) {
								// Count() >= 0 is always true, so any non-empty APLStmtESH reaches
								// the code below.
								if (APLStmtESH.Where(X => X.AplStmtIndicator != -1).Count() >= 0) {
									//
									//  Always will want to show the segment
									//
									//  The DebugImageDrawingGroup serves as the appropriate Resource
									//  for a record in the collection, whetehr it is a start, end or
									//  middle segment to be highlighted.
									//
									//  But, amid these three options, as the actual display values,
									//  also show whether or not this segment was executed (show/ignore)
									//  and whether or not a segment begins on the line number
									//  (show/ignore) and whether or not the segment has an error (show or ignore)
									//
									//  In consequence, we end up with a set of flags and within the data structure.
									//
									//  If there ar nodes with errors, then show the error icon.
									//
									if (AplStmtColl?.Count >= 0) {
										eshHandled = true;
										// Lines beyond the ESH list count as handled and are left
										// with flags 0, so they show the grey background only.
										if (lineNumber >= APLStmtESH.Count) {
											// skip this INTERNALERROR block in part because ESH may not be fully assigned or initialized 
										} else {
											AplStmtESH ESH = APLStmtESH[lineNumber];
											int Stmt_index = ESH.AplStmtIndicator;
											if (Stmt_index > -1) {
												debugFlags = AplStmtColl[Stmt_index].DebugImageFlags;
												if (AplStmtColl[Stmt_index].NumberOfRowsInAplStmt > 1) {
													if (ESH.AplStmtMultiLineIndex > 0 && ESH.AplStmtMultiLineIndex < AplStmtColl[Stmt_index].NumberOfRowsInAplStmt - 1) {
														debugFlags = DebugFlags.SingleLogicalStatement;
													} else if (ESH.AplStmtMultiLineIndex == AplStmtColl[Stmt_index].NumberOfRowsInAplStmt - 1) {
														debugFlags = DebugFlags.OtherSegmentLogicalStatement;
													}
												}
											} else {
												debugFlags = ESH.AplStmtDF;
												// On the last ESH entry, HalfParen is kept only if
												// the next document line has non-blank text.
												if (lineNumber == (APLStmtESH.Count - 1) && v.Document != null) {
													// need to keep open if an edit occurs, as will normally be the case.
													// must only do this for the right line, is line number is one beyond the current file set.
													DocumentLine LineNext = v.Document.GetLineByNumber(lineNumber + 1);
													if (v.Document.GetText(LineNext.Offset, LineNext.Length).Trim().Length > 0) {
														debugFlags |= DebugFlags.HalfParen;
													} else {
														debugFlags &= ~DebugFlags.HalfParen;
														debugFlags |= 0;
													}
												} else {
													debugFlags |= DebugFlags.HalfParen;
												}
												if (ESH.AplStmtLineSynNodes != null) {
													if (ESH.AplStmtLineSynNodes.Nodes.Where(X => X.HasError).Count() > 0) {
														debugFlags |= DebugFlags.Error;
													} else {
														debugFlags &= ~DebugFlags.Error;
													}
												}
											}
										}
									}
								}
							}
							if (!eshHandled) {
								//
								// So, no AplStmtESH for the given line, in whih case, have not parsed 
								// that line at all. Updating the value of Code.Text will generate the
								// ESH line, which can represent nothing, or an error, that is either 
								// represetnable following over-type, or not.
								//
								if (lineNumber == (v.Document.LineCount - 1) && v.Document != null) {
									// lineNumber + 1 equals LineCount, which is the last document
									// line, so the lookup stays in range.
									DocumentLine LineNext = v.Document.GetLineByNumber(lineNumber + 1);
									if (v.Document.GetText(LineNext.Offset, LineNext.Length).Trim().Length > 0) {
										debugFlags = DebugFlags.HalfParen;
									} else {
										debugFlags = 0;
									}
								} else {
									debugFlags = DebugFlags.HalfParen;
								}
								// The error bit is recomputed from the parse nodes, so a line that
								// has been parsed still shows its syntax error even when it has no
								// statement record.
								if (APLStmtESH != null && APLStmtESH.Count() > lineNumber) {
									if (APLStmtESH[lineNumber].AplStmtLineSynNodes != null) {
										if (APLStmtESH[lineNumber].AplStmtLineSynNodes.Nodes.Where(X => X.HasError).Count() > 0) {
											debugFlags |= DebugFlags.Error;
										} else {
											debugFlags &= ~DebugFlags.Error;
										}
									}
								}
							}
							drawingContext.DrawRectangle(Brushes.LightGray, null, marginRect);
							DrawingBrush drawingBrush = new();
							drawingBrush.Drawing = ConverterImplementations.GetDebugImageDrawingGroup(debugFlags);
							drawingBrush.Stretch = Stretch.UniformToFill;
							drawingContext.DrawRectangle(drawingBrush, null, stepRect);
							// } End code for debugger bar
						}
					}
				}
			}
		}
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged ([CallerMemberName] string name = "") {
			PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
		}
	}
}

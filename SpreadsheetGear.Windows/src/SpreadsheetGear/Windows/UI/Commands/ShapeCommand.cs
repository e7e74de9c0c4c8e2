/*
 * Defines the editing commands that act on one range of shapes on a worksheet: delete, group and
 * ungroup, z-order moves, and a family of formatters for text, fill, font, line, placement,
 * protection, size, cropping and form controls. The base class holds the shape range and ties the
 * command to the workbook that owns the range's sheet. Subclasses either override DoWorkAsync,
 * running the shape change inside WorkbookSet.ExecuteUIJobAsync, or override the synchronous
 * Execute. Most formatters use write-only properties that store a value and raise a flag bit.
 * Their Execute then applies only the flagged values and leaves every other property of the shapes
 * as it was.
 */
using PictureFormatImpl = SpreadsheetGear.Shapes.Advanced.ShapeImpl.PictureFormatImpl;
using System;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Commands;
using System.Threading.Tasks;
using static SpreadsheetGear.Shapes.Advanced.ShapeImpl;

namespace SpreadsheetGear.Windows.UI.Commands 
{	
	abstract partial class ShapeCommand : Command
	{
		/// <summary>
		/// The range every nested command reads and changes. It is assigned once in the constructor
		/// and only exposed through the read-only Shapes property.
		/// </summary>
		IShapeRange _shapes;
		/// <summary>
		/// The range must be non-null, because its Sheet.Workbook is dereferenced here to pick the
		/// workbook the command belongs to.
		/// </summary>
		internal ShapeCommand(IShapeRange shapes) : base(shapes.Sheet.Workbook) 
		{ 
			_shapes = shapes;
		}
		/// <summary>
		/// This is looked up through CommandManager.ActiveValidator on every access rather than
		/// stored, so it reflects whichever validator is active at the time of the call.
		/// </summary>
		protected Validator Validator { get { return CommandManager.ActiveValidator.Validator; } }
		protected IShapeRange Shapes { get { return _shapes; } }

		#region Delete
		/// <summary>
		/// Deletes the whole range after the user confirms, and reports no undo support.
		/// </summary>
		internal class Delete : ShapeCommand 
		{
			internal Delete(IShapeRange shapes) : 
				base(shapes) { }
			public override string DisplayText { get { return "Clear"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			/// <summary>
			/// The confirmation is awaited first, and the delete runs only when the answer is Yes.
			/// The return value tells the caller whether anything was done: true after deleting,
			/// false when the prompt was declined.
			/// </summary>
			internal override async Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
			{
				ButtonID response = await ShowConfirmationWithEventAsync(
					uiJob, "The selected shapes will be permanently deleted.", ButtonID.Yes);
				if (response == ButtonID.Yes) 
				{					
					// The delete runs through WorkbookSet.ExecuteUIJobAsync with the same uiJob,
					// so the shape change happens inside that job rather than directly on this
					// thread.
					await WorkbookSet.ExecuteUIJobAsync(uiJob, delegate { Shapes.Delete(); });					
					return true;
				}

				return false;
			}
		}
		#endregion

		#region Duplicate
		internal class Duplicate : ShapeCommand 
		{
			internal Duplicate(IShapeRange shapes) : 
				base(shapes) { }
			public override string DisplayText { get { return "Duplicate"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			protected override bool Execute()
			{
				return true;
			}
		}

        #endregion
		#region Formatter - ShapeCommand.TextFormatter
		/// <summary>
		/// Applies text frame settings from a TextFormat object owned by this command. Callers fill
		/// in FormatCopy before the command runs, and the display text also comes from that object.
		/// </summary>
		internal class TextFormatter : ShapeCommand 
		{
			TextFormat _format;
			internal TextFormatter(IShapeRange shapes) : 
				base(shapes) 
			{
				_format = new TextFormat();
			}

			public override string DisplayText { get { return FormatCopy.DisplayText; } }
			internal TextFormat FormatCopy { get { return _format; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			protected override bool Execute()
			{
				// Each of the four settings is written only if the TextFormat reports it as set.
				// For example, if only the vertical alignment was chosen, only
				// TextFrame.VerticalAlignment changes and the other three keep their current
				// values.
				if (FormatCopy.IsShapeHAlignmentSet()) 
				{
					Shapes.TextFrame.HorizontalAlignment = FormatCopy.ShapeHAlignment;
				}

				if (FormatCopy.IsShapeVAlignmentSet()) 
				{
					Shapes.TextFrame.VerticalAlignment = FormatCopy.ShapeVAlignment;
				}

				if (FormatCopy.IsOrientationSet()) 
				{
					// The orientation is not assigned directly. It is passed through
					// ShapeEnumMapping.GetInternal to convert the TextFormat value into the type
					// that TextFrame.Orientation takes.
					Shapes.TextFrame.Orientation = ShapeEnumMapping.GetInternal(FormatCopy.ShapeOrientation);
				}

				if (FormatCopy.IsShapeAutoSizeSet()) 
				{
					Shapes.TextFrame.AutoSize = FormatCopy.ShapeAutoSize;
				}
				return true;
			}
		}
		#endregion

		#region Formatter - ShapeCommand.AutoShapeFormatter
		/// <summary>
		/// Changes the AutoShapeType of every shape in the range, but only if the AutoShapeType
		/// setter was called.
		/// </summary>
		internal class AutoShapeFormatter : ShapeCommand 
		{
			AutoShapeType _autoShapeType;
			/// <summary>
			/// Starts with no bits set, so a freshly built formatter changes nothing when executed.
			/// </summary>
			PropertyOptions _options = PropertyOptions.NotSet;
			internal AutoShapeFormatter(IShapeRange shapes) : 
				base(shapes) { }
			public override string DisplayText { get { return "Format AutoShape"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			protected override bool Execute()
			{
				if (IsAutoShapeTypeSet()) 
				{
					Shapes.AutoShapeType = _autoShapeType;
				}
				return true;
			}

			#region Property Update Helper - ShapeCommand.AutoShapeFormatter PropertyOptions
			/// <summary>
			/// Flag bits recording which setters have been called. All covers the whole low byte
			/// and is not tested by Execute.
			/// </summary>
			[Flags]
			internal enum PropertyOptions 
			{
				NotSet = 0,
				AutoShapeTypeSet = 0x01,
				All = (0xFF)
			}
			#endregion
			#region Setters & Getters
			internal AutoShapeType AutoShapeType
			{
				set 
				{ 
					_autoShapeType = value;
					// Raising the flag is what makes Execute apply the value. Setting the property
					// twice keeps the last value, and the flag stays set.
					_options |= PropertyOptions.AutoShapeTypeSet;
				}
			}
			private bool IsAutoShapeTypeSet() 
			{
				return (_options & PropertyOptions.AutoShapeTypeSet) != 0;
			}
			#endregion
		}
		#endregion
		#region Formatter - ShapeCommand.ControlFormatter
		/// <summary>
		/// Writes form-control settings into the ControlFormat of each shape in the range. Only the
		/// properties whose setters were called are written.
		/// </summary>
		internal class ControlFormatter : ShapeCommand 
		{
			string _linkedCell = null, _listFillRange = null;
			/// <summary>
			/// A value of -1 here is only a starting value. It is never written to a control unless
			/// the matching flag bit is also set, so a caller can deliberately pass -1 and it will
			/// be applied.
			/// </summary>
			int _dropDownLines = -1;
			double _min = -1, _max = -1, _small = -1, _larg = -1, _val = -1;
			PropertyOptions _options = PropertyOptions.NotSet;
			internal ControlFormatter(IShapeRange shapes) : 
				base(shapes) { }
			public override string DisplayText { get { return "Format Control"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			protected override bool Execute()
			{
				// The settings are applied shape by shape, because ControlFormat is read from each
				// individual shape. If the range is empty, the loop does nothing and Execute still
				// returns true.
				for (int shapeIndex = 0; shapeIndex < Shapes.Count; shapeIndex++) 
				{
					IControlFormat cf = Shapes[shapeIndex].ControlFormat;
					if (IsLinkedCellSet()) 
					{
						cf.LinkedCell = _linkedCell;
					}
					if (IsListFillRangeSet()) 
					{
						cf.ListFillRange = _listFillRange;
					}
					if (IsDropDownLinesSet()) 
					{
						cf.DropDownLines = _dropDownLines;
					}
					if (IsMinSet()) 
					{
						cf.Min = _min;
					}
					if (IsMaxSet()) 
					{
						cf.Max = _max;
					}
					if (IsSmallChangeSet()) 
					{
						cf.SmallChange = _small;
					}
					if (IsLargeChangeSet()) 
					{
						cf.LargeChange = _larg;
					}
					if (IsValueSet()) 
					{
						cf.Value = _val;
					}
				}
				return true;
			}

			#region Property Update Helpers - ShapeCommand.ControlFormatter PropertyOptions
			/// <summary>
			/// Several bit names differ from their properties. Range marks ListFillRange, DropDown
			/// marks DropDownLines, CeilingSet marks Maximum, and DefaultSet marks Value. For
			/// example, setting Minimum and then Maximum gives 0x08 | 0x10 = 0x18, so IsMaxSet is
			/// true and IsValueSet (0x80) is false.
			/// </summary>
			[Flags]
			internal enum PropertyOptions 
			{
				NotSet = 0,
				LinkedCellSet = 0x01,
				Range = 0x02,
				DropDown = 0x04,
				MinSet = 0x08,
				CeilingSet = 0x10,
				SmallSet = 0x20,
				LargeSet = 0x40,
				DefaultSet = 0x80,
				All = (0xFF)
			}
			#endregion
			#region Setters & Getters
			/// <summary>
			/// Each write-only setter stores its value and ORs in its own bit. The matching
			/// Is...Set helper below tests that bit with a non-zero AND.
			/// </summary>
			internal int DropDownLines
			{
				set 
				{ 
					_dropDownLines = value; 
					_options |= PropertyOptions.DropDown;
				}
			}
			internal string LinkedCell
			{
				set 
				{ 
					_linkedCell = value; 
					_options |= PropertyOptions.LinkedCellSet;
				}
			}
			internal string ListFillRange
			{
				set 
				{ 
					_listFillRange = value; 
					_options |= PropertyOptions.Range;
				}
			}
			internal double Minimum
			{
				set 
				{ 
					_min = value; 
					_options |= PropertyOptions.MinSet;
				}
			}
			internal double Maximum
			{
				set 
				{ 
					_max = value; 
					_options |= PropertyOptions.CeilingSet;
				}
			}
			internal double SmallChange
			{
				set 
				{ 
					_small = value; 
					_options |= PropertyOptions.SmallSet;
				}
			}
			internal double LargeChange
			{
				set 
				{ 
					_larg = value; 
					_options |= PropertyOptions.LargeSet;
				}
			}
			internal double Value
			{
				set 
				{ 
					_val = value; 
					_options |= PropertyOptions.DefaultSet;
				}
			}
			/// <summary>
			/// These helpers only read _options. They never clear a bit, so once a property has
			/// been set it stays applied on every later Execute of this instance.
			/// </summary>
			private bool IsDropDownLinesSet() 
			{
				return (_options & PropertyOptions.DropDown) != 0;
			}
			private bool IsLinkedCellSet() 
			{
				return (_options & PropertyOptions.LinkedCellSet) != 0;
			}
			private bool IsListFillRangeSet() 
			{
				return (_options & PropertyOptions.Range) != 0;
			}
			private bool IsMinSet() 
			{
				return (_options & PropertyOptions.MinSet) != 0;
			}
			private bool IsMaxSet() 
			{
				return (_options & PropertyOptions.CeilingSet) != 0;
			}
			private bool IsSmallChangeSet() 
			{
				return (_options & PropertyOptions.SmallSet) != 0;
			}
			private bool IsLargeChangeSet() 
			{
				return (_options & PropertyOptions.LargeSet) != 0;
			}
			private bool IsValueSet() 
			{
				return (_options & PropertyOptions.DefaultSet) != 0;
			}
			#endregion
		}
		#endregion
		#region Formatter - ShapeCommand.FillFormatter
		/// <summary>
		/// Applies fill settings held in a FillFormat object that this command owns. Callers
		/// configure FormatCopy before execution, and its DisplayText becomes the command's text.
		/// </summary>
		internal class FillFormatter : ShapeCommand 
		{
			FillFormat _format;
			internal FillFormatter(IShapeRange shapes) : 
				base(shapes) 
			{ 
				_format = new FillFormat();
			}

			public override string DisplayText { get { return _format.DisplayText; } }
			internal FillFormat FormatCopy { get { return _format; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			protected override bool Execute()
			{
				// How the fill is updated, and which parts of it change, is left to
				// FillFormat.Update. This command only supplies the range's Fill as the target.
				FormatCopy.Update(Shapes.Fill);
				return true;
			}
		}
		#endregion
		#region Formatter - ShapeCommand.FontFormatter
		/// <summary>
		/// Same pattern as the fill formatter, but it targets the font of the text frame's
		/// characters across the range.
		/// </summary>
		internal class FontFormatter : ShapeCommand 
		{
			FontFormat _format;
			internal FontFormatter(IShapeRange shapes) : 
				base(shapes) 
			{ 
				_format = new FontFormat();
			}

			public override string DisplayText { get { return _format.DisplayText; } }
			internal FontFormat FormatCopy { get { return _format; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			protected override bool Execute()
			{
				// The target is reached through TextFrame.Characters.Font, so the format is
				// applied to the characters of the range's text frame rather than to a shape-level
				// property.
				FormatCopy.Update(Shapes.TextFrame.Characters.Font);
				return true;
			}
		}
		#endregion
		#region Formatter - ShapeCommand.LineFormatter

		/// <summary>
		/// Same pattern as the fill formatter, applied through LineFormat.Update to the range's
		/// Line.
		/// </summary>
		internal class LineFormatter : ShapeCommand
		{
			LineFormat _format;
			internal LineFormatter(IShapeRange shapes) :
				base(shapes)
			{
				_format = new LineFormat();
			}

			public override string DisplayText { get { return _format.DisplayText; } }
			internal LineFormat FormatCopy { get { return _format; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			protected override bool Execute()
			{
				FormatCopy.Update(Shapes.Line);
				return true;
			}
		}
		#endregion

		#region Format Format - ShapeCommand.FormatFormatter

		/// <summary>
		/// Sets Placement and PrintObject on the whole range. Each one is written only if its
		/// setter was called.
		/// </summary>
		internal class FormatFormatter : ShapeCommand
		{
			Placement _placement;
			bool _printObject;
			PropertyOptions _options = PropertyOptions.NotSet;
			internal FormatFormatter(IShapeRange shapes) :
				base(shapes) { }
			public override string DisplayText { get { return "Format Shape"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			/// <summary>
			/// Because the two values are gated separately, setting only PrintObject does not
			/// overwrite an existing Placement with the default enum value held in _placement.
			/// </summary>
			protected override bool Execute()
			{
				if (IsPlacementSet())
				{
					Shapes.Placement = _placement;
				}

				if (IsPrintObjectSet())
				{
					Shapes.PrintObject = _printObject;
				}

				return true;
			}
			#region Property Update Helper - ShapeCommand.FormatFormatter PropertyOptions
			[Flags]
			internal enum PropertyOptions
			{
				NotSet = 0,
				PlacementSet = 0x01,
				PrintObjectSet = 0x02,
				All = (0xFF)
			}
			#endregion
			#region Setters & Getters
			internal Placement Placement
			{
				set
				{
					_placement = value;
					_options |= PropertyOptions.PlacementSet;
				}
			}
			internal bool PrintObject
			{
				set
				{
					_printObject = value;
					_options |= PropertyOptions.PrintObjectSet;
				}
			}
			private bool IsPlacementSet()
			{
				return (_options & PropertyOptions.PlacementSet) != 0;
			}
			private bool IsPrintObjectSet()
			{
				return (_options & PropertyOptions.PrintObjectSet) != 0;
			}
			#endregion
		}
		#endregion

		#region Formatter - ShapeCommand.ProtectionFormatter
		/// <summary>
		/// Applies shape locking and text locking. Each one is written only when its setter has
		/// been called.
		/// </summary>
		internal class ProtectionFormatter : ShapeCommand 
		{
			bool _locked, _lockText;
			PropertyOptions _options = PropertyOptions.NotSet;
			internal ProtectionFormatter(IShapeRange shapes) : 
				base(shapes) { }
			public override string DisplayText { get { return "Format Protection"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			protected override bool Execute()
			{
				if (IsLockedSet()) 
				{
					Shapes.Locked = _locked;
				}

				if (IsLockTextSet()) 
				{
					// LockText is written through the range's TextFrame, whereas Locked is written
					// on the range itself.
					Shapes.TextFrame.LockText = _lockText;
				}
				return true;
			}
			#region Property Update Helper - ShapeCommand.ProtectiondFormatter PropertyOptions
			[Flags]
			internal enum PropertyOptions 
			{
				NotSet = 0,
				LockedSet = 0x01,
				LockTextSet = 0x02,
				All = (0xFF)
			}
			#endregion
			#region Setters & Getters
			internal bool Locked
			{
				set { _locked = value; _options |= PropertyOptions.LockedSet; }
			}
			internal bool LockText
			{
				set { _lockText = value; _options |= PropertyOptions.LockTextSet; }
			}
			private bool IsLockedSet() 
			{
				return (_options & PropertyOptions.LockedSet) != 0;
			}
			private bool IsLockTextSet() 
			{
				return (_options & PropertyOptions.LockTextSet) != 0;
			}
			#endregion
		}
		#endregion
		#region Formatter - ShapeCommand.SizeFormatter

		/// <summary>
		/// Applies position, size, flip, aspect-ratio lock, and picture crop and reset settings.
		/// Each field is used only if its setter raised the matching flag bit.
		/// </summary>
		internal class SizeFormatter : ShapeCommand
		{
			double _left, _top, _width, _height;
			bool _horizontalflip, _verticalflip, _lockAspect, _reset;
			double _cropTop, _cropBottom, _cropLeft, _cropRight;
			PropertyOptions _options = PropertyOptions.NotSet;
			internal SizeFormatter(IShapeRange shapes) :
				base(shapes) { }
			public override string DisplayText { get { return "Format Size"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			protected override bool Execute()
			{
				// Flips are assigned to each shape through its index. All the other size and
				// position values below are assigned once on the range as a whole.
				if (IsHorizontalFlipSet())
				{
					for (int i = 0; i < Shapes.Count; i++)
					{
						Shapes[i].HorizontalFlip = _horizontalflip;
					}
				}
				if (IsVerticalFlipSet())
				{
					for (int i = 0; i < Shapes.Count; i++)
					{
						Shapes[i].VerticalFlip = _verticalflip;
					}
				}

				// The aspect-ratio lock is applied before Left, Top, Width and Height. The order
				// of the statements in this method is the order in which the range receives the
				// changes.
				if (IsLockAspectRatioSet())
				{
					Shapes.LockAspectRatio = _lockAspect;
				}

				if (IsLeftSet())
				{
					Shapes.Left = _left;
				}

				if (IsTopSet())
				{
					Shapes.Top = _top;
				}

				if (IsWidthSet())
				{
					Shapes.Width = _width;
				}

				if (IsHeightSet())
				{
					Shapes.Height = _height;
				}

				// Cropping and reset are applied only when the range holds exactly one shape and
				// that shape returns a non-null PictureFormat. With two or more shapes, any crop
				// values that were set are silently not applied.
				if (Shapes.Count == 1)
				{
					IPictureFormat picFormat = Shapes[0].PictureFormat;
					if (picFormat != null)
					{
						if (IsCropTopSet())
						{
							picFormat.CropTop = _cropTop;
						}

						if (IsCropBottomSet())
						{
							picFormat.CropBottom = _cropBottom;
						}

						if (IsCropLeftSet())
						{
							picFormat.CropLeft = _cropLeft;
						}

						if (IsCropRightSet())
						{
							picFormat.CropRight = _cropRight;
						}

						// The four crop values are written first and the reset runs last. The
						// interface value is cast to PictureFormatImpl to call Reset, and _reset
						// itself is not consulted, only whether the setter was called.
						if (IsResetSet())
						{
							((PictureFormatImpl)picFormat).Reset();
						}
					}
				}

				return true;
			}
			#region Property Update Helpers - ShapeCommand.SizeFormatter PropertyOptions
			/// <summary>
			/// The bits are declared out of numeric order but do not overlap. For example,
			/// HeightSet is 0x01 &lt;&lt; 6 = 0x40 and CropLeftSet is 0x01 &lt;&lt; 7 = 0x80, and
			/// PictureResetSet at bit 11 is the highest bit used.
			/// </summary>
			[Flags]
			internal enum PropertyOptions
			{
				NotSet = 0,
				HorzFlip = 0x01 << 0,
				VertFlip = 0x01 << 1,
				AspectRatioSet = 0x01 << 2,
				HeightSet = 0x01 << 6,
				LeftSet = 0x01 << 3,
				TopSet = 0x01 << 4,
				WidthSet = 0x01 << 5,
				CropTopSet = 0x01 << 8,
				CropBottomSet = 0x01 << 10,
				CropLeftSet = 0x01 << 7,
				CropRightSet = 0x01 << 9,
				PictureResetSet = 0x01 << 11,
				All = 0xFFFF,
			}
			#endregion
			#region Setters & Getters
			internal double CropBottom
			{
				set
				{
					_cropBottom = value;
					_options |= PropertyOptions.CropBottomSet;
				}
			}
			internal double CropLeft
			{
				set
				{
					_cropLeft = value;
					_options |= PropertyOptions.CropLeftSet;
				}
			}
			internal double CropRight
			{
				set
				{
					_cropRight = value;
					_options |= PropertyOptions.CropRightSet;
				}
			}
			internal double CropTop
			{
				set
				{
					_cropTop = value;
					_options |= PropertyOptions.CropTopSet;
				}
			}
			internal bool HorizontalFlip
			{
				set
				{
					_horizontalflip = value;
					_options |= PropertyOptions.HorzFlip;
				}
			}
			internal bool VerticalFlip
			{
				set
				{
					_verticalflip = value;
					_options |= PropertyOptions.VertFlip;
				}
			}
			internal bool LockAspectRatio
			{
				set
				{
					_lockAspect = value;
					_options |= PropertyOptions.AspectRatioSet;
				}
			}
			internal double Height
			{
				set
				{
					_height = value;
					_options |= PropertyOptions.HeightSet;
				}
			}
			internal double Left
			{
				set
				{
					_left = value;
					_options |= PropertyOptions.LeftSet;
				}
			}
			internal double Top
			{
				set
				{
					_top = value;
					_options |= PropertyOptions.TopSet;
				}
			}
			internal double Width
			{
				set
				{
					_width = value;
					_options |= PropertyOptions.WidthSet;
				}
			}
			/// <summary>
			/// Assigning this property with either true or false raises PictureResetSet, and that
			/// alone causes Reset to run when Execute is called.
			/// </summary>
			internal bool Reset
			{
				set
				{
					_reset = value;
					_options |= PropertyOptions.PictureResetSet;
				}
			}
			private bool IsCropTopSet()
			{
				return (_options & PropertyOptions.CropTopSet) != 0;
			}
			private bool IsCropBottomSet()
			{
				return (_options & PropertyOptions.CropBottomSet) != 0;
			}
			private bool IsCropLeftSet()
			{
				return (_options & PropertyOptions.CropLeftSet) != 0;
			}
			private bool IsCropRightSet()
			{
				return (_options & PropertyOptions.CropRightSet) != 0;
			}
			private bool IsHorizontalFlipSet()
			{
				return (_options & PropertyOptions.HorzFlip) != 0;
			}
			private bool IsVerticalFlipSet()
			{
				return (_options & PropertyOptions.VertFlip) != 0;
			}
			private bool IsLockAspectRatioSet()
			{
				return (_options & PropertyOptions.AspectRatioSet) != 0;
			}
			private bool IsHeightSet()
			{
				return (_options & PropertyOptions.HeightSet) != 0;
			}
			private bool IsLeftSet()
			{
				return (_options & PropertyOptions.LeftSet) != 0;
			}
			private bool IsTopSet()
			{
				return (_options & PropertyOptions.TopSet) != 0;
			}
			private bool IsWidthSet()
			{
				return (_options & PropertyOptions.WidthSet) != 0;
			}

			private bool IsResetSet()
			{
				return (_options & PropertyOptions.PictureResetSet) != 0;
			}
			#endregion
		}
		#endregion
		#region Group - ShapeCommand.Group
		/// <summary>
		/// Groups the range into a single shape and keeps the result so the caller can read it
		/// afterwards.
		/// </summary>
		internal class Group : ShapeCommand
		{
			IShape _group;
			internal Group(IShapeRange shapes) :
				base(shapes) { }
			public override string DisplayText { get { return "Group"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			internal IShape GroupShape { get { return _group; } }
			internal override async Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
			{
				// The lambda assigns _group inside the UI job, so GroupShape stays null until this
				// awaited call has completed.
				await WorkbookSet.ExecuteUIJobAsync(uiJob, () => _group = Shapes.Group());
				return true;
			}
		}
		#endregion
		#region UnGroup - ShapeCommand.UnGroup

		/// <summary>
		/// Ungroups the range and keeps the range that Shapes.Ungroup returns.
		/// </summary>
		internal class UnGroup : ShapeCommand
		{
			/// <summary>
			/// This field has the same name as the base field, but it holds the result of
			/// ungrouping. The range being ungrouped is still reached through the inherited Shapes
			/// property.
			/// </summary>
			IShapeRange _shapes;
			internal UnGroup(IShapeRange shapes) :
				base(shapes) { }
			public override string DisplayText { get { return "Ungroup"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			internal IShapeRange ShapesRange { get { return _shapes; } }
			internal override async Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
			{
				// ShapesRange stays null until this call completes and assigns the ungrouped
				// range.
				await WorkbookSet.ExecuteUIJobAsync(uiJob, () => _shapes = Shapes.Ungroup());

				return true;
			}
		}

		#endregion
		#region ShapeCommand.BringForward

		/// <summary>
		/// Moves the range one step forward in z-order inside a UI job, with no undo and no
		/// confirmation prompt.
		/// </summary>
		internal class BringForward : ShapeCommand
		{
			internal BringForward(IShapeRange shapes) :
				base(shapes) { }
			public override string DisplayText { get { return "Bring Forward"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			internal override async Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
			{
				await WorkbookSet.ExecuteUIJobAsync(uiJob, () => Shapes.BringForward());

				return true;
			}
		}
		#endregion
		#region ShapeCommand.BringToFront

		/// <summary>
		/// Moves the range to the top of the z-order inside a UI job.
		/// </summary>
		internal class BringToFront : ShapeCommand
		{
			internal BringToFront(IShapeRange shapes) :
				base(shapes) { }
			public override string DisplayText { get { return "Bring to Front"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			internal override async Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
			{
				await WorkbookSet.ExecuteUIJobAsync(uiJob, () => Shapes.BringToFront());

				return true;
			}
		}
		#endregion
		#region ShapeCommand.SendBackward

		/// <summary>
		/// Moves the range one step back in z-order inside a UI job.
		/// </summary>
		internal class SendBackward : ShapeCommand
		{
			internal SendBackward(IShapeRange shapes) :
				base(shapes) { }
			public override string DisplayText { get { return "Send Backward"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			internal override async Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
			{
				await WorkbookSet.ExecuteUIJobAsync(uiJob, () => Shapes.SendBackward());

				return true;
			}
		}
		#endregion
		#region ShapeCommand.SendToBack

		/// <summary>
		/// Moves the range to the bottom of the z-order inside a UI job.
		/// </summary>
		internal class SendToBack : ShapeCommand
		{
			internal SendToBack(IShapeRange shapes) :
				base(shapes) { }
			public override string DisplayText { get { return "Send to Back"; } }
			public override CommandUndoSupport UndoSupport { get { return CommandUndoSupport.None; } }
			internal override async Task<bool> DoWorkAsync(UIJob uiJob, bool redo)
			{
				await WorkbookSet.ExecuteUIJobAsync(uiJob, () => Shapes.SendToBack());
				return true;
			}
		}
		#endregion
	}
}

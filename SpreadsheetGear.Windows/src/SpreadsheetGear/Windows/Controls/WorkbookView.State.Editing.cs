/*
 * Base for editing states that reads everything from one EditingData object: target, range,
 * worksheets, host, options and panes. Pane properties go through data.CurrentPane on every read,
 * so they track pane changes as they happen. Input is mapped with the current pane's transform;
 * TransformFromStart maps with the pane the edit began in instead. After each mouse-down, the pane
 * that was current is kept as previousPane. Snapshot and restore hand off to the same data object.
 */
using System;
using System.Threading.Tasks;
using SpreadsheetGear;

namespace SpreadsheetGear.Windows.Controls
{
	abstract class BaseEditingState : State
    {
		#region Fields

		/// <summary>
		/// Null until the first MouseDownAsync completes; after that it holds the pane that was
		/// current at the end of the latest mouse-down.
		/// </summary>
		private PaneInfo _previousPane;

		#endregion

		#region Constructor

		internal BaseEditingState(WorkbookView wbv, EditingData data)
            : base(wbv)
        {
            this.data = data;
        }

        #endregion

        #region Properties

        #region data (internal)

        /// <summary>
        /// Assigned only in the constructor, so a state instance stays bound to one edit for its
        /// whole life.
        /// </summary>
        internal EditingData data
        {
            get;
            private set;
        }

        #endregion

        #region CanInteract (internal)

        internal override bool CanInteract
        {
            get
            {
                // Interaction is refused whenever the edit data is marked read-only, whatever the
                // pane or target.
                return !this.data.IsReadOnly;
            }
        }

        #endregion

        #region editTarget (internal)

        internal EditTarget editTarget
        {
            get
            {
                return this.data.Target;
            }
        }

        #endregion

        #region paneLayout (internal)

        /// <summary>
        /// Reads currentPane on every access, so the layout, cells, transform, region and renderer
        /// below all move together when data.CurrentPane changes.
        /// </summary>
        internal PaneLayout paneLayout
        {
            get
            {
                return this.currentPane.Layout;
            }
        }

        #endregion

        #region previousPane (internal)

        /// <summary>
        /// Differs from currentPane only if the current pane changed after the last mouse-down
        /// recorded it.
        /// </summary>
        internal PaneInfo previousPane
        {
            get
            {
                return this._previousPane;
            }
        }

        #endregion

        #region startPane (internal)

        /// <summary>
        /// The pane the edit started in, kept apart from currentPane so input can still be mapped
        /// in the starting pane's coordinates.
        /// </summary>
        internal PaneInfo startPane
        {
            get
            {
                return this.data.StartPane;
            }
        }

        #endregion

        #region currentPane (internal)

        internal PaneInfo currentPane
        {
            get
            {
                return this.data.CurrentPane;
            }
        }

        #endregion

        #region paneCells (internal)

        internal PaneCells paneCells
        {
            get
            {
                return this.currentPane.Cells;
            }
        }

        #endregion

        #region editRange (internal)

        internal IRange editRange
        {
            get
            {
                return this.data.Range;
            }
        }

        #endregion

        #region paneTransform (internal)

        internal PaneTransform paneTransform
        {
            get
            {
                return this.currentPane.Transform;
            }
        }

        #endregion

        #region paneRegion (internal)

        internal PaneRegion paneRegion
        {
            get
            {
                return this.currentPane.Region;
            }
        }

        #endregion

        #region editOptions (internal)

        internal EditOptions editOptions
        {
            get
            {
                return this.data.Options;
            }
        }

        #endregion

        #region paneRenderer (internal)

        internal PaneRenderer paneRenderer
        {
            get
            {
                // Goes through the current pane's window, so it follows the pane and is not fixed
                // for the edit.
                return this.currentPane.Window.Renderer;
            }
        }

        #endregion

        #region editSource (internal)

        internal EditSource editSource
        {
            get
            {
                return this.data.Source;
            }
        }

        #endregion

        #region editWorksheet (internal)

        internal IWorksheet editWorksheet
        {
            get
            {
                return this.data.Worksheet;
            }
        }

        #endregion

        #region editHost (internal)

        internal EditHost editHost
        {
            get
            {
                return this.data.Host;
            }
        }

        #endregion

        #region sourceWorksheet (internal)

        internal IWorksheet sourceWorksheet
        {
            get
            {
                // Taken from the edit source, not from data.Worksheet, which editWorksheet
                // returns.
                return this.editSource.Worksheet;
            }
        }

        #endregion
        #endregion

        #region Methods

        #region MouseDownAsync (internal)

        internal override async Task<State> MouseDownAsync(InputContext context, ViewInputArgs args)
        {
			State state = await TaskTracker.Track(context, base.MouseDownAsync(context, args));
			// Recorded after the base handler finishes, so it captures the pane that is current
			// once that handler has run.
			this._previousPane = this.currentPane;
			return state;
        }

        #endregion

        #region TransformInput (internal)

        internal override ViewInputArgs TransformInput(ViewInputArgs args)
        {
			// The same screen point maps differently once currentPane changes, because the
			// transform is looked up on each call.
			return InputTransform.Apply(this.paneTransform, args);
        }

        #endregion

        #region TransformFromStart (internal)

        internal ViewInputArgs TransformFromStart(ViewInputArgs args)
        {
			// Uses the starting pane's transform, so positions stay relative to where the edit
			// began even after the pointer moves to another pane.
			return InputTransform.Apply(this.startPane.Transform, args);
        }

        #endregion

        #region ContainsInput (internal)

        internal override bool ContainsInput(ViewInputArgs args)
        {
			// Containment is decided by the edit data, not by any pane property of this class.
			return this.data.ContainsInput(args);
        }

        #endregion

        #region GetEditSnapshot (internal)

        internal EditSnapshot GetEditSnapshot()
        {
			// Pairs with RestoreEdit; both delegate to the same data object, which holds any saved
			// state.
			return this.data.CreateSnapshot();
        }

        #endregion

        #region RestoreEdit (internal)

        internal void RestoreEdit()
        {
			// Returns nothing, so callers cannot tell from this call whether anything was
			// restored.
			this.data.Restore();
        }

        #endregion
		#endregion
	}
}

/*
 * Routes input handling for a state through a shared WorkbookViewAdapter and that adapter's
 * command handler. Transforms run through the adapter and then the handler. Containment checks go
 * to the handler alone. Hit-testing of drawing objects goes to the adapter.
 */
using SpreadsheetGear;

namespace SpreadsheetGear.Windows.Controls
{
    abstract partial class BaseState : State
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor and read by every member, so all subclasses share one
        /// adapter for transforms, commands and hit-testing.
        /// </summary>
        private readonly WorkbookViewAdapter _workbookViewAdapter;

        #endregion

        #region Constructor

        internal BaseState(WorkbookView wbv, WorkbookViewAdapter workbookViewAdapter)
            : base(wbv)
        {
            this._workbookViewAdapter = workbookViewAdapter;
        }

        #endregion

        #region Properties

        #region workbookViewAdapter (internal)

        internal WorkbookViewAdapter workbookViewAdapter
        {
            get
            {
                return this._workbookViewAdapter;
            }
        }

        #endregion

        #region commandHandler (internal)

        internal WorkbookViewCommandHandler commandHandler
        {
            get
            {
                // Read from the adapter on each access rather than cached, so it follows whatever
                // handler the adapter holds at that moment.
                return this.workbookViewAdapter.CommandHandler;
            }
        }

        #endregion
        #endregion

        #region Methods

        #region TransformInput (internal)

        internal override ViewInputArgs TransformInput(ViewInputArgs args)
        {
            // The adapter's transform runs first and the handler transforms its output, so the
            // handler sees adapter-adjusted coordinates; swapping the order would change what the
            // handler receives.
            return this.commandHandler.TransformInput(this.workbookViewAdapter.TransformInput(args));
        }

        #endregion

        #region ContainsInput (internal)

        internal override bool ContainsInput(ViewInputArgs args)
        {
            // Decided by the command handler on the raw args, without applying TransformInput
            // first.
            return this.commandHandler.ContainsInput(args);
        }

        #endregion

        #region GetObjectAt (internal)

        internal DrawingObject GetObjectAt(InputContext context)
        {
            return this.workbookViewAdapter.GetObjectAt(context);
        }

        #endregion
        #endregion
    }
}

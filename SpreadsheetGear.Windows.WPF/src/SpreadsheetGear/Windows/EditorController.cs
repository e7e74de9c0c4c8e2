/*
 * Adapts the edit manager's controller to the WPF editor. It reaches the EditorPainter and
 * EditControl through the view and keeps the active text surface in step with the edit site's
 * content. StartAsync finishes the base start synchronously, then picks the editor for the session
 * state, loads that state into it and selects all text. UpdateEditorState stores new content,
 * passes it to the surface unless that surface sent it, and schedules a repaint while the
 * controller is active.
 */
using System.Threading.Tasks;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Controls;

namespace SpreadsheetGear.Windows
{
    /// <summary>
    /// The EditorController class is used as a Controller/Listener implementation
    /// that EditManager is connected to.
    /// </summary>
    internal class EditorController : Controller
    {
        internal EditorController(EditManager editManager) : base(editManager)
        {
        }

        internal EditControl EditControl { get { return EditorPainter.EditControl; } }
        internal EditorPainter EditorPainter { get { return WorkbookView.EditorPainter; } }

        internal override IEditorSurface SuggestedEditShape { get { return ActiveSurface; } }

        internal new WorkbookView WorkbookView { get { return (WorkbookView)(object)base.WorkbookView; } }

        internal override MenuMode MenuMode { get { return MenuMode.Modeless; } }

        internal override void ActivateDefaultContextMenu(bool isNull)
        {
        }

        internal override Task<EditorState> GetEditorStateAsync(UIJob job, ViewRect rect)
        {
            // The view rectangle is not used; the state comes from the target.
            return base.Target.GetEditorStateAsync(job, base.IsActive, false);
        }

        internal override void UpdateEditorState(object sender, EditorState state)
        {
            if (base.IsSuppressed(sender))
                return;

            // Content identical to the current state is ignored, so neither a surface update nor a
            // repaint follows.
            if (!((EditSource.Site)base.Target).Content.Matches(state))
            {
                ((EditSource.Site)base.Target).SetContent(state);
                // The sending surface already shows this state, so only a different sender causes
                // a write to the surface.
                if (!IsActiveSurface(sender))
                    ActiveSurface.SetState(state);
                if (base.IsActive)
                    EditorPainter.Invalidate(true, false, true);
            }
        }

        internal override Task StartAsync(UIJob job)
        {
            // The base start has to finish before the session state is read.
            TaskRunner.Wait(job, base.StartAsync(job));
            EditorState state = base.Session.State;
            EditorPainter.EditControl.SetActiveControl(state);
            ActiveSurface.SetState(state);
            ActiveSurface.SelectAll();
            return Task.CompletedTask;
        }

        IEditorSurface ActiveSurface { get { return EditorPainter.ActiveSurface; } }

        bool IsActiveSurface(object sender)
        {
            return sender == (object)ActiveSurface;
        }
    }
}

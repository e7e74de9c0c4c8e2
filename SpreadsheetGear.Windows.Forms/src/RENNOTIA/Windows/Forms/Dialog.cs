/*
 * Base form for dialogs that edit workbook state: it builds its manager from a workbook set,
 * registers itself in that manager's registry, and creates control bindings and numeric validators
 * that share one error provider. Edits flow through two paths, validation (HandleBindingEvent with
 * CancelEventArgs calling ValidateEx) and apply (HandleBindingEvent with a bool calling SetEx),
 * each wrapped in a BeginOperation/EndOperation pair. A dirty flag collects state-change
 * notifications and gates ValidateStateEx, which also runs once from the initialization callback
 * started at Load before InitEx. Subclasses supply behaviour by overriding the empty virtual
 * hooks, and the explicit interface members expose bounds, settings, showing and activation to the
 * manager.
 */
using SpreadsheetGear.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Commands;

namespace RENNOTIA.Windows.Forms
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public partial class Dialog : Form, IDialogComponent, 莽
    {
        /// <summary>
        /// Created lazily by the ErrorProvider getter; Dispose releases it only if that getter ever
        /// ran.
        /// </summary>
        ErrorProvider errorProvider;
        /// <summary>
        /// Passed by reference on every GetScaling call, so that call can fill or reuse it.
        /// </summary>
        舀 dpiScaling;
        爂 uiManager;
        ComponentOptions activateInfo;
        /// <summary>
        /// A subclass may set this during SetEx; if applying throws, focus moves to it. It is
        /// cleared before each apply.
        /// </summary>
        Control exceptionControl;
        /// <summary>
        /// Dirty flag: starts true in the workbook-set constructor so the first validation runs, is
        /// OR-ed with CheckStateChange results, and is cleared just before ValidateStateEx.
        /// </summary>
        bool stateChanged;
        /// <summary>
        /// True only while ValidateEx runs inside the CancelEventArgs handler.
        /// </summary>
        bool validatingEntry;
        /// <summary>
        /// Set when InitializeAsync starts and cleared in its callback's finally; while set, the
        /// apply path returns at once.
        /// </summary>
        bool initializing;

        /// <summary>
        /// Leaves uiManager null and wires no form events; only the workbook-set constructor
        /// attaches Load, Shown, FormClosing and FormClosed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Dialog()
        {
        }

        internal Dialog(IWorkbookSet workbookSet)
        {
            uiManager = 爂.__nd3d5aef8d9089b9a45e08a37(workbookSet);
            // DialogManager reads UIManager, so registration must come after uiManager is
            // assigned.
            DialogManager.__nd4fe012e34da90638e4e5613(this);
            stateChanged = true;
            Load += Form_Load;
            FormClosing += Form_Closing;
            FormClosed += Form_Closed;
            Shown += Form_Shown;
        }

        protected override void Dispose(bool disposing)
        {
            // The provider is released only on an explicit dispose, and only if it was created.
            if ( disposing && errorProvider != null )
                errorProvider.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the ErrorProvider for this dialog.
        /// </summary>
        internal ErrorProvider ErrorProvider
        {
            get
            {
                if ( errorProvider == null )
                {
                    // BeginInit/EndInit bracket setting ContainerControl so the new provider is
                    // attached to this form before it is returned.
                    errorProvider = new ErrorProvider();
                    ((System.ComponentModel.ISupportInitialize)(errorProvider)).BeginInit();
                    errorProvider.ContainerControl = this;
                    ((System.ComponentModel.ISupportInitialize)(errorProvider)).EndInit();
                }
                return errorProvider;
            }
        }

        /// <summary>
        /// Settings defaults: the default size is MinimumSize, DPI scaling is off, and SettingSize
        /// ignores writes and reads back Size.Empty until a subclass overrides it.
        /// </summary>
        internal virtual Size SettingDefaultSize { get { return MinimumSize; } }
        internal virtual bool SettingScaleDPI { get { return false; } }
        internal virtual Size SettingSize { set {} get { return Size.Empty; } }
        internal String Title { get { return Text; } set { Text = value; } }

        internal void HandleBindingEvent(object sender, EditorEventArgs e)
        {
        }

        internal ControlBinding CreateBinding(Control control, bool closeOnApply)
        {
            // The bound control also anchors its own error icon.
            return CreateBinding(control, control, closeOnApply);
        }

        internal ControlBinding CreateBinding(Control control, Control errorControl, bool closeOnApply)
        {
            // Each binding shares this dialog's manager and error provider; closeOnApply is passed
            // through unchanged.
            return new ControlBinding(UIManager, ErrorProvider, control, errorControl,
                new CancelRequestHandler(HandleBindingEvent),
                new GenericEventHandler(OnBindingChanged),
                closeOnApply);
        }

        internal NumericValidator2 CreateNumericValidator(Control control, Control errorControl, 腎 valueKind, double minimum, double maximum)
        {
            // Unlike the overload below, this validator gets a separate error control and no
            // change handler.
            return new NumericValidator2(UIManager, ErrorProvider, control, errorControl,
                new SenderArgsHandler(HandleBindingEvent), valueKind, minimum, maximum);
        }

        internal NumericValidator CreateNumericValidator(Control control, 腎 valueKind, double minimum, double maximum)
        {
            return new NumericValidator(UIManager, ErrorProvider, control, control,
                new SenderArgsHandler(HandleBindingEvent), new GenericEventHandler(OnBindingChanged), valueKind, minimum, maximum);
        }

        internal void SetupDropDown(ListControl control, int maxDropDownItems)
        {
            // Only a ComboBox gets the item limit and drop-down hook; other list controls are left
            // as they are.
            if ( control is ComboBox comboBox )
            {
                comboBox.MaxDropDownItems = maxDropDownItems;
                comboBox.DropDown += ComboBox_DropDown;
            }
        }

        internal void SelectAllOnFocus(TextBox control)
        {
            // Each call adds one more GotFocus handler that selects the box's whole text.
            control.GotFocus += TextBox_GotFocus;
        }

        internal void OnBindingChanged(object sender, EventArgs e)
        {
        }

        internal void HandleBindingEvent(CloseRequest request, bool close)
        {
            // Nothing happens unless dmf() is true; then, if dmg() and dmd() both hold, the form
            // closes when close is set, and otherwise the request goes on to the apply path.
            if (request.dmf())
            {
                if (request.dmg() && request.dmd())
                {
                    if (close)
                        Close();
                }
                else
                {
                    // The cast to object selects the HandleBindingEvent(object, bool) overload, so
                    // Ⳡ() becomes the sender passed to SetEx.
                    HandleBindingEvent((object)request.Ⳡ(), close);
                }
            }
        }

        internal void HandleBindingEvent(object sender, CancelEventArgs e)
        {
            validatingEntry = true;
            BeginOperation();
            try
            {
                // e.Cancel is the inverse of ValidateEx; if ValidateEx throws, the manager
                // receives the exception and e.Cancel keeps its prior value.
                e.Cancel = !ValidateEx(sender);
            }
            catch (Exception ex)
            {
                UIManager.__nd3d5aef8d9089b9a45e08a37(ex);
            }
            finally
            {
                // Reset in finally so the flag and the operation pair are restored even after an
                // exception.
                validatingEntry = false;
                EndOperation();
            }
        }

        internal virtual void Form_Closing(object sender, FormClosingEventArgs e)
        {
        }

        internal virtual void Form_Closed(object sender, FormClosedEventArgs e)
        {
            艙.aac(UIManager, sender, e);
        }

        internal virtual void Form_Load(object sender, EventArgs e)
        {
            艙.aac(UIManager, sender, e);
            // Passes true so initialization also runs ValidateStateEx when the dirty flag is set.
            㑹.__nd3d5aef8d9089b9a45e08a37(InitializeAsync(true));
        }

        internal virtual void Form_Shown(object sender, EventArgs e)
        {
            // Focus moves only when a subclass overrides FocusControl to return a control.
            if (FocusControl != null)
                FocusControl.Focus();
        }

        protected void FixMargin(Control ctrl, Padding padding)
        {
            舀 scaling = GetScaling();
            // Each side of the padding goes through the same scaling object that FixWidth uses.
            ctrl.Margin = new Padding(
                scaling.aaa(padding.Left),
                scaling.aaa(padding.Top),
                scaling.aaa(padding.Right),
                scaling.aaa(padding.Bottom));
        }

        protected void FixWidth(Control ctrl, int dip)
        {
            舀 scaling = GetScaling();
            ctrl.Width = scaling.aaa(dip);
        }

        private 舀 GetScaling()
        {
            // Every DPI adjustment in this form reads scaling through this call and the dpiScaling
            // slot.
            return 舀.aab(this, ref dpiScaling);
        }

        舀 莽.__nd3d5aef8d9089b9a45e08a37()
        {
            return GetScaling();
        }

        protected virtual void InitializeHighDpi()
        {
            艙.aac(this);
            // Applied after the helper call, so MinimumSize ends up as DefaultMinimumSize.
            this.MinimumSize = this.DefaultMinimumSize;
        }

        internal ComponentOptions ActivateInfo { get { return activateInfo; } set { activateInfo = value; } }
        /// <summary>
        /// ActiveCell, RangeSelection, Worksheet and Workbook all read through
        /// CommandManager.ActiveValidator, so each reflects whatever that validator holds at the
        /// moment of the call.
        /// </summary>
        internal IRange ActiveCell { get { return ActiveValidator.佋(); } }
        internal 㞚 ActiveValidator { get { return CommandManager.ActiveValidator; } }
        internal CommandManager CommandManager { get { return UIManager.㙃(); } }
        internal ComponentRegistry DialogManager { get { return UIManager.__n796d19cfee394d00c0e2d24e(); } }
        internal Control ExceptionControl { get { return exceptionControl; } set { exceptionControl = value; } }
        internal virtual Control FocusControl { get { return null; } }
        internal bool Initializing { get { return initializing; } }
        internal IRange RangeSelection { get { return ActiveValidator.__n26105a95c99d4febb64daa02(); } }
        internal 爂 UIManager { get { return uiManager; } }
        internal bool ValidatingEntry { get { return validatingEntry; } }
        internal 㚜 WorkbookViewManager { get { return ((㙃)UIManager).__n3acd49dc108b274cd968b1cf(); } }
        internal IWorksheet Worksheet { get { return ActiveValidator.__nbc0b6466571a030ee443aeda(); } }
        internal IWorkbook Workbook { get { return ActiveValidator.ⲇ(); } }
        internal IWorkbookSet WorkbookSet { get { return ((㙃)UIManager).__nd3d5aef8d9089b9a45e08a37; } }

        internal Task InitializeAsync(bool runValidation)
        {
            // Set before the callback is handed to the manager, so apply handling is blocked from
            // here until the callback's finally runs.
            initializing = true;
            return CompletedTask.__nd4fe012e34da90638e4e5613(false, UIManager.__nd3d5aef8d9089b9a45e08a37(UiJob.__nd3d5aef8d9089b9a45e08a37.Normal, new Func<UiJob, Task>(uiJob =>
            {
                try
                {
                    // ValidateStateEx runs before InitEx, and only when the dirty flag is set.
                    if (runValidation)
                        ValidateStateIfChanged();
                    InitEx();
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Cleared whether or not validation or InitEx threw.
                    initializing = false;
                }
                return CompletedTask.__nd3d5aef8d9089b9a45e08a37;
            })));
        }

        internal virtual void InitEx() {}
        internal virtual void LoadSettings() {}
        internal virtual void SaveSettings() {}

        internal bool Execute(Command command)
        {
            // Returns the command manager's result unchanged.
            return CommandManager.Execute(command);
        }

        /// <summary>
        /// Must pair with EndOperation; both handler paths call EndOperation in a finally block.
        /// </summary>
        internal void BeginOperation()
        {
            ((㙃)UIManager).__nbc987b8a2ef6c371173c3c4c();
        }

        internal void EndOperation()
        {
            ((㙃)UIManager).__nd4fe012e34da90638e4e5613();
        }

        internal void HandleBindingEvent(object sender, bool close)
        {
            // Apply requests arriving during initialization are dropped, not deferred.
            if (Initializing)
                return;
            BeginOperation();
            try
            {
                ExceptionControl = null;
                SetEx(sender);
                // Closing only happens if SetEx returned without throwing.
                if (close)
                    Close();
            }
            catch (Exception ex)
            {
                UIManager.__nd3d5aef8d9089b9a45e08a37(ex);
                // Focus goes to whatever control SetEx recorded before throwing, if any.
                if (ExceptionControl != null)
                    ExceptionControl.Focus();
            }
            finally
            {
                EndOperation();
            }
        }

        internal virtual void SetEx(object sender) {}
        internal virtual bool ValidateEx(object sender) { return true; }
        internal virtual void ValidateStateEx() {}

        internal virtual bool CheckStateChange(㓟 e)
        {
            // Listed kinds mark state dirty; EnsureVisible counts only when its detail equals
            // default(灒); any other kind returns false.
            switch (e.__nddb00664ff8c7c4d4cb34d6e())
            {
                case 㔸.File:
                case 㔸.New:
                case 㔸.Open:
                case 㔸.CloseWindow:
                case 㔸.AppActivated:
                case 㔸.DialogActivated:
                case 㔸.SheetActivated:
                case 㔸.Undo:
                case 㔸.SelectRange:
                    return true;
                case 㔸.EnsureVisible:
                    return e.__nc7445d8d9791d5c6b618d16d() == default(灒);
                default:
                    break;
            }
            return false;
        }

        internal virtual void OnStateChange(㓟 e)
        {
            // Refresh never changes the flag but validates if it is already set. Other kinds OR
            // their result into the flag and validate only when 艙.aac(e) is true; for example,
            // SelectRange with that check false leaves the flag set until the next Refresh or
            // qualifying event.
            if (e.__nddb00664ff8c7c4d4cb34d6e() != 㔸.Refresh)
            {
                stateChanged |= CheckStateChange(e);
                if (艙.aac(e))
                {
                    ValidateStateIfChanged();
                    return;
                }
            }
            else
            {
                ValidateStateIfChanged();
            }
        }

        private void ValidateStateIfChanged()
        {
            if (stateChanged)
            {
                // Clearing before the hook means a change raised during ValidateStateEx sets the
                // flag again instead of being lost.
                stateChanged = false;
                ValidateStateEx();
            }
        }

        void IDialogComponent.__na049ac2bc94715c1e3d90728()
        {
            Close();
        }

        void IDialogComponent.__nf3ea6c421ce6e82f5490499d()
        {
            LoadSettings();
        }

        void IDialogComponent.__n1e136004583ba358ce91993f(int width, int height)
        {
            // With the base SettingSize the size is discarded before SaveSettings runs.
            SettingSize = new Size(width, height);
            SaveSettings();
        }

        void IDialogComponent.__n185b9370ab94fba5da8906fe(out int x, out int y, out int width, out int height,
            out int defaultWidth, out int defaultHeight, out bool scaleDPI)
        {
            // With the base overrides this reports width and height 0, and the defaults come from
            // MinimumSize.
            Point location = Location;
            Size size = SettingSize;
            Size defaultSize = SettingDefaultSize;
            x = location.X;
            y = location.Y;
            width = size.Width;
            height = size.Height;
            defaultWidth = defaultSize.Width;
            defaultHeight = defaultSize.Height;
            scaleDPI = SettingScaleDPI;
        }

        void IDialogComponent.__n1c218a44867c26e3f7bdc61c(object sender, 炞 e)
        {
        }

        void IDialogComponent.__n558542c6cddd8f055b83eb2d()
        {
            // Restores a minimized window so Activate brings it up visibly.
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            Activate();
        }

        void IDialogComponent.__n02a8b70eb48c247004a43894(object owner)
        {
            艙.aac(UIManager, owner, this, ActivateInfo);
        }

        void ComboBox_DropDown(object sender, EventArgs e)
        {
            艙.SetListItemsIfChanged(sender as ComboBox, null);
        }

        void TextBox_GotFocus(object sender, EventArgs e)
        {
            (sender as TextBox).SelectAll();
        }

        void IDialogComponent.__n898be670c7b6f30adb24fb30(UiJob uiJob, object sender, 㓟 e)
        {
            OnStateChange(e);
        }

        ComponentOptions IDialogComponent.__n80d0ef8d5329105c9cdcde91()
        {
            return ActivateInfo;
        }

        void IDialogComponent.__n9f0c27d0ec6f43f89beae433(ComponentOptions value)
        {
            ActivateInfo = value;
        }

        string IDialogComponent.__n46883c2d195aa99271477bbd()
        {
            // Uses the concrete type, so each subclass reports its own name.
            return GetType().Name;
        }

        /// <summary>
        /// Bounds accessors map directly onto the form's properties; Bottom and Right have no
        /// setter here.
        /// </summary>
        int IDialogComponent.__nd0b324b150ca768164f4bb22() { return Bottom; }
        int IDialogComponent.__n51237a2301164099147c862f() { return Height; }
        void IDialogComponent.__ndccf000fd0d202cf5c15d3ea(int value) { Height = value; }
        int IDialogComponent.__na6a1ac219eb6c4786575d94c() { return Left; }
        void IDialogComponent.__n9b0bc6712ad1aa2acf9243fb(int value) { Left = value; }
        int IDialogComponent.__n32bf07464c6df2912148a44a() { return Right; }
        int IDialogComponent.__n8296c8ad2b9182235e8c959b() { return Top; }
        void IDialogComponent.__nda4624456f833e5553c0402b(int value) { Top = value; }
        int IDialogComponent.__n7e54ea50a38fd18c5ac81b2c() { return Width; }
        void IDialogComponent.__nebf04c9312747753f5a98056(int value) { Width = value; }

        void IDialogComponent.__n02a8b70eb48c247004a43894()
        {
            // Show displays the form modeless, so this returns without waiting for it to close.
            Show();
        }
    }
}

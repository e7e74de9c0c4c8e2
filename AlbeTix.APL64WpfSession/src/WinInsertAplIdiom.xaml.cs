/*
 * Lists APL idioms in a data grid and lets the user pick one to insert into an editor. The caller
 * fills APLIdioms, sets InsertIdiomTextAreaTarget and subscribes to OnInsertIdiom. A left
 * double-click or Return on a selected row stores that row in SelectedAplIdiom and raises the
 * event with the idiom and the target text area, leaving the insertion itself to the subscriber.
 * The window stays open after each pick, so several idioms can be inserted in turn. Window
 * placement is restored on first activation and saved on closing through WinStates.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Runtime.CompilerServices;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Editing;
using AlbeTix.EnumLib;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;

namespace AlbeTix.APL64WpfSession
{
    public partial class WinInsertAplIdiom : Window, INotifyPropertyChanged
    {
        public MaintWinState.WinStates winStates { get; set; } = new MaintWinState.WinStates();

        public String ProductName { get; set; }

        /// <summary>
        /// The TextArea argument is InsertIdiomTextAreaTarget passed through unchanged, so a
        /// subscriber knows which editor to insert into.
        /// </summary>
        public delegate void OnInsertIdiomEventHandler(AplEditorOptions.AplIdiom selectedIdiom, TextArea InsertIdiomTextAreaTarget);
        public event OnInsertIdiomEventHandler OnInsertIdiom;

        /// <summary>
        /// A default instance keeps the property non-null until the caller assigns its own options.
        /// </summary>
        private AplSessionOptions _aplSessionOptions = new AplSessionOptions();
        public AplSessionOptions aplSessionOptions
        {
            get => _aplSessionOptions;
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged(nameof(aplSessionOptions));
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
        }
        private AplEditorOptions _aplEditorOptions = new AplEditorOptions();
        public AplEditorOptions aplEditorOptions
        {
            get => _aplEditorOptions;
            set
            {
                _aplEditorOptions = value;
                OnPropertyChanged(nameof(aplEditorOptions));
            }
        }

        /// <summary>
        /// Holds the last picked idiom; each pick overwrites it and nothing here clears it.
        /// </summary>
        public AplEditorOptions.AplIdiom SelectedAplIdiom;

        /// <summary>
        /// Replacing the whole collection raises PropertyChanged, while items added to the existing
        /// collection are reported by ObservableCollection itself.
        /// </summary>
        private ObservableCollection<AplEditorOptions.AplIdiom> _APLIdioms = new ObservableCollection<AplEditorOptions.AplIdiom>();
        public ObservableCollection<AplEditorOptions.AplIdiom> APLIdioms
        {
            get => _APLIdioms;
            set
            {
                _APLIdioms = value;
                OnPropertyChanged(nameof(APLIdioms));
            }
        }

        /// <summary>
        /// Set by the caller and handed to subscribers as it is; nothing in this class reads or
        /// checks it.
        /// </summary>
        public TextArea InsertIdiomTextAreaTarget;

        public WinInsertAplIdiom()
        {
            InitializeComponent();
        }

        private void winInsertAplIdiom_Activated(object sender, EventArgs e)
        {
            // Unsubscribing first makes this setup run only on the first activation.
            winInsertAplIdiom.Activated -= winInsertAplIdiom_Activated;

            DataContext = this;

            ToolTipBehavior.ResetToolTipBehavior(this);

            Title = ProductName + ": Insert APL Idiom";

            winStates = MaintWinState.WinStates.Init_WinStates(winStates, this, Name, false);

            // Preselecting the first row lets Return work immediately; an empty list gives -1, no
            // selection, and the null checks below then ignore picks.
            dgAPL64Idioms.SelectedIndex = APLIdioms.Count > 0 ? 0 : -1;

            // The grid gets focus so the Return key reaches its PreviewKeyDown handler.
            dgAPL64Idioms.Focus();
        }

        private void winInsertAplIdiom_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            winStates.GetSet_WinState(Name, false, new MaintWinState.WinState(this, Name), true);
        }

        private void dgAPL64Idioms_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button double-click picks a row; other buttons fall through with no
            // effect.
            if (e.ChangedButton == MouseButton.Left)
            {
                if (dgAPL64Idioms.SelectedItem == null)
                    return;

                // The as-cast gives null when the selected item is not an AplIdiom, and the event
                // is then raised with null.
                SelectedAplIdiom = dgAPL64Idioms.SelectedItem as AplEditorOptions.AplIdiom;

                // With no subscriber attached, the pick is only stored in SelectedAplIdiom.
                OnInsertIdiom?.Invoke(SelectedAplIdiom, InsertIdiomTextAreaTarget);
            }
        }

        private void dgAPL64Idioms_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // As a preview event this runs before the grid's own Return handling, so the idiom
            // raised is the row selected when the key was pressed.
            if (e.Key == Key.Return)
            {
                if (dgAPL64Idioms.SelectedItem == null)
                    return;

                SelectedAplIdiom = dgAPL64Idioms.SelectedItem as AplEditorOptions.AplIdiom;

                OnInsertIdiom?.Invoke(SelectedAplIdiom, InsertIdiomTextAreaTarget);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}

/*
 * Backs the editor autosave options dialog. It binds to itself, restores and saves its window
 * state, lets the user pick the autosave folder, and lets the user open, preview or delete the
 * records listed in dgAutosavedRecords. Opening, peeking and deleting are handed to the owning
 * MainWindow, so those actions do nothing when Owner is not a MainWindow. Setup happens on the
 * first activation, and the window state is written back on closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using AlbeTix.Autosave;
using AlbeTix.CseOptions;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace AlbeTix.APL64WpfSession {
	public partial class WinEditorAutosave : Window, INotifyPropertyChanged {
		public WinEditorAutosave()
		{
			InitializeComponent();
		}

		private void winAutosave_Activated(object sender, EventArgs e)
		{
			winAutosave.Activated -= new EventHandler(winAutosave_Activated);

			// Setting DataContext to the window lets XAML bindings resolve against this window's
			// own properties.
			DataContext = this;

			// This must have run before Closing, which uses winStates to store this window's state
			// under Name.
			winStates = WinStates.Init_WinStates(winStates, this, Name, caseSensitive: false);

			Title = $"{ProductName}: Editor Autosave Options";
		}

		private void winAutosave_Closing(object sender, CancelEventArgs e)
		{
			// Captures the window's current state as a new WinState and writes it into winStates
			// under Name, because setWinState is true.
			winStates.GetSet_WinState(Name, false, new WinState(this, Name), setWinState: true);
		}

		public WinStates winStates { get; set; }

		public string ProductName { get; set; }

		private AplSessionOptions _aplSessionOptions;
		/// <summary>
		/// Besides notifying bindings, each new options object is applied to this window's tooltip
		/// behaviour.
		/// </summary>
		public AplSessionOptions aplSessionOptions { get => _aplSessionOptions; set { _aplSessionOptions = value; OnPropertyChanged(); ToolTipBehavior.SetToolTipBehavior(this, value); } }

		private EditorAutosaveOptions _editorAutosaveOptions = new EditorAutosaveOptions();
		public EditorAutosaveOptions editorAutosaveOptions { get => _editorAutosaveOptions; set { _editorAutosaveOptions = value; OnPropertyChanged(); } }

		private ObservableCollection<EditorAutosavedRecord> _editorAutosavedRecords = new ObservableCollection<EditorAutosavedRecord>();
		public ObservableCollection<EditorAutosavedRecord> editorAutosavedRecords { get => _editorAutosavedRecords; set { _editorAutosavedRecords = value; OnPropertyChanged(); } }

		private void buttonAutosaveLocation_Click(object sender, RoutedEventArgs e)
		{
			// The WinForms folder dialog opens on the current autosave location, so cancelling
			// leaves that location unchanged.
			FolderBrowserDialog cdlgAutosaveLocation = new FolderBrowserDialog {
				Description = $"{ProductName}: Editor Autosave Location",
				SelectedPath = editorAutosaveOptions.Location,
				ShowNewFolderButton = true
			};

			if (cdlgAutosaveLocation.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				editorAutosaveOptions.Location = cdlgAutosaveLocation.SelectedPath;
				// The new location is stored even without a MainWindow owner; only the
				// reinitialisation is skipped then.
				if (Owner is MainWindow win) {
					win.InitEditorAutosaveLocation();
				}
			}
		}

		private void bnDeleteAllAutosavedRecords_Click(object sender, RoutedEventArgs e)
		{
			if (Owner is MainWindow win) {
				win.DeleteAllAutosavedRecords();
				// After the owner deletes the records, the selection is cleared and the preview
				// pane is reset to its default text.
				dgAutosavedRecords.SelectedIndex = -1;
				SetDefaultObjectDefnPeek();
			}
		}

		private void dgAutosavedRecords_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			EditSelectedAutosavedRecords();
		}

		private void bnEditSelectedAutosavedRecord_Click(object sender, RoutedEventArgs e)
		{
			EditSelectedAutosavedRecords();
		}

		/// <summary>
		/// Opens every selected record through the owner, in selection order, and returns the last
		/// one. It returns null when nothing is selected or the owner is not a MainWindow.
		/// </summary>
		private EditorAutosavedRecord EditSelectedAutosavedRecords()
		{
			EditorAutosavedRecord lastAutosavedRecord = null;

			if (dgAutosavedRecords.SelectedIndex != -1) {
				if (this.Owner is MainWindow win) {
					// The selection is copied to a list first, so the loop and the final Last()
					// work on a fixed set.
					List<EditorAutosavedRecord> editorAutosavedRecords = dgAutosavedRecords.SelectedItems.Cast<EditorAutosavedRecord>().ToList();
					foreach (EditorAutosavedRecord editorAutosavedRecord in editorAutosavedRecords) {
						win.OpenAutosavedObject(editorAutosavedRecord.RecordGuid);
					}

					lastAutosavedRecord = editorAutosavedRecords.Last();
				}
			}

			return lastAutosavedRecord;
		}

		private void dgAutosavedRecords_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (dgAutosavedRecords.SelectedIndex != -1) {
				// With several rows selected, only the first item of SelectedItems is previewed.
				EditorAutosavedRecord autosavedRecord = (EditorAutosavedRecord)dgAutosavedRecords.SelectedItems[0];
				Guid recordGuid = autosavedRecord.RecordGuid;

				if (this.Owner is MainWindow win) {
					string objectPeek = win.PeekAutosavedObject(recordGuid);
					// A null or empty peek leaves the header and text from the previous selection
					// in place.
					if (!string.IsNullOrEmpty(objectPeek)) {
						expanderHeaderTextBlockPeek.Text = $"Selected Autosaved Editor Record Content:\r\n" +
							$"{autosavedRecord.RecordType} | {autosavedRecord.RecordGuid} | {autosavedRecord.DateAutosavedRcdCreated:yyyy - MM - ddTHH:mm:ss.FFFZ} | {autosavedRecord.ObjectName}";
						textBoxPeek.Text = objectPeek;
					}
				}
			}
			else {
				SetDefaultObjectDefnPeek();
			}
		}

		private void SetDefaultObjectDefnPeek()
		{
			expanderHeaderTextBlockPeek.Text = "Selected Autosaved Object Definition";
			textBoxPeek.Text = "N/A";
		}

		private void bnDeleteSelectedAutosavedRecord_Click(object sender, RoutedEventArgs e)
		{
			if (dgAutosavedRecords.SelectedIndex != -1) {
				if (this.Owner is MainWindow win) {
					// The selected records are copied before any deletion, so the loop runs over a
					// fixed set. Unlike delete-all, this handler does not reset the preview.
					List<EditorAutosavedRecord> editorAutosavedRecords = dgAutosavedRecords.SelectedItems.Cast<EditorAutosavedRecord>().ToList();
					foreach (EditorAutosavedRecord editorAutosavedRecord in editorAutosavedRecords) {
						win.DeleteAutosavedRecord(editorAutosavedRecord.RecordGuid, false);
					}
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// CallerMemberName fills in the calling property's name, so setters call this with no
		/// argument.
		/// </summary>
		protected void OnPropertyChanged([CallerMemberName] string name = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}

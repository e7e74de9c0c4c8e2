/*
 * A dialog that lists worksheets as checkable rows bound to WorksheetSelections. The caller fills
 * that collection and sets titleSuffix, dataGridTitle, SelectMultipleSheets and ProductName before
 * showing it. After the dialog closes, the caller reads the WorksheetSelected flags. OK refuses
 * more than one checked row when single selection is required. Cancel swaps in an empty
 * collection, so the caller then sees no selection at all. Property setters raise PropertyChanged
 * so the bound grid follows replacements of the collection.
 */
using AlbeTix.MaintWinState;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace AlbeTix.APL64WpfSession
{
	public partial class WinEdSsSelectSheetsByName :  Window, INotifyPropertyChanged
	{
		public ObservableCollection<EdSsWorksheetSelection> WorksheetSelections { 
			get { return _WorksheetSelections; }
			set
			{
				_WorksheetSelections = value;
				// Raising the event here lets the grid rebind when Cancel assigns a new
				// collection.
				OnPropertyChanged();
			}
		}
		/// <summary>
		/// The suffix is inserted verbatim before "By Name" and into the OK error message. With an
		/// empty suffix the title reads "Select Worksheets By Name", so a non-empty suffix needs
		/// its own trailing space.
		/// </summary>
		public string                                       titleSuffix          = String.Empty;
		public string                                       dataGridTitle        = String.Empty; 
		/// <summary>
		/// When this is false, OK rejects more than one checked row and the title uses the singular
		/// "Worksheet".
		/// </summary>
		public bool SelectMultipleSheets
		{
			get { return _SelectMultipleSheets; }
			set
			{
				_SelectMultipleSheets = value;
				OnPropertyChanged();
			}
		}

		public WinStates winStates { get; set; } = new WinStates();


		private bool					_SelectMultipleSheets = true;

		private ObservableCollection<EdSsWorksheetSelection> _WorksheetSelections = new ObservableCollection<EdSsWorksheetSelection>();

		public string ProductName { get; set; }

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public WinEdSsSelectSheetsByName()
        {
            InitializeComponent();

        }

        private void winSelectSheetsByName_Activated(object sender, EventArgs e)
        {
            // The handler is unhooked so the title and state setup run only on the first
            // activation.
            this.winSelectSheetsByName.Activated -= this.winSelectSheetsByName_Activated;

            this.DataContext = this;
			this.winStates = WinStates.Init_WinStates(this.winStates, this, this.Name, false);

			// For example, with the flag true and an empty suffix the title becomes
			// "<ProductName>: EDSS: Select Worksheets By Name".
			string plural = this.SelectMultipleSheets ? "s" : "";
            this.Title = $"{this.ProductName}: EDSS: Select Worksheet{plural} {this.titleSuffix}By Name";

			this.lDataGridTitle.Content = this.dataGridTitle;

            return;
        }

        private void winSelectSheetsByName_Closing(object sender, CancelEventArgs e)
        {
            winStates.GetSet_WinState(this.Name, false, new MaintWinState.WinState(this, Name), true);
        }

        private void bnOK_Click(object sender, RoutedEventArgs e)
        {
			// The count covers checked rows only. Zero checked rows still lets the window close.
			int selectedSheetCount = WorksheetSelections.Where(a => a.WorksheetSelected).Count();
			// The window stays open after the message so the user can uncheck rows.
			if ((selectedSheetCount > 1) && !this.SelectMultipleSheets)
			{
				MessageBox.Show($"Only one worksheet may be selected {this.titleSuffix}.", $"{this.ProductName}: EDSS: Select Worksheet", MessageBoxButton.OK, MessageBoxImage.Information);
				return;
			}

            this.Close();
        }

        private void bnCancel_Click(object sender, RoutedEventArgs e)
        {
			// The collection is replaced rather than edited, so the caller sees no checked rows
			// after a cancel.
			WorksheetSelections = new ObservableCollection<EdSsWorksheetSelection>();

			this.Close();
        }

        private void bnSelectAll_Click(object sender, RoutedEventArgs e)
        {
			// Each row's flag is set. Select None below does the same with false.
			foreach (EdSsWorksheetSelection All in WorksheetSelections)
			{
				All.WorksheetSelected = true;
			}
		}

        private void bnSelectNone_Click(object sender, RoutedEventArgs e)
        {
			foreach (EdSsWorksheetSelection All in WorksheetSelections)
			{
				All.WorksheetSelected = false;
			}
		}
    }

}

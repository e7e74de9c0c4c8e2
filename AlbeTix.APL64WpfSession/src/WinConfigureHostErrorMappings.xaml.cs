/*
 * Lets the user edit a collection of host error mappings, each holding an HResult, a host error
 * number, a host type and a message, next to a grid bound to a collection of default mappings.
 * hostErrorMappings and ProductName must be set before the window is first activated, because
 * setup reads them then. The add, delete and clear buttons and the grid edits change the edited
 * collection in place. The HResult and HostErrorNo columns get integer checking: the text a cell
 * held when its edit began is kept in priorValue and put back if the new text does not parse. OK
 * closes only when no two entries share HResult, HostErrorNo and HostType, and then sets
 * UserClickedOK for the caller to read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using AlbeTix.Common.Session;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;

namespace AlbeTix.APL64WpfSession
{
	/// <summary>
	/// Interaction logic for WinConfigureHostErrorMappings.xaml
	/// </summary>
	public partial class WinConfigureHostErrorMappings : Window, INotifyPropertyChanged
	{
		private AplSessionOptions _aplSessionOptions;

		public string ProductName { get; set; }

		public AplSessionOptions aplSessionOptions
		{
			get
			{
				return _aplSessionOptions;
			}
			set 
			{ 
				_aplSessionOptions = value; 
				OnPropertyChanged(nameof(aplSessionOptions));
				// Besides notifying bindings, hands the new options to ToolTipBehavior for this
				// window.
				ToolTipBehavior.SetToolTipBehavior(this, value);
			}
		}

		private HostErrorMappings _hostErrorMappings;

		public HostErrorMappings hostErrorMappings
		{
			get
			{
				return _hostErrorMappings;
			}

			set
			{
				_hostErrorMappings = value;
				OnPropertyChanged(nameof(hostErrorMappings));
			}
		}

		public WinStates winStates { get; set; } = new WinStates();
		
		public bool UserClickedOK;
		
		/// <summary>
		/// Integer value of the HResult or HostErrorNo cell when its edit began;
		/// ValidateIntegerCell writes it back when the new text is not an integer.
		/// </summary>
		private int priorValue;
		
		public WinConfigureHostErrorMappings()
		{
			InitializeComponent();
		}

		private void WinConfigureHostErrorMappings_OnActivated(object? sender, EventArgs e)
		{
			// Unsubscribes at once, so the setup below runs only on the first activation and not
			// each time the window regains focus.
			winConfigureHOstErrorMappings.Activated -= WinConfigureHostErrorMappings_OnActivated;
			DataContext = this;
			ToolTipBehavior.ResetToolTipBehavior(this);
			Title = ProductName + ": Configure  Host Error Mappings" ;
            winStates = WinStates.Init_WinStates(winStates, this, Name);
            dgDefaultHostErrorMappings.ItemsSource = hostErrorMappings.DefaultHostErrorMapColl;
		}

		private void WinConfigureHostErrorMappings_OnClosing(object? sender, CancelEventArgs e)
        {
            // Saves this window's state under its Name on every close, whether by OK or not.
            winStates.GetSet_WinState(Name, false, new WinState(this, Name));
        }	

		private void BnOK_OnClick(object sender, RoutedEventArgs e)
		{
			// check for duplicates
			foreach (IHostErrorMap hem in hostErrorMappings.HostErrorMapColl)
			{
				// The count includes hem itself, so anything above one means another entry has the
				// same HResult, HostErrorNo and HostType; HostMessage is not compared. Example:
				// two rows each with HResult 0, HostErrorNo 0 and HostType APLNG give a count of
				// 2.
				if (hostErrorMappings.HostErrorMapColl.Count(
					    elt => elt.HResult == hem.HResult
					           && elt.HostErrorNo == hem.HostErrorNo
					           && elt.HostType == hem.HostType) > 1)
				{
					MessageBox.Show("Duplicate Host Error Maps exist.",
                        ProductName + ": Configure Host Error Maps",
						MessageBoxButton.OK, MessageBoxImage.Error);

					// Returns without closing so the user can correct the grid; UserClickedOK
					// keeps its earlier value.
					return;
				}
			}
			
			UserClickedOK = true;
            Close();
		}

		private void BnCancel_OnClick(object sender, RoutedEventArgs e)
		{
			// Records that the user declined; the edits already made to the collection in place
			// are not undone here.
			UserClickedOK = false;
		}

		private void DgHostErrorMappings_OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
		{
			// don't need edit checks for the HostType and HostMessage columns
			int col = dgHostErrorMappings.Columns.IndexOf(e.Column);

			// Columns 1 and 2 are the integer columns that DgHostErrorMappings_OnCellEditEnding
			// validates.
			if (col != 1 && col != 2)
				return;

			int selectedRow = dgHostErrorMappings.Items.IndexOf(dgHostErrorMappings.CurrentItem);

			DataGridRow row = (DataGridRow)dgHostErrorMappings.ItemContainerGenerator.ContainerFromIndex(selectedRow);

			TextBlock cellContent = dgHostErrorMappings.SelectedCells[col].Column.GetCellContent(row) as TextBlock;
			priorValue = Convert.ToInt32(cellContent.Text);
		}
		
		private void DgHostErrorMappings_OnCellEditEnding(object? sender, DataGridCellEditEndingEventArgs e)
		{
			switch (dgHostErrorMappings.Columns.IndexOf(e.Column))
			{
				case 0:
					break;

				case 1:		// HResult column
				case 2:     // HostErrorNo column
					ValidateIntegerCell(sender, e);
					break;

				case 3:
					break;

				case 4:
					break;
				
			}
		}

		private void ValidateIntegerCell(object? sender, DataGridCellEditEndingEventArgs e)
		{
			TextBox tb = e.EditingElement as TextBox;

			// evaluate text box value
			string s = tb.Text;

            int value = 0;
			// Example: with priorValue 5, the text 12a fails TryParse, so the edit is cancelled
			// and the box reset to 5; text that parses, such as -3, is kept.
			if (!int.TryParse(s, out value))
			{
				e.Cancel = true;
				tb.Text = priorValue.ToString();
			}
		}

		private void BnAddHostErrorMap_OnClick(object sender, RoutedEventArgs e)
		{
			// Each new entry starts with zeros, an empty message and host type APLNG, so adding
			// two without editing either makes a duplicate pair that BnOK_OnClick rejects.
			hostErrorMappings.HostErrorMapColl.Add(
				new AlbeTix.SessionConfigOpts.HostErrorMap()
				{
					HostErrorNo = 0,
					HostMessage = "",
					HostType = AlbeTix.Common.Session.HostTypes.APLNG,
					HResult = 0
				});
		}

		private void BnDeleteHostErrorMap_OnClick(object sender, RoutedEventArgs e)
		{
			// SelectedIndex is -1 when no row is selected, and then nothing is removed.
			if (dgHostErrorMappings.SelectedIndex == -1)
				return;
			
            hostErrorMappings.HostErrorMapColl.Remove(dgHostErrorMappings.SelectedItem as HostErrorMap);
		}

		private void BnDeleteAllHostErrorMaps_Click(object sender, RoutedEventArgs e)
		{
			hostErrorMappings.HostErrorMapColl.Clear();
		}

		public event PropertyChangedEventHandler? PropertyChanged;
		
		protected void OnPropertyChanged([CallerMemberName] string name = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}

/*
 * Collects the user's choices for importing settings from an APL+Win INI file: which categories to
 * convert, the INI path and the name for an imported color set. The window binds to itself, so the
 * Convert flags, path and set name reach the XAML through PropertyChanged. The caller supplies
 * ProductName, aplSessionOptions and aplColorSets, shows the window, then reads UserClickedOK and
 * the flags after it closes. Window placement is restored on first activation and saved on closing
 * through winStates, keyed by the window's Name.
 */
using System;
using System.Windows;
using AlbeTix.MaintWinState;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using AlbeTix.SessionConfigOpts;

namespace AlbeTix.APL64WpfSession
{
	/// <summary>
	/// Interaction logic for WinAplWinConfigConversion.xaml
	/// </summary>
	public partial class WinAplWinConfigConversion : Window, INotifyPropertyChanged
	{
		private AplSessionOptions _aplSessionOptions;
		private AplSysState _aplSysState;
		private bool _ConvertAPLWinLibraries;
		private bool _ConvertAPLWinColors;
		private bool _ConvertUserTools;
		private bool _ConvertFsync;
		private bool _ConvertNavigateDirs;
		private bool _ConvertShortDateFormat;
		private bool _ConvertStripTrailingBlanks;
		/// <summary>
		/// Starts empty, so OK fails the File.Exists check and shows the error until a file is
		/// browsed to or typed in.
		/// </summary>
		private string _APLWinIniFile = "";
		/// <summary>
		/// Pre-filled so converting colors works without typing a name, as long as no existing set
		/// already uses it.
		/// </summary>
		private string _NewColorSetName = "APL+Win Color Set";

		public string ProductName { get; set; }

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

		public AplSysState aplSysState
		{
			get => _aplSysState;
			set
			{
				_aplSysState = value;
				OnPropertyChanged(nameof(aplSysState));
			}
		}

		/// <summary>
		/// Must be set before OK is pressed with color conversion checked, because the
		/// duplicate-name check enumerates its ColorSetColl.
		/// </summary>
		public AplColorSets aplColorSets { get; set; }

		public WinStates winStates { get; set; } = new WinStates();

		/// <summary>
		/// Stays false on Cancel, on closing by the title bar, and on OK with no category checked,
		/// so callers cannot tell those cases apart.
		/// </summary>
		public bool UserClickedOK { get; set; } = false;

		public string APLWinIniFile
		{
			get => _APLWinIniFile;
			set
			{
				_APLWinIniFile = value;
				OnPropertyChanged(nameof(APLWinIniFile));
			}
		}

		public string NewColorSetName
		{
			get => _NewColorSetName;
			set
			{
				_NewColorSetName = value;
				OnPropertyChanged(nameof(NewColorSetName));
			}
		}

		public bool ConvertAPLWinLibraries
		{
			get => _ConvertAPLWinLibraries;
			set
			{
				_ConvertAPLWinLibraries = value;
				OnPropertyChanged(nameof(ConvertAPLWinLibraries));
			}
		}

		public bool ConvertAplWinColors
		{
			get => _ConvertAPLWinColors;
			set
			{
				_ConvertAPLWinColors = value;
				OnPropertyChanged(nameof(ConvertAplWinColors));
			}
		}

		public bool ConvertUserTools
		{
			get => _ConvertUserTools;
			set
			{
				_ConvertUserTools = value;
				OnPropertyChanged(nameof(ConvertUserTools));
			}
		}

		public bool ConvertFsync
		{
			get => _ConvertFsync;
			set
			{
				_ConvertFsync = value;
				OnPropertyChanged(nameof(ConvertFsync));
			}
		}

		public bool ConvertNavigateDirs
		{
			get => _ConvertNavigateDirs;
			set
			{
				_ConvertNavigateDirs = value;
				OnPropertyChanged(nameof(ConvertNavigateDirs));
			}
		}

		public bool ConvertShortDateFormat
		{
			get => _ConvertShortDateFormat;
			set
			{
				_ConvertShortDateFormat = value;
				OnPropertyChanged(nameof(ConvertShortDateFormat));
			}
		}

		public bool ConvertStripTrailingBlanks
		{
			get => _ConvertStripTrailingBlanks;
			set
			{
				_ConvertStripTrailingBlanks = value;
				OnPropertyChanged(nameof(ConvertStripTrailingBlanks));
			}
		}


		public WinAplWinConfigConversion()
		{
			InitializeComponent();
		}

		private void WinAplWinConfigConversion_OnActivated(object sender, EventArgs e)
		{
			// Unsubscribing first makes this setup run only on the first activation; later
			// reactivations do not reset DataContext or move the window back to its saved
			// placement.
			winAplWinConfigConversion.Activated -= WinAplWinConfigConversion_OnActivated;

			DataContext = this;
			ToolTipBehavior.ResetToolTipBehavior(this);
			Title = ProductName + ": Convert APL+Win Configuration Information";
			// Init_WinStates returns the collection to keep, which replaces the property's initial
			// empty instance.
			winStates = WinStates.Init_WinStates(winStates, this, Name);
		}

		private void WinAplWinConfigConversion_OnClosing(object sender, CancelEventArgs e)
		{
			// Runs on every close path, including Cancel, so the placement is saved whether or not
			// anything is converted.
			winStates.GetSet_WinState(Name, false, new WinState(this, Name));
		}

		private void BnBrowseToAplWinIniFile_OnClick(object sender, RoutedEventArgs e)
		{
			// Open a file
			var dlg = new Microsoft.Win32.OpenFileDialog
			{
				Multiselect = false,
				ReadOnlyChecked = false,
				ShowReadOnly = false,
				CheckPathExists = true,
				DefaultExt = ".ini",
				Title = ProductName + ": Select APL+Win INI File to Convert",
				AddExtension = false,
				Filter = "APL+Win INI-format File(*.ini)|*ini|All Files(*.*) | *.*",

				RestoreDirectory = true
			};

			var res = dlg.ShowDialog();
			// ShowDialog returns a nullable bool; the pattern treats both null and false as a
			// cancelled dialog and leaves the path unchanged.
			if (res is true)
			{
				APLWinIniFile = dlg.FileName;
			}
		}

		private void BnCancel_OnClick(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void BnOK_OnClick(object sender, RoutedEventArgs e)
		{
			// Checked before the other rules, so a missing file is reported even when no category
			// is selected.
			if (!System.IO.File.Exists(APLWinIniFile))
			{
				MessageBox.Show("Cannot access APL+Win INI file: " + APLWinIniFile, ProductName + ": Convert APL+Win Configuration Information",
					MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}
			// The trimmed name is written back to the bound property so the text box shows what is
			// validated; for example "  Dark  " becomes "Dark" and is then compared with existing
			// names.
			NewColorSetName = NewColorSetName.Trim();
			if (ConvertAplWinColors && string.IsNullOrEmpty(NewColorSetName))
			{
				MessageBox.Show("When converting APL+Win Colors, the New Color Set Name must be user-provided", ProductName + ": Convert APL+Win Configuration Information",
					MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}
			// Uses ordinal, case-sensitive equality, so "dark" is accepted when a set named "Dark"
			// exists.
			if (ConvertAplWinColors && 
				aplColorSets.ColorSetColl.Any(elt => elt.ColorSetName == NewColorSetName))
			{
				MessageBox.Show("A color set exists with the name " + NewColorSetName + ".  Select a different New Color Set Name",
					ProductName + ": Convert APL+Win Configuration Information",
					MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}

			// OK closes the window even when every flag is false, but UserClickedOK is then false.
			UserClickedOK = ConvertAPLWinLibraries || ConvertAplWinColors || ConvertUserTools
			                || ConvertFsync || ConvertNavigateDirs || ConvertShortDateFormat || ConvertStripTrailingBlanks;

			Close();
		}

		private void bnSelectAll_Click(object sender, RoutedEventArgs e)
		{
			// The chained assignment sets each property in turn, so every one raises
			// PropertyChanged and each bound checkbox updates.
			ConvertAPLWinLibraries = ConvertAplWinColors = ConvertUserTools
				= ConvertFsync = ConvertNavigateDirs = ConvertShortDateFormat = ConvertStripTrailingBlanks = true;
		}

		private void bnSelectNone_Click(object sender, RoutedEventArgs e)
		{
			ConvertAPLWinLibraries = ConvertAplWinColors = ConvertUserTools
				= ConvertFsync = ConvertNavigateDirs = ConvertShortDateFormat = ConvertStripTrailingBlanks = false;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string name = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

	}
}

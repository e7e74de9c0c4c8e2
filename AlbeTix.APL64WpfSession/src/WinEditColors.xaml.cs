/*
 * Provides a WPF dialog for reviewing and editing sets of session colors. Each set is a list of
 * per-element foreground and background brushes. On first activation it snapshots the incoming
 * APLColorSets as XML and works on a deserialized copy. Index 0 is treated as the read-only
 * default set. The set being edited is a further deep copy that is written back to the working
 * collection whenever the selection moves to another set. Closing publishes the working copy only
 * after Exit Retain; any other close restores the snapshot, asking first if anything was edited.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using System.Windows.Threading;

using AlbeTix.SessionConfigOpts;
using AlbeTix.ObsvCollExtns;
using AlbeTix.MaintWinState;


namespace AlbeTix.APL64WpfSession
    {
    /// <summary>
    /// Interaction logic for WinEditColors.xaml
    /// </summary>
    public partial class WinEditColors : System.Windows.Window, INotifyPropertyChanged
        {
        /// <summary>
        /// Set by every color, clone, delete and rename edit; the closing handler uses it to decide
        /// whether to ask before discarding changes.
        /// </summary>
        public bool AnyColorSetChanged = false ;
        /// <summary>
        /// XML snapshot of APLColorSets taken on first activation; the working copy is built from
        /// it, and it is deserialized again to undo everything on abandon.
        /// </summary>
        private string AplColorSetsPriorXml;
        /// <summary>
        /// Index of the set currently held in APLColorSetCurrent. -1 means none is loaded yet, so
        /// there is nothing to write back on the first switch.
        /// </summary>
        private int _ColorSetPriorIndex = -1;
        public int ColorSetPriorIndex {
            get
                {
                return _ColorSetPriorIndex;
                }
            set
                {
                _ColorSetPriorIndex = value;
                OnPropertyChanged("ColorSetPriorIndex");
                }
            }

        /// <summary>
        /// Working copy of all color sets. Edits accumulate here and reach APLColorSets only when
        /// the window closes with Exit Retain.
        /// </summary>
        private AlbeTix.SessionConfigOpts.AplColorSets _aplColorSets;
        public AlbeTix.SessionConfigOpts.AplColorSets aplColorSets {
            get
                {
                return _aplColorSets;
                }
            set
                {
                _aplColorSets = value;
                OnPropertyChanged("aplColorSets");
                }
            }

        private ObservableCollection<string> _APLColorSetNames;
        public ObservableCollection<string> APLColorSetNames {
            get
                {
                return _APLColorSetNames;
                }
            set
                {
                _APLColorSetNames = value;
                OnPropertyChanged("APLColorSetNames");
                }
            }

        private AlbeTix.SessionConfigOpts.AplColorSet _APLColorSetCurrent;
        public AlbeTix.SessionConfigOpts.AplColorSet APLColorSetCurrent {
            get
                {
                return _APLColorSetCurrent;
                }
            set
                {
                _APLColorSetCurrent = value;
                OnPropertyChanged("APLColorSetCurrent");
                }
            }

        private Brush _ColorSampleBackgroundBrush;
        public Brush ColorSampleBackgroundBrush {
            get
                {
                return _ColorSampleBackgroundBrush;
                }
            set
                {
                _ColorSampleBackgroundBrush = value;
                OnPropertyChanged("ColorSampleBackgroundBrush");
                }
            }

        private Brush _ColorSampleForegroundBrush;
        public Brush ColorSampleForegroundBrush {
            get
                {
                return _ColorSampleForegroundBrush;
                }
            set
                {
                _ColorSampleForegroundBrush = value;
                OnPropertyChanged("ColorSampleForegroundBrush");
                }
            }

        private string _ColorSampleText = "Color Sample";
        public string ColorSampleText {
            get
                {
                return _ColorSampleText;
                }
            set
                {
                _ColorSampleText = value;
                OnPropertyChanged("ColorSampleText");
                }
            }

        private AlbeTix.SessionConfigOpts.AplSessionOptions _aplSessionOptions;
        public AlbeTix.SessionConfigOpts.AplSessionOptions aplSessionOptions {
            get
                {
                return _aplSessionOptions;
                }
            set
                {
                _aplSessionOptions = value;
                OnPropertyChanged("aplSessionOptions");
                // Each assignment of session options reapplies the tooltip behavior to this
                // window.
                ToolTipBehavior.SetToolTipBehavior(this, value);
                }
            }


        public string ProductName { get; set; }
        public WinStates winStates { get; set; } = new WinStates();

        /// <summary>
        /// The caller's color sets. They are read as input on first activation, and after closing
        /// they hold either the edited copy or a fresh copy of the snapshot.
        /// </summary>
        public AlbeTix.SessionConfigOpts.AplColorSets APLColorSets { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
            {
            if (PropertyChanged != null)
                {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
                }
            }

        public WinEditColors(string XLK)
            {
            // The XLK argument is assigned as the license key of the Xceed WPF toolkit, whose
            // color pickers this window uses.
            Xceed.Wpf.Toolkit.Licenser.LicenseKey = XLK;

            Uri iconUri = new Uri("pack://application:,,,/AlbeTix.APL64WpfSession;component/Images/Del.gif");
            this.Icon = BitmapFrame.Create(iconUri);
            InitializeComponent();
            // Setting the element type raises cbElementType_SelectionChanged, which clears any
            // element selection.
            cbElementType.SelectedIndex = 2;
            }

        private void winEditColors_Activated(object sender, EventArgs e)
            {
            // The handler removes itself so the setup below runs only on the first activation, not
            // each time the window regains focus.
            winEditColors.Activated -= winEditColors_Activated;
            DataContext = this;

            ToolTipBehavior.ResetToolTipBehavior(this);
            Title = ProductName + ": Session Colors";

            // Replaces the default-constructed winStates with one initialized for this window by
            // name; the same object is saved again in the closing handler.
            winStates = WinStates.Init_WinStates(winStates, this, this.Name, false);

            // The serialize-then-deserialize round trip gives a working copy that shares no
            // objects with the caller's sets. This lets abandoning leave the caller's data
            // untouched.
            AplColorSetsPriorXml = AplColorSets.SerializeToXML(this.APLColorSets);
            aplColorSets = AplColorSets.DeSerializeFromXML(AplColorSetsPriorXml);
            aplColorSets = AplColorSets.UpdateDefaultAplColorSet(aplColorSets);

            // Each set in the working copy is passed through UpdateAplColorSet and replaced with
            // the returned set.
            for(int i = 0; i < aplColorSets.ColorSetColl.Count; i++)
                {
                aplColorSets.ColorSetColl[i] = AplColorSet.UpdateAplColorSet(aplColorSets.ColorSetColl[i]);
                }
            UpdateAPLColorSetNames();
            ChangeColorSetToReviewEdit(aplColorSets.ColorSetCurrentIndex);
            // Deferred to ContextIdle so it runs after the dispatcher has finished the pending
            // binding and layout work from the steps above.
            this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                {
                cbxColorSetCurrent.IsSynchronizedWithCurrentItem = true;
                EnableColorPicking();
                }));
            }

        private void UpdateAPLColorSetNames()
            {
            // Replaces the whole names collection rather than editing it in place, so callers that
            // need the combo box selection kept must reselect afterwards.
            APLColorSetNames = aplColorSets.ColorSetColl.Select(elt => elt.ColorSetName).ToObservableCollection();
            }

        /// <summary>
        /// Loads the set at newIndex for editing. Edits to the previously loaded set are first
        /// copied back into the working collection, except when that set is index 0. The list box
        /// keeps the same element index selected. A newIndex of -1 loads nothing and leaves the
        /// selection handler detached.
        /// </summary>
        private void ChangeColorSetToReviewEdit(int newIndex)
            {
            // Detached because assigning SelectedIndex below would otherwise re-enter this method
            // through the selection handler.
            cbxColorSetCurrent.SelectionChanged -= cbxColorSetCurrent_SelectionChanged;
            int ElementSelectedIndex = lbElementsToColor.SelectedIndex;
            // Index 0 is never written back, so edits to the default set cannot reach the
            // collection. A prior index of -1 means nothing was loaded yet.
            if (ColorSetPriorIndex != -1 && ColorSetPriorIndex != 0 && APLColorSetCurrent != null)
                { // transfer any current edited changes to it's collection prior to following
                aplColorSets.ColorSetColl[ColorSetPriorIndex] =
                                AplColorSet.DeSerializeFromXML(AplColorSet.SerializeToXML(APLColorSetCurrent));
                }
            if (newIndex != -1)
                {
                // The edited set is a deep copy, so color edits stay out of the working collection
                // until this method runs again for another index.
                APLColorSetCurrent = AplColorSet.DeSerializeFromXML(AplColorSet.SerializeToXML(aplColorSets.ColorSetColl[newIndex]));
                APLColorSetCurrent = AplColorSet.UpdateAplColorSet(APLColorSetCurrent);
                // Makes the combo box agree with the loaded set when this method is called from a
                // button rather than from a selection change.
                cbxColorSetCurrent.SelectedIndex = newIndex;
                ColorSetPriorIndex = newIndex;
                cbxColorSetCurrent.SelectionChanged += cbxColorSetCurrent_SelectionChanged;
                // Restores the element index captured before the swap. For example, with element 4
                // selected, element 4 of the new set becomes selected.
                lbElementsToColor.SelectedIndex = ElementSelectedIndex;
                }
            EnableColorPicking();
            }

        private void cbxColorSetCurrent_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
            // Detached around the call so the SelectedIndex assignment inside
            // ChangeColorSetToReviewEdit does not raise this handler again.
            cbxColorSetCurrent.SelectionChanged -= cbxColorSetCurrent_SelectionChanged;
            ChangeColorSetToReviewEdit(cbxColorSetCurrent.SelectedIndex);
            cbxColorSetCurrent.SelectionChanged += cbxColorSetCurrent_SelectionChanged;
            }

        /// <summary>
        /// Shows the selected element's brushes and description in the sample. It also shows the
        /// same element's colors from default set 0 in the two default swatches.
        /// </summary>
        private void lbElementsToColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
            if (lbElementsToColor.SelectedIndex != -1)
                {
                AplColorSpec aplColorSpecSelected = (AplColorSpec)lbElementsToColor.SelectedItem;
                ColorSampleBackgroundBrush = aplColorSpecSelected.ColorBackground;
                ColorSampleForegroundBrush = aplColorSpecSelected.ColorForeground;
                ColorSampleText = aplColorSpecSelected.ColorDescription;
                // Takes the default colors from a deep copy of set 0, so the swatch brushes are
                // separate objects from those stored in the default set.
                AplColorSpec DefaultColorSpec = AplColorSet.DeSerializeFromXML(AplColorSet.SerializeToXML(
                                                          aplColorSets.ColorSetColl[0])).ColorSpecColl[lbElementsToColor.SelectedIndex];
                txtBoxColorDefaultBack.Background = DefaultColorSpec.ColorBackground;
                txtBoxColorDefaultFore.Background = DefaultColorSpec.ColorForeground;
                }
            EnableColorPicking();
            }

        /// <summary>
        /// Enables both color pickers and both reset-to-default buttons only when an element is
        /// selected and the selected set is not index 0. This keeps the default set read-only in
        /// the UI.
        /// </summary>
        private void EnableColorPicking()
            {
            Button button = bnColorPickSysDefaultBack;
            Button button2 = bnColorPickSysDefaultFore;
            bool foo;
            // The chained assignment gives foo, both pickers and, on the next line, both buttons
            // the same value.
            xctkCpForeground.IsEnabled = foo = xctkCpBackground.IsEnabled =
                                                   (lbElementsToColor.SelectedIndex != -1 &&
                                                       cbxColorSetCurrent.SelectedIndex != 0);
            button2.IsEnabled = button.IsEnabled = foo;
            }

        /// <summary>
        /// Applies the background picker's color to the selected element of the set being edited;
        /// without a selected element it shows a prompt instead.
        /// </summary>
        private void xctkCpBackground_Closed(object sender, RoutedEventArgs e)
            {
            if (lbElementsToColor.SelectedIndex != -1)
                {
                APLColorSetCurrent.ColorSpecColl[lbElementsToColor.SelectedIndex].ColorBackground =
                    new SolidColorBrush(xctkCpBackground.SelectedColor.Value);
                AnyColorSetChanged = true;
                }
            else
                {
                MessageBox.Show("Select an element to color.", "Colors...", MessageBoxButton.OK, MessageBoxImage.Information);
                // With no element selected, the background sample is reset to white and the event
                // is marked handled.
                ColorSampleBackgroundBrush = new SolidColorBrush(Colors.White);
                e.Handled =  true;
                }
            }

        private void xctkCpForeground_Closed(object sender, RoutedEventArgs e)
            {
            if (lbElementsToColor.SelectedIndex != -1)
                {
                APLColorSetCurrent.ColorSpecColl[lbElementsToColor.SelectedIndex].ColorForeground =
                    new SolidColorBrush(xctkCpForeground.SelectedColor.Value);
                AnyColorSetChanged = true;
                }
            else
                {
                MessageBox.Show("Select an element to color.", "Colors...", MessageBoxButton.OK, MessageBoxImage.Information);
                ColorSampleForegroundBrush = new SolidColorBrush(Colors.White);
                e.Handled = true; 
                }
            }

        /// <summary>
        /// Resets the selected element's background to the default set's value, in both the set
        /// being edited and the sample.
        /// </summary>
        private void bnColorPickSysDefaultBack_Click(object sender, RoutedEventArgs e)
            {
            if (lbElementsToColor.SelectedIndex != -1)
                {
                // The round trip on the spec gives a new brush, so later edits to this element
                // cannot alter the default set's brush.
                Brush defaultBrush = AplColorSpec.DeSerializeFromXML(AplColorSpec.SerializeToXML(
                        aplColorSets.ColorSetColl[0].ColorSpecColl[lbElementsToColor.SelectedIndex])).ColorBackground;
                APLColorSetCurrent.ColorSpecColl[lbElementsToColor.SelectedIndex].ColorBackground = defaultBrush;
                ColorSampleBackgroundBrush = defaultBrush;
                AnyColorSetChanged = true;
                }
            else
                {
                MessageBox.Show("Select an element to color.", "Colors...", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }

        private void bnColorPickSysDefaultFore_Click(object sender, RoutedEventArgs e)
            {
            if (lbElementsToColor.SelectedIndex != -1)
                {
                Brush defaultBrush = AplColorSpec.DeSerializeFromXML(AplColorSpec.SerializeToXML(
                        aplColorSets.ColorSetColl[0].ColorSpecColl[lbElementsToColor.SelectedIndex])).ColorForeground;
                APLColorSetCurrent.ColorSpecColl[lbElementsToColor.SelectedIndex].ColorForeground = defaultBrush;
                ColorSampleForegroundBrush = defaultBrush;
                AnyColorSetChanged = true;
                }
            else
                {
                MessageBox.Show("Select an element to color.", "Colors...", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }

        /// <summary>
        /// Appends a deep copy of the selected set, with "Cloned from: " prefixed to its name, and
        /// switches editing to it. Cloning index 0 gives an editable copy of the default set.
        /// </summary>
        private void bnCloneSelColorSetAsNewColorSet_Click(object sender, RoutedEventArgs e)
            {
            this.cbxColorSetCurrent.SelectionChanged -= this.cbxColorSetCurrent_SelectionChanged;
            AplColorSet clonedSelectedAplColorSet = AplColorSet.DeSerializeFromXML(AplColorSet.SerializeToXML(
                                                aplColorSets.ColorSetColl[cbxColorSetCurrent.SelectedIndex]));
            clonedSelectedAplColorSet.ColorSetName = "Cloned from: " + clonedSelectedAplColorSet.ColorSetName;
            aplColorSets.ColorSetColl.Add(clonedSelectedAplColorSet);
            APLColorSetNames.Add(clonedSelectedAplColorSet.ColorSetName);
            ChangeColorSetToReviewEdit(aplColorSets.ColorSetColl.Count - 1);
            this.cbxColorSetCurrent.SelectionChanged += this.cbxColorSetCurrent_SelectionChanged;
            AnyColorSetChanged = true;
            }

        /// <summary>
        /// Deletes the selected set unless it is index 0. The guard requires an index above 0, so
        /// the default set can never be removed.
        /// </summary>
        private void bnDeleteSelColorSet_Click(object sender, RoutedEventArgs e)
            {
            if (cbxColorSetCurrent.SelectedIndex > 0)
                {
                this.cbxColorSetCurrent.SelectionChanged -= this.cbxColorSetCurrent_SelectionChanged;
                // Switches to the previous set first, which also writes back pending edits.
                // Afterwards SelectedIndex is one below the set being removed.
                ChangeColorSetToReviewEdit(cbxColorSetCurrent.SelectedIndex - 1);
                // For example, with set 3 selected, the switch above leaves SelectedIndex at 2 and
                // set 3 is removed here, from both the collection and the names list.
                aplColorSets.ColorSetColl.RemoveAt(1 + cbxColorSetCurrent.SelectedIndex);
                APLColorSetNames.RemoveAt(1 + cbxColorSetCurrent.SelectedIndex);
                // If the deleted set was the stored current set, the stored index moves to the set
                // that is now selected.
                if (aplColorSets.ColorSetCurrentIndex == 1 + cbxColorSetCurrent.SelectedIndex)
                    aplColorSets.ColorSetCurrentIndex = cbxColorSetCurrent.SelectedIndex;
                this.cbxColorSetCurrent.SelectionChanged += this.cbxColorSetCurrent_SelectionChanged;
                AnyColorSetChanged = true;
                }
            }

        /// <summary>
        /// Shows the rename panel in place of the set selector and moves the Enter and Esc roles
        /// from the exit buttons to the rename buttons.
        /// </summary>
        private void bnRenameColorSet_Click(object sender, RoutedEventArgs e)
            {
            bnExitRetain.IsDefault = false;
            bnExitAbandon.IsCancel = false;
            this.spSelectColorSet.Visibility = Visibility.Collapsed;
            this.spRenameColorSet.Visibility = Visibility.Visible;
            bnUpdateName.IsDefault = true;
            bnCancelUpdateName.IsCancel = true;
            // Layout is updated so the newly visible text box can take focus before its whole text
            // is selected.
            this.UpdateLayout();
            tbxColorSetName.Focus();
            tbxColorSetName.SelectionStart = 0;
            tbxColorSetName.SelectionLength = tbxColorSetName.Text.Length;
            }

        /// <summary>
        /// Reverses bnRenameColorSet_Click, returning the Enter and Esc roles to the exit buttons.
        /// </summary>
        void RestoreOkCancel()
            {
            bnUpdateName.IsDefault = false;
            bnCancelUpdateName.IsCancel = false;
            this.spRenameColorSet.Visibility = Visibility.Collapsed;
            this.spSelectColorSet.Visibility = Visibility.Visible;
            bnExitRetain.IsDefault = true;
            bnExitAbandon.IsCancel = true;
            this.UpdateLayout();
            }

        /// <summary>
        /// Applies the trimmed name to both the edited copy and the collection entry, then rebuilds
        /// the names list. The reserved default name is rejected and the rename panel stays open.
        /// </summary>
        private void bnUpdateName_Click(object sender, RoutedEventArgs e)
            {
            // Captured before the names list is replaced, so the same set can be reselected
            // afterwards.
            int TargetIndex = this.cbxColorSetCurrent.SelectedIndex;

            tbxColorSetName.Text = tbxColorSetName.Text.Trim();
            // The reserved-name comparison is exact and case-sensitive, and it is made after
            // trimming.
            if (tbxColorSetName.Text == "APL64 Default")
                {
                MessageBox.Show("The Color Set Name 'APL64 Default' is reserved.",  
                                ProductName + ": Edit Colors"
                                     , MessageBoxButton.OK, MessageBoxImage.Information);
                }
            else
                {
                APLColorSetCurrent.ColorSetName = tbxColorSetName.Text;
                aplColorSets.ColorSetColl[cbxColorSetCurrent.SelectedIndex].ColorSetName = tbxColorSetName.Text;
                UpdateAPLColorSetNames();
                // Reselects the renamed set after the names list has been replaced.
                ChangeColorSetToReviewEdit(TargetIndex);
                AnyColorSetChanged = true;
                RestoreOkCancel();
                }
            }

        private void bnCancelUpdateName_Click(object sender, RoutedEventArgs e)
            {
            RestoreOkCancel();
            }

        /// <summary>
        /// Only clears the retain flag and does not close the window; the closing handler then
        /// restores the snapshot.
        /// </summary>
        private void bnExitAbandon_Click(object sender, RoutedEventArgs e)
            {
            CloseAndRetain = false;
            }

        /// <summary>
        /// Set only by bnExitRetain_Click just before Close. The closing handler resets it, so a
        /// canceled or later close does not publish edits.
        /// </summary>
        bool CloseAndRetain = false;

        /// <summary>
        /// Records the selected set as the current one and writes back pending edits before closing
        /// with retain.
        /// </summary>
        private void bnExitRetain_Click(object sender, RoutedEventArgs e)
            {
            aplColorSets.ColorSetCurrentIndex = this.cbxColorSetCurrent.SelectedIndex;
            // Reloading the same index copies the edited set back into aplColorSets before it is
            // published on closing.
            ChangeColorSetToReviewEdit(this.cbxColorSetCurrent.SelectedIndex);
            CloseAndRetain = true;
            this.Close();
            }

        /// <summary>
        /// Decides what APLColorSets holds once the window is gone. With retain it gets the working
        /// copy; otherwise it gets a new copy of the snapshot, after a confirmation when edits
        /// exist.
        /// </summary>
        private void winEditColors_Closing(object sender, CancelEventArgs e)
            {
            // Window state is saved on every close attempt, including one canceled below.
            winStates.GetSet_WinState(this.Name, false, new WinState(this, this.Name), true);

            // Exit Retain publishes the working copy itself, not a copy of it.
            if (CloseAndRetain)
                {
                APLColorSets = aplColorSets;
                e.Cancel = false;
                }
            else if (AnyColorSetChanged = AnyColorSetChanged || !(aplColorSets.ColorSetCurrentIndex == cbxColorSetCurrent.SelectedIndex))
                {
                // Reached when an edit flag is set or the selected set differs from the stored
                // current index; that comparison result is also stored into AnyColorSetChanged.
                // Answering No cancels the close.
                if (MessageBoxResult.No == 
                    MessageBox.Show("Color sets have been edited!\r\nExit & Abandon All Changes Anyway?",
                                    "Color Settings", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.Yes))
                    {
                    e.Cancel = true;
                    }
                else
                    {
                    // Abandoning restores a fresh deserialization of the snapshot, not the object
                    // originally passed in.
                    APLColorSets = AplColorSets.DeSerializeFromXML(AplColorSetsPriorXml);
                    e.Cancel = false;
                    }
                }
            else
                {
                // With no edits, a fresh copy of the snapshot is still assigned back.
                APLColorSets = AplColorSets.DeSerializeFromXML(AplColorSetsPriorXml);
                e.Cancel = false;
                }
            // Cleared on every path so that, if the close is canceled, a later close does not
            // publish unless Exit Retain is used again.
            CloseAndRetain = false;
            }

        /// <summary>
        /// Any change of element type clears the element selection, which in turn disables color
        /// picking.
        /// </summary>
        private void cbElementType_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
            lbElementsToColor.SelectedIndex = -1;
            }
        }
    }

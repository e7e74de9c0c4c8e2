/*
 * Lets the user search APL64 documentation with Google from a small dialog. On first activation
 * the window binds to itself, restores its placement through WinStates, sets its title and focuses
 * the text box. The Find button and the Return key both call WinHelpSearchGoogle_Process. That
 * method URL-encodes the trimmed query into a fixed Google search URL and opens it in the default
 * browser, or in Chrome found through the registry when the session option asks for Chrome.
 * Closing hands the window state back through the same WinStates object, so ProductName and
 * aplSessionOptions must be assigned by the caller before the window is shown.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Web;
using System.Runtime.CompilerServices;
using AlbeTix.EnumLib;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using Microsoft.Win32;

namespace AlbeTix.APL64WpfSession
{
    public partial class WinHelpSearchGoogle : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts null and is replaced by the result of Init_WinStates on first activation; the
        /// Closing handler then uses that returned object.
        /// </summary>
        public MaintWinState.WinStates winStates { get; set; }

        /// <summary>
        /// Read once, when the title is built on first activation, so later changes do not reach
        /// the title.
        /// </summary>
        public String ProductName;

        private AplSessionOptions _aplSessionOptions;
        /// <summary>
        /// The setter raises PropertyChanged for bindings and passes the new options to
        /// ToolTipBehavior; the search reads GoogleHelpSearchUseGoogleChromeBrowser from this
        /// object.
        /// </summary>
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

        public WinHelpSearchGoogle()
        {
            InitializeComponent();
        }

        private void WinHelpSearchGoogle_OnActivated(object sender, EventArgs e)
        {
            // Unsubscribing first makes this setup run only on the first activation, not each time
            // the window regains focus.
            Activated -= WinHelpSearchGoogle_OnActivated;
            DataContext = this;

            winStates = MaintWinState.WinStates.Init_WinStates(winStates, this, Name, false);

            Title = ProductName + ": Search APL64 Documentation With Google";

            // Focus goes to the editor's inner TextArea so the user can type the query at once.
            Keyboard.Focus(tbxTextToFind.APLTextEditor.TextArea);
        }

        private void WinHelpSearchGoogle_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            winStates.GetSet_WinState(Name, false, new MaintWinState.WinState(this, Name), true);
        }

        private void WinHelpSearchGoogle_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The event is not marked handled, so the key press still routes on to the focused
            // control after the search starts.
            if (e.Key == Key.Return)
                WinHelpSearchGoogle_Process();
        }

        private void BnFind_OnClick(object sender, RoutedEventArgs e)
        {
            WinHelpSearchGoogle_Process();
        }

        private void WinHelpSearchGoogle_Process()
        {
            try
            {
                // Example: input "  each operator  " is trimmed to "each operator", and UrlEncode
                // below turns it into "each+operator".
                String url = tbxTextToFind.APLTextBoxText.Trim();

                Process p = new Process();

                p.StartInfo.UseShellExecute = true;

                url = HttpUtility.UrlEncode(url);
                // The encoded query sits between the fixed, already percent-encoded filter terms
                // and the site restrictions.
                string searchString = "https://www.google.com/search?q=%2FAPL64%2FUserDocumentation%2F+filetype%3Apdf+" + url + " site%3Ahttps%3A%2F%2Fdocs-vendor.example OR site%3Ahttp%3A%2F%2Fdocs-legacy.example";
                searchString = searchString.Replace("&", "^&");

                // Chrome branch: the path comes from the registry, and a null path ends the search
                // with an error message before any process starts.
                if (aplSessionOptions.GoogleHelpSearchUseGoogleChromeBrowser)
                {
                    string chromePath = GetChromePath();
                
                    if (chromePath == null)
                    {
                        MessageBox.Show("Google search failed: Chrome apparently not installed on this workstation", Title, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    p.StartInfo.FileName = chromePath;
                    // Quoting the whole URL makes Chrome receive it as one command-line argument
                    // even though it contains spaces.
                    p.StartInfo.Arguments = "\"" + searchString + "\"";
                    p.Start();
                }
                else
                {
                    // Default-browser branch: shell execution of a URL hands it to whatever
                    // program is registered for its scheme.
                    Process.Start(new ProcessStartInfo(searchString) { UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                // Failures in encoding, in the registry lookup or in starting the process all end
                // here as a message box, so a search never throws out of the handler.
                MessageBox.Show("Google search failed: " + ex.Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        // https://stackoverflow.com/questions/17245702/how-to-launch-chrome-from-winforms-app --

        
        private string GetChromePath()
        {
            // Reads the default value of the ChromeHTML open command; Registry.GetValue yields
            // null when the key is absent, and the as-cast yields null for a non-string value.
            string registry_key = @"HKEY_CLASSES_ROOT\ChromeHTML\shell\open\command";
            string key_value = Microsoft.Win32.Registry.GetValue(registry_key, null, null) as string;
            if (key_value != null)
            {
                // Example: "\"C:\Apps\chrome.exe\" -- \"%1\"" splits into "",
                // "C:\Apps\chrome.exe", " -- ", "%1", "", so element 1 is the program path; a
                // value without quotes gives one element and null is returned.
                var split = key_value.Split('\"');
                key_value = split.Length >= 2 ? split[1] : null;
            }

            return key_value;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private void BnCopyTextToFindToClipboard_OnClick(object sender, RoutedEventArgs e)
        {
            // Copies the same trimmed text a search would use, but without URL encoding.
            Clipboard.SetText(tbxTextToFind.APLTextBoxText.Trim());
        }
    }
}

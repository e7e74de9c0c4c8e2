/*
 * Runs a standard WPF dialog chosen by the WpfDialogDesc text and turns its outcome into an Aval
 * for the caller. The caller sets WpfDialogDesc and avRight, calls ShowDialog, then reads
 * wpfDialogsResult; these properties are the only state passed between those steps. A message box
 * takes a five-item vector of strings. The open-file, open-folder and save-file dialogs take an
 * optional n-by-2 matrix of property-name and value rows, which are copied onto the dialog before
 * it is shown. A message-box argument of the wrong rank, length or enum names raises RankError,
 * LengthError or DomainError before anything appears, while a file or folder dialog given a
 * non-matrix argument simply opens with its defaults.
 */
using BrideTo.Core;
using BrideTo.Data;
using Microsoft.Win32;
using System;
using System.Text;
using System.Windows;

namespace AlbeTix.WpfDialogs
{
    /// <summary>
    /// Holds the inputs and output of one dialog call as settable properties; an instance can be
    /// reused, and each call overwrites wpfDialogsResult only for a descriptor it recognizes.
    /// </summary>
    public class WpfDialogs
    {
        internal Apl _Apl { get; set; }

        /// <summary>
        /// Selects the dialog and must be non-null before ShowDialog is called; it is matched
        /// case-insensitively against MESSAGEBOX, OPENFILEDIALOG, OPENFOLDERDIALOG, SAVEFILEDIALOG
        /// and PRINTDIALOG.
        /// </summary>
        public string WpfDialogDesc { get; set; }

        public Aval avLeft { get; set; }

        /// <summary>
        /// Argument describing the dialog: a five-item vector for a message box, or an n-by-2
        /// name/value matrix for the file and folder dialogs.
        /// </summary>
        public Aval avRight { get; set; }

        /// <summary>
        /// Output of the last recognized ShowDialog call: the pressed button's name, or the chosen
        /// path or paths as characters.
        /// </summary>
        public Aval wpfDialogsResult { get; set; }

        /// <summary>
        /// Blocks until the user closes the dialog, then stores its outcome in wpfDialogsResult. A
        /// descriptor matching no case, and PRINTDIALOG, return without showing anything and leave
        /// the previous result in place.
        /// </summary>
        public void ShowDialog()
        {
            // Upper-casing with the invariant culture makes the match independent of both the
            // caller's casing and the current culture, so messageBox and MessageBox select the
            // same case.
            switch (WpfDialogDesc.ToUpperInvariant())
            {
                case "MESSAGEBOX":
                    {
                        // The message box needs exactly a vector of five items, checked rank first
                        // and then length, so a matrix reports RankError even if it holds five
                        // items.
                        if (avRight.Rank != 1)
                            throw new RankError();
                        if (avRight.Shape[0] != 5)
                            throw new LengthError();
                        // Items are taken in ravel order: message text, caption, then the names of
                        // the button set, the icon and the default result.
                        var message = avRight.Pick(0 /*0*/).GetString();
                        var caption = avRight.Pick(1 /*1*/).GetString();
                        // Enum names are parsed ignoring case, so okcancel selects
                        // MessageBoxButton.OKCancel; a name that is not a member raises
                        // DomainError saying which of the three was not recognized.
                        if (!Enum.TryParse(avRight.Pick(2 /*2*/).GetString(), true, out MessageBoxButton messageBoxButton))
                            throw new DomainError("MessageBoxButton type not recognized");
                        if (!Enum.TryParse(avRight.Pick(3 /*3*/).GetString(), true, out MessageBoxImage messageBoxImage))
                            throw new DomainError("MessageBoxImage type not recognized");
                        if (!Enum.TryParse(avRight.Pick(4 /*4*/).GetString(), true, out MessageBoxResult messageBoxResult))
                            throw new DomainError("MessageBoxResult type not recognized");
                        // DefaultDesktopOnly shows the box with no owner window, on the default
                        // desktop.
                        var result = MessageBox.Show(message, caption, messageBoxButton, messageBoxImage, messageBoxResult, MessageBoxOptions.DefaultDesktopOnly);
                        // The result is the enum name of the button pressed, for example OK or
                        // Cancel, as a character vector, so callers compare text rather than
                        // numbers.
                        wpfDialogsResult = Aval.MakeChars(result.ToString());
                    }
                    break;
                case "OPENFILEDIALOG":
                    {
                        // Parameter should be an n-by-2 matrix where each row lists the name of the
                        // OpenFileDialog() property followed by the value to assign.  See Microsoft's OpenFileDialog.
                        var dlg = new OpenFileDialog() /* Microsoft.Win32 */;
                        // Any argument that is not a matrix skips configuration entirely and opens
                        // the dialog with its defaults.
                        if (avRight.Rank == 2)
                        {
                            // Only character or nested arrays are read as name/value rows; a
                            // matrix of any other type raises DomainError before the dialog is
                            // shown.
                            switch (avRight.Type)
                            {
                                case DT.Char:
                                case DT.Aval:
                                    // Each row i is read from the ravel: its name sits at i times
                                    // the column count and its value at the next item. In a 3-by-2
                                    // argument, row 2 reads its name from item 4 and its value
                                    // from item 5; any columns past the second are ignored.
                                    for (int i = 0; i < avRight.Shape[0]; i++)
                                    {
                                        var p = avRight.Pick(i * avRight.Shape[1]).GetString();
                                        // Rows whose name is empty are skipped without reading
                                        // their value cell.
                                        if (!string.IsNullOrEmpty(p))
                                        {
                                            var vColumn = avRight.Pick(1 + i * avRight.Shape[1]);
                                            // Property names match case-insensitively; a name with
                                            // no case below is ignored without error, and when a
                                            // name repeats, the later row wins because assignments
                                            // run in row order.
                                            switch (p.ToUpperInvariant())
                                            {
                                                case "ADDEXTENSION":
                                                    // Flag properties go through GetBool, text
                                                    // properties through GetString and FilterIndex
                                                    // through GetInt, so each value cell must convert to
                                                    // the type its property expects.
                                                    dlg.AddExtension = vColumn.GetBool();
                                                    break;
                                                case "ADDTORECENT":
                                                    dlg.AddToRecent = vColumn.GetBool();
                                                    break;
                                                case "CHECKFILEEXISTS":
                                                    dlg.CheckFileExists = vColumn.GetBool();
                                                    break;
                                                case "CHECKPATHEXISTS":
                                                    dlg.CheckPathExists = vColumn.GetBool();
                                                    break;
                                                case "DEFAULTDIRECTORY":
                                                    dlg.DefaultDirectory = vColumn.GetString();
                                                    break;
                                                case "DEFAULTEXT":
                                                    dlg.DefaultExt = vColumn.GetString();
                                                    break;
                                                case "FILENAME":
                                                    dlg.FileName = vColumn.GetString();
                                                    break;
                                                case "FILTER":
                                                    // The filter string is passed through unchanged, so
                                                    // it uses the dialog's own description|pattern pairs
                                                    // separated by vertical bars.
                                                    dlg.Filter = vColumn.GetString();
                                                    break;
                                                case "FILTERINDEX":
                                                    dlg.FilterIndex = vColumn.GetInt();
                                                    break;
                                                case "INITIALDIRECTORY":
                                                    dlg.InitialDirectory = vColumn.GetString();
                                                    break;
                                                case "MULTISELECT":
                                                    dlg.Multiselect = vColumn.GetBool();
                                                    break;
                                                case "READONLYCHECKED":
                                                    dlg.ReadOnlyChecked = vColumn.GetBool();
                                                    break;
                                                case "RESTOREDIRECTORY":
                                                    dlg.RestoreDirectory = vColumn.GetBool();
                                                    break;
                                                case "ROOTDIRECTORY":
                                                    dlg.RootDirectory = vColumn.GetString();
                                                    break;
                                                case "SHOWHIDDENITEMS":
                                                    dlg.ShowHiddenItems = vColumn.GetBool();
                                                    break;
                                                case "SHOWREADONLY":
                                                    dlg.ShowReadOnly = vColumn.GetBool();
                                                    break;
                                                case "TITLE":
                                                    dlg.Title = vColumn.GetString();
                                                    break;
                                                case "VALIDATENAMES":
                                                    dlg.ValidateNames = vColumn.GetBool();
                                                    break;
                                            }
                                        }
                                    }
                                    break;

                                default:
                                    throw new DomainError("⎕OpenFileDialog: right arg");
                            }
                        }
                        // The dialog's return value is not examined, so the result is built from
                        // FileName or FileNames whether the user confirmed or cancelled.
                        dlg.ShowDialog();
                        // With Multiselect on, each chosen name becomes one row of a character
                        // matrix; otherwise the single FileName is returned as a character vector.
                        if (dlg.Multiselect)
                            wpfDialogsResult = Aval.MakeCharMat(dlg.FileNames);
                        else
                            wpfDialogsResult = Aval.MakeChars(dlg.FileName);
                    }
                    break;
                case "OPENFOLDERDIALOG":
                    {
                        // Parameter should be an n-by-2 matrix where each row lists the name of the
                        // OpenFolderDialog() property followed by the value to assign.  See Microsoft's OpenFolderDialog.
                        var folderDlg = new OpenFolderDialog() /* Microsoft.Win32 */;
                        // As with the file dialog, only a matrix argument configures the folder
                        // dialog; anything else opens it with defaults.
                        if (avRight.Rank == 2)
                        {
                            switch (avRight.Type)
                            {
                                case DT.Char:
                                case DT.Aval:
                                    // Rows are walked exactly as in the file dialog: the name at i
                                    // times the column count, the value at the next item.
                                    for (int i = 0; i < avRight.Shape[0]; i++)
                                    {
                                        var p = avRight.Pick(i * avRight.Shape[1]).GetString();
                                        if (!string.IsNullOrEmpty(p))
                                        {
                                            var vColumn = avRight.Pick(1 + i * avRight.Shape[1]);
                                            // Only the nine folder-dialog properties below are
                                            // recognized; file-only names such as Filter or
                                            // FileName fall through and are ignored.
                                            switch (p.ToUpperInvariant())
                                            {
                                                case "ADDTORECENT":
                                                    folderDlg.AddToRecent = vColumn.GetBool();
                                                    break;
                                                case "DEFAULTDIRECTORY":
                                                    folderDlg.DefaultDirectory = vColumn.GetString();
                                                    break;
                                                case "FOLDERNAME":
                                                    folderDlg.FolderName = vColumn.GetString();
                                                    break;
                                                case "INITIALDIRECTORY":
                                                    folderDlg.InitialDirectory = vColumn.GetString();
                                                    break;
                                                case "MULTISELECT":
                                                    folderDlg.Multiselect = vColumn.GetBool();
                                                    break;
                                                case "ROOTDIRECTORY":
                                                    folderDlg.RootDirectory = vColumn.GetString();
                                                    break;
                                                case "SHOWHIDDENITEMS":
                                                    folderDlg.ShowHiddenItems = vColumn.GetBool();
                                                    break;
                                                case "TITLE":
                                                    folderDlg.Title = vColumn.GetString();
                                                    break;
                                                case "VALIDATENAMES":
                                                    folderDlg.ValidateNames = vColumn.GetBool();
                                                    break;
                                            }
                                        }
                                    }
                                    break;

                                default:
                                    throw new DomainError("⎕OpenFolderDialog: right arg");
                            }
                        }
                        // The return value is again ignored, and the result depends only on
                        // Multiselect: a matrix of FolderNames or the single FolderName as a
                        // vector.
                        folderDlg.ShowDialog();
                        if (folderDlg.Multiselect)
                            wpfDialogsResult = Aval.MakeCharMat(folderDlg.FolderNames);
                        else
                            wpfDialogsResult = Aval.MakeChars(folderDlg.FolderName);
                    }
                    break;
                case "SAVEFILEDIALOG":
                    {
                        // Parameter should be an n-by-2 matrix where each row lists the name of the
                        // SaveFileDialog() property followed by the value to assign.  See Microsoft's SaveFileDialog.
                        var saveFileDlg = new SaveFileDialog() /* Microsoft.Win32 */;
                        // The save dialog takes the same optional name/value matrix; a non-matrix
                        // argument leaves all of its defaults.
                        if (avRight.Rank == 2)
                        {
                            switch (avRight.Type)
                            {
                                case DT.Char:
                                case DT.Aval:
                                    for (int i = 0; i < avRight.Shape[0]; i++)
                                    {
                                        var p = avRight.Pick(i * avRight.Shape[1]).GetString();
                                        if (!string.IsNullOrEmpty(p))
                                        {
                                            var vColumn = avRight.Pick(1 + i * avRight.Shape[1]);
                                            // CreatePrompt and OverwritePrompt are added to the
                                            // shared file-dialog names and Multiselect is absent,
                                            // so the recognized set differs from the open-file
                                            // case.
                                            switch (p.ToUpperInvariant())
                                            {
                                                case "ADDEXTENSION":
                                                    saveFileDlg.AddExtension = vColumn.GetBool();
                                                    break;
                                                case "ADDTORECENT":
                                                    saveFileDlg.AddToRecent = vColumn.GetBool();
                                                    break;
                                                case "CHECKFILEEXISTS":
                                                    saveFileDlg.CheckFileExists = vColumn.GetBool();
                                                    break;
                                                case "CHECKPATHEXISTS":
                                                    saveFileDlg.CheckPathExists = vColumn.GetBool();
                                                    break;
                                                case "CREATEPROMPT":
                                                    saveFileDlg.CreatePrompt = vColumn.GetBool();
                                                    break;
                                                case "DEFAULTDIRECTORY":
                                                    saveFileDlg.DefaultDirectory = vColumn.GetString();
                                                    break;
                                                case "DEFAULTEXT":
                                                    saveFileDlg.DefaultExt = vColumn.GetString();
                                                    break;
                                                case "FILENAME":
                                                    saveFileDlg.FileName = vColumn.GetString();
                                                    break;
                                                case "FILTER":
                                                    saveFileDlg.Filter = vColumn.GetString();
                                                    break;
                                                case "FILTERINDEX":
                                                    saveFileDlg.FilterIndex = vColumn.GetInt();
                                                    break;
                                                case "INITIALDIRECTORY":
                                                    saveFileDlg.InitialDirectory = vColumn.GetString();
                                                    break;
                                                case "OVERWRITEPROMPT":
                                                    saveFileDlg.OverwritePrompt = vColumn.GetBool();
                                                    break;
                                                case "RESTOREDIRECTORY":
                                                    saveFileDlg.RestoreDirectory = vColumn.GetBool();
                                                    break;
                                                case "ROOTDIRECTORY":
                                                    saveFileDlg.RootDirectory = vColumn.GetString();
                                                    break;
                                                case "SHOWHIDDENITEMS":
                                                    saveFileDlg.ShowHiddenItems = vColumn.GetBool();
                                                    break;
                                                case "TITLE":
                                                    saveFileDlg.Title = vColumn.GetString();
                                                    break;
                                                case "VALIDATENAMES":
                                                    saveFileDlg.ValidateNames = vColumn.GetBool();
                                                    break;
                                            }
                                        }
                                    }
                                    break;

                                default:
                                    throw new DomainError("⎕SaveFileDialog: right arg");
                            }
                        }
                        // A save dialog yields one path, so the result is always a character
                        // vector built from FileName, whether or not the user confirmed.
                        saveFileDlg.ShowDialog();
                        wpfDialogsResult = Aval.MakeChars(saveFileDlg.FileName);
                    }
                    break;
                case "PRINTDIALOG":
                    break;
            }
        }
    }
}

/*
 * Holds one help-document history entry (document location, bookmark text, page number) and raises
 * PropertyChanged on each property set for data binding. The full constructor resolves the
 * document name, optionally by mapping an interpreter category text through the static dictionary.
 * It then normalises the extension and bookmark and prefixes either a local help folder or a fixed
 * web prefix. Finally it looks the bookmark up in the PDF. The lookup downloads the PDF bytes
 * through MainWindow.HttpClientGetByteArray and walks the outline tree depth-first. It yields the
 * first matching outline's target page, with -1 as the no-result and failure value.
 */
using ceTe.DynamicPDF.Merger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace AlbeTix.APL64WpfSession
{
    public class HelpDocHistElt : System.ComponentModel.INotifyPropertyChanged
    {
        #region Class Properties and ctors

        private string _DocFileName;
        public string DocFileName
        {
            get { return _DocFileName; }
            set
            {
                _DocFileName = value;
                OnPropertyChanged("DocFileName");
            }
        }

        private string _DocBookMarkText;
        public string DocBookMarkText
        {
            get { return _DocBookMarkText; }
            set
            {
                _DocBookMarkText = value;
                OnPropertyChanged("DocBookMarkText");
            }
        }

        private int _DocPageNum;
        public int DocPageNum
        {
            get { return _DocPageNum; }
            set
            {
                _DocPageNum = value;
                OnPropertyChanged("DocPageNum");
            }
        }
        public HelpDocHistElt() { }
        public HelpDocHistElt(string _DocPdfFileName, string _DocBookMarkText, string _HelpDocPath = "", bool _ConvertInterpreterTextToFileName = false
            , bool adjustExtensionAndAddUrlPrefix = true)
        {
            DocFileName = _DocPdfFileName;
            if (_ConvertInterpreterTextToFileName)
            {
                // An unknown category gives an empty file name and page -1, and returns before the
                // bookmark text is set, so DocBookMarkText stays null.
                if(!DictInterpreterTextToFileName.ContainsKey(DocFileName))
                {
                    DocPageNum = -1;
                    DocFileName = "";
                    return;
                }
                // Lookup uses the default comparer, so it is case-sensitive: "FUNCTION" maps to
                // "APL64_FUNCTION.pdf", but "Function" takes the branch above.
                DocFileName = DictInterpreterTextToFileName[_DocPdfFileName];
            }
            DocBookMarkText = _DocBookMarkText;
            if (adjustExtensionAndAddUrlPrefix)
            {
                // adjust extension
                if (".PDF" == DocFileName.Substring(Math.Max(0, DocFileName.Length - 4)))
                {
                    DocFileName = DocFileName.Replace(".PDF", ".pdf");
                }
                
                // adjust bookmark
                DocBookMarkText = _DocBookMarkText.Trim();

                // adjust path
                if (string.IsNullOrEmpty(_HelpDocPath)) // assume url
                {
                    DocFileName = @"https://docs.example/APL64/UserDocumentation/" + DocFileName;
                }
                else
                {
                    DocFileName = System.IO.Path.Combine(_HelpDocPath, DocFileName); 
                }
            }
            // The constructor always searches with the default BeginsWith option, ignoring case,
            // so a bookmark "each" matches an outline titled "Each (Monadic)".
            if (!string.IsNullOrEmpty(DocBookMarkText))
            {
                DocPageNum = GetPageNumFromBookMark(DocFileName, DocBookMarkText
                , matchCase: false);
            }
            else
            {
                DocPageNum = -1;
            }
        }
        #endregion Class Properties and ctors

        public static int GetPageNumFromBookMark(string DocPdfFileName, string docBookmarkText
            , HelpDocHistElt.PdfBookMarkSearchOptions pdfBMSO = HelpDocHistElt.PdfBookMarkSearchOptions.BeginsWith
            , bool matchCase = false)
        {
            int rslt;
            try
            {
                ceTe.DynamicPDF.Merger.PdfDocument pdfDoc 
                    = new ceTe.DynamicPDF.Merger.PdfDocument(MainWindow.HttpClientGetByteArray(DocPdfFileName).Result);
                if ((null ==pdfDoc.Outlines)) 
                {
                    return -1;
                }
                int pgNum = 1;
                // Top-level outlines are tried in order, and the break keeps the page of the first
                // match found in pre-order (node, then its children, then the next sibling).
                for (int i = 0; i < pdfDoc.Outlines.Count; i++)
                {
                    // Each call resets its out value to -1 first, so after a call that finds
                    // nothing pgNum is -1.
                    if (GetPageNumberFromOutline(pdfDoc.Outlines[i], docBookmarkText, pdfBMSO, matchCase, out pgNum)) break;
                }
                rslt = pgNum;
            }
            catch
            {
                rslt = -1;
            }
            return rslt;
        }

        private static bool GetPageNumberFromOutline(PdfOutline pdfOutline, string docBookmarkText, HelpDocHistElt.PdfBookMarkSearchOptions pdfBMSO
            , bool matchCase, out int pgNo)
        {
            pgNo = -1;
            bool matched = false;
            // matchCase picks between ordinal and ordinal case-insensitive comparison for every
            // search option.
            StringComparison strComp = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            switch (pdfBMSO)
            {
                case PdfBookMarkSearchOptions.ExactMatch:
                    matched = pdfOutline.Text.Equals(docBookmarkText, strComp);
                    break;
                case PdfBookMarkSearchOptions.BeginsWith:
                    matched = pdfOutline.Text.StartsWith(docBookmarkText, strComp);
                    break;
                case PdfBookMarkSearchOptions.Contains:
                    matched = pdfOutline.Text.Contains(docBookmarkText, strComp);
                    break;
                case PdfBookMarkSearchOptions.EndsWith:
                    matched = pdfOutline.Text.EndsWith(docBookmarkText, strComp);
                    break;
                default:
                    matched = false;
                    break;
            }
            if (matched)
            {
                pgNo = pdfOutline.TargetPageNumber;
                return true;
            }
            // Children are searched only when this node itself did not match, and the first child
            // subtree that matches ends the search.
            if ((null != pdfOutline.ChildOutlines) && pdfOutline.ChildOutlines.Count > 0)
            {
                for (int ci = 0; ci < pdfOutline.ChildOutlines.Count; ci++)
                {
#pragma warning disable CS0618 // 'PdfOutline' is obsolete
                    if (GetPageNumberFromOutline(pdfOutline.ChildOutlines[ci], docBookmarkText, pdfBMSO
                        , matchCase, out pgNo)) return true;
#pragma warning restore CS0618 // 'PdfOutline' is obsolete
                }
            }
            return false;
        }

        #region implementation of INotifyPropertyChanged
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The setters pass their names explicitly, so the CallerMemberName default is not relied
        /// on there.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "") { PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name)); }
        #endregion implementation of INotifyPropertyChanged

        /// <summary>
        /// Keys are the upper-case category texts accepted when _ConvertInterpreterTextToFileName
        /// is true; values are bare PDF file names, later prefixed by the constructor.
        /// </summary>
        static Dictionary<string, string> DictInterpreterTextToFileName = new Dictionary<string, string>
            { { "APL PRIMITIVE", "APL64_APL_PRIMITIVE.pdf" }
            , { "FUNCTION", "APL64_FUNCTION.pdf" }
            , { "SYSTEM COMMAND", "APL64_SYSTEM_COMMAND.pdf" }
            , { "SYSTEM FUNCTION", "APL64_SYSTEM_FUNCTION.pdf" }
            , { "SYSTEM VARIABLE", "APL64_SYSTEM_VARIABLE.pdf" }
            , { "USER COMMAND", "APL64_USER_COMMAND.pdf" }
            , { "CONTROL STRUCTURE", "APL64_CONTROL_STRUCTURE.pdf" }
            };

        /// <summary>
        /// Selects the string test applied to each outline's text: Equals, Contains, StartsWith or
        /// EndsWith against the bookmark text.
        /// </summary>
        public enum PdfBookMarkSearchOptions { ExactMatch, Contains, BeginsWith, EndsWith }
    }
}

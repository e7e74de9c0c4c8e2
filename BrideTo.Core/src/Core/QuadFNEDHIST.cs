/*
 * Implements ⎕FnEdHist, which reports the edit history (a DceasInfo on a function's CodeBlock) in
 * one of five output forms chosen by the optional left argument. The left argument is checked
 * first. The right argument is then trimmed and either answered with the help text from
 * GetQuadFnEdHistDoc or resolved to a symbol. That symbol must be in the workspace name list,
 * parse to a non-null Sym and not be locked. KBYTES and the XML forms serialize the history with
 * DceasInfo.SerializeToXML, while APL and RAWAPL build a header row plus one row per edit.
 */
using BrideTo.Data;
using System;
using System.Linq;
using System.Text;

namespace BrideTo.Core
{
    partial class Quad
    {
        /// <summary>
        /// Help lines returned for '?' or 'help'; GetQuadFnEdHistDoc joins them into one character
        /// vector.
        /// </summary>
        static string[] QuadFnEdHistDoc =
        {
            "⎕FnEdHist  help document for ⎕FnEdHist:",
            "  Format:  {sinkTarget} ⍺ ⎕FnEdHist fnName   ⍝ ⍺ is optional",
            "  ⍺: Output type: One of 'APL' or 'XML' or 'RAWAPL' or 'RAWXML' or 'KBYTES'. Default is APL.",
            "     When output type is 'APL' or 'XML' ⎕FnEdHist returns a nested tabular structure:",
            "        Four columns: Offset, Removed Text, and Inserted Text, and Top Revsion Number",
            "        Within any single edit the offset, removed text and inserted text correspond.",
            "        Each revision may have one or more edits.",
            "        The Top Revision Number identifies the revision number of the union of the edits within a revision.",
            "        The first row will be the headers, which are not to be modified.",
            "        An empty revision (a revision with no edits within the given function, which can",
            "        happen in the XML format as code blocks are shared), is a single row and zeros for the offset.",
            "    When output type is 'RAWAPL' or 'RAWXML' ⎕FnEdHist returns raw edit history data:",
            "        Canonical line numbers are replaced with :Return index of code",
            "        Windows new line marks embedded in manipulated text are replaced with larger black and white moon glyph.",
            "        White space marks embedded in manipulated text are replaced with larger white and yellow moon glyph.",
            "    When output type is 'KBYTES':",
            "        The number of kilobytes required to store the serialized edit history.",
            "  fnName: A function name: text string or character scalar or one element vector to DFN code edit history.",
            "  fnName: '?' or 'help' to display this help text.",
            "  (NOTE ⎕SteCodePath auto saves to the file associated with the function.)",
            "  Example: MyOutput ← ⎕FnEdHist 'MyFn'           ⍝ fnName typed as text constant - type 'APL' default",
            "           MyOutput ← 'RAWAPL' ⎕FnEdHist 'MyFn'  ⍝ fnName typed as text constant - type XML unused features shown",
            "           MyOutput ← 'XML' ⎕FnEdHist 'MyFn'     ⍝ fnName typed as text constant - type XML the default canonical format",
            "           MyOutput ← 'RAWXML' ⎕FnEdHist 'MyFn'  ⍝ fnName typed as text constant - type XML unused features shown",
            "           MyOutput ← 'KBYTES' ⎕FnEdHist 'MyFn'  ⍝ fnName typed as text constant - output is an integer"
        };

        /// <summary>
        /// Left is null when called monadically, which gives the APL form. DomainError is raised
        /// for an unknown output type, a blank or unknown name, a locked function, or, except for
        /// KBYTES, a function without history.
        /// </summary>
        [DevStatus(Q.FNEDHIST, "CodeBy: Alex", dateOfCode: 13)]
        internal static Aval FNEDHIST(Apl apl, Aval left, Aval right)
        {
            string outputType = "APL";
            if (left != null)
            {
                string devis = left.GetString();
                outputType = devis.Trim().ToUpperInvariant();
                // Because of the Trim and ToUpperInvariant above, matching ignores case and
                // surrounding blanks, so ' xml ' selects XML.
                if (!new string[] { "APL", "RAWAPL", "XML", "RAWXML", "KBYTES" }.Contains(outputType))
                {
                    throw new DomainError($"⎕FnEdHist: Output type {outputType} not recognized.");
                }
            }
            string fnName = right.GetString();
            fnName = fnName.Trim();
            // The help request is tested before the blank-name check, so '?' returns the help text
            // even with a left argument, provided that argument passed validation.
            if (fnName.Equals("?") || fnName.Trim().ToUpperInvariant().Equals("HELP"))
            {
                return GetQuadFnEdHistDoc(apl);
            }
            if (string.IsNullOrWhiteSpace(fnName))
            {
                throw new DomainError($"⎕FnEdHist: Non-empty function name required.");
            }
            fnName = fnName.Trim();
            int trueRfn = 0;
            string[] vars = apl.SymTab.NameList(true, false, false, trueRfn);
            // The name must be in the symbol-table name list before ParseName is tried; both
            // failures give the same message.
            if (!vars.Contains(fnName))
            {
                throw new DomainError($"⎕FnEdHist: Cannot access the {fnName} in the current workspace.");
            }
            Sym fnSym = apl.ParseName(fnName, ParseNameFlags.Normal);
            if (fnSym == null)
            {
                throw new DomainError($"⎕FnEdHist: Cannot access the {fnName} in the current workspace.");
            }
            CodeBlock codeBlock = fnSym.Def.GetCodeBlock();
            if (codeBlock.IsLocked)
            {
                throw new DomainError($"⎕FnEdHist: Function {fnName} is locked.");
            }
            DceasInfo info = codeBlock.DceasInfo;
            Aval ret = null;
            if (outputType.Equals("KBYTES"))
            {
                // A function with no history reports 0 kilobytes instead of raising an error.
                if (info == null)
                {
                    ret = new Aval(0);
                }
                else
                {
                    string xmlStr = DceasInfo.SerializeToXML(info);
                    // Integer division by 1000 truncates: 2,500 UTF-8 bytes of XML gives 2, and
                    // anything under 1,000 bytes gives 0.
                    ret = new Aval(Encoding.UTF8.GetByteCount(xmlStr) / 1000);
                }
            }
            else
            {
                if (info == null)
                {
                    throw new DomainError($"⎕FnEdHist: Function {fnName} has no edit history.");
                }
                if (outputType == "XML" || outputType == "RAWXML")
                {
                    string xmlStr = DceasInfo.SerializeToXML(info);
                    // Only RAWXML turns the escaped newline and space entities back into
                    // Dceas.WinNL and a literal character; XML returns the serializer output
                    // unchanged.
                    if (outputType == "RAWXML")
                    {
                        xmlStr = xmlStr.Replace("&amp;#10;&amp;#13;", Dceas.WinNL);
                        xmlStr = xmlStr.Replace("&amp;#160;", " ");
                    }
                    // The XML forms return their text as a character vector directly and skip the
                    // IpDemote applied to the other results.
                    return new Aval(xmlStr.ToCharArray());
                }
                // The result is a (1+edits)-by-3 nested matrix filled row-major. Row 0 holds the
                // three headers, and edit ii goes to row ii+1 at flat indices 3(ii+1), 3(ii+1)+1
                // and 3(ii+1)+2, so the first edit fills indices 3, 4 and 5.
                ret = new Aval(DT.Aval, new int[] { 1 + info.listDceas.Count, 3 });
                ret.UnPick(0, new Aval("Offset".ToCharArray()));
                ret.UnPick(1, new Aval("Removed_Text".ToCharArray()));
                ret.UnPick(2, new Aval("Inserted_Text".ToCharArray()));
                string removed, inserted;
                string canonicalViz = "␍␊";
                for (int ii = 0; ii < info.listDceas.Count; ii++)
                {
                    int aplrow = 1 + ii;
                    Dceas dceas = info.listDceas[ii];
                    ret.UnPick(aplrow * 3, new Aval(dceas.Offset));          //Offset
                    removed = dceas.RemovedText;
                    // Only the APL form swaps Windows line breaks for the visible ␍␊ pair; RAWAPL
                    // keeps the stored text as is.
                    if (outputType == "APL") removed = removed.Replace(Dceas.WinNL, canonicalViz);
                    ret.UnPick(aplrow * 3 + 1, new Aval(removed));          //Removed_Text
                    inserted = dceas.InsertedText;
                    if (outputType == "APL") inserted = inserted.Replace(Dceas.WinNL, canonicalViz);
                    ret.UnPick(aplrow * 3 + 2, new Aval(inserted));          //Inserted_Text
                }
            }
            ret.IpDemote();
            return ret;
        }
        private static Aval GetQuadFnEdHistDoc(Apl apl)
        {
            // The lines are joined with Dceas.WinNL into a single character vector, not returned
            // as a matrix.
            string docStr = String.Join(Dceas.WinNL, QuadFnEdHistDoc);
            char[] docCh = docStr.ToCharArray();
            Aval doc = new Aval(docCh).DemoteCharToZc();
            return doc;
        }
    }
}

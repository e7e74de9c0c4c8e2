using System.Text;
using System.Xml;
using Newtonsoft.Json;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Visual Representation System Function
/// </summary>
internal partial class Quad
{
    /// <summary>
    /// Retrieves the definition (text code) of an APL function from the workspace.
    /// </summary>
    /// <param name="apl">The APL execution context containing the workspace symbol table.</param>
    /// <param name="avLeft">The scope of the lookup.</param>
    /// <param name="avRight">The name of the function, optionally followed by the output format.</param>
    /// <returns>An Aval containing the code definition; returns a constant 1 if the symbol does not exist or is locked.</returns>
    [DevStatus(Q.VR, "CodeBy: Alex", "Done")]
    internal static Aval VR(Apl apl, Aval avLeft, Aval avRight)
    {
        // The left argument selects the scope in which the name is looked up.
        int scope = ParseScope(apl, avLeft);

        Quad.VrFmt vrFmt;
        Aval avFnName;
        // A scalar, a short vector, or a numeric vector is taken as the name alone with the
        // traditional format; a two-item vector is name then format.
        switch (avRight.Rank)
        {
            case 0:
                vrFmt = Quad.VrFmt.Trad;
                avFnName = avRight;
                break;
            case 1:
                switch (avRight.Type)
                {
                    case DT.Aval:
                        switch (avRight.Shape[0])
                        {
                            case 0:
                            case 1:
                                vrFmt = Quad.VrFmt.Trad;
                                avFnName = avRight;
                                break;
                            case 2:
                                // For a two-item nested vector the first item is the name and the
                                // second a format name, such as Xml.
                                avFnName = new Aval(avRight.AvalValues[0].GetString());
                                vrFmt = Quad.GetVrFmt(avRight.AvalValues[1].GetString());
                                break;
                            default:
                                throw new LengthError();
                        }
                        break;
                    case DT.Bool:
                    case DT.Int:
                    case DT.Double:
                        vrFmt = Quad.VrFmt.Trad;
                        avFnName = avRight;
                        break;
                    case DT.Zc:
                    case DT.Char:
                        vrFmt = Quad.VrFmt.Trad;
                        avFnName = avRight;
                        break;
                    case DT.String:
                        switch (avRight.Shape[0])
                        {
                            case 0:
                            case 1:
                                vrFmt = Quad.VrFmt.Trad;
                                avFnName = avRight;
                                break;
                            case 2:
                                // A two-item string vector holds the name and a format name.
                                avFnName = new Aval(avRight.StringValues[0]);
                                vrFmt = Quad.GetVrFmt(avRight.StringValues[1]);
                                break;
                            default:
                                throw new LengthError();
                        }
                        break;
                    default:
                        throw new DomainError();
                }
                break;
            default:
                throw new RankError();
        }
        // An unknown or unparsable name yields the constant 1 rather than an error.
        Sym sym = apl.ParseName(avFnName, ParseNameFlags.Normal);
        SymDef symDef = sym != null ? apl.SymDefAtScope(sym, scope) : null;
        if (symDef == null)
            return Aval.Const(MC.MCONE);

        try
        {
            CodeBlock codeBlock = symDef.GetCodeBlock();
            // A locked definition also yields 1, so callers cannot tell locked from missing.
            if (codeBlock.IsLocked)
                return Aval.Const(MC.MCONE);

            string[] fnLines = codeBlock.GetLines();
            int lines = fnLines.Length;

            if (vrFmt == Quad.VrFmt.Trad || vrFmt == Quad.VrFmt.InclLfd)
            {
                StringBuilder sb = new();

                // Line numbers start at the block's head line rather than at 0.
                int index = codeBlock.HeadLine;
                int lastIndex = codeBlock.TailLine;
                for (int i = 0; i < lines; ++i, ++index)
                {
                    // The header line is prefixed by the del symbol and carries no bracketed
                    // number.
                    if (i == 0)
                        sb.Append($"    {Tokens.DEL} {fnLines[0]}");
                    else
                    {
                        // Numbers of four or more digits get a wider field so that the text still
                        // lines up after the bracket.
                        if (index < 1000)
                            sb.Append($"\r{"[" + index.ToString() + "]",-6}{fnLines[i]}");
                        else
                            sb.Append($"\r{"[" + index.ToString() + "]",-7}{fnLines[i]}");
                    }
                }

                // The closing del is added only when at least one line was written, so an empty
                // definition gives empty text.
                if (lines > 0)
                    sb.Append($"\r    {Tokens.DEL}\r");

                // The fix time is appended as space-separated numbers, from year down to
                // millisecond.
                if (vrFmt == Quad.VrFmt.InclLfd)
                    sb.Append($"Last Fix Date: {codeBlock.Timestamp.Year} {codeBlock.Timestamp.Month} {codeBlock.Timestamp.Day} {codeBlock.Timestamp.Hour} {codeBlock.Timestamp.Minute} {codeBlock.Timestamp.Second} {codeBlock.Timestamp.Millisecond}\r");

                return Aval.MakeChars(sb.ToString());
            }

            DceasInfo dceasInfo;
            if (codeBlock.DceasInfo == null)
            {
                // If no DCEAS info then start fresh from code record
                dceasInfo = new DceasInfo()
                {
                    VrFnText = codeBlock.GetLines(), // can be null
                    listDceas = [],
                    LastFixDate = codeBlock.Timestamp,
                    FnName = avFnName.GetString()
                };
                // The lines are joined with CR LF here, whereas the traditional text above uses CR
                // alone.
                dceasInfo.currFnText = string.Join("\r\n", dceasInfo.VrFnText);
            }
            else
            {
                // Save in case DceasInfo has been modified
                dceasInfo = codeBlock.DceasInfo.Clone();
                // The clone is refreshed with the current lines so that the output matches the
                // definition as it now stands.
                dceasInfo.VrFnText = DceasInfo.CloneVrFnText(fnLines);
            }

            // ⎕VR[3] serialized XML
            string xmlDceas = DceasInfo.SerializeToXML(dceasInfo);
            if (vrFmt == Quad.VrFmt.Xml)
                return new Aval(xmlDceas.ToCharArray());

            // ⎕VR[4] serialized JSON
            XmlDocument doc = new();
            // JSON is produced by converting the XML form, so both formats always carry the same
            // content.
            doc.LoadXml(xmlDceas);
            string jsonDceas = JsonConvert.SerializeXmlNode(doc);
            return new Aval(jsonDceas.ToCharArray());
        }
        catch (TypeCheckError)
        {
            // A type check failure while reading the definition is reported as 1, the same as for
            // a missing name.
            return Aval.Const(MC.MCONE);
        }
    }

    internal static VrFmt GetVrFmt(string s)
    {
        // The format name is matched case-insensitively against the enum names; anything else is a
        // domain error.
        if (!Enum.TryParse(typeof(VrFmt), s, true, out object x))
            throw new DomainError();

        return (VrFmt)x;
    }
} // Quad

#region ENUM VrFmt
/// <summary>
/// enum VR Format
/// </summary>
internal partial class Quad
{
    /// <summary>
    /// enum VR Format
    /// </summary>
    internal enum VrFmt
    {
        /// <summary>
        /// Traditional formatted function representation
        /// </summary>
        Trad = 0,

        /// <summary>
        /// Traditional formatted function representation w/LFD stamp
        /// </summary>
        InclLfd = 1,

        /// <summary>
        /// Dyalog DCEAS XML
        /// </summary>
        Xml = 2,

        /// <summary>
        /// Dyalog DCEAS JSON
        /// </summary>
        Json = 3

    } // VrFmt
} // Quad
#endregion

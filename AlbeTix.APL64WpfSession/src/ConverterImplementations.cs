/*
 * Static helpers for the session views. They parse and format numbers in the invariant culture,
 * indent and trim APL statement text, translate between FnStmtFlags and DebugFlags, and compose a
 * DrawingGroup image for a set of debug flags. The image builder takes named drawings from a
 * resource dictionary loaded once for the type and copies their children into a new group in a
 * fixed order. A resource that cannot be read adds nothing.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Diagnostics;
using BrideTo.Core;

namespace AlbeTix.APL64WpfSession
{
    public class ConverterImplementations
    {
        /// <summary>
        /// Bookmark restarts the numbering at 0, so DebugImageHeight is 15, DebugImageWidth is 16,
        /// Break is 1 and Stop is 2. Counting on, Mod is also 15 and Error is also 16.
        /// </summary>
        public enum DebugImageOpts { DebugImageHeight = 15, DebugImageWidth, Bookmark = 0, Break, Stop, Trace, Susp, Run, 
                 Pend, Exit, SuspUnloc, RunUnloc, PendUnloc, ExitUnloc, SIDamage, Delta, Exec,
                Mod, Error, RegOpen, RegClosing, RegClosed, RegionBody, RegionEnd, RegErrorOpen, RegErrorEnd }
        /// <summary>
        /// Strips dollar signs, commas and spaces, so "$1,234.50" becomes "1234.50".
        /// </summary>
        public static String RemoveCurrencyFormat(String value)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(value);
            sb.Replace("$", "");
            sb.Replace(",", "");
            sb.Replace(" ", "");
            return sb.ToString();
        }
        public static double StringToDouble(String value)
        {
            double d = 0;
            String v = RemoveCurrencyFormat(value);
            // Only a decimal point is allowed, so a sign, exponent or other symbol fails the parse
            // and yields 0. An empty or whitespace string also yields 0, without parsing.
            if ((!String.IsNullOrWhiteSpace(v)) &&
                (!double.TryParse(v, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out d)))
            {
                d = 0;
            }
            return d;
        }
        public static String DoubleToString(double value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        public static String StringToPctOfDoubleAsString(String value, String pct)
        {
            // Returns value × pct / 100 with both inputs parsed in the invariant culture, while
            // the result is formatted in the current culture. "200" and "15" give "30".
            return ((Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture) * Convert.ToDouble(pct, System.Globalization.CultureInfo.InvariantCulture))/100).ToString();
        }
        public static String NormalizeAplStmtText(String text, String indentationPrefix, String lineDelimiter, bool trimString = true)
        {
            // Each delimited line loses its spaces and then gets indentationPrefix. Spaces go from
            // both ends when trimString is true, and only from the start otherwise. With prefix "
            // ", "a \n   b" split on "\n" becomes "  a\n  b".
            String[] stmts = text.Split(new String[] { lineDelimiter }, StringSplitOptions.None);
            stmts = stmts.Select(s => indentationPrefix + (trimString ? s.Trim(' ') : s.TrimStart(' '))).ToArray();
            // The last line can be empty only when indentationPrefix is empty and that line held
            // nothing but spaces; it is then set to a single space.
            if (stmts[stmts.Length - 1].Length == 0)
            {//last line should not be blank
                stmts[stmts.Length - 1] = " ";
            }
            return String.Join(lineDelimiter, stmts);
        }
        /// <summary>
        /// Translates flag by flag: Break becomes RegionOpenClosed, Exec becomes Ht4 and RegionOpen
        /// becomes Ht3. Flags with no match leave DebugFlags.Null.
        /// </summary>
        public static DebugFlags GetDebugFlagsFromFnStmtFlags(FnStmtFlags fsf)
        {
            DebugFlags df = DebugFlags.Null;
            if (fsf.HasFlag(FnStmtFlags.Bookmark))
            {
                df |=  DebugFlags.Bookmark;
            }
            if (fsf.HasFlag(FnStmtFlags.Break))
            {
                df |=  DebugFlags.RegionOpenClosed;
            }
            if (fsf.HasFlag(FnStmtFlags.Stop))
            {
                df |=  DebugFlags.Stop;
            }
            if (fsf.HasFlag(FnStmtFlags.Trace))
            {
                df |=  DebugFlags.Trace;
            }
            if (fsf.HasFlag(FnStmtFlags.Mod))
            {
                df |=  DebugFlags.Mod;
            }
            if (fsf.HasFlag(FnStmtFlags.Error))
            {
                df |=  DebugFlags.Error;
            }
            if (fsf.HasFlag(FnStmtFlags.Exec))
            {
                df |=  DebugFlags.Ht4;
            }
            if (fsf.HasFlag(FnStmtFlags.RegionOpen))
            {
                df |=  DebugFlags.Ht3;
            }
            return df;
        }
        /// <summary>
        /// The reverse of the mapping above, except that Bookmark has no counterpart here, so a
        /// round trip through both methods drops it.
        /// </summary>
        public static FnStmtFlags GetFnStmtFlagsFromDebugFlags(DebugFlags df)
        {
            FnStmtFlags stmtFlgs = FnStmtFlags.None;
            if (df.HasFlag(DebugFlags.RegionOpenClosed))
            {
                stmtFlgs |= FnStmtFlags.Break;
            }
            if (df.HasFlag(DebugFlags.Stop))
            {
                stmtFlgs |= FnStmtFlags.Stop;
            }
            if (df.HasFlag(DebugFlags.Trace))
            {
                stmtFlgs |= FnStmtFlags.Trace;
            }
            if (df.HasFlag(DebugFlags.Mod))
            {
                stmtFlgs |= FnStmtFlags.Mod;
            }
            if (df.HasFlag(DebugFlags.Error))
            {
                stmtFlgs |= FnStmtFlags.Error;
            }
            if (df.HasFlag(DebugFlags.Ht4))
            {
                stmtFlgs |= FnStmtFlags.Exec;
            }
            if (df.HasFlag(DebugFlags.Ht3))
            {
                stmtFlgs |= FnStmtFlags.RegionOpen;
            }
            return stmtFlgs;
        }
        /// <summary>
        /// Loaded once when the type initializes; every drawing name used below is looked up in
        /// this dictionary.
        /// </summary>
        private static ResourceDictionary rd = new ResourceDictionary { Source = new Uri("/AlbeTix.APL64WpfSession;component/ResourceDictDebugFlags.xaml", UriKind.RelativeOrAbsolute) };
        public static void AddChildrenInResourceToDrawingGroup(ref DrawingGroup dgTgt, String resourceName)
        {
            try
            {
                // A missing key, a resource that is not a DrawingGroup or any other exception is
                // swallowed. Children already added before the failure stay in dgTgt.
                DrawingGroup dgSrc = (DrawingGroup)rd[resourceName];
                for (int i = 0; i < dgSrc.Children.Count; i++)
                {
                    dgTgt.Children.Add(dgSrc.Children[i]);
                }
            }
            catch
            {
            }
        }
        public static DrawingGroup GetDebugImageDrawingGroup(DebugFlags df)
        {
            // Children are added in a fixed order, and a DrawingGroup draws later children on top.
            // Region marks therefore overlay the error and execution marks, which overlay the
            // breakpoint marks.
            DrawingGroup dgRet = new DrawingGroup();
            if (df.HasFlag(DebugFlags.Bookmark))
            {
                AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugBookmark");
            }
 
            if ((df & ( DebugFlags.Bookmark | DebugFlags.Break | DebugFlags.Stop | DebugFlags.Trace)) != DebugFlags.Null)
            {
                if ((df & DebugFlags.Bookmark) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugBookmark");
                }
                if ((df & DebugFlags.Break) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugBreak");
                }
                if ((df & DebugFlags.Stop) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugStop");
                }
                if ((df & DebugFlags.Trace) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugTrace");
                }
            }

            // Only one execution-state drawing is chosen: the first set flag in the order Ht2 to
            // Ht9. The SiDamage drawing is added on top independently.
            if ((df & (DebugFlags.Ht2 | DebugFlags.Ht3 | DebugFlags.Ht4 | DebugFlags.Ht5 | DebugFlags.Ht6 | DebugFlags.Ht7 | DebugFlags.Ht8 | DebugFlags.Ht9 | DebugFlags.SiDamage)) != DebugFlags.Null)
            {
                if ((df & DebugFlags.Ht2) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugSusp");
                }
                else if ((df & DebugFlags.Ht3) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugRun");
                }
                else if ((df & DebugFlags.Ht4) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugPend");
                }
                else if ((df & DebugFlags.Ht5) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugExit");
                }
                else if ((df & DebugFlags.Ht6) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugSuspUnloc");
                }
                else if ((df & DebugFlags.Ht7) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugRunUnloc");
                }
                else if ((df & DebugFlags.Ht8) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugPendUnloc");
                }
                else if ((df & DebugFlags.Ht9) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugExitUnloc");
                }
                if ((df & DebugFlags.SiDamage) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugSiDamage");
                }
            }

            // Adds the DebugError drawing when bit 0x40000000 of the flags is set.
            if ( ((int)df & 0x40000000) != 0 &&
                ((int)df & 0x40000000) != 0)
            {
                AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugError");
            }

            // Edited takes precedence over Exec, so only one of the two drawings is added.
            if ((df & ( DebugFlags.Edited | DebugFlags.Exec)) != DebugFlags.Null)
            {
                if ((df & DebugFlags.Edited) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "EditedHistory");
                }
                else if ((df & DebugFlags.Exec) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugExec");
                }
            }

            // An open region shows as closed when RegionOpenClosed is also set. Otherwise
            // RegionEnd takes precedence over RegionBody.
            if ((df & (DebugFlags.RegionOpen | DebugFlags.RegionBody | DebugFlags.RegionEnd | DebugFlags.RegionOpenClosed)) != DebugFlags.Null)
            {
                if ((df & DebugFlags.RegionOpen) != DebugFlags.Null)
                {
                    if ((df & DebugFlags.RegionOpenClosed) != DebugFlags.Null)
                    {
                        AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugRegClosed");
                    }
                    else
                    {
                        AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugRegOpen");
                    }
                }
                else if ((df & DebugFlags.RegionEnd) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugRegionEnd");
                }
                else if ((df & DebugFlags.RegionBody) != DebugFlags.Null)
                {
                    AddChildrenInResourceToDrawingGroup(ref dgRet, "DebugRegionBody");
                }
            }
            return dgRet;
        }
    }
}

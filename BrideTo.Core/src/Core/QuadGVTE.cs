/*
 * Implements ⎕GVTE. It returns a three-item nested vector of strings taken from the session value
 * tip for the text in the right argument. The optional left argument sets the scope through
 * ParseScope; without it, scope is 0. All three items start empty and stay empty when the trimmed
 * text is blank or ValueTipImpl returns null.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.GVTE, "CodeBy: Alex", dateOfCode: 11)]
        internal static Aval GVTE(Apl apl, Aval avLeft, Aval avRight)
        {
            int scope = 0;
            if (avLeft != null)
            {
                //If left arg not provided, the scope stays 0.
                scope = ParseScope(apl, avLeft);
            }
            Aval ret = new Aval(DT.Aval, 3);
            ret.UnPick(0, Aval.MakeChars(""));//First Try empty string for the type part.
            ret.UnPick(1, Aval.MakeChars(""));
            ret.UnPick(2, Aval.MakeChars(""));
            string text = avRight.GetString().Trim();
            if (!string.IsNullOrWhiteSpace(text))
            {
                //Call the backend helper function to perform the work below.
                SessToApl sessToApl = new SessToApl(apl);
                string valueTip = sessToApl.ValueTipImpl(text, 0, scope, int.MaxValue, false);
                if (valueTip != null)
                {
                    //Split by new line, then split first line by "{"
                    string[] lines = valueTip.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
                    // If the first line has a '{', the text before it becomes item 0 and the rest,
                    // with every '}' and ':' removed, becomes item 1, so 'abc{de:}' gives 'abc'
                    // and 'de'. Without one, the whole first line fills both items.
                    int index = lines[0].IndexOf('{');
                    if (index == -1)
                    {
                        ret.UnPick(0, Aval.MakeChars(lines[0]));
                        ret.UnPick(1, Aval.MakeChars(lines[0]));
                        ret.UnPick(2, Aval.MakeChars(lines[1]));
                    }
                    else
                    {
                        string left = lines[0].Substring(0, index);
                        string right = lines[0].Substring(index + 1).Replace("}", "").Replace(":", "");
                        ret.UnPick(0, Aval.MakeChars(left));
                        ret.UnPick(1, Aval.MakeChars(right));
                        ret.UnPick(2, Aval.MakeChars(lines[1]));
                    }
                }
            }
            ret.IpDemote();
            return ret;
        }
    }
}

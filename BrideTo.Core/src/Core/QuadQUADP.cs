/*
 * Implements quote-quad. Reading asks the host for a line through ASK, showing any prompt left by
 * the last assignment, then echoes prompt and input together and returns the input. Assigning
 * stores the text as that prompt and writes it out.
 */
using System;
using System.Threading.Tasks;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.QUADP, "CodeBy: Dana", "Done")]
        internal static Aval QUADP(Apl apl)
        {
            // Input runs on a worker task and the caller waits until a line is read; an error there comes back as it is.
            Task<Aval>  t = Task<Aval>.Factory.StartNew(() =>
            {
                string          sInput;
                Aval av, avRetn;

                if (apl.IsRunTime)
                    throw new RuntimeError("Quote-Quad input not supported in runtime system");
                // ASK receives a pair made of a title and the current prompt text.
                av = new Aval(DT.String, 2);
                av.UnPick(0, new Aval("Quote-Quad Input"));
                av.UnPick(1, new Aval(apl.QuadQuoteQuadInputPrompt));

                apl.AskSource = Apl.AskSources.QuoteQuadInput;
                sInput = ASK(apl, av, new Aval("")).GetString();
                // The prompt is used once and then cleared, so a later read shows none unless it
                // is assigned again.
                apl.QuadQuoteQuadInputPrompt = string.Empty;

                avRetn = new Aval(DT.Aval, 2);
                avRetn.UnPick(0, av.Pick(1));
                // Null input becomes a null second item, not an empty vector.
                avRetn.UnPick(1, sInput != null ? Aval.MakeChars(sInput) : null);
                return Aval.Demote(avRetn);
            });
            Aval avResult = t.GetAwaiter().GetResult();
            apl.OnOutput(avResult);
            // Only item 1, the input, is returned; the prompt in item 0 was only echoed.
            return avResult.Pick(1);
        }

        internal static void QUADP(Apl apl, Aval av)
        {
            // Joining with an empty string appends a newline, and TrimEnd removes it along with
            // any trailing whitespace, so "Name: " is stored as "Name:".
            apl.QuadQuoteQuadInputPrompt =
                string.Join(Environment.NewLine, av.GetString(), string.Empty).TrimEnd();

            apl.OnOutput(av, int.MaxValue, true);
        }
    }
}

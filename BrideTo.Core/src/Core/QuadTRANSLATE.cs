/*
 * Replaces characters of the right argument using a table built from the character vector returned
 * by AV, paired with the left argument, and keeps the right argument's String or character type.
 * An absent or empty left argument returns the right argument unchanged. Non-character arguments
 * raise DomainError.
 */
using System;

using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;


internal partial class Quad
{

    [DevStatus(Q.TRANSLATE, "CodeBy: Dana", "Done", "Need to do documentation")]
    internal static Aval TRANSLATE(Apl apl, Aval avLeft, Aval avRight)
    {
        if (avLeft == null)
            return avRight;

        string leftStr;

        switch (avLeft.Type)
        {
            case DT.Zc:
            case DT.Char:
            case DT.String:
                leftStr = avLeft.GetString();
                break;

            default:
                throw new DomainError("⎕TRANSLATE: Left Argument: Type not supported");
        }

        if (leftStr.Length == 0)
            return avRight;

        string rightStr;

        switch (avRight.Type)
        {
            case DT.Char:
            case DT.String:
            case DT.Zc:
                rightStr = avRight.GetString();
                break;

            default:
                throw new DomainError("⎕TRANSLATE: Right Argument: Unsupported type");
        }

        char[] charArray = rightStr.ToCharArray();

        var atomicVec = AV(apl);
        var avTranslation = atomicVec.AsChar();

        // The table has one entry per left-argument character and takes AV characters cyclically,
        // so a left argument longer than AV reuses AV from its start.
        char[] extend_av_trans_to_size_of_left_arg = new char[leftStr.Length];

        for (int i = 0; i < leftStr.Length; i++)
        {
            extend_av_trans_to_size_of_left_arg[i] = avTranslation[i % avTranslation.Length];
        }

        string final_av_transition_size = new string(extend_av_trans_to_size_of_left_arg);

        for (int i = 0; i < rightStr.Length; i++)
        {
            if (final_av_transition_size.Contains(rightStr[i]))
            {
                // IndexOf takes the first match, so a repeated table character maps to the left
                // character at its earliest position. For example, if AV starts a,b,c and the left
                // argument is xyz, then cab becomes zxy.
                int pos = final_av_transition_size.IndexOf(rightStr[i]);
                charArray[i] = leftStr[pos];
            }
        }

        if (avRight.Type == DT.String)
            return new Aval(new string(charArray));
        else
            return new Aval(charArray).DemoteCharToZc();
    }
}

/*
 * Returns the length of a character right argument after trailing copies of one character are
 * dropped, found by scanning backward to the first other character. The optional left argument
 * names that character as a scalar holding exactly one; without it a blank is used. Right
 * arguments of Zc or Char type are limited to rank one.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.NBLENGTH, "CodeBy: Sam", "Done", "TestBy: Sam", "Need to do documentation")]
    internal static Aval NBLENGTH(Apl apl, Aval avLeft, Aval avRight) {
        var chTrail = ' ';
        string str;

        if (avLeft != null) {
            switch (avLeft.Type) {
            case DT.String:
                if(avLeft.Rank != 0)
                    throw new RankError("⎕NBLENGTH: Left Arg");
                str = avLeft.GetString();
                if (str.Length != 1)
                    throw new LengthError("⎕NBLENGTH: Left Arg");
                chTrail = str[0];
                break;
            case DT.Zc:
            case DT.Char:
                if (avLeft.Rank != 0)
                    throw new RankError("⎕NBLENGTH: Left Arg");
                chTrail = avLeft.GetChar();
                break;
            default:
                throw new DomainError("⎕NBLENGTH: Left Arg");
            }
        }
        switch (avRight.Type) { // verify that the right side has rank < 2
            case DT.String:
                str = avRight.GetString();
                break;
            case DT.Zc:
            case DT.Char:
                if (avRight.Rank > 1)
                    throw new RankError("⎕NBLENGTH: Right Arg (Char): Rank > 1");
                str = new string(avRight.AsChar());
                break;
            default:
                throw new DomainError("⎕NBLENGTH: Right Arg: Type not supported");
        }
        // For "ab  " with the default blank, the scan stops at index 1 and returns 2; an all-blank
        // or empty string returns 0.
        for (int i = str.Length - 1; i >= 0; --i) {
            if (str[i] != chTrail)
                return new Aval(i + 1);
        }
        return new Aval(0);
    } // NBLENGTH
}

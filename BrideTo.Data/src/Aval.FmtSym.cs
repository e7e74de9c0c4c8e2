/*
 * Defines token kinds, a token value holding a char, num and str, and fetch kinds whose aliases
 * share values.
 */
namespace BrideTo.Data {
    internal enum FmtTokenType {
        ER = 0,
        NM = 1,
        CH = 2,
        ST = 3,
    }

    internal struct FmtTokenValue {
        internal char ch;
        internal int num;
        internal int str;
    }

    internal enum FetchType {
        C = 0,
        B = 1,
        I = 2,
        F = 3,
        N = 4,
        CHAR = C, INT = I, FLOAT = F, BOOLEAN = N, InvertCellFrame = I,
    }
}

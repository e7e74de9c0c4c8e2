/*
 * Collects prompt strings from the left argument and hands them, together with an optional batName
 * and an integer timeout from the right argument, to apl.OnAskL. A nested vector on the left
 * supplies batName as its first item and the prompts as its second item. Every other accepted left
 * argument supplies only prompts. Shapes or types outside the accepted ones end in a RankError or
 * DomainError before OnAskL is reached. Whatever OnAskL returns goes through Aval.Demote before it
 * is returned.
 */
using BrideTo.Data;
using aMC = BrideTo.Data.MC;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus(Q.ASKL, "CodeBy: Alex",
        null, null, null, null, null, null, null, null, 11)]
        internal static Aval ASKL(Apl apl, Aval left, Aval right)
        {
            // The run-time check comes first, so in run-time mode no argument is validated. Even a
            // badly shaped left argument then gives this DomainError.
            if ( apl.IsRunTime )
                throw new DomainError("Available only APL64 Developer version");

            // Both keep these defaults unless a branch below sets them. OnAskL therefore receives
            // an empty batName for every left argument that is not a nested vector.
            string[] inArgsArray = new string[0];
            string batName = "";

            switch ( left.Type )
            {
                // A string-typed scalar yields one prompt, while a string vector supplies its
                // items directly as the prompts, one per element.
                case DT.String:

                    switch ( left.Rank )
                    {
                        case 0:
                            inArgsArray = new[] { left.GetString() };
                            break;

                        case 1:
                            inArgsArray = left.StringValues;
                            break;

                        default:
                            throw new RankError("⎕ASKL: Left argument rank > 1");
                    }

                    break;

                case DT.Zc:
                case DT.Char:

                    // A character scalar or vector gives exactly one prompt; each matrix row
                    // becomes one prompt.
                    switch ( left.Rank )
                    {
                        case 0:
                        case 1:
                            inArgsArray = new[] { left.GetString() };
                            break;

                        case 2:

                            // Rows are rebuilt from the flat ravel in row-major order at index j +
                            // i×columns. For a 2×3 matrix, row 0 joins elements 0, 1 and 2, and
                            // row 1 joins elements 3, 4 and 5. A matrix with zero rows gives an
                            // empty prompt array.
                            inArgsArray = new string[left.Shape[0]];
                            for ( int i = 0; i < left.Shape[0]; i++ )
                            {
                                var sb = new System.Text.StringBuilder();
                                for ( int j = 0; j < left.Shape[1]; j++ )
                                {
                                    string pickedString = left.Pick(j + i * left.Shape[1]).GetString();
                                    sb.Append(pickedString);
                                }

                                inArgsArray[i] = sb.ToString();
                            }

                            break;

                        default:
                            // Character arrays of rank 3 or more are rejected here with an empty
                            // message, whereas the string and nested branches give a message that
                            // names the cause.
                            throw new RankError("");
                    }

                    break;

                case DT.Aval:

                    switch ( left.Rank )
                    {
                        case 0:
                            inArgsArray = new[] { left.GetString() };
                            break;

                        case 1:

                            // For a nested vector, item 0 becomes batName and item 1 holds the
                            // prompts. Items after the second are not read.
                            batName = left.Pick(0).GetString();

                            switch ( left.Pick(1).Type )
                            {
                                case DT.Zc:
                                case DT.Char:

                                    switch ( left.Pick(1).Rank )
                                    {
                                        case 0:
                                        case 1:
                                            inArgsArray = new[] { left.Pick(1).GetString() };
                                            break;

                                        case 2:
                                            // This applies the same row-major joining as the plain
                                            // character matrix, but to item 1.
                                            inArgsArray = new string[left.Pick(1).Shape[0]];
                                            for ( int i = 0; i < left.Pick(1).Shape[0]; i++ )
                                            {
                                                var sb = new System.Text.StringBuilder();
                                                for ( int j = 0; j < left.Pick(1).Shape[1]; j++ )
                                                {
                                                    string pickedString = left.Pick(1).Pick(j + i * left.Pick(1).Shape[1])
                                                        .GetString();
                                                    sb.Append(pickedString);
                                                }

                                                inArgsArray[i] = sb.ToString();
                                            }
                                            break;

                                        default:
                                            throw new RankError("");
                                    }

                                    break;

                                case DT.String:
                                    inArgsArray = left.Pick(1).StringValues;
                                    break;

                                // A nested item 1 gives one prompt per element when it is a
                                // vector. When it is a matrix, it gives one prompt per row, each
                                // row being the joined text of its elements taken from AvalValues
                                // at j + i×columns.
                                case DT.Aval:

                                    switch ( left.Pick(1).Rank )
                                    {
                                        case 0:
                                            inArgsArray = new[] { left.Pick(1).GetString() };
                                            break;

                                        case 1:
                                            inArgsArray = new string[left.Pick(1).Shape[0]];
                                            for ( int i = 0; i < left.Pick(1).Shape[0]; i++ )
                                            {
                                                string pickedString = left.Pick(1).Pick(i).GetString();
                                                inArgsArray[i] = pickedString;
                                            }

                                            break;
                                        case 2:
                                            inArgsArray = new string[left.Pick(1).Shape[0]];
                                            for ( int i = 0; i < left.Pick(1).Shape[0]; i++ )
                                            {
                                                var sb = new System.Text.StringBuilder();
                                                for ( var j = 0; j < left.Pick(1).Shape[1]; j++ )
                                                {
                                                    string pickedString =
                                                        left.Pick(1).AvalValues[j + i * left.Pick(1).Shape[1]]
                                                            .GetString();
                                                    sb.Append(pickedString);
                                                }

                                                inArgsArray[i] = sb.ToString();
                                            }

                                            break;

                                        default:
                                            throw new RankError("");
                                    }

                                    break;

                                default:
                                    throw new DomainError("⎕ASKL: Left argument data type");
                            }

                            break;

                        default:
                            throw new RankError("⎕ASKL: Left argument rank > 1");
                    }

                    break;

                default:
                    throw new DomainError("⎕ASKL: Left argument data type");
            }

            // The right argument is read as a single integer and passed to OnAskL as the timeout,
            // with no range check here.
            int timeout = right.GetInt();

            Aval res = apl.OnAskL(batName, inArgsArray, timeout);

            res = Aval.Demote(res);

            return res;
        }

    }
}

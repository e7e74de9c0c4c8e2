/*
 * Implements ⎕VP, which reads and tunes the shared value pool kept as static state on Aval. VP
 * first splits its right argument into an action name and an optional argument, then dispatches on
 * the lower-cased action. Queries return a value. Settable options return the current value when
 * no argument was given, or store a new, clamped value and return null. Limits given in GB or
 * seconds are converted to bytes or milliseconds before being stored, and reported values are
 * converted back.
 */
using System.Diagnostics;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Value Pool System Function
/// </summary>
internal partial class Quad
{
    /// <summary>
    /// The right argument is either a character string naming the action alone, or a vector whose
    /// first item is the action and whose remaining items form the argument; av stays null when
    /// there is no argument, and the switch below uses that null to tell a query from a set.
    /// </summary>
    [DevStatus(Q.VP, "CodeBy: Casey", "Done")]
    internal static Aval VP(Apl apl, Aval left, Aval right)
    {
        string s;
        Aval av = null;
        switch (right.IsChars())
        {
            // A plain character argument, such as 'Size', is taken whole as the action name, so it
            // never carries an argument.
            case true:
                s = right.GetString();
                break;
            default:
                // An empty non-character argument has no action name to pick, so it is rejected
                // before item 0 is read.
                if (right.Nelm == 0)
                    throw new LengthError();
                s = right.PickString(0);
                switch (right.Type)
                {
                    // Only scalars and vectors are accepted here. With exactly two items the
                    // second is used as is, so 'MinArray' 100 passes the scalar 100; with three or
                    // more, items 1 onward are gathered into a new vector, so 'X' 1 2 gives av the
                    // two-item vector 1 2.
                    case DT.Aval:
                        if (right.Rank > 1)
                            throw new RankError();
                        if (right.Nelm > 1)
                        {
                            if (right.Nelm == 2)
                                av = right.Pick(1);
                            else
                            {
                                List<Aval> l = [];
                                for (int i = 1; i < right.Nelm; i++)
                                    l.Add(right.Pick(i));

                                av = new Aval(l.ToArray());
                            }
                        }
                        break;
                    // For a character-typed argument the second item is rebuilt as a character
                    // value from its string, while three or more items are gathered as in the
                    // nested case.
                    case DT.Char:
                        if (right.Rank > 1)
                            throw new RankError();
                        if (right.Nelm > 1)
                        {
                            if (right.Nelm == 2)
                                av = Aval.MakeChars(right.PickString(1), true);
                            else
                            {
                                List<Aval> l = [];
                                for (int i = 1; i < right.Nelm; i++)
                                    l.Add(right.Pick(i));

                                av = new Aval(l.ToArray());
                            }
                        }
                        break;
                    // Numeric and other element types end here with a domain error.
                    default:
                        throw new DomainError();
                }
                break;
        }

        // Actions match case-insensitively, so 'resetperiod' and 'ResetPeriod' reach the same
        // branch; an unmatched name ends in the default branch's argument error.
        switch (s.ToLower())
        {
            case "help":
            case "?":
                // Pure queries reject any argument; 'help' returns the usage text built as a
                // character matrix, one row per line.
                if (av != null)
                    throw new ArgumentError($"⎕VP '{s.ToLower()}' does not accept an argument");

                return new Aval(Aval.MakeCharMat(["⎕VP '?' or 'help'            ⍝ help information",
                    "⎕VP 'Enable' [bool]          ⍝ get/set value pool enabled state",
                    "⎕VP 'Size'                   ⍝ get current value pool size (GB)",
                    "⎕VP 'ItemCount'              ⍝ get current value pool item count",
                    "⎕VP 'ItemSize'               ⍝ get value pool item size",
                    "⎕VP 'MinArray' [int]         ⍝ get/set minimum array length cached in value pool ",
                    "⎕VP 'PageCount'              ⍝ get current value pool page count",
                    "⎕VP 'PageSize'               ⍝ get value pool page size",
                    "⎕VP 'Reset'                  ⍝ force value pool reset",
                    "⎕VP 'ResetPeriod' [num]      ⍝ get/set value pool reset evaluation period (secs)",
                    "⎕VP 'ResetSizeLimit' [num]   ⍝ get/set value pool reset size limit (GB)",
                    "⎕VP 'ResetItemLimit' [int]   ⍝ get/set value pool reset item count limit",
                    "⎕VP 'ResetRateLimit' [num]   ⍝ get/set value pool reset growth rate limit (GB/sec)",
                    "⎕VP 'ResetRateWindow' [num]  ⍝ get/set value pool reset growth rate window (secs)",
                    "⎕VP 'ResetCount'             ⍝ get value pool cumulative reset count",
                    "⎕VP 'ResetGB'                ⍝ get value pool cumulative reset size (GB)",
                    "⎕VP 'State'                  ⍝ get value pool state",
                ]));

            case "minarray":
                // Settable options share this shape: no argument returns the current value,
                // otherwise the new value is stored and the branch breaks out to return null.
                if (av == null)
                    return new Aval(Aval.GetMinPool());
                
                Aval.SetMinPool(av.GetInt());
                break;

            case "enable":
                if (av == null)
                    return new Aval(Aval.GetMemPool());

                Aval.SetMemPool(av.GetBool());
                break;

            case "reset":
                // Besides purging the pool, the cumulative reset counters are zeroed and the
                // growth-rate baseline restarts at the current Stopwatch timestamp with size 0, so
                // later growth is measured from this moment rather than across the reset.
                if (av != null)
                    throw new ArgumentError($"⎕VP 'PoolReset' does not accept an argument");

                Aval.PurgePool();
                Aval.PoolResetCount = 0L;
                Aval.PoolResetBytes = 0;
                Aval.PoolGrowthRate = 0;
                Aval.PoolGrowthLastTime = Stopwatch.GetTimestamp();
                Aval.PoolGrowthLastSize = 0L;
                break;

            case "size":
                if (av != null)
                    throw new ArgumentError($"⎕VP 'PoolSize' does not accept an argument");

                // Sizes are held in bytes and reported through Aval.ToGB; ItemCount, ItemSize,
                // PageCount and PageSize are returned unconverted.
                return new Aval(Aval.ToGB(Aval.PoolSize()));

            case "itemcount":
                if (av != null)
                    throw new ArgumentError($"⎕VP 'PoolItemCount' does not accept an argument");

                return new Aval(Aval.PoolCount());

            case "itemsize":
                if (av != null)
                    throw new ArgumentError($"⎕VP 'PoolItemSize' does not accept an argument");

                return new Aval(Aval.PoolItemSize);

            case "pagecount":
                if (av != null)
                    throw new ArgumentError($"⎕VP 'PoolPageCount' does not accept an argument");

                return new Aval(Aval.PoolPageCount);

            case "pagesize":
                if (av != null)
                    throw new ArgumentError($"⎕VP 'PoolPageSize' does not accept an argument");

                return new Aval(Aval.PoolPageSize);

            case "resetperiod":
                // The period is stored in milliseconds but read and written in seconds.
                if (av == null)
                    return new Aval(Aval.PoolResetPeriod / 1000.0);

                // Seconds are scaled to milliseconds and truncated to int before clamping, so 0.1
                // becomes 100 and is raised to 250, while 2.5 becomes 2500.
                int i1 = (int)(av.GetDouble() * 1000);
                i1 = Math.Max(250, i1);    // limit to ¼ second
                Aval.PoolResetPeriod = i1;
                break;

            case "resetsizelimit":
                if (av == null)
                    return new Aval(Aval.ToGB(Aval.PoolResetSizeLimit));

                // The limit is given in GB and stored in bytes after clamping to at least 0.5, so
                // 2 is stored as 2147483648 and 0.2 as 536870912.
                double limit = av.GetDouble();
                limit = Math.Max(0.5, limit);    // limit to 0.5GB
                Aval.PoolResetSizeLimit = (long)(limit * 1024 * 1024 * 1024);
                break;

            case "resetitemlimit":
                if (av == null)
                    return new Aval(Aval.PoolResetItemLimit);

                // Item limits below 5000 are raised to 5000; no unit conversion applies.
                long l1 = av.GetLong();
                l1 = Math.Max(5000, l1);    // limit to 5K items
                Aval.PoolResetItemLimit = l1;
                break;

            case "resetratelimit":
                if (av == null)
                    return new Aval(Aval.ToGB(Aval.PoolResetRateLimit));

                // The rate is given in GB per second, clamped to at least 0.1 and stored as bytes
                // per second, so 1 becomes 1073741824.
                double rate = av.GetDouble();
                rate = Math.Max(1 / 10.0, rate);    // limit to 0.1GB
                Aval.PoolResetRateLimit = rate * 1024 * 1024 * 1024;
                break;

            case "resetratewindow":
                if (av == null)
                    return new Aval(Aval.PoolResetRateWindow);

                // The window stays in seconds and is raised to at least 1.
                double window = av.GetDouble();
                window = Math.Max(1, window);    // limit to 1 second
                Aval.PoolResetRateWindow = window;
                break;

            case "resetcount":
                // These cumulative counters are zeroed by the 'Reset' action above.
                if (av != null)
                    throw new ArgumentError($"⎕VP 'PoolResetCount' does not accept an argument");

                return new Aval(Aval.PoolResetCount);

            case "resetgb":
                if (av != null)
                    throw new ArgumentError($"⎕VP 'PoolResetGB' does not accept an argument");

                return new Aval(Aval.ToGB(Aval.PoolResetBytes));

            case "state":
                // State returns one row per option: name, current value and a ⍝-prefixed
                // description, covering the help text's options except help, Reset and State.
                List<Aval> result = [];
                if (av == null)
                {
                    result.Add(Aval.MakeChars("Enable"));
                    result.Add(new Aval(Aval.GetMemPool()));
                    result.Add(Aval.MakeChars("⍝value pool enabled state"));
                    result.Add(Aval.MakeChars("MinArray"));
                    result.Add(new Aval(Aval.GetMinPool()));
                    result.Add(Aval.MakeChars("⍝minimum array length cached in value pool "));
                    result.Add(Aval.MakeChars("Size"));
                    result.Add(new Aval(Aval.ToGB(Aval.PoolSize())));
                    result.Add(Aval.MakeChars("⍝current value pool size (GB)"));
                    result.Add(Aval.MakeChars("ItemCount"));
                    result.Add(new Aval(Aval.PoolCount()));
                    result.Add(Aval.MakeChars("⍝current value pool item count"));
                    result.Add(Aval.MakeChars("ItemSize"));
                    result.Add(new Aval(Aval.PoolItemSize));
                    result.Add(Aval.MakeChars("⍝value pool item size"));
                    result.Add(Aval.MakeChars("PageCount"));
                    result.Add(new Aval(Aval.PoolPageCount));
                    result.Add(Aval.MakeChars("⍝current value pool page count"));
                    result.Add(Aval.MakeChars("PageSize"));
                    result.Add(new Aval(Aval.PoolPageSize));
                    result.Add(Aval.MakeChars("⍝value pool page size"));
                    result.Add(Aval.MakeChars("ResetPeriod"));
                    result.Add(new Aval(Aval.PoolResetPeriod / 1000.0));
                    result.Add(Aval.MakeChars("⍝value pool reset evaluation period (secs)"));
                    result.Add(Aval.MakeChars("ResetSizeLimit"));
                    result.Add(new Aval(Aval.ToGB(Aval.PoolResetSizeLimit)));
                    result.Add(Aval.MakeChars("⍝value pool reset size limit (GB)"));
                    result.Add(Aval.MakeChars("ResetItemLimit"));
                    result.Add(new Aval(Aval.PoolResetItemLimit));
                    result.Add(Aval.MakeChars("⍝value pool reset item count limit"));
                    result.Add(Aval.MakeChars("ResetRateLimit"));
                    result.Add(new Aval(Aval.ToGB(Aval.PoolResetRateLimit)));
                    result.Add(Aval.MakeChars("⍝value pool reset growth rate limit (GB/sec)"));
                    result.Add(Aval.MakeChars("ResetRateWindow"));
                    result.Add(new Aval(Aval.PoolResetRateWindow));
                    result.Add(Aval.MakeChars("⍝value pool reset growth rate window (secs)"));
                    result.Add(Aval.MakeChars("ResetCount"));
                    result.Add(new Aval(Aval.PoolResetCount));
                    result.Add(Aval.MakeChars("⍝value pool cumulative reset count"));
                    result.Add(Aval.MakeChars("ResetGB"));
                    result.Add(new Aval(Aval.ToGB(Aval.PoolResetBytes)));
                    result.Add(Aval.MakeChars("⍝value pool cumulative reset size (GB)"));

                    object values = result.ToArray();
                    // Items were added in groups of three, so Count / 3 gives the row count: 14
                    // options make 42 items and a 14 by 3 nested matrix.
                    return new Aval(DT.Aval, [result.Count / 3, 3], values);
                }

                // Passing an argument with 'State' is refused with a nonce error.
                throw new NonceError($"⎕VP 'State' setting not yet supported");

            default:
                throw new ArgumentError($"⎕VP '{s?.ToString()}' is not a recognized action");
        }
        // Setter branches break out to here, so a successful set returns null.
        return null;
    }
}

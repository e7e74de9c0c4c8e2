/*
 * Combines two sequences of rendered log lines into one by repeatedly taking whichever current
 * head has the lower entry number, then draining the rest of the other. Inputs that ascend by Num
 * give an ascending result in a single pass.
 */
using System.Collections.Generic;

namespace AlbeTix.Modularity;

internal class Rendered
{
    public long Num;
    public string Message;
}

internal static class RenderedEntryExtensions
{
    internal static IEnumerable<Rendered> Merge(this IEnumerable<Rendered> xs, IEnumerable<Rendered> ys)
    {
        using var x = xs.GetEnumerator();
        using var y = ys.GetEnumerator();
        var anyx = x.MoveNext();
        var anyy = y.MoveNext();
        while (anyx && anyy)
        {
            // On equal numbers, y's line goes first.
            if (x.Current.Num < y.Current.Num)
            {
                yield return x.Current;
                anyx = x.MoveNext();
            }
            else
            {
                yield return y.Current;
                anyy = y.MoveNext();
            }
        }
        while (anyx)
        {
            yield return x.Current;
            anyx = x.MoveNext();
        }
        while (anyy)
        {
            yield return y.Current;
            anyy = y.MoveNext();
        }
    }
}

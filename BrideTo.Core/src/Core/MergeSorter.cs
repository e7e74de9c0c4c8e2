namespace BrideTo.Core;
#nullable enable

using System.Runtime.CompilerServices;
using BrideTo.Data;
using static System.Runtime.CompilerServices.MethodImplOptions;

public partial class Prim
{
    public partial class NewDeal
    {
        // crude translation from C

        public Aval DoDeal()
        {
            // Each slot gets a key in [i, right); the loop writes only the first left slots of
            // throws.
            for (var i = 0; i < left; i++)
            {
                throws[i] = Throw(i);
            }
            // Links are threaded through the same indices as throws, with left serving as the end
            // mark.
            var sorter = new MergeSorter(throws, links, left);
            head = sorter.Sort();
            // The merge chain ends up in the opposite direction, so it is reversed before the
            // swaps walk it.
            ReverseLinks();  // returning to lower addressing end of VECTOR
            for (var i = 0; i < left; i++)
            {
                to[i] = i;
                from[i] = i;
            }

            int to_hd = -1;
            int llnk;
            // Walks the sorted chain until the end mark left, swapping position tlnk with the
            // position its key picked.
            for (var tlnk = head; tlnk != left; tlnk = llnk)
            {
                llnk = links[tlnk];
                var temp_l = throws[tlnk];  // left.throw = right.to, right.throw = left.to
                var temp = tlnk;
                // A key below left names a slot held in to, so both entries swap and from is kept
                // as the inverse of to.
                if (temp_l < left) // If the right throw is not out of bounds, ...
                {
                    int temph = to[temp];
                    int rr = to[temp_l];
                    to[temp_l] = temph;
                    to[temp] = rr;                            // . . . exchange both elements . . .
                    if (temph < left) from[temph] = temp_l;
                    if (rr < left) from[rr] = temp;
                }
                else
                {
                    // Keys of left or more have no slot; equal keys arrive adjacent after the
                    // sort, so to_v carries the chained value for a repeated key.
                    if (temp_l != to_hd)
                    {
                        to_hd = temp_l;
                        to_v = to_hd;
                    }
                    int h = to_v;
                    to_v = to[temp];
                    to[temp] = h;              // . . . or change one
                    if (to_v < left) from[to_v] = temp_l;
                    if (h < left) from[h] = temp;
                }
            }

            var Z = new Aval(DT.Int, left);
            var zi = Z.IntValues;
            for (var w = 0; w < left; w++)
            {
                // Maps the inverse permutation back into [quadIO, right-1+quadIO] counting down
                // from the top; e.g. right 10, quadIO 1, from[w] 0 gives 10.
                zi[w] = right - 1 + quadIO - from[w];
            }
            return Z;
        }

        /// <summary>
        /// In-place reversal of the singly linked chain; left serves as the null link at both ends.
        /// </summary>
        void ReverseLinks()
        {
            int next = left;
            while (head != left)
            {
                int past = links[head];
                links[head] = next;
                next = head;
                head = past;
            }
            head = next;
        }

        /// <summary>
        /// Draws from [i, right), so slot i never picks below itself; e.g. i 3, right 10 gives 3 to
        /// 9.
        /// </summary>
        int Throw(int i)
        {
            return i + gen.GenInt(right - i);
        }
    }

    /// <summary>
    /// Bottom-up merge sort over an index linked list: links[k] is the successor of k, n is the end
    /// mark, and a negative link -(m) marks a run boundary whose next run starts at m.
    /// </summary>
    public class MergeSorter
    {
        // less crude translation from C

        int[] keys;
        int[] links;
        int n;
        int ss;
        int tt;

        public MergeSorter(int[] kys, int[] lnks, int num)
        {
            keys = kys;
            links = lnks;
            n = num;
        }

        public int Sort()
        {
            SetupLinks();
            // Two interleaved run lists start at 0 and 1; passes continue until the second list is
            // empty (tt reaches n).
            ss = 0; tt = 1;
            while (tt < n) OnePass();
            return ss;
        }

        public void SetupLinks()
        {
            // the links are first set up to lexically preserve the ordering of the input.
            // The links are also set up with negative values, indicating one-element sequences
            // so that the following loop doesn't have to treat the distinction.
            for (var tail_ptr = 0; tail_ptr < n; tail_ptr++)
            {
                // e.g. n 4 gives links -2,-3,-4,-5 before the ends are patched: each element is
                // its own run, pointing to the start of the run two ahead.
                links[tail_ptr] = -(tail_ptr + 2);
            }
            // The last two runs have no run two ahead, so they are closed with the end mark n
            // instead.
            if ((n - 2) >= 0) links[n-2] = n; if ((n - 1) >= 0) links[n-1] = n;  // end mark is redundant for length 1, so two not very useful special cases
        }
        [MethodImpl(AggressiveInlining)]
        public ref int AppendNext(ref int tailOfOutput, ref int currentInput)
        {
            // Links the current head onto the output and advances the input; the returned ref is
            // where the next output link is written.
            tailOfOutput = currentInput;  // Tail = Ss
            currentInput = links[currentInput];     // Ss = Tail->L
            return ref links[tailOfOutput];      // &Tail->L
        }
        [MethodImpl(AggressiveInlining)]
        public void AppendRest(ref int tailOfOutput, ref int finalTailOfOutput, ref int source)
        {
            tailOfOutput = source;
            var lnk = links[source];
            // Follows a run until a boundary: a negative link or one of n or more ends it.
            while (lnk >= 0 && lnk < n)
            {
                source = links[source];
                lnk = links[source];
            }
            // checked makes a negation overflow throw instead of wrapping silently.
            finalTailOfOutput = source > 0 ? source : checked(-source);              // *final_tail = (*source > 0) ? *source : -*source;
            // The boundary link names the next run of this list, stored as a positive index.
            source = lnk > 0 ? lnk : checked(-lnk);
        }
        public void MergeOneRun(ref int sourceA, ref int sourceB, ref int firstOfRun, ref int lastOfRun)
        {
            ref int tailOfOutput = ref firstOfRun;
            while (n > sourceA && sourceA >= 0 && n > sourceB && sourceB >= 0)
            {
                // <= takes from A on ties, so equal keys keep input order and the sort is stable.
                if (keys[sourceA] <= keys[sourceB]) tailOfOutput = ref AppendNext(ref tailOfOutput, ref sourceA);
                else tailOfOutput = ref AppendNext(ref tailOfOutput,ref sourceB);
            }
            // Now one of the two sources is empty, the other is append rest.
            if (!(sourceA >= 0 && n > sourceA))
            {
                // The exhausted source held a negative boundary; it is made positive so the outer
                // loop can continue with that list's next run.
                sourceA = sourceA > 0 ? sourceA : -sourceA;
                AppendRest(ref tailOfOutput, ref lastOfRun, ref sourceB);  // (AppendRest(&tail, &last_tail, &_tt)) linkend_pos = last_tail;
            }
            else
            {
                sourceB = sourceB > 0 ? sourceB : -sourceB;
                AppendRest(ref tailOfOutput, ref lastOfRun, ref sourceA);  // if (AppendRest(&tail, &last_tail, &_ss)) linkend_pos = last_tail;
            }
            // The merged run is closed with n; OnePass overwrites this link with the negative
            // start of the next run on the same output list.
            links[lastOfRun] = n;  // *last_tail = n;
        }
        public void OnePass()
        {
            // Now do the pass
            int _SS = ss;  // while (tt < ee) {
            int _TT = tt;
            // Output runs alternate between two new lists; each starts at n so an empty list reads
            // as finished.
            var newss = n; var newtt = n;
            ref int newSS = ref newss; ref int newTT = ref newtt;  // int    newss = n; int    newtt = n; int* newSS = &newss; int* newTT = &newtt;
            while (_SS < n || _TT < n)             //   while ((_ss < n) | (_tt < n)) {
            {
                int _SSS = 0; int _TTT = 0;
                MergeOneRun(ref _SS, ref _TT, ref _SSS, ref _TTT);
                // Stores the new run's start negated, marking it as a run boundary in the previous
                // run's link slot.
                newSS = -_SSS;            // *newSS = -_SSS;
                newSS = ref links[_TTT];  // newSS = &links[_TTT];
                ref int t = ref newSS;    // t = newSS;
                // Swaps the two write targets so consecutive merged runs alternate between the two
                // output lists.
                newSS = ref newTT;        // newSS = newTT;
                newTT = ref t;            // newTT = t;
            }
            ss = newss > 0 ? newss : -newss;  // ss = newss > 0 ? newss : -newss;
            tt = newtt > 0 ? newtt : -newtt;  // tt = newtt > 0 ? newtt : -newtt;
        }
    }
}

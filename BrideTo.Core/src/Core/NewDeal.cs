namespace BrideTo.Core;
#nullable enable

public partial class Prim
{
    public partial class NewDeal
    {
        // left ? right: left distinct picks from right positions, reported from quadIO.
        int left;
        int right;
        int quadIO;
        PseudorandomNumGen gen;

        // One slot per pick: its key, its sort link, and the permutation kept both ways.
        int[] throws;
        int[] links;
        int[] to;
        int[] from;
        int head;
        int to_v;

        internal NewDeal(int left, int right, int quadIO, PseudorandomNumGen gen)
        {
            this.left = left;
            this.right = right;
            this.quadIO = quadIO;
            this.gen = gen;
            throws = new int[left];
            links = new int[left];
            to = new int[left];
            from = new int[left];
        }
    }
}

/*
 * Orders indices into a hole table as a 1-based binary max-heap keyed on each entry's HoleAddr, so
 * Remove yields the index with the highest address first. HoleDirectory.SortHoles drains it
 * backwards to sort the holes by ascending address.
 */
namespace BrideTo.Files
{
    internal class Heap
    {
        private int[] TheHeap;
        private int HeapSize;
        private int HeapEnd;
        private HoleEntryStruct[] HoleTable;

        internal Heap(int size, HoleEntryStruct[] holetable)
        {
            this.HeapEnd = 1;
            this.HeapSize = size;
            this.HoleTable = holetable;
            // Slot 0 is unused, so node n has children 2n and 2n + 1 and parent n / 2. HeapEnd is
            // the next free slot.
            this.TheHeap = new int[this.HeapSize + 1];
        }

        internal void Swap(int nodei, int nodej)
        {
            int tmp = this.TheHeap[nodei];
            this.TheHeap[nodei] = this.TheHeap[nodej];
            this.TheHeap[nodej] = tmp;
        }

        internal void Add(int index)
        {
            int node;

            // Adds beyond the capacity given to the constructor are ignored.
            if (this.HeapEnd > this.HeapSize) return;
            node = this.HeapEnd;
            this.HeapEnd++;
            this.TheHeap[node] = index;
            this.MoveUp(node);
        }

        internal void MoveUp(int node)
        {
            int parent;

            if (node == 1) return;
            parent = node / 2;
            if (this.HoleTable[this.TheHeap[parent]].HoleAddr >= this.HoleTable[this.TheHeap[node]].HoleAddr) return;
            this.Swap(node, parent);
            this.MoveUp(parent);
        }

        internal void MoveDown(int node)
        {
            int max;
            int child1 = 2 * node;
            int child2 = 1 + (2 * node);

            if (node >= this.HeapEnd) return;
            if (child1 >= this.HeapEnd) return;

            if (child2 >= this.HeapEnd) max = child1;
            else
            {
                // Equal addresses pick child2, and the walk stops once the node's address is
                // strictly greater than the larger child's.
                if (this.HoleTable[this.TheHeap[child1]].HoleAddr > this.HoleTable[this.TheHeap[child2]].HoleAddr) max = child1;
                else max = child2;
            }

            if (this.HoleTable[this.TheHeap[node]].HoleAddr > this.HoleTable[this.TheHeap[max]].HoleAddr) return;
            this.Swap(node, max);
            this.MoveDown(max);
        }

        internal int Remove()
        {
            int r;

            // Expects a non-empty heap; when the last index is taken, no sift is needed.
            r = this.TheHeap[1];
            this.HeapEnd--;
            if (1 == this.HeapEnd) return r;
            this.TheHeap[1] = this.TheHeap[this.HeapEnd];
            this.MoveDown(1);
            return r;
        }
    }
}

using System.Collections.Generic;

namespace BrideTo.Data;

/// <summary>
/// A linked list used as a stack: Push and Pop work at the Last end, so the parser can also walk
/// and insert between the stacked items.
/// </summary>
public class StackQueue<T> : LinkedList<T>
{
    public void Push(T item) => AddLast(item);

    public T Pop()
    {
        T item = Last!.Value;
        RemoveLast();
        return item;
    }

    public T Peek() => Last!.Value;

    public LinkedListNode<T> Top() => Last!;
}

using System.Collections.Generic;

/// <summary>
/// Priority queue. Implemented using min heap data structure...
/// Child node values will be always greater than parent node value
/// </summary>
public class cPriorityQueue : Singleton<cPriorityQueue>
{
    /// <summary>
    /// The priority heap.
    /// </summary>
    private List<KeyValuePair<int, string>> priorityHeap;

    /// <summary>
    /// Enqueue the specified priority and iconType.
    /// </summary>
    /// <param name="priority">Priority.</param>
    /// <param name="iconType">Icon type.</param>
    public void Enqueue(int priority, string iconType, List<KeyValuePair<int, string>> desiredPriorityHeap)
    {
        // Each public call points the shared field at the caller's list, so callers must always
        // pass their own heap.
        priorityHeap = desiredPriorityHeap;
        Insert(priority,  iconType);
    }

    /// <summary>
    /// Insert the specified priority and iconType.
    /// </summary>
    /// <param name="priority">Priority.</param>
    /// <param name="iconType">Icon type.</param>
    private void Insert(int priority, string iconType)
    {
        KeyValuePair<int, string> keyValuePair = new KeyValuePair<int, string>(priority, iconType);
        priorityHeap.Add(keyValuePair);
        // New entries start at the end and move up until their parent's key is not larger.
        HeapifyFromEndToBeginning(priorityHeap.Count - 1);
    }

    /// <summary>
    /// Heapifies from end to beginning(after inserting / element to end we need to maintain the heap data structure)
    /// </summary>
    /// <returns>The from end to beginning.</returns>
    /// <param name="position">position.</param>
    private int HeapifyFromEndToBeginning(int position)
    {
        if (position >= priorityHeap.Count)
        {
            return -1;
        }

        int parentNodePosition;

        while (position > 0)
        {
            // With the heap stored as an array, node i has children 2i+1 and 2i+2, and its parent
            // is (i-1)/2; for example index 4 has parent 1.
            parentNodePosition = (position - 1) / 2;

            // Only a strictly larger parent causes a swap, so equal priorities keep their order
            // and entries with the same key are allowed.
            if (priorityHeap[parentNodePosition].Key.CompareTo(priorityHeap[position].Key) > 0)
            {
                ExchangeElements(parentNodePosition, position);
                position = parentNodePosition;
            }
            else
            {
                break;
            }
        }

        return position;
    }

    /// <summary>
    /// Exchanges the elements.
    /// </summary>
    /// <param name="position1">Position1.</param>
    /// <param name="position2">Position2.</param>
    private void ExchangeElements(int position1, int position2)
    {
        KeyValuePair<int, string> t = priorityHeap[position1];
        priorityHeap[position1] = priorityHeap[position2];
        priorityHeap[position2] = t;
    }

    /// <summary>
    /// Dequeue this instance.
    /// </summary>
    public string DequeueValue(List<KeyValuePair<int, string>> desiredPriorityHeap)
    {
        priorityHeap = desiredPriorityHeap;
        return Dequeue().Value;
    }

    /// <summary>
    /// Dequeue this instance.
    /// </summary>
    public KeyValuePair<int, string> Dequeue()
    {
        if (IsEmpty == false)
        {
            KeyValuePair<int, string> value = priorityHeap[0];
            DeleteRoot();
            return value;
        }
        else
        {
            // An empty heap gives key -1 and string.Empty instead of throwing, so callers can tell
            // it apart from a real entry.
            KeyValuePair<int, string> value = new KeyValuePair<int, string>(-1, string.Empty); //Invalid Queue;
            return value;
        }
    }

    /// <summary>
    /// Deletes the root.
    /// </summary>
    private void DeleteRoot()
    {
        if (priorityHeap.Count <= 1)
        {
            priorityHeap.Clear();
            return;
        }

        // The last element is moved into the root and then sifted down, which keeps the list
        // compact.
        priorityHeap[0] = priorityHeap[priorityHeap.Count - 1];
        priorityHeap.RemoveAt(priorityHeap.Count - 1);
        HeapifyFromBeginningToEnd(0);
    }

    /// <summary>
    /// Heapifies from beginning to end.(after removing / element from front we need to maintain the heap data structure)
    /// </summary>
    /// <param name="position">Position.</param>
    private void HeapifyFromBeginningToEnd(int position)
    {
        if (position >= priorityHeap.Count) return;

        // heap[i] = heap[2 * i + 1], heap[2 * i + 2]

        while (true)
        {
            int lowest = position, leftChild = 2 * position + 1, rightChild = 2 * position + 2;

            // lowest ends up as the smallest of the node and its children; it is swapped down
            // until neither child is smaller.
            if (leftChild < priorityHeap.Count && priorityHeap[lowest].Key.CompareTo(priorityHeap[leftChild].Key) > 0)
            {
                lowest = leftChild;
            }

            if (rightChild < priorityHeap.Count && priorityHeap[lowest].Key.CompareTo(priorityHeap[rightChild].Key) > 0)
            {
                lowest = rightChild;
            }

            if (lowest != position)
            {
                ExchangeElements(lowest, position);
                position = lowest;
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Peek this instance.
    /// </summary>
    public string PeekValue(List<KeyValuePair<int, string>> desiredPriorityHeap)
    {
        priorityHeap = desiredPriorityHeap;
        return Peek().Value;
    }

    /// <summary>
    /// Peek this instance.
    /// </summary>
    public KeyValuePair<int, string> Peek()
    {
        if (IsEmpty == false)
        {
            return priorityHeap[0];
        }
        else
        {
            // The same empty-heap sentinel as Dequeue; PeekValue then returns string.Empty.
            KeyValuePair<int, string> value = new KeyValuePair<int, string>(-1, string.Empty); //Invalid Queue;
            return value;
        }
    }

    /// <summary>
    /// Gets a value indicating whether this queue is empty
    /// </summary>
    /// <value><c>true</c> if is empty; otherwise, <c>false</c>.</value>
    public bool IsEmpty
    {
        get
        {
            // Throws if the selected heap was never initialised.
            return priorityHeap.Count == 0;
        }
    }
}

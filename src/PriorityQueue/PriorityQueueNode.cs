namespace PriorityQueue
{
	/// <summary>
	/// The base class for all items that can be stored in the queue.
	/// Provides the properties and methods required for the queue to track it
	/// </summary>
	public class PriorityQueueNode
	{
		/// <summary>
		/// The Priority to insert this node at. Must be set BEFORE adding
		/// a node to the queue (ideally just once, in the node's constructor).
		/// Should not be manually edited once the node has been enqueued - use
		/// queue.UpdatePriority() instead
		/// </summary>
		public double Priority { get; set; }


		/// <summary>
		/// Represents the order the node was inserted in to the queue.
		/// This id doesn't have to be unique, and will change if the node is
		/// removed then re-added to the queue (eg, by UpdatePriority)
		/// </summary>
		public long InsertionIndex { get; set; }


		/// <summary>
		/// Represents the current position in the queue
		/// This index is used by the underlying heap structure to retrieve and update the node.
		/// It should not be manually edited, and is only valid when the node is actually in a queue
		/// </summary>
		public int QueueIndex { get; set; }
	}
}

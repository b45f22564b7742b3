/*
 * Scene singleton that lends trail segment objects out of one shared list of inactive instances of
 * a prefab. Each registered SnowTrailTarget owns a Node, a contiguous block of that list used as a
 * ring: getNextSegment hands out the slot at the node's cursor and then advances it, and
 * getTrailSegment reads a slot relative to the cursor. New blocks are appended after the highest
 * block and the list grows when needed. removeNode compacts the list, so the blocks keep tiling
 * the list from index zero without gaps.
 */
using System.Collections.Generic;
using UnityEngine;

public class SnowTrailPool : MonoBehaviour {
	//-------------------------------------------------------------
	//             Editor pool size and prefab references
	//-------------------------------------------------------------
	public int trailPoolSize=50;
	/// <summary>
	/// Every pooled segment is cloned from this prefab, and its mesh depth sets meshLength.
	/// </summary>
	public GameObject trailSegmentPrefab;

	/// <summary>
	/// Stays at 1 until initialize measures the prefab.
	/// </summary>
	private float meshLength = 1f;

	//-------------------------------------------------------------
	//                 Singleton initialization methods
	//-------------------------------------------------------------
	private static SnowTrailPool instance;
	/// <summary>
	/// If no instance is set yet, this finds one in the scene and initializes it, so access can
	/// come before that object's Awake; Awake then sees a non-null instance and does not initialize
	/// a second time.
	/// </summary>
	public static SnowTrailPool Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType(typeof(SnowTrailPool)) as SnowTrailPool;
				instance.initialize();
			}
			return instance;
		}
	}

	//-------------------------------------------------------------
	//                Trail segment pool variables
	//-------------------------------------------------------------
	private List<GameObject> trailPool;

	/// <summary>
	/// The first pool to wake becomes the instance; any later one keeps running but is never
	/// initialized.
	/// </summary>
	void Awake () {
		if (instance == null)
		{
			instance = this;
			initialize();
		}
	}

	/// <summary>
	/// Must run before any node call, because it creates nodeMap and fills trailPool.
	/// </summary>
	private void initialize() {
		nodeMap = new Dictionary<SnowTrailTarget, Node> ();
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		transform.localScale = Vector3.one;

		MeshFilter mf = trailSegmentPrefab.GetComponent<MeshFilter>();
		// World length of one segment along z, the mesh depth times the prefab's z scale; for
		// example a depth of 2 at scale 0.5 gives 1.
		meshLength = mf.sharedMesh.bounds.size.z * trailSegmentPrefab.transform.localScale.z;
		initializePool();
	}

	/// <summary>
	/// Clearing the static reference makes the next Instance access search the scene again.
	/// </summary>
	void OnDestroy(){
		instance = null; 
	}

	public float getMeshLength() {
		return meshLength;
	}
	//-------------------------------------------------------------
	//                Internal Inner node class
	//-------------------------------------------------------------
	private class Node {
		public SnowTrailTarget target;
		/// <summary>
		/// Ring cursor within the block, kept in the range 0 to size-1; it names the slot
		/// getNextSegment reuses next, which is the oldest segment once the ring has wrapped.
		/// </summary>
		public int index;
		public int size;
		/// <summary>
		/// First slot of this node's block in trailPool; removeNode changes it when blocks are
		/// compacted.
		/// </summary>
		public int poolOffset;
	}

	//-------------------------------------------------------------
	//                Internal dictionary nodeMap
	//-------------------------------------------------------------
	private Dictionary<SnowTrailTarget, Node> nodeMap;


	//-------------------------------------------------------------
	//            Internal definition and control of operations
	//-------------------------------------------------------------
	private int getEmptyBlockIndex(int size) {
		// Because the blocks tile the list from index zero, the largest block end is where free
		// space starts. For example, blocks at 0 to 4 and 5 to 9 give 10; with trailPoolSize 12
		// and size 5, the pool grows by 3 to 15.
		int nextIndex = 0;

		foreach(Node n in nodeMap.Values) {
			if(nextIndex < n.poolOffset + n.size) {
				nextIndex = n.poolOffset + n.size;
			}
		}

		// Growing here keeps every slot of the new block backed by a real object.
		if(nextIndex + size > trailPoolSize) {
			expandPool(nextIndex + size - trailPoolSize);
		}

		return nextIndex;
	}

	private Node getLastNode() {
		// The node with the largest end offset is the last block; with no nodes, null is returned.
		int lastIndex = 0;
		Node n = null;
		foreach(Node node in nodeMap.Values) {
			if(lastIndex < node.poolOffset + node.size) {
				lastIndex = node.poolOffset + node.size;
				n = node;
			}
		}
		return n;
	}

	/// <summary>
	/// Deactivates every object in the node's block so returned segments disappear from the scene.
	/// </summary>
	private void disableNodeElements(Node n) {
		for(int i = n.poolOffset; i < n.poolOffset + n.size;++i) {
			trailPool[i].SetActive(false);
		}
	}

	/// <summary>
	/// Only swaps segments between blocks of equal size; otherwise it does nothing.
	/// </summary>
	private void copySegments(Node fromNode, Node toNode){
		if(fromNode.size != toNode.size)
		{
			return;
		}

		// This swaps the two blocks rather than copying, so the removed block's deactivated
		// objects end up in the tail block that is being freed.
		for(int i = 0; i < fromNode.size; ++i)
		{
			GameObject tmp = trailPool[toNode.poolOffset + i];
			trailPool[toNode.poolOffset + i] = trailPool[fromNode.poolOffset + i];
			trailPool[fromNode.poolOffset + i] = tmp;
		}
	}
	//-------------------------------------------------------------
	//                      Node control
	//-------------------------------------------------------------
	/*
	 * Params:
	 * 		SnowTrailTarget target:
	 * 		Control object linked to the new trail node
	 * 		
	 * 		int size:
	 * 		length of the new trail 
	 */

	public void addNode(SnowTrailTarget target, int size) {
		// A duplicate registration is ignored and keeps its existing block and cursor.
		if (nodeMap.ContainsKey(target)) {
			return;
		}

		Node newNode = new Node ();
		newNode.target = target;
		newNode.size = size;
		newNode.index = 0;
		// The cursor starts at slot 0, and the block is placed right after the current last block.
		newNode.poolOffset = getEmptyBlockIndex (newNode.size);

		nodeMap.Add (target, newNode);
	}

	/// <summary>
	/// Frees a target's block by one of three routes, each of which keeps the blocks packed from
	/// index zero. An unknown target is ignored.
	/// </summary>
	public void removeNode(SnowTrailTarget target) {
		if (!nodeMap.ContainsKey (target)) {
			return;
		}

		// The last node is looked up before the removal so it can be compared against the removed
		// node.
		Node lastNode = getLastNode();
		Node removableNode = nodeMap [target];
		nodeMap.Remove (target);

		// When the removed block is the last one, nothing follows it, so deactivating its objects
		// is enough.
		if(lastNode == null || lastNode == removableNode) {
			disableNodeElements(removableNode);
		} else if(lastNode.size == removableNode.size) {
			disableNodeElements(removableNode);
			// The moved target takes the removed block's offset and keeps its own index, size
			// and segments.
			copySegments(lastNode, removableNode);
			lastNode.poolOffset = removableNode.poolOffset;
		} else {
			// Otherwise the removed objects are cut out and appended at the end of the list, and
			// every later block shifts down by the removed size. For example, if A is at 0 (size
			// 5), B at 5 (size 3) and C at 8 (size 4), removing A moves B to 0 and C to 3.
			disableNodeElements(removableNode);
			List<GameObject> freed = trailPool.GetRange(removableNode.poolOffset, removableNode.size);
			trailPool.RemoveRange(removableNode.poolOffset, removableNode.size);
			trailPool.AddRange(freed);
			foreach(Node n in nodeMap.Values) {
				if(n.poolOffset > removableNode.poolOffset) {
					n.poolOffset -= removableNode.size;
				}
			}
		}
	}

	//-------------------------------------------------------------
	// Pool size methods
	//-------------------------------------------------------------

	private void expandPool(int length) {
		// trailPoolSize is raised together with the list, so it keeps matching trailPool.Count.
		trailPoolSize += length;
		for(int i = 0; i < length; ++i) {
			GameObject segment =(GameObject) Instantiate(trailSegmentPrefab);
			segment.SetActive(false);
			trailPool.Add(segment);
		}
	}

	//-------------------------------------------------------------
	// Pool initialization and utility methods
	//-------------------------------------------------------------
	private void initializePool() {
		// Creates trailPoolSize inactive clones so the first nodes need no instantiation.
		trailPool = new List<GameObject> ();

		for(int i = 0; i < trailPoolSize; ++i) {
			GameObject segment =(GameObject) Instantiate(trailSegmentPrefab);
			segment.SetActive(false);
			trailPool.Add(segment);
		}
	}

	//-------------------------------------------------------------
	// Pool operations
	//-------------------------------------------------------------
	public GameObject getTrailSegment(SnowTrailTarget target, int indexOffset) {
		// Reads a slot relative to the cursor without advancing it, and activates that slot. The
		// target must be registered, or the dictionary lookup throws, and size must be above zero
		// for the modulo.
		Node n = nodeMap [target];
		// The slot wraps within the block; for example size 5, index 3 and offset 2 give slot 0.
		GameObject segment = trailPool [n.poolOffset + ((n.index+indexOffset) % n.size)];
		segment.SetActive (true);
		return segment;
	}

	/// <summary>
	/// Hands out the segment at the cursor and then advances the cursor. For an unregistered
	/// target, the message is logged and the dictionary lookup that follows then throws.
	/// </summary>
	public GameObject getNextSegment(SnowTrailTarget target) {
		if (!nodeMap.ContainsKey (target)) {
			UnityEngine.Debug.Log("Trying to get nonexistant key from snow trail map");
		}
		Node n = nodeMap [target];
		GameObject segment = trailPool [n.poolOffset + n.index];
		segment.SetActive (true);
		// The cursor wraps, so with size 5 the sixth call reuses slot 0 and moves the oldest
		// segment forward.
		n.index = (n.index + 1) % n.size;
		return segment;
	}
}

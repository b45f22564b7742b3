/*
 * Leaves a snow trail behind an object while its avatar is on the floor in a sliding, slaloming,
 * sprinting or braking state and the object is within enableOnDistance of the player. Coming into
 * range registers a ring block with SnowTrailPool, and going out of range releases it. Each frame
 * on the floor, pool segments are laid every meshLength from the last placed point toward the
 * current position. Two extra segments outside the pool fill the ends: one at the head and one
 * trailing behind the oldest pooled segments.
 */
using UnityEngine;

public class SnowTrailTarget : MonoBehaviour {
	/// <summary>
	/// Ring size requested from the pool; with 0, Update stops before any segment is placed.
	/// </summary>
	public int maxTrailSize = 5;
	/// <summary>
	/// Distance the trail head sits behind the object's position, measured along the direction of
	/// travel.
	/// </summary>
	public float trailOffset = 1.0f;
	/// <summary>
	/// Registration and drawing only happen while the player is closer than this distance.
	/// </summary>
	public float enableOnDistance = 100f;
	/// <summary>
	/// Shared by all targets; each target multiplies it component-wise by its own localScale, so a
	/// localScale of (1,1,2) gives (40,15,60).
	/// </summary>
	public static Vector3 segmentSize = new Vector3 (40.0f, 15.0f, 30.0f);
	/// <summary>
	/// Added to the pool's mesh length, which spaces the segments further apart.
	/// </summary>
	public float optionalSeparation = 0.0f;

	/// <summary>
	/// End point of the most recently placed pool segment; the next segment is laid meshLength
	/// beyond it.
	/// </summary>
	Vector3 lastAddedPoint;

	/// <summary>
	/// Head filler segment, instantiated directly from the prefab and therefore not owned by the
	/// pool.
	/// </summary>
	GameObject trailInitialSegment;
	Transform trailInitialSegmentTransform;
	/// <summary>
	/// Tail filler segment, also outside the pool.
	/// </summary>
	GameObject trailLastSegment;
	Transform trailLastSegmentTransform;

	protected SnowTrailPool pool;
	float meshLength = 1.0f;
	bool onFloor = false;
	bool prevOnFloor = false;
	/// <summary>
	/// Tracks registration, so addNode and removeNode run only when the object enters or leaves
	/// range.
	/// </summary>
	bool closeToPlayer = false;

	Transform trans;

	// Use this for initialization
	public void Awake () {
		// Caches the transform, which GetRootAvatar walks up from; it is set here because Start
		// depends on it.
		trans = transform;
	}

	protected Avatar avatar;
	protected PlayerAvatar player;

	/// <summary>
	/// The floor state is read here so that an object starting on the floor doesn't take the
	/// landing branch on its first frame.
	/// </summary>
	public virtual void Start () {
		avatar = GetRootAvatar();
		player = CharHelper.GetAvatar ();
		pool = SnowTrailPool.Instance;
		prevOnFloor = avatar ? avatar.physics.IsOnFloor () : false;

		meshLength = pool.getMeshLength () + optionalSeparation;
		trailInitialSegment = (GameObject)Instantiate(pool.trailSegmentPrefab);
		trailInitialSegmentTransform = trailInitialSegment.transform;

		trailLastSegment = (GameObject)Instantiate (pool.trailSegmentPrefab);
		trailLastSegmentTransform = trailLastSegment.transform;
	}

	/// <summary>
	/// Checks this object and then each parent upward, returning the first Avatar found, or null if
	/// none exists.
	/// </summary>
	Avatar GetRootAvatar() {
		Transform parent = trans;

		do {
			Avatar avatar = parent.GetComponent<Avatar>();
			if(avatar) {
				return avatar;
			}
			parent = parent.parent;
		} while(parent != null);

		return null;
	}

	/// <summary>
	/// Marks the target in the editor with a yellow wire cube a tenth of its local scale.
	/// </summary>
	public void OnDrawGizmos () {
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube (transform.position, transform.localScale * 0.1f);
	}

	/// <summary>
	/// upVector orients the segments; subclasses pass in whatever down direction suits them.
	/// </summary>
	protected void UpdateTrailSegments(Vector3 upVector) {
		Vector3 relativeOffset = trans.position;

		// A zero offset gives a zero direction, so no pullback happens and no segment is laid.
		Vector3 dir = (relativeOffset - lastAddedPoint).normalized;
		relativeOffset -= dir * trailOffset;

		// The gap from the last placed point to the new head position, which the loop fills in
		// steps of meshLength.
		float totalDistance = Vector3.Distance(lastAddedPoint, relativeOffset);
		float remainingDistance = totalDistance;

		// Turns the target to face back along the trail, and every segment copies that rotation.
		trans.LookAt (lastAddedPoint,upVector);
		// With meshLength 1 and a gap of 3.5, three segments are placed at 2.5, 1.5 and 0.5 behind
		// the head; the remaining 0.5 carries over to the next frame.
		while (remainingDistance > meshLength) {
			remainingDistance = Mathf.Max(remainingDistance - meshLength, 0.0f);
			lastAddedPoint = relativeOffset - dir * Mathf.Min(remainingDistance, totalDistance);

			GameObject newSegment = pool.getNextSegment(this);
			Transform newSegmentTransform = newSegment.transform;

			newSegmentTransform.position = lastAddedPoint;
			newSegmentTransform.rotation = trans.rotation;
			newSegmentTransform.localScale = Vector3.Scale (segmentSize, trans.localScale);
		}
		// The head filler covers the part of the gap that is still too short for a pooled segment.
		trailInitialSegmentTransform.position = relativeOffset;
		trailInitialSegmentTransform.rotation = trans.rotation;
		trailInitialSegmentTransform.localScale = Vector3.Scale (segmentSize, trans.localScale);

		// Place last trail segment in the line from the last added point
		GameObject lastSegmentRefPoint = pool.getTrailSegment(this,1);
		Transform lastSegmentRefPointTransform = lastSegmentRefPoint.transform;

		GameObject lastSegmentRefDir = pool.getTrailSegment(this,2);
		Transform lastSegmentRefDirTransform = lastSegmentRefDir.transform;


		Vector3 lastMeshDir = (lastSegmentRefDirTransform.position - lastSegmentRefPointTransform.position).normalized;
		// The tail moves from 2 to 1 meshLength behind the reference segment as the leftover
		// distance grows; for example, with meshLength 1 and 0.5 left over, it sits 1.5 behind.
		trailLastSegmentTransform.position = lastSegmentRefPointTransform.position - lastMeshDir * (2.0f * meshLength - remainingDistance);
		trailLastSegmentTransform.rotation = lastSegmentRefPointTransform.rotation;
		trailLastSegmentTransform.localScale = Vector3.Scale (segmentSize, trans.localScale);
	}

	/// <summary>
	/// Order matters here: range handling comes before the maxTrailSize check, so a size of 0 still
	/// registers and unregisters with the pool.
	/// </summary>
	public virtual void Update () {
		if(PauseManager.Pause) {
			return; 
		}

		if (!player) {
			return;
		}

		ActionCode state = avatar.avatarStateMachine.GetCurrentState();
		// The trail is drawn only in these four states; any other state counts as off the floor.
		var actionsWhereTrailMustBeenDrawn = state == ActionCode.SLIDING || state == ActionCode.SLALOMING || state == ActionCode.SPRINTING || state == ActionCode.BRAKING;
		onFloor = avatar.physics.IsOnFloor () && actionsWhereTrailMustBeenDrawn;

		float distanceToPlayer = Vector3.Distance (player.trans.position, trans.position);
		// Entering range registers once; leaving range releases the block and skips drawing.
		if (distanceToPlayer < enableOnDistance) {
			if(!closeToPlayer) {
				pool.addNode(this,maxTrailSize);
			}
			closeToPlayer = true;
		} else {
			if(closeToPlayer) {
				pool.removeNode(this);
			}
			closeToPlayer = false;
			return;
		}

		// Also keeps the pool's modulo from seeing a zero size.
		if (maxTrailSize == 0) {
			return;
		}

		if (onFloor) {
			// The penguin is into the snow
			Vector3 relativeOffset = trans.position;

			// Same head pullback that UpdateTrailSegments computes.
			Vector3 dir = (relativeOffset - lastAddedPoint).normalized;
			relativeOffset -= dir * trailOffset;

			if (!prevOnFloor) {
				// The penguin recently jumped into the snow, do nothing, set the initial lastAddedPoint
				lastAddedPoint = relativeOffset;
				prevOnFloor = true;
				return;
			}

			// The avatar's down vector is used as LookAt's up, so the segments lie flipped
			// relative to the avatar.
			UpdateTrailSegments(avatar.trans.up * -1.0f);
		} else {
			// Clearing this makes the next landing reset lastAddedPoint instead of bridging the
			// gap in the air.
			prevOnFloor = false;
		}
	}

	/// <summary>
	/// STANDARD quality shows the object and registers it, while any other quality releases its
	/// block and hides it; because addNode ignores duplicates, repeated calls don't take a second
	/// block.
	/// </summary>
	public void onChangeQuality(Quality quality){
		if(!transform.gameObject) {
			return;
		}

		if(quality.Equals(Quality.STANDARD)) {
			transform.gameObject.SetActive(true);
			pool.addNode(this,maxTrailSize);
		} else {
			pool.removeNode(this);
			transform.gameObject.SetActive(false);
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scene's table of sounds. The subclass fills it in InitSoundList, keyed by the first argument
/// of AddSoundProp, which is the value of the matching SndId enum (SoundListInGame holds the
/// SndIdInGame sounds, SoundListMenu the SndIdMenu ones, SoundListCredits the SndIdCredits ones).
/// While the component is enabled the list is active; SoundManager plays from the active lists.
/// No clip is loaded: the stand-in has no audio, so an entry keeps only its settings.
/// </summary>
public class SoundList : MonoBehaviour
{
	/// <summary>
	/// One entry of the table, as given to AddSoundProp.
	/// </summary>
	public class SoundProp
	{
		public int id;

		/// <summary>
		/// How many channels may play the entry at once; playing it once more restarts the oldest.
		/// 0 or less: no limit.
		/// </summary>
		public int maxChannels;

		public bool loop;

		public SndType type;

		/// <summary>
		/// Seconds the sound lasts when it does not loop (music segments give it; 0 ends the sound
		/// at the next frame, there being no clip to time it by).
		/// </summary>
		public float length;
	}

	private static readonly List<SoundList> activeLists = new List<SoundList>();

	private readonly Dictionary<int, SoundProp> props = new Dictionary<int, SoundProp>();

	/// <summary>
	/// The enabled lists, oldest first.
	/// </summary>
	public static List<SoundList> ActiveLists
	{
		get { return activeLists; }
	}

	/// <summary>
	/// The entry with this id, or null.
	/// </summary>
	public SoundProp GetProp(int id)
	{
		SoundProp prop;
		this.props.TryGetValue(id, out prop);
		return prop;
	}

	/// <summary>
	/// The entries of one type, in id order.
	/// </summary>
	public List<SoundProp> GetProps(SndType type)
	{
		List<SoundProp> found = new List<SoundProp>();
		foreach (SoundProp prop in this.props.Values)
		{
			if (prop.type == type)
			{
				found.Add(prop);
			}
		}
		found.Sort((a, b) => a.id.CompareTo(b.id));
		return found;
	}

	protected virtual void InitSoundList()
	{
	}

	protected void AddSoundProp(int id, string clipName, int maxChannels, bool loop, SndType type, int volume = 100, float length = 0f, float minDistance = 5f, float maxDistance = 100f)
	{
		this.props[id] = new SoundProp
		{
			id = id,
			maxChannels = maxChannels,
			loop = loop,
			type = type,
			length = length
		};
	}

	protected void AddSoundPropLazy(int id, string clipName, int maxChannels, bool loop, SndType type, int volume = 100, float length = 0f, float minDistance = 5f, float maxDistance = 100f)
	{
		this.AddSoundProp(id, clipName, maxChannels, loop, type, volume, length, minDistance, maxDistance);
	}

	private void Awake()
	{
		this.InitSoundList();
	}

	private void OnEnable()
	{
		activeLists.Add(this);
	}

	private void OnDisable()
	{
		activeLists.Remove(this);
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sounds of the active sound lists. A sound is named by a value of a SndId enum; the
/// enum picks the list (SndIdInGame plays from SoundListInGame, SndIdMenu from SoundListMenu) and
/// the value the entry. The stand-in has no audio device: each played sound is a SoundChannel
/// that keeps its state until it ends. The music and effects volumes (1 on, 0 off) are settings
/// that ConfigParams holds; a channel plays at the volume of its kind (music or effects).
/// </summary>
public class SoundManager : MonoBehaviorSingleton<SoundManager>
{
	private readonly List<SoundChannel> channels = new List<SoundChannel>();

	// The volumes are read from ConfigParams when asked, so that they are right before this
	// object's Awake too (the settings boxes read them in theirs), and kept with its settings
	// through a Reset Progress.
	public int MusicVolume
	{
		get { return ConfigParams.Instance.musicVolume; }
		set
		{
			ConfigParams.Instance.musicVolume = value;
			ConfigParams.Instance.SaveSettings();
		}
	}

	public int FxVolume
	{
		get { return ConfigParams.Instance.fxVolume; }
		set
		{
			ConfigParams.Instance.fxVolume = value;
			ConfigParams.Instance.SaveSettings();
		}
	}

	/// <summary>
	/// Plays the music segment after segment in the named list (its music with a length, in order,
	/// looping), or answers null when that list is not active or has none.
	/// </summary>
	public SoundChannel PlayNextMusic(string listName, ref int segment)
	{
		SoundList list = this.GetActiveList(listName);
		if (list == null)
		{
			return null;
		}
		List<SoundList.SoundProp> music = list.GetProps(SndType.SND_MUSIC).FindAll(p => p.length > 0f);
		if (music.Count == 0)
		{
			return null;
		}
		segment = (segment + 1) % music.Count;
		SoundChannel channel = this.Play(list, music[segment]);
		Debug.Log("SoundManager: music " + listName + " " + music[segment].id + ", volume " + channel.Volume);
		return channel;
	}

	/// <summary>
	/// True when a list of that class name is enabled in the scene.
	/// </summary>
	public bool IsSoundListActive(string listName)
	{
		return this.GetActiveList(listName) != null;
	}

	/// <summary>
	/// The enabled list of that class name, or null.
	/// </summary>
	public SoundList GetActiveList(string listName)
	{
		foreach (SoundList list in SoundList.ActiveLists)
		{
			if (list.GetType().Name == listName)
			{
				return list;
			}
		}
		return null;
	}

	/// <summary>
	/// Plays a sound effect; null when no active list has it.
	/// </summary>
	public SoundChannel PlayFx<T>(T id) where T : struct, Enum
	{
		return this.Play(id);
	}

	public void PlayGui<T>(T id) where T : struct, Enum
	{
		this.Play(id);
	}

	public bool IsPlaying<T>(T id) where T : struct, Enum
	{
		SoundList list = this.ListFor<T>();
		int value = Convert.ToInt32(id);
		return this.channels.Exists(c => c.List == list && c.Prop.id == value && c.Playing);
	}

	public void StopFx<T>(T id) where T : struct, Enum
	{
		this.Stop(id);
	}

	public void StopGui<T>(T id) where T : struct, Enum
	{
		this.Stop(id);
	}

	/// <summary>
	/// Pauses the playing effects (not the music nor the interface sounds).
	/// </summary>
	public void PauseAllFx()
	{
		foreach (SoundChannel channel in this.channels)
		{
			if (IsFx(channel.Prop.type))
			{
				channel.Paused = true;
			}
		}
	}

	public void ResumeAllFx()
	{
		foreach (SoundChannel channel in this.channels)
		{
			if (IsFx(channel.Prop.type))
			{
				channel.Paused = false;
			}
		}
	}

	/// <summary>
	/// Plays an entry of a list. An entry limited to some channels that already uses them all
	/// restarts the oldest one.
	/// </summary>
	public SoundChannel Play(SoundList list, SoundList.SoundProp prop)
	{
		if (prop.maxChannels > 0)
		{
			List<SoundChannel> same = this.channels.FindAll(c => c.List == list && c.Prop == prop);
			for (int i = 0; i <= same.Count - prop.maxChannels; i++)
			{
				same[i].Stop();
				this.channels.Remove(same[i]);
			}
		}
		SoundChannel channel = new SoundChannel(list, prop);
		this.channels.Add(channel);
		return channel;
	}

	private SoundChannel Play<T>(T id) where T : struct, Enum
	{
		SoundList list = this.ListFor<T>();
		SoundList.SoundProp prop = (list != null) ? list.GetProp(Convert.ToInt32(id)) : null;
		if (prop == null)
		{
			Debug.Log("SoundManager: no active sound list has " + typeof(T).Name + "." + id);
			return null;
		}
		return this.Play(list, prop);
	}

	private void Stop<T>(T id) where T : struct, Enum
	{
		SoundList list = this.ListFor<T>();
		int value = Convert.ToInt32(id);
		foreach (SoundChannel channel in this.channels.FindAll(c => c.List == list && c.Prop.id == value))
		{
			channel.Stop();
			this.channels.Remove(channel);
		}
	}

	/// <summary>
	/// SndIdInGame goes with SoundListInGame, SndIdMenu with SoundListMenu, and so on.
	/// </summary>
	private SoundList ListFor<T>()
	{
		return this.GetActiveList("SoundList" + typeof(T).Name.Substring("SndId".Length));
	}

	private static bool IsFx(SndType type)
	{
		return type == SndType.SND_FX || type == SndType.SND_FX_OFTEN || type == SndType.SND_AVATAR;
	}

	private void Update()
	{
		foreach (SoundChannel channel in this.channels.ToArray())
		{
			channel.Advance(Time.deltaTime);
			if (!channel.Playing)
			{
				this.channels.Remove(channel);
			}
		}
	}
}
